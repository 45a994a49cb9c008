using System.Collections.Generic;
using Draberix.Database;
using Draberix.Sql_Assistant ;
using Draberix.Class;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Import declaration data for one product item, holding its list of additions.
    /// </summary>
    public class DETALHES_IMPORTACAO
    {  
        public DETALHES_IMPORTACAO()
        {
            // Starts with an empty list so that Assign can call ADICOES.Clear without a null
            // check.
            ADICOES = new List<ADICAO>();
        }

        /// <summary>
        /// ID DA TABELA REFERENTE AOS DETALHES DO PRODUTO
        /// </summary>
        public int IDITEM { get; set; }

        /// <summary>
        /// IDENTIFICADOR DA TABELA
        /// </summary>
        public int IDITEMIMPORTACAO { get; set; }

        /// <summary>
        /// NUMDOCIMPORTACAO
        /// </summary>
        public string NUMDOCIMPORTACAO { get; set; }

        /// <summary>
        /// DATAREGDOCIMPORTACAO - VARCHAR(10)
        /// </summary>
        public string DATAREGDOCIMPORTACAO { get; set; }

        /// <summary>
        /// LOCALDESEMBARACO
        /// </summary>
        public string LOCALDESEMBARACO { get; set; }

        /// <summary>
        /// UFDESEMBARACO
        /// </summary>
        public string UFDESEMBARACO { get; set; }
        
        /// <summary>
        /// DATADESEMBARACO - VARCHAR(10)
        /// </summary>
        public string DATADESEMBARACO { get; set; }

        /// <summary>
        /// CODEXPORTADOR
        /// </summary>
        public string CODEXPORTADOR { get; set; }

        /// <summary>
        /// ADICOES DA IMPORTAÇÃO
        /// </summary>
        public List< ADICAO> ADICOES { get; set; }

        /// <summary>
        /// UF DO TERCEIRO
        /// </summary>
        public string UFTERCEIRO { get; set; }

        /// <summary>
        /// CNPJ NACIONAL - CNPJ DA IMPORTADORA, EMPRESA OU ENTIDADE ENCOMENDANTE
        /// </summary>
        public string CNPJ { get; set; }

        /// <summary>
        /// TPINTERMEDIO - 1 - Importação por conta própria 2 - Importação por conta e ordem 3 - Importação por encomenda
        /// </summary>
        public int TPINTERMEDIO { get; set; }

        /// <summary>
        /// VAFRMM - VAFRMM É OBRIGATÓRIO NO CASO DE IMPORTAÇÃO MARÍTIMA, OU PARA O TIPO DE TRANSPORTE FLUVIAL.
        /// </summary>
        public decimal VAFRMM { get; set; }

        /// <summary>
        /// TPVIATRANSP
        /// </summary>
        public int TPVIATRANSP { get; set; }

        /// <summary>
        /// NFCI - VERSÃO 2: PREENCHIMENTO OBRIGATÓRIO
        /// </summary>
        public string NFCI { get; set; }

        /// <summary>
        /// Atribui os valores da variavel bsDETALHES_IMPORTACAO na tabela
        /// </summary>
        /// <param name="tb"></param>
        public void Assign(DETALHES_IMPORTACAO tb)
        {
            // A null source leaves this instance unchanged, list included.
            if (tb != null)
            {
                this.IDITEM = tb.IDITEM;
                this.IDITEMIMPORTACAO = tb.IDITEMIMPORTACAO;
                this.NUMDOCIMPORTACAO = tb.NUMDOCIMPORTACAO;
                this.DATAREGDOCIMPORTACAO = tb.DATAREGDOCIMPORTACAO;
                this.LOCALDESEMBARACO = tb.LOCALDESEMBARACO;
                this.UFDESEMBARACO = tb.UFDESEMBARACO;
                this.DATADESEMBARACO = tb.DATADESEMBARACO;
                this.CODEXPORTADOR = tb.CODEXPORTADOR; ;
                this.UFTERCEIRO = tb.UFTERCEIRO;
                this.CNPJ = tb.CNPJ;
                this.TPINTERMEDIO = tb.TPINTERMEDIO;
                this.VAFRMM = tb.VAFRMM;
                this.TPVIATRANSP = tb.TPVIATRANSP;
                this.NFCI = tb.NFCI;

                // The list is rebuilt rather than appended to, so calling Assign twice gives no
                // duplicates.
                ADICOES.Clear();
                if (tb.ADICOES != null)
                {
                    foreach (ADICAO item in tb.ADICOES)
                    {
                        // Each addition is copied into a new object, so the two declarations never
                        // share ADICAO instances.
                        ADICAO tbADICAO = new ADICAO();
                        tbADICAO.Assign(item);
                        ADICOES.Add(tbADICAO);
                    }
                }

            }

        }

    }
}
