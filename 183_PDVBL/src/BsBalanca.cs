/*
 * Loads the scale driver that matches a model code and records the scale brand on the shared
 * terminal settings. CarregarDriver first clears the current driver, then, for a recognized code,
 * creates the matching IBP driver and writes "TOLEDO", "FILIZOLA" or "TOLEDOEXE" to
 * bsPdv.Pdv.MarcaBalanca. Callers read the result through the read-only It_balanca property.
 */
using Draberix.Automacao.Balanca;
using Draberix.Automacao.Balanca.Filizola;
using Draberix.Automacao.Balanca.Toledo;

namespace PDV.BL
{
    public class BsBalanca
    {
        /// <summary>
        /// Written only by CarregarDriver; null until a recognized code has been loaded.
        /// </summary>
        private IBP it_balanca;

        public IBP It_balanca => it_balanca;

        // Model codes (cad_pdv.it_balanca) FNC.realizaPesagem reads its weight rules by; the loads
        // (134, 050) make none of them yet.
        public string TOLEDO_POWER_4100 => "TLPOWER4100";
        public string TOLEDO_PRIX_3_FIT => "TLPRIX3FIT";
        public string TOLEDO_COMPRA_MAIS => "TLCOMPRAMAIS";
        public string FILIZOLA_ID09 => "FZID09";
        public string TOLEDO_PRIX_4_EVOLUTION => "TLPRIX4EVO";

        public void CarregarDriver(string it)
        {
            // Cleared first, so an unknown code never leaves the previous call's driver in place;
            // MarcaBalanca keeps its old value in that case.
            it_balanca = null;

            // Matching is exact and case-sensitive. A code outside these eight cases, including
            // the model-code strings above, leaves it_balanca null.
            switch (it)
            {
                case "TLGEN":
                    it_balanca = new TLP05BP();
                    bsPdv.Pdv.MarcaBalanca = "TOLEDO";
                    break;
                case "FZGEN":
                    it_balanca = new FZPCSCALEBP();
                    bsPdv.Pdv.MarcaBalanca = "FILIZOLA";
                    break;
                case "FZCS":
                    it_balanca = new FZCS15();
                    bsPdv.Pdv.MarcaBalanca = "FILIZOLA";
                    break;
                case "FZCS155G":
                    it_balanca = new FZCS155G();
                    bsPdv.Pdv.MarcaBalanca = "FILIZOLA";
                    break;
                case "FZMFC":
                    it_balanca = new FZMFCBP();
                    bsPdv.Pdv.MarcaBalanca = "FILIZOLA";
                    break;
                case "TL8217":
                    it_balanca = new TL8217BP();
                    bsPdv.Pdv.MarcaBalanca = "TOLEDO";
                    break;
                case "TLPRIX3":
                    it_balanca = new TLPRIX3BP();
                    bsPdv.Pdv.MarcaBalanca = "TOLEDO";
                    break;
                case "TLEXE":
                    it_balanca = new TLEXE();
                    // This code gets its own brand value, so code that reads MarcaBalanca can tell
                    // it apart from the other Toledo drivers.
                    bsPdv.Pdv.MarcaBalanca = "TOLEDOEXE";
                    break;
            }
        }
    }
}
