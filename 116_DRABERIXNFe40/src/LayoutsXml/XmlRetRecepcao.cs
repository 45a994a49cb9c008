    /*
     * Builds the receipt-status query. consReciNFe holds the data version and environment from
     * ConfigXml plus a receipt number. AddStatus registers it for the consReciNFe table, and the
     * constructor names retConsReciNFe as the return table.
     */
    using DRABERIX.NFe40.Classes;

namespace DRABERIX.NFe40.LayoutsXml
{
    public class XmlRetRecepcao : XmlBase
    {
        #region Construtores

        public XmlRetRecepcao(ConfigXml cfg)
            : base(cfg, Classes.Enumerados.TipoArquivo.RetRecepcao)
        {
            //
            // Nome da tabela
            //
            ReturnTable = "retConsReciNFe";
        }

        #endregion

        public void AddStatus(consReciNFe ret)
        {
            Add("consReciNFe", ret);
        }

        //
        // Classe interna
        //
        public class consReciNFe
        {
            public consReciNFe(ConfigXml cfg, string aNrRecibo)
            {
                Versao = cfg.VersaoDados;
                // producao maps to "1"; any other environment maps to "2".
                Ambiente = cfg.Ambiente == Classes.Enumerados.TipoAmbiente.producao ? "1" : "2";
                NrRecibo = aNrRecibo;
            }

            #region Propriedades do XML do Servico Consulta Situacao Recibo

            public string Versao { get; set; }
            public string Ambiente { get; set; }
            public string NrRecibo { get; set; }

            #endregion
        }
    }
}
