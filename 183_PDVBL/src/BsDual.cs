/*
 * Picks and creates the receipt printer driver from a model code. The driver is exposed through
 * It_ecnf, and as a side effect a brand label is stored in bsPdv.Pdv.MarcaDual. CarregarDriver
 * must run before It_ecnf is used, since until then the property returns null. Each call replaces
 * both the previous driver and the previous label.
 */
using Draberix.Automacao.Dual;

//Drivers
using Draberix.Automacao.Dual.Simulador;
using Draberix.Automacao.Dual.Bematech;
using Draberix.Automacao.Dual.Bematech2100;
using Draberix.Automacao.Dual.Bematech2500;
using Draberix.Automacao.Dual.BematechEscPos;
using Draberix.Automacao.Dual.Daruma;
using Draberix.Automacao.Dual.Dascom;
using Draberix.Automacao.Dual.Dimep;
using Draberix.Automacao.Dual.Elgin;
using Draberix.Automacao.Dual.Epson88;
using Draberix.Automacao.Dual.Epson88V;
using Draberix.Automacao.Dual.Hprt;
using Draberix.Automacao.Dual.Perto;
using Draberix.Automacao.Dual.Tanca;
using Draberix.Automacao.Dual.Sweda;
using Draberix.Automacao.Dual.EscPos;


using Draberix.Automacao.Dual.DarumaEscPos;

namespace PDV.BL
{
    public class BsDual
    {
        /// <summary>
        /// Holds the current driver. It is replaced on every CarregarDriver call and can only be
        /// read from outside.
        /// </summary>
        IDUAL it_ecnf;
        public IDUAL It_ecnf
        {
            get { return it_ecnf; }
        }

        /// <summary>
        /// Maps a model code to a driver. Several codes share one driver class, and some codes use
        /// the same class with different constructor arguments: BMMP100 and BMMP4000 both build
        /// BMMP2032, with 7 and 5 respectively.
        /// </summary>
        public void CarregarDriver(string classe)
        {
            // Every branch below, default included, assigns a new driver, so It_ecnf is never null
            // once this method returns.
            it_ecnf = null;
            switch (classe)
            {
                case "BMMP100":                                         //bematech
                    it_ecnf = new BMMP2032(7, true);
                    bsPdv.Pdv.MarcaDual = "BEMATECH";
                    break;
                case "BMMP2100"://MP21TH                                //bematech
                    it_ecnf = new BEMA21();
                    bsPdv.Pdv.MarcaDual = "BEMATECH";
                    break;
                case "BMMP2500"://MP20mi e MP25                         //bematech
                    it_ecnf = new BEMA25();
                    bsPdv.Pdv.MarcaDual = "BEMATECH";
                    break;
                case "BMMP4000"://MP40TH e MP10mi                       //bematech
                    it_ecnf = new BMMP2032(5, true);
                    bsPdv.Pdv.MarcaDual = "BEMATECH";
                    break;
                // The label is not always the plain maker name. This model gets BEMATECHESCPOS,
                // and EPSONV and TANCA650 below work the same way, so MarcaDual tells these models
                // apart from others of the same maker.
                case "BMMP4200"://MP4200TH                              //bematech
                    it_ecnf = new BEMANFESCPOS();
                    bsPdv.Pdv.MarcaDual = "BEMATECHESCPOS";
                    break;
                case "DRGEN":   //DARUMA FS345, FS2000                  //daruma
                    it_ecnf = new DRFRDUAL(true);
                    bsPdv.Pdv.MarcaDual = "DARUMA";
                    break;
                case "DSGEN":   // DASCOM DT-230                        //dascom
                    it_ecnf = new DT230();
                    bsPdv.Pdv.MarcaDual = "DASCOM";
                    break;
                case "DMPGEN":                                          //dimep
                    it_ecnf = new DP250();
                    bsPdv.Pdv.MarcaDual = "DIMEP";
                    break;
                // EGI7 falls through to EGI9 and gets the same driver and label.
                case "EGI7":
                case "EGI9":    // ELGIN I7                             //elgin
                    it_ecnf = new EGI9();
                    bsPdv.Pdv.MarcaDual = "ELGIN";
                    break;
                // EGVOX and EGVOX+ build the same class and differ only in the boolean passed to
                // its constructor.
                case "EGVOX":  // ELGIN i9 (VOX)                          //elgin vox
                    it_ecnf = new EGVOX(false);
                    bsPdv.Pdv.MarcaDual = "ELGIN";
                    break;
                case "EGVOX+": // ELGIN i9 (VOX)                          //elgin vox
                    it_ecnf = new EGVOX(true);
                    bsPdv.Pdv.MarcaDual = "ELGIN";
                    break;
                // Three codes fall through to a single EP88 driver with the EPSON label. TM88V is
                // handled separately below with its own class and label.
                case "EPGEN"://EPSON TM88II                             //epson88
                case "EPT88IVGEN":  // EPSON TM88IV
                case "EPT20GEN":    // EPSON TM20                       //epson88
                    it_ecnf = new EP88();
                    bsPdv.Pdv.MarcaDual = "EPSON";
                    break;
                case "EPT88VGEN":  // EPSON TM88V                       //epson88v
                    it_ecnf = new EP88V();
                    bsPdv.Pdv.MarcaDual = "EPSONV";
                    break;
                case "HPRGEN":  // HPRT TSP650                         //hprt
                    it_ecnf = new HprtDual();
                    bsPdv.Pdv.MarcaDual = "HPRT";
                    break;
                case "PRTGEN": // PERTO PRT100                         //perto
                    it_ecnf = new PRT();
                    bsPdv.Pdv.MarcaDual = "PERTO";
                    break;
                case "TC650":                                           //tanca 650
                    it_ecnf = new TC650();
                    bsPdv.Pdv.MarcaDual = "TANCA650";
                    break;
                case "TC825": // TANCA TP-825                           //tanca 825
                    it_ecnf = new TC825();
                    bsPdv.Pdv.MarcaDual = "TANCA";
                    break;
                case "SWGEN":  // Sweda SI-300                          //sweda
                    it_ecnf = new SW300();
                    bsPdv.Pdv.MarcaDual = "SWEDA";
                    break;
                // The namespace is written out in full, so this names the ESCPOS class in the
                // EscPos namespace explicitly.
                case "ESCPOS":                                          //escpos - voit
                    it_ecnf = new Draberix.Automacao.Dual.EscPos.ESCPOS();
                    bsPdv.Pdv.MarcaDual = "ESCPOS";
                    break;
                case "DR7NFESCPOS":                                    //daruma escpos
                    it_ecnf = new DR7NFESCPOS();
                    bsPdv.Pdv.MarcaDual = "DARUMAESCPOS";
                    break;


                // Any code not listed, including an empty string or null (a null switch value
                // matches no case), falls back to the simulator. A mistyped code therefore does
                // not fail here but yields SIMULADOR.
                default:
                    it_ecnf = new SIMUDUAL();
                    bsPdv.Pdv.MarcaDual = "SIMULADOR";
                    break;
            }
        }
    }
}
