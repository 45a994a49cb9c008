/*
 * Maps a one-letter code to an EnmMontagemItem value. "M" gives Maior, "N" gives Menor and "C"
 * gives Correto.
 */
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using Draberix.Solus.GB;

namespace Draberix.Solus.GB
{
    public class BsMontagemItem
    {
        public static EnmMontagemItem Converte(string tipo)
        {
            switch (tipo)
            {
                case "M":
                    return EnmMontagemItem.Maior;
                case "N":
                    return EnmMontagemItem.Menor;
                case "C":
                    return EnmMontagemItem.Correto;
                // Any other code, null included, falls back to Correto, so the method never throws
                // for unknown input.
                default:
                    return EnmMontagemItem.Correto;
            }
        }
    }
}
