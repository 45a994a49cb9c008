/*
 * Turns a configuration code into an ECF driver object and records the matching brand name in the
 * shared bsPdv.Pdv.MarcaEcf. CarregarDriver must run before It_ecf is used. It discards any
 * earlier driver and stores the new one in it_ecf, which callers read through the getter-only
 * It_ecf. Codes that match no case fall through to the simulator driver, whose constructor reads
 * exibeEmulador, so that flag has to be set first. InfoEcf and formasPagtoEcf are plain holders
 * that this class never fills.
 */
using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Bematech;
using Draberix.Automacao.ECF.Daruma;
using Draberix.Automacao.ECF.Elgin;
using Draberix.Automacao.ECF.Epson;
using Draberix.Automacao.ECF.Simulador;
using Draberix.Automacao.ECF.Sweda;
using System;


namespace PDV.BL
{
    public class BsEcf
    {
        /// <summary>
        /// Passed by value to the simulator's constructor, and only in the default branch, so
        /// changing it after CarregarDriver does not affect a simulator that already exists.
        /// </summary>
        public bool exibeEmulador = true;

        //Propriedade para guardar o retorno
        public Draberix.Automacao.ECF.InformacaoIF InfoEcf { get; set; }

        //Propriedade que guarda as formdas de pagamento configuradas no caixa.
        public String[] formasPagtoEcf { get; set; }

        /// <summary>
        /// Null until CarregarDriver runs. Callers see it only through It_ecf, so replacing the
        /// driver means calling CarregarDriver again.
        /// </summary>
        private Draberix.Automacao.ECF.IECF it_ecf;
        public Draberix.Automacao.ECF.IECF It_ecf
        {
            get
            {
                return it_ecf;
            }
        }
        public void CarregarDriver(string classe)
        {
            // Cleared first, so if a driver constructor throws, no driver from an earlier call is
            // left behind.
            it_ecf = null;
            switch (classe)
            {
                #region Mapeamento DARUMA
                case "DRGEN":
                    it_ecf = new Draberix.Automacao.ECF.Daruma.DRFRECF();
                    // Each branch also writes the brand to bsPdv.Pdv as a side effect, so MarcaEcf
                    // always reflects the last driver loaded.
                    bsPdv.Pdv.MarcaEcf = "DARUMA"; 
                    break;
                case "DRFS600":
                    it_ecf = new Draberix.Automacao.ECF.Daruma.DRFS600ECF();
                    bsPdv.Pdv.MarcaEcf = "DARUMA";
                    break;
                case "DRFS700":
                    it_ecf = new Draberix.Automacao.ECF.Daruma.DRFS700ECF();
                    bsPdv.Pdv.MarcaEcf = "DARUMA"; 
                    break;
                #endregion

                #region Mapeamento ELGIN
                case "EGGEN":
                    it_ecf = new Draberix.Automacao.ECF.Elgin.EGFRECF();
                    bsPdv.Pdv.MarcaEcf = "ELGIN";
                    break;
                case "EGK1E":
                    it_ecf = new Draberix.Automacao.ECF.Elgin.EGK1EECF();
                    bsPdv.Pdv.MarcaEcf = "ELGIN";
                    break;
                #endregion

                #region Mapeamento SWEDA
                // These nine model codes share one driver class and one brand.
                case "SW100":
                case "SW120":
                case "SW200":
                case "SW71":
                case "SW73":
                case "SW75":
                case "SW76":
                case "SW91":
                case "SWGEN":
                    it_ecf = new Draberix.Automacao.ECF.Sweda.SWCVECF();
                    bsPdv.Pdv.MarcaEcf = "SWEDA"; 
                    break;
                #endregion

                #region Mapeamento BEMATECH
                case "BMGEN":
                    it_ecf = new Draberix.Automacao.ECF.Bematech.BemaECF();
                    bsPdv.Pdv.MarcaEcf = "BEMATECH"; 
                    break;
                case "BM2100":
                    it_ecf = new Draberix.Automacao.ECF.Bematech.BemaECF2100();
                    bsPdv.Pdv.MarcaEcf = "BEMATECH"; 
                    break;
                #endregion

                #region Mapeamento EPSON
                case "EPGEN":
                    it_ecf = new Draberix.Automacao.ECF.Epson.EPTMT81F();
                    bsPdv.Pdv.MarcaEcf = "EPSON"; 
                    break;
                #endregion

                // Null, empty and unrecognized codes all end here, so a mistyped configuration
                // code selects the simulator instead of failing.
                default:
                    it_ecf = new Draberix.Automacao.ECF.Simulador.SIMUECF(exibeEmulador);
                    bsPdv.Pdv.MarcaEcf = "SIMULADOR";
                    break;
            }
        }
    }
}
