/*
 * Holds one column mapping: the destination column, the source member name, the value type and a
 * regex for validation, defaulting to empty strings and String.
 */
using System;

namespace DRABERIX.NFe40.Classes
{
    public class dsCampo
    {
        public dsCampo()
        {
            CampoDst = "";
            CampoObj = "";
            TipoCampo = enmTipoCampo.String;
            Validacao = "";
        }
        public string CampoDst { get; set; }
        
        public string CampoObj { get; set; }
        
        public enmTipoCampo TipoCampo { get; set; }

        public string Validacao { get; set; }
    }
}
