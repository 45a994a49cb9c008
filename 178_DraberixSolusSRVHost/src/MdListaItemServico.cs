/*
 * Serializable data holder with four string properties and one boolean flag, with no behavior
 * beyond its defaults.
 */
using System;

namespace Draberix.Solus.SRV.Host
{
    [Serializable]
    public class MdListaItemServico
    {
        public String Texto { get; set; }
        public String Texto2 { get; set; }
        public String Texto3 { get; set; }
        public String StrDhEnvio { get; set; }
        public Boolean ExibirBotao { get; set; }

        /// <summary>
        /// Starts every string as empty instead of null and the flag as false, so a newly built
        /// item needs no null checks before use.
        /// </summary>
        public MdListaItemServico()
        {
            Texto = "";
            Texto2 = "";
            Texto3 = "";
            StrDhEnvio = "";
            ExibirBotao = false;
        }
    }
}
