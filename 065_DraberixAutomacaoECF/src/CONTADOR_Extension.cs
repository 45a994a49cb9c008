/*
 * Adds a GetDescription extension method so that a CONTADOR_IF value can be turned into text. The
 * method switches over the counter codes, but no branch assigns valor, the default included, so
 * every call returns null. Callers must cope with a null description.
 */
using System;

namespace Draberix.Automacao.ECF
{
    public static class CONTADOR_Extension
    {
        public static String GetDescription(this CONTADOR_IF c)
        {
            string valor = null;

            // The switch lists 21 codes, each as its own case, plus a default. Giving a code a
            // description means assigning valor inside that case before its break; a value that no
            // case names reaches the default.
            switch (c)
            {
                case CONTADOR_IF.CRO:
                    break;
                case CONTADOR_IF.CRZ:
                    break;
                case CONTADOR_IF.CRZ_Restante:
                    break;
                case CONTADOR_IF.CVC:
                    break;
                case CONTADOR_IF.GNF:
                    break;
                case CONTADOR_IF.GRG:
                    break;
                case CONTADOR_IF.NFC:
                    break;
                case CONTADOR_IF.CFC:
                    break;
                case CONTADOR_IF.CRG:
                    break;
                case CONTADOR_IF.COOi:
                    break;
                case CONTADOR_IF.COOf:
                    break;
                case CONTADOR_IF.COO:
                    break;
                case CONTADOR_IF.CON:
                    break;
                case CONTADOR_IF.CNC:
                    break;
                case CONTADOR_IF.CCF:
                    break;
                case CONTADOR_IF.CFD:
                    break;
                case CONTADOR_IF.CBP:
                    break;
                case CONTADOR_IF.CMV:
                    break;
                case CONTADOR_IF.CBC:
                    break;
                case CONTADOR_IF.NCN:
                    break;
                case CONTADOR_IF.CDC:
                    break;
                default:
                    break;
            }

            return valor;
        }
    }
}
