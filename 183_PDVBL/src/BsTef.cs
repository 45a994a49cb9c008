using Draberix.Automacao.TEF;
using Draberix.Automacao.TEF.SoftwareExpress;
using Draberix.Solus.GB;

namespace PDV.BL
{
    public class BsTef
    {
        private ITEF it_tef;

        /// <summary>
        /// Implementação das funções de acesso ao TEF
        /// </summary>
        public ITEF It_tef
        {
            get { return it_tef; }
            set { it_tef = value; }
        }

        /// <summary>
        /// Carrega o Driver do equipamento
        /// </summary>
        public void CarregarDriver()
        {
            // Always creates a new CliSiTef, replacing any ITEF assigned earlier through It_tef.
            // Setting the property afterwards overrides it.
            it_tef = new CliSiTef();
        }
    }
}
