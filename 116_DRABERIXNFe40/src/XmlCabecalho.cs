/*
 * Builds the SOAP header message through XmlBase from the header template and schema, adding one
 * cabecMsg row to the nfeCabecMsg table.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe40
{
    public class XmlCabecalho : XmlBase
    {
        public XmlCabecalho(ConfigXml cfg)
            : base(cfg, TipoArquivo.cabecalho)
        {
            // No document child can be named "", so Retorno on this class finds no node and every
            // value it reads is empty.
            ReturnTable = "";
        }

        public void AddCabecalho(cabecMsg cab)
        {
            Add("nfeCabecMsg", cab);
        }

        public class cabecMsg
        {
            public cabecMsg(ConfigXml cfg)
            {
                // Copies the version when constructed, so create it after XmlCabecalho, whose base
                // constructor may reset it from the schema file name.
                VersaoDados = cfg.VersaoDados;
            }

            public string VersaoDados { get; set; }

            public string UF { get; set; }

        }
    }
}
