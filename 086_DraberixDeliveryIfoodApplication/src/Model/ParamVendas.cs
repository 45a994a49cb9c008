/*
 * Settings row whose two char flags are nullable, so unset stays null. HRMOVTO is a TimeSpan.
 */
using System;

namespace Draberix.Delivery.Ifood.Application.Model
{
    public class ParamVendas
    {
        public TimeSpan HRMOVTO { get; set; }
        public char? PED_ALTER_ESTQ { get; set; }
        public char? PED_LANC_FIN { get; set; }
        public string PATH_IMP_REMOTA { get; set; }
        public string TRUNCAR_VLR_PROD { get; set; }
        public int ID_EMPRESA { get; set; }
    }
}
