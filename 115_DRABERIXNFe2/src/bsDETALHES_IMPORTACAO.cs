using System.Collections.Generic;
using System.Linq;
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Business object for ITEMIMPORTACAO that also loads and saves the item's additions.
    /// </summary>
    public class bsDETALHES_IMPORTACAO  : mdlCrud
    {        
        /// <summary>
        /// This constructor skips the base constructor that takes a connection, so db and sa are
        /// set only if the base sets them some other way.
        /// </summary>
        public bsDETALHES_IMPORTACAO()
        {
            //Instancia classes de campos da tabela
            Tab = new DETALHES_IMPORTACAO(); ;
        }
        public bsDETALHES_IMPORTACAO(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            //Instancia classes de campos da tabela
            Tab = new DETALHES_IMPORTACAO();
        }

        public DETALHES_IMPORTACAO Tab { get; set; }

        /// <summary>
        /// Recupera os dados atraves do identificador
        /// </summary>
        /// <param name="idItem"></param>
        public override void Open(int idItem)
        {

            // The parameter is the item id (IDITEM), not the import id.
            DataSet ds = base.db.AsDataset(" Select * from ITEMIMPORTACAO " +
                                           " where IDITEM = " + idItem.ToString());

            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {

                //Preenche classe Tabela
                Tab.IDITEM = ConvertValue.ToInt("IDITEM", ds);
                Tab.IDITEMIMPORTACAO = ConvertValue.ToInt("IDITEMIMPORTACAO", ds);
                Tab.NUMDOCIMPORTACAO = ConvertValue.ToString("NUMDOCIMPORTACAO", ds);
                // Dates are stored as short-date text in the current culture, for example
                // 05/03/2014 under pt-BR; Save writes this text back unchanged.
                Tab.DATAREGDOCIMPORTACAO = ConvertValue.ToDateTime("DATAREGDOCIMPORTACAO", ds).ToShortDateString();    
                Tab.LOCALDESEMBARACO = ConvertValue.ToString ("LOCALDESEMBARACO", ds);
                Tab.UFDESEMBARACO = ConvertValue.ToString ("UFDESEMBARACO", ds);
                Tab.DATADESEMBARACO = ConvertValue.ToDateTime("DATADESEMBARACO", ds).ToShortDateString();    
                Tab.CODEXPORTADOR = ConvertValue.ToString("CODEXPORTADOR", ds);
                Tab.UFTERCEIRO = ConvertValue.ToString("UFTERCEIRO", ds);
                Tab.CNPJ = ConvertValue.ToString("CNPJ", ds);
                Tab.TPINTERMEDIO = ConvertValue.ToInt("TPINTERMEDIO", ds);
                Tab.VAFRMM = ConvertValue.ToDecimal("VAFRMM", ds);
                Tab.TPVIATRANSP = ConvertValue.ToInt("TPVIATRANSP", ds);
                Tab.NFCI = ConvertValue.ToString("NFCI", ds);

                // The list is replaced on every successful load, so additions from an earlier load
                // are dropped.
                Tab.ADICOES = new List<ADICAO>();
                // The addition ids come from ITEMADICAO, where Save writes them, and are matched
                // against the import id that was just loaded.
                DataSet dsIM = base.db.AsDataset("SELECT IDITEMADICAO FROM ITEMADICAO WHERE IDITEMIMPORTACAO = " + Tab.IDITEMIMPORTACAO.ToString());

                if ((dsIM.Tables.Count != 0) && (dsIM.Tables[0].Rows.Count != 0))
                {
                    for (int i = 0; i < dsIM.Tables[0].Rows.Count; i++)
                    {
                        // Reads the id from row i, since the query can return several additions.
                        int idItemIm = ConvertValue.ToInt("IDITEMADICAO", i, dsIM);
                        // Every addition shares this object's connection and SqlAssistant.
                        bsADICAO DetalhesADI = new bsADICAO(base.db, base.sa);
                        DetalhesADI.Open(idItemIm);

                        // An int's ToString is never empty, so only a missing CODFABRICESTRANG
                        // excludes an addition.
                        if (!(string.IsNullOrEmpty(DetalhesADI.Tab.CODFABRICESTRANG) ||
                              string.IsNullOrEmpty(DetalhesADI.Tab.NUMADICAO.ToString()) ||
                              string.IsNullOrEmpty(DetalhesADI.Tab.NUMSEQADICAO.ToString())))

                            Tab.ADICOES.Add(DetalhesADI.Tab);
                    }
                }
            }
        }

        /// <summary>
        /// Atribui os valores da variavel bsDETALHES_IMPORTACAO na tabela
        /// </summary>
        /// <param name="bs"></param>
        public void Assign(bsDETALHES_IMPORTACAO bs)
        {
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
            base.sa.Table = "ITEMIMPORTACAO";
            base.sa.AddField("IDITEM", Tab.IDITEM);
            base.sa.AddField("IDITEMIMPORTACAO", Tab.IDITEMIMPORTACAO);
            base.sa.AddField("NUMDOCIMPORTACAO", Tab.NUMDOCIMPORTACAO);
            base.sa.AddField("DATAREGDOCIMPORTACAO", Tab.DATAREGDOCIMPORTACAO);
            base.sa.AddField("LOCALDESEMBARACO", Tab.LOCALDESEMBARACO);
            base.sa.AddField("UFDESEMBARACO", Tab.UFDESEMBARACO);
            base.sa.AddField("DATADESEMBARACO", Tab.DATADESEMBARACO);
            base.sa.AddField("CODEXPORTADOR", Tab.CODEXPORTADOR);
            base.sa.AddField("UFTERCEIRO", Tab.UFTERCEIRO);
            base.sa.AddField("CNPJ", Tab.CNPJ);
            base.sa.AddField("TPINTERMEDIO", Tab.TPINTERMEDIO);
            base.sa.AddField("VAFRMM", Tab.VAFRMM);
            base.sa.AddField("TPVIATRANSP", Tab.TPVIATRANSP);
            base.sa.AddField("NFCI", Tab.NFCI);

            bool salvou = false;
            int  id     = -1;
            // Saves the id before the insert replaces it; the delete below uses the id as it
            // stands after the insert or update.
            int  lastId = Tab.IDITEMIMPORTACAO;

            if (tp == enmCrud.Insert)
            {
                // After the insert, Tab.IDITEMIMPORTACAO holds the generated key, which the
                // additions inherit further down.
                salvou = base.sa.Insert(out id, "IDITEMIMPORTACAO");
                Tab.IDITEMIMPORTACAO = id;
            }
            else
            {
                salvou = base.sa.Update(" where IDITEMIMPORTACAO = " + Tab.IDITEMIMPORTACAO.ToString());
            }

            // The additions are rewritten only if the main record was saved.
            if (salvou)
            {
                //Limpa a tabela de itens para salvar somente os itens da ultima alteração.
                base.db.ToModify("Delete from ITEMADICAO where IDITEMIMPORTACAO =" + Tab.IDITEMIMPORTACAO.ToString());

                //SE OS DADOS DE DI FORAM INFORMADOS, VALIDA O RESTANTE.
                if (Tab.ADICOES.Count > 0)
                {
                    // Each addition is always inserted anew, so after Save the table holds exactly
                    // the current list.
                    foreach (ADICAO item in Tab.ADICOES)
                    {
                        bsADICAO bs = new bsADICAO (this.db, this.sa);
                        // Links the addition to the import id as it stands after the insert or
                        // update.
                        item.IDITEMIMPORTACAO  = Tab.IDITEMIMPORTACAO;
                        bs.Assign(item);
                        // A single failed insert makes the overall result false, yet the remaining
                        // additions are still attempted.
                        salvou &= bs.Save(enmCrud.Insert);
                    } 
                }
                                
            }            
            return salvou;
        }
    }
}
