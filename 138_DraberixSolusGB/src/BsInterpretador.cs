/*
 * Translates a device brand, and for dual printers also the model, into a short interpreter code
 * string, with separate tables for SAT, ECF and dual devices. Matching is exact and
 * case-sensitive. Any brand or model outside a table yields an empty string, which callers receive
 * in place of an error.
 */
using System;
namespace Draberix.Solus.GB
{
    public static class BsInterpretador
    {
        public static string BuscaInterpretadorSat(string marca)
        {
            string aux = "";
            
            // A C# string switch compares ordinally and sends a null marca to default, so
            // "bematech" or a brand with a trailing space returns the empty string.
            switch (marca)
            {
                case "BEMATECH"://BM
                    aux = "BMGEN";
                    break;

                case "DIMEP": //DM
                    aux = "DMGEN";
                    break;

                case "ELGIN": //EG
                    aux = "EGGEN";
                    break;

                case "GERTEC": //GT
                    aux = "GTGEN";
                    break;

                case "SWEDA": //SW
                    aux = "SWGEN";
                    break;

                case "URANO": //UR
                    aux = "URGEN";
                    break;

                case "TANCA": //TC
                    aux = "TCGEN";
                    break;

                default:
                    break;

            }


            return aux;

        }

        /// <summary>
        /// Covers a different set of brands than the SAT table: DARUMA and EPSON appear only here,
        /// while DIMEP, GERTEC, SWEDA, URANO and TANCA return the empty string.
        /// </summary>
        public static string BuscaInterpretadorEcf(string marca)
        {
            string aux = "";

            switch (marca )
            {
                case "BEMATECH": //BM
                    aux = "BMGEN";
                    break;
                case "DARUMA": //DR
                    aux = "DRGEN";
                    break;
                case "ELGIN": //EG
                    aux = "EGGEN";
                    break;
                case "EPSON": //EP
                    aux = "EPGEN";
                    break;

                default:
                    aux = "";
                    break;
            }

            return aux;

        }

        public static string BuscaInterpretadorDual(string marca, string modelo)
        {
            string aux = "";

            switch (marca)
            {
                case "BEMATECH":
                    // Only the three listed models map; any other BEMATECH model leaves aux empty,
                    // for example "MP-100 TH" returns "".
                    if (modelo.OrdinalEquals("MP-2500 TH"))
                        aux = "BMMP2500";
                    else if (modelo.OrdinalEquals("MP-4000 TH"))
                        aux = "BMMP4000";
                    else if (modelo.OrdinalEquals("MP-4200 TH"))
                        aux = "BMMP4200";
                    break;

                case "DARUMA":
                    aux = "DRGEN";
                    break;

                case "DASCOM":
                    aux = "DSGEN";
                    break;

                case "ELGIN":
                    // ELGIN works the same way: VOX, VOX+ and I9 each get their own code and every
                    // other model returns the empty string.
                    if (modelo.OrdinalEquals("VOX"))
                        aux = "EGVOX";
                    else if(modelo.OrdinalEquals("VOX+"))
                        aux = "EGVOX+";
                    else if (modelo.OrdinalEquals("I9"))
                        aux = "EGI9";
                    break;

                case "EPSON":
                    aux = "DSGEN";
                    break;

                case "HPRT":
                    aux = "HPRGEN";
                    break;

                default:
                    aux = "";
                    break;
            }

            return aux;
        }
    }
}
