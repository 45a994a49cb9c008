/*
 * Maps the CMTCOMANDAS table, one row per comanda with its enabled flag, status and money values,
 * and wraps its reads and writes. bsCMTCOMANDAS keeps the current record in Tab: Open loads it by
 * CODCOMANDA and Save inserts or updates every column. Excluir, HabilitaComandas and the Define
 * methods each delete the row, or update a single column of it, for the code held in
 * Tab.CODCOMANDA. ListaComandas reads every row ordered by code, with the money columns cast to
 * two decimals in SQL, into a list owned by the instance.
 */
using System;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;
using System.Data;
using System.Collections.Generic;

namespace Draberix.Config
{
    public class CMTCOMANDAS
    {
        public CMTCOMANDAS() { }

        public Int32 CODCOMANDA { get; set; }
        public Boolean HABILITADO { get; set; }
        public Int32 STATUS { get; set; }
        public Decimal VLRDESCONTO { get; set; }
        public Decimal PERCDESCONTO { get; set; }
        public Decimal VLRLIMITE { get; set; }// Limite de compras comanda
        public Decimal VLRCONSUMACAO { get; set; }// A pagar comanda
        public Decimal VLRCOUVERT { get; set; }
    }

    public class bsCMTCOMANDAS : mdlCrud
    {
        /// <summary>
        /// Shared by every ListaComandas call. It is cleared and refilled, so a list returned
        /// earlier changes when the method runs again.
        /// </summary>
        private List<CMTCOMANDAS> listaComandas = new List<CMTCOMANDAS>();

        public bsCMTCOMANDAS(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa) { this.Tab = new CMTCOMANDAS(); }

        /// <summary>
        /// Tab stays null with this constructor, so methods that read Tab need the other one.
        /// ListaComandas uses Global.Db.Dados and not db.
        /// </summary>
        public bsCMTCOMANDAS() { }

        // TEM QUE EXISTIR SEMPRE!!!
        public CMTCOMANDAS Tab { get; set; }

        // --------------------------------------------------------------------        
        // E.: Abre o registro de acordo com o id informado para visualizar     
        // --------------------------------------------------------------------        
        public override void Open(int id)
        {
            String strSql = "SELECT CODCOMANDA, HABILITADO, STATUS, VLRDESCONTO, PERCDESCONTO, VLRLIMITE, VLRCONSUMACAO, VLRCOUVERT FROM CMTCOMANDAS WHERE CODCOMANDA=" + id;
            DataSet ds = db.AsDataset(strSql);
            // If no row matches, Tab keeps its previous values.
            if (ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                Tab.CODCOMANDA = ConvertValue.ToInt("CODCOMANDA", ds);
                Tab.HABILITADO = ConvertValue.ToBool("HABILITADO", ds);
                Tab.STATUS = ConvertValue.ToInt("STATUS", ds);
                Tab.VLRDESCONTO = ConvertValue.ToDecimal("VLRDESCONTO", ds);
                Tab.PERCDESCONTO = ConvertValue.ToDecimal("PERCDESCONTO", ds);
                Tab.VLRLIMITE = ConvertValue.ToDecimal("VLRLIMITE", ds);
                Tab.VLRCONSUMACAO = ConvertValue.ToDecimal("VLRCONSUMACAO", ds);
                Tab.VLRCOUVERT = ConvertValue.ToDecimal("VLRCOUVERT", ds);
                
            }
        }

        // --------------------------------------------------------------------        
        // E.: insere ou altera dependendo do parâmetro informado.              
        // --------------------------------------------------------------------        
        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "CMTCOMANDAS";
            // CODCOMANDA is written explicitly, so an insert takes its key from Tab instead of
            // generating one.
            sa.AddField("CODCOMANDA", Tab.CODCOMANDA);
            sa.AddField("HABILITADO", Tab.HABILITADO);
            sa.AddField("STATUS", Tab.STATUS);
            sa.AddField("VLRDESCONTO", Tab.VLRDESCONTO);
            sa.AddField("PERCDESCONTO", Tab.PERCDESCONTO);
            sa.AddField("VLRLIMITE", Tab.VLRLIMITE);
            sa.AddField("VLRCONSUMACAO", Tab.VLRCONSUMACAO);
            sa.AddField("VLRCOUVERT", Tab.VLRCOUVERT);

            Boolean ret = false;
            if (tp == enmCrud.Insert) // inserir
            {
                ret = sa.Insert();
            }
            else // alterar
            {
                // Writes every column, CODCOMANDA included, to the row matching the current Tab
                // code.
                ret = sa.Update(" WHERE CODCOMANDA = " + Tab.CODCOMANDA);
            }

            return ret;
        }

        public Boolean Excluir(Int32 cod)
        {
            Boolean ret = false;

            sa.Clear();
            sa.Table = "CMTCOMANDAS";
           
            // Deletes the row whose code is in Tab.CODCOMANDA, so Tab must be set first.
            ret = sa.Delete("WHERE CODCOMANDA = " + Tab.CODCOMANDA);

            return ret;
        }

        public Boolean HabilitaComandas(Int32 cod)
        {
            Boolean ret = false;

            sa.Clear();
            sa.Table = "CMTCOMANDAS";
            // Writes only HABILITADO from Tab and leaves the other columns as they are.
            sa.AddField("HABILITADO", Tab.HABILITADO);

            ret = sa.Update("WHERE CODCOMANDA = " + Tab.CODCOMANDA);

            return ret;
        }


        public Boolean DefineLimite(Int32 cod)
        {
            Boolean ret = false;

            sa.Clear();
            sa.Table = "CMTCOMANDAS";
            // Writes only VLRLIMITE, taken from Tab, to the row selected by Tab.CODCOMANDA.
            sa.AddField("VLRLIMITE", Tab.VLRLIMITE);

            ret = sa.Update("WHERE CODCOMANDA = " + Tab.CODCOMANDA);

            return ret;
        }

        //DEFINE VALOR A PAGAR COMANDA
        public Boolean DefineConsumacao(Int32 cod)
        {
            Boolean ret = false;

            sa.Clear();
            sa.Table = "CMTCOMANDAS";
            // Writes only VLRCONSUMACAO from Tab, to the row selected by Tab.CODCOMANDA.
            sa.AddField("VLRCONSUMACAO", Tab.VLRCONSUMACAO);

            ret = sa.Update("WHERE CODCOMANDA = " + Tab.CODCOMANDA);

            return ret;
        }
        //DEFINE VALOR COUVERT
        public Boolean DefineCouvert(Int32 cod)
        {
            Boolean ret = false;

            sa.Clear();
            sa.Table = "CMTCOMANDAS";
            // Writes only VLRCOUVERT from Tab, to the row selected by Tab.CODCOMANDA.
            sa.AddField("VLRCOUVERT", Tab.VLRCOUVERT);

            ret = sa.Update("WHERE CODCOMANDA = " + Tab.CODCOMANDA);

            return ret;
        }


        public List<CMTCOMANDAS> ListaComandas()
        {
            // The CASTs make the database return the money and percent values with two decimal
            // places, so the list never carries more precision than that.
            string strUpdate =
                " SELECT CODCOMANDA, HABILITADO, STATUS, CAST(VLRDESCONTO AS DECIMAL(15,2)) AS VLRDESCONTO, CAST(PERCDESCONTO AS DECIMAL(9,2)) AS PERCDESCONTO, CAST(VLRLIMITE AS NUMERIC(15,2)) AS VLRLIMITE, CAST(VLRCONSUMACAO AS NUMERIC(15,2)) AS VLRCONSUMACAO, CAST(VLRCOUVERT AS NUMERIC(15,2)) AS VLRCOUVERT  FROM CMTCOMANDAS";
            string strWhere = " ORDER BY CODCOMANDA";

            // Queries Global.Db.Dados rather than the instance's db, so this works with either
            // constructor.
            DataSet ds = Global.Db.Dados.AsDataset(strUpdate + strWhere);

            listaComandas.Clear();
            // Expects the query to return a table. Row i fills the item just added at the same
            // index.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                listaComandas.Add(new CMTCOMANDAS());
                listaComandas[i].CODCOMANDA = ConvertValue.ToInt("CODCOMANDA", i, ds);
                listaComandas[i].VLRLIMITE = ConvertValue.ToDecimal("VLRLIMITE", i, ds);
                listaComandas[i].VLRCONSUMACAO = ConvertValue.ToDecimal("VLRCONSUMACAO", i, ds);
                listaComandas[i].HABILITADO = ConvertValue.ToBool("HABILITADO", i, ds);
                listaComandas[i].STATUS = ConvertValue.ToInt("STATUS", i, ds);
                listaComandas[i].PERCDESCONTO = ConvertValue.ToDecimal("PERCDESCONTO", i, ds);
                listaComandas[i].VLRDESCONTO = ConvertValue.ToDecimal("VLRDESCONTO", i, ds);
                listaComandas[i].VLRCOUVERT = ConvertValue.ToDecimal("VLRCOUVERT", i, ds);
            }
            return listaComandas;
        }



    }
}
