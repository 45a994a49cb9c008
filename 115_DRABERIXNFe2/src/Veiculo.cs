using System.Linq;
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe2
{    
    /// <summary>
    /// Vehicle details for one invoice item, linked through ID_ITEM.
    /// </summary>
    public class VEICULO
    {
        /// <summary>
        /// Leaves all fields at their defaults.
        /// </summary>
        public VEICULO ()
        {
             
        }
        /// <summary>
        /// IDENTIFICADOR DA TABELA
        /// </summary>
        public int ID_VEICULO { get; set; }

        /// <summary>
        /// IDENTIFICADOR DO ITEM - RELACIONADO A TABELA NFFATITEM
        /// </summary>
        public int ID_ITEM { get; set; }

        /// <summary>
        /// TIPO DE OPERACAO - campo TPOP
        /// </summary>
        public int TIPOOPERACAO { get; set; }

        /// <summary>
        /// TIPO DE VEICULO
        /// </summary>
        public string TIPOVEICULO { get; set; }

        /// <summary>
        /// COMBUSTIVEL
        /// </summary>
        public int COMBUSTIVEL { get; set; }

        /// <summary>
        /// CONDICAO VEICULO
        /// </summary>
        public int CONDVEICULO { get; set; }

        /// <summary>
        /// NUMERO DO MOTOR
        /// </summary>
        public string NUMMOTOR { get; set; }

        /// <summary>
        /// CHASSI
        /// </summary>
        public string CHASSI { get; set; }

        /// <summary>
        /// CILINDRADAS
        /// </summary>
        public string CILINDRADAS { get; set; }

        /// <summary>
        /// POTÊNCIA
        /// </summary>
        public string POTENCIA { get; set; }

        /// <summary>
        /// PESO LIQUIDO
        /// </summary>
        public decimal PESOLIQ { get; set; }

        /// <summary>
        /// ANO DE FABRICAÇÃO
        /// </summary>
        public string ANOFAB { get; set; }

        /// <summary>
        /// ANO DO MODELO
        /// </summary>
        public string ANOMOD { get; set; }

        /// <summary>
        /// NUMERO DE SERIE
        /// </summary>
        public string NUMSERIE { get; set; }

        /// <summary>
        /// CAPACIDADE DE TRACAO DO VEICULO
        /// </summary>
        public decimal TRACAOMAX { get; set; }

        /// <summary>
        /// DISTANCIA ENTRE EIXOS
        /// </summary>
        public string DISTEIXOS { get; set; }

        /// <summary>
        /// LOTAÇÃO DO VEICULO
        /// </summary>
        public int LOTACAO { get; set; }

        /// <summary>
        /// DESCRIÇÃO DA COR DA MONTADORA
        /// </summary>
        public string DESCCOR { get; set; }

        /// <summary>
        /// CODIGO DE COR DA MONTADORA
        /// </summary>
        public string CODCORMONT { get; set; }

        /// <summary>
        /// TIPO ESPECIE DO VEICULO
        /// </summary>
        public string ESPECIE { get; set; }

        /// <summary>
        /// RESTRIÇÃO
        /// </summary>
        public int RESTRICAO { get; set; }

        /// <summary>
        /// CONDIÇÃO DO VIN
        /// </summary>
        public string CONDVIN { get; set; }

        /// <summary>
        /// PESO BRUTO
        /// </summary>
        public decimal PESOBRUTO { get; set; }

        /// <summary>
        /// CODIGO DA MARCA DO MODELO
        /// </summary>
        public string CODMARCAMOD{ get; set; }

        /// <summary>
        /// TIPO DE PINTURA SEGUNDO O ENUMERADO DA RECEITA
        /// </summary>
        public string TIPOPINTURA { get; set; }

        /// <summary>
        /// CODIGO DA DENATRAM DE COR
        /// </summary>
        public string CODCORDENATRAN { get; set; }

        /// <summary>
        /// Atribui os valores da variavel bsVEICULO na tabela
        /// </summary>
        /// <param name="tb"></param>
        public void Assign (VEICULO tb)
        {
            // ID_VEICULO is copied even though Open and Save never use it.
            this.ID_VEICULO = tb.ID_VEICULO;
            this.ID_ITEM  = tb.ID_ITEM;
            this.ANOFAB = tb.ANOFAB;
            this.ANOMOD = tb.ANOMOD;
            this.CHASSI = tb.CHASSI;
            this.CILINDRADAS = tb.CILINDRADAS;
            this.CODCORDENATRAN = tb.CODCORDENATRAN;
            this.CODCORMONT = tb.CODCORMONT;
            this.CODMARCAMOD = tb.CODMARCAMOD;
            this.COMBUSTIVEL = tb.COMBUSTIVEL;
            this.CONDVEICULO = tb.CONDVEICULO;
            this.CONDVIN = tb.CONDVIN;
            this.DESCCOR = tb.DESCCOR;
            this.DISTEIXOS = tb.DISTEIXOS;
            this.ESPECIE = tb.ESPECIE;
            this.LOTACAO = tb.LOTACAO;
            this.NUMMOTOR = tb.NUMMOTOR;
            this.NUMSERIE = tb.NUMSERIE;
            this.PESOBRUTO = tb.PESOBRUTO;
            this.PESOLIQ = tb.PESOLIQ;
            this.POTENCIA = tb.POTENCIA;
            this.RESTRICAO = tb.RESTRICAO;
            this.TIPOOPERACAO = tb.TIPOOPERACAO;
            this.TIPOPINTURA = tb.TIPOPINTURA;
            this.TIPOVEICULO = tb.TIPOVEICULO;
            this.TRACAOMAX = tb.TRACAOMAX;

        }
    }

    /// <summary>
    /// Business object for vehicle data; Open and Save use the VEICULOS table keyed by ID_ITEM.
    /// </summary>
    public class bsVEICULO :mdlCrud
    {
        /// <summary>
        /// Creates an empty Tab so Assign and Save can be called before Open.
        /// </summary>
        public bsVEICULO(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            //Instancia classes de campos da tabela
            Tab = new VEICULO();            
        }

        public VEICULO Tab { get; set; }

        /// <summary>
        /// Recupera os dados atraves do identificador
        /// </summary>
        /// <param name="id"></param>
        public override void Open(int id)
        {
            // Reads the VEICULOS table by ID_ITEM, as written by Save.
            DataSet ds = base.db.AsDataset(" Select * from VEICULOS " +
                                           " where ID_ITEM = " + id.ToString());

            // When no row is found, Tab keeps its earlier values.
            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                //Preenche classe Tabela
                Tab.ID_ITEM = ConvertValue.ToInt("ID_ITEM", ds);
                Tab.ANOFAB = ConvertValue.ToString("ANO_FABRICACAO", ds);
                Tab.ANOMOD = ConvertValue.ToString("ANO_MODELO", ds);
                Tab.CHASSI = ConvertValue.ToString("CHASSI", ds);
                Tab.CILINDRADAS = ConvertValue.ToString("CILINDRADAS", ds);
                // The COD_CORES column holds CODCORDENATRAN.
                Tab.CODCORDENATRAN = ConvertValue.ToString("COD_CORES", ds);
                Tab.CODCORMONT = ConvertValue.ToString("COD_COR_MONTADORA", ds);
                Tab.CODMARCAMOD = ConvertValue.ToString("COD_MARCA_MODELO", ds);
                Tab.COMBUSTIVEL = ConvertValue.ToInt("COD_TIPO_COMBUSTIVEL", ds);
                Tab.CONDVEICULO = ConvertValue.ToInt("CONDICAO_VEICULO", ds);
                Tab.CONDVIN = ConvertValue.ToString("CONDICAO_VIN", ds);
                Tab.DESCCOR = ConvertValue.ToString("DESC_COR_MONTADORA", ds);
                // The DISTANCIA column holds DISTEIXOS.
                Tab.DISTEIXOS = ConvertValue.ToString("DISTANCIA", ds);
                Tab.ESPECIE = ConvertValue.ToString("COD_ESPECIE_VEICULO", ds);
                Tab.LOTACAO = ConvertValue.ToInt("LOTACAO", ds);
                Tab.NUMMOTOR = ConvertValue.ToString("NUMERO_MOTOR", ds);
                Tab.NUMSERIE = ConvertValue.ToString("NUMERO_SERIE", ds);
                Tab.PESOBRUTO = ConvertValue.ToDecimal("PESO_BRUTO", ds);
                Tab.PESOLIQ = ConvertValue.ToDecimal("PESO_LIQUIDO", ds);
                Tab.POTENCIA = ConvertValue.ToString("POTENCIA", ds);
                Tab.RESTRICAO = ConvertValue.ToInt("RESTRICAO", ds);
                Tab.TIPOOPERACAO = ConvertValue.ToInt("TIPO_OPERACAO", ds);
                Tab.TIPOPINTURA = ConvertValue.ToString("TIPO_PINTURA", ds);
                Tab.TIPOVEICULO = ConvertValue.ToString("COD_TIPO_VEICULO", ds);
                Tab.TRACAOMAX = ConvertValue.ToDecimal("CAPAC_MAX_TRACAO", ds);

            }
        }

        /// <summary>
        /// Atribui os valores da variavel bsVeiculo na tabela
        /// </summary>
        /// <param name="bs"></param>
        public void Assign(bsVEICULO bs)
        {
            // Copies values into the existing Tab instead of replacing the reference.
            Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// Salva os dados da classe Tabela
        /// </summary>
        /// <param name="tp"></param>
        /// <returns></returns>
        public override bool Save(enmCrud tp)
        {
            //Prepara string SQL de instrução
            base.sa.Clear();
            // ID_VEICULO is never written, so the row is identified only by the item.
            base.sa.Table = "VEICULOS";
            base.sa.AddField("ID_ITEM", Tab.ID_ITEM);
            base.sa.AddField("TIPO_OPERACAO", Tab.TIPOOPERACAO);
            base.sa.AddField("CHASSI", Tab.CHASSI);
            base.sa.AddField("COD_COR_MONTADORA", Tab.CODCORMONT);
            base.sa.AddField("DESC_COR_MONTADORA", Tab.DESCCOR);
            base.sa.AddField("POTENCIA", Tab.POTENCIA);
            base.sa.AddField("CILINDRADAS", Tab.CILINDRADAS);
            base.sa.AddField("PESO_LIQUIDO", Tab.PESOLIQ);
            base.sa.AddField("PESO_BRUTO", Tab.PESOBRUTO);
            base.sa.AddField("NUMERO_SERIE", Tab.NUMSERIE);
            base.sa.AddField("COD_TIPO_COMBUSTIVEL", Tab.COMBUSTIVEL);
            base.sa.AddField("NUMERO_MOTOR", Tab.NUMMOTOR);
            base.sa.AddField("CAPAC_MAX_TRACAO", Tab.TRACAOMAX);
            base.sa.AddField("DISTANCIA", Tab.DISTEIXOS);
            base.sa.AddField("ANO_MODELO", Tab.ANOMOD);
            base.sa.AddField("ANO_FABRICACAO", Tab.ANOFAB);
            base.sa.AddField("TIPO_PINTURA", Tab.TIPOPINTURA);
            base.sa.AddField("COD_TIPO_VEICULO", Tab.TIPOVEICULO);
            base.sa.AddField("COD_ESPECIE_VEICULO", Tab.ESPECIE);
            base.sa.AddField("CONDICAO_VIN", Tab.CONDVIN);
            base.sa.AddField("CONDICAO_VEICULO", Tab.CONDVEICULO);
            base.sa.AddField("COD_MARCA_MODELO", Tab.CODMARCAMOD);
            base.sa.AddField("COD_CORES", Tab.CODCORDENATRAN);
            base.sa.AddField("LOTACAO", Tab.LOTACAO);
            base.sa.AddField("RESTRICAO", Tab.RESTRICAO);

            bool salvou = false;
            // An insert with no key in return; ID_VEICULO stays as it was.
            if (tp == enmCrud.Insert)
            {
                salvou = base.sa.Insert();
            }
            else
            {
                // The update filters on ID_ITEM, the same field that is inserted.
                salvou = base.sa.Update(" where ID_ITEM = " + Tab.ID_ITEM.ToString());
            }
            
            return salvou;
        }
    }
}
