/*
 * Stores add-on entries attached to an order item in the PEDIDOITEMCOMPLEMENTO table.
 * PEDIDOITEMCOMPLEMENTO is the plain record. bsPEDIDOITEMCOMPLEMENTO wraps one record in Tab and
 * moves it to and from the database through the base class's db and sa helpers. The constructor
 * opens the Geral and Vendas parameter groups, which later decide truncation versus rounding and
 * how many quantity digits to keep. Open and Preenche each replace Tab with a new record before
 * filling it, so data from an earlier load never leaks into the next one.
 */
namespace Draberix.Solus.Data
{
    using Draberix.Database;
    using Draberix.Serialization;
    using Draberix.Sql_Assistant;
    using System;
    using Draberix.Class;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using Draberix.Log_Events;
    using Draberix.Solus.Param;

    public class PEDIDOITEMCOMPLEMENTO
    { 
        public int CODPEDIDOITEMCOMPLEMENTO { get; set; } 
        public int CODPEDIDOITEM { get; set; } 
        public string CODBARRA { get; set; } 
        public decimal QUANTIDADE { get; set; } 
        public decimal PRECO { get; set; } 
        public decimal PRECOTOTAL { get; set; } 
        public string DESCRICAO { get; set; } 
        /// <summary>
        /// Not a table column. Save sets it to the result of Insert or Update, and Assign does not
        /// copy it.
        /// </summary>
        public bool SALVOU { get; set; }
                
        public void Assign(PEDIDOITEMCOMPLEMENTO tb)
        {
            CODPEDIDOITEMCOMPLEMENTO = tb.CODPEDIDOITEMCOMPLEMENTO;
            CODPEDIDOITEM = tb.CODPEDIDOITEM;
            CODBARRA = tb.CODBARRA;
            QUANTIDADE = tb.QUANTIDADE;
            PRECO = tb.PRECO;
            PRECOTOTAL = tb.PRECOTOTAL;
            DESCRICAO = tb.DESCRICAO;
        }
    }

    public class bsPEDIDOITEMCOMPLEMENTO : mdlCrud 
    { 
        #region Objects
        protected Draberix.Database.dbUtils dbU;
        protected Draberix.Solus.Param.Parametros par;
        protected LogEvents le = new LogEvents();
        public PEDIDOITEMCOMPLEMENTO Tab { get; set; } = new PEDIDOITEMCOMPLEMENTO();
        #endregion 
        
        #region Constructors
        public bsPEDIDOITEMCOMPLEMENTO(Draberix.Database.DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
        {
            dbU = new Draberix.Database.dbUtils(adb);
            par = new Draberix.Solus.Param.Parametros(adb);
            // Both groups must be open before use: tratarDigitos reads par.Geral.DigitsQtde and
            // par.Vendas.Truncar_Vlr_Prod, and CalculaTotal reads Truncar_Vlr_Prod.
            par.Geral.Open();
            par.Vendas.Open();
        }
        #endregion 
        
        #region  Variables 
        public int CODPEDIDOITEMCOMPLEMENTO { get; set; } 
        public int CODPEDIDOITEM { get; set; } 
        public string DESCRICAO { get; set; } 
        public string CODBARRA { get; set; } 
        public decimal QUANTIDADE { get; set; } 
        public decimal PRECO { get; set; } 
        public decimal PRECOTOTAL { get; set; }
        #endregion 
        
        #region  Methods

        /// <summary>
        /// Loads one row by key. PRECOTOTAL is not read from the row but recomputed by CalculaTotal
        /// from QUANTIDADE and PRECO. When no row matches, Tab stays a new record with zero numbers
        /// and null strings.
        /// </summary>
        public override void Open(int ID)
        {
            Tab = new PEDIDOITEMCOMPLEMENTO();
            DataSet D = db.AsDataset(" Select * from PEDIDOITEMCOMPLEMENTO where CODPEDIDOITEMCOMPLEMENTO = " + ID);
            if((D.Tables.Count != 0) && (D.Tables[0].Rows.Count != 0))
            {
                Tab.CODPEDIDOITEMCOMPLEMENTO = ConvertValue.ToInt("CODPEDIDOITEMCOMPLEMENTO",D);
                Tab.CODPEDIDOITEM = ConvertValue.ToInt("CODPEDIDOITEM",D);
                Tab.CODBARRA = ConvertValue.ToString("CODBARRA",D);
                Tab.QUANTIDADE = ConvertValue.ToDecimal("QUANTIDADE",D);
                Tab.PRECO = ConvertValue.ToDecimal("PRECO",D);
                Tab.DESCRICAO= ConvertValue.ToString("DESCRICAO", D);
                CalculaTotal();
            }
        }
        
        /// <summary>
        /// The key column is not among the written fields: Insert receives its name, and Update
        /// uses Tab's value in the where clause. Only QUANTIDADE goes through tratarDigitos;
        /// PRECOTOTAL is written exactly as it stands in Tab. On an exception the error is logged
        /// and false is returned, while Tab.SALVOU keeps its earlier value.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            try
            {
                sa.Clear(); 
                sa.Table = "PEDIDOITEMCOMPLEMENTO";
                sa.AddField("CODPEDIDOITEM",Tab.CODPEDIDOITEM);
                sa.AddField("CODBARRA",Tab.CODBARRA); 
                sa.AddField("QUANTIDADE", tratarDigitos(Tab.QUANTIDADE));
                sa.AddField("PRECO",Tab.PRECO);
                sa.AddField("PRECOTOTAL", Tab.PRECOTOTAL);
                sa.AddField("DESCRICAO", Tab.DESCRICAO);

                if (tp == enmCrud.Insert)
                {
                    Tab.SALVOU = sa.Insert("CODPEDIDOITEMCOMPLEMENTO");
                }
                else
                {
                    Tab.SALVOU = sa.Update(" where CODPEDIDOITEMCOMPLEMENTO = " + Tab.CODPEDIDOITEMCOMPLEMENTO);
                }
                
            }
            catch(Exception ex)
            {
                le.Save($"Ocorreu um erro ao tentar gravar os complementos do item: {Tab.CODPEDIDOITEM} na base de dados!",ex);
                return false;
            }

            return Tab.SALVOU;
        }

        /// <summary>
        /// Cuts a quantity to par.Geral.DigitsQtde decimal places. It uses ConvertValue.Trunc when
        /// the sales parameter asks for truncation, and banker's rounding otherwise; with 2 digits,
        /// 1.235 rounds to 1.24 and 1.225 to 1.22. Any exception returns the value unchanged.
        /// </summary>
        private decimal tratarDigitos(decimal valor)
        {
            try
            {
                if (par.Vendas.Truncar_Vlr_Prod)
                {
                    return ConvertValue.Trunc(valor, par.Geral.DigitsQtde);
                }
                else
                {
                    return Math.Round(valor, par.Geral.DigitsQtde, MidpointRounding.ToEven);
                }
            }
            catch
            {
                return valor;
            }
        }

        public void Assign(bsPEDIDOITEMCOMPLEMENTO bs)
        {
            Tab.Assign(bs.Tab);
        }
        
        /// <summary>
        /// Fills Tab from row index of the first table. Unlike Open, it reads the stored PRECOTOTAL
        /// rather than recomputing it.
        /// </summary>
        public void Preenche(DataSet D, int index)
        {
            Tab = new PEDIDOITEMCOMPLEMENTO();
            if((D.Tables.Count != 0) && (D.Tables[0].Rows.Count != 0))
            {
                Tab.CODPEDIDOITEMCOMPLEMENTO = ConvertValue.ToInt("CODPEDIDOITEMCOMPLEMENTO",index,D);
                Tab.CODPEDIDOITEM = ConvertValue.ToInt("CODPEDIDOITEM",index,D);
                Tab.CODBARRA = ConvertValue.ToString("CODBARRA",index,D);
                Tab.QUANTIDADE = ConvertValue.ToDecimal("QUANTIDADE",index,D);
                Tab.PRECO = ConvertValue.ToDecimal("PRECO",index,D);
                Tab.PRECOTOTAL = ConvertValue.ToDecimal("PRECOTOTAL",index,D);
                Tab.DESCRICAO = ConvertValue.ToString("DESCRICAO", index, D);
            }
        }

        /// <summary>
        /// Multiplies QUANTIDADE by PRECO. With truncation enabled the product keeps all its
        /// decimals, so 3 × 1.255 stays 3.765; otherwise ConvertValue.ToDecimal is asked to round
        /// it to 2 places. PEDIDOITEM.TOTALCOMPLEMENTOS sums the PRECOTOTAL values set here.
        /// </summary>
        public void CalculaTotal()
        {
            decimal tmpTotal = Tab.QUANTIDADE * Tab.PRECO;

            if(par.Vendas.Truncar_Vlr_Prod)
            {
                Tab.PRECOTOTAL = tmpTotal;
            }
            else
            {
                Tab.PRECOTOTAL = ConvertValue.ToDecimal(tmpTotal, enmCalcType.Round, 2);
            }            
        }
        #endregion 
    }
}
