using Draberix.Automacao.Dual.Structs;

namespace Draberix.Automacao.Dual.Sweda
{
    /// <summary>
    /// O SI-300 não guarda configuração própria: o modo da gaveta fica só em memória.
    /// </summary>
    public partial class SWCFG : ICFGDUAL
    {
        public string ModoGaveta { get; set; }

        public RetornoDual Salvar()
        {
            return new RetornoDual();
        }
    }
}
