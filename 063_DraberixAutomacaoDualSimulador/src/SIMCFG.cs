/*
 * Supplies an in-memory ICFGDUAL for the simulator: the string settings and GuilhotinaHabilitada
 * are plain auto-properties, the three Fonte getters return constants that cannot be set, and
 * Salvar and Carregar neither write nor read anything.
 */
using Draberix.Automacao.Dual.Structs;

namespace Draberix.Automacao.Dual.Simulador
{
    public class SIMCFG : ICFGDUAL
    {
        public int FontePequena { get { return 57; } }
        public int FonteNormal { get { return 48; } }
        public int FonteGrande { get { return 24; } }

        public string Aguardar_Processo { get; set; }
        public string CodePageAutomatico { get; set; }
        public string EnterFinal { get; set; }
        public string LinhasGuilhotina { get; set; }
        public string ModoGaveta { get; set; }
        public string PortaSerial { get; set; }
        public string Tabulacao { get; set; }
        public string Termica { get; set; }
        public string Velocidade { get; set; }
        public string ZeroCortado { get; set; }

        /// <summary>
        /// Returns a new RetornoDual without writing anything, so property values last only as long
        /// as this instance.
        /// </summary>
        public RetornoDual Salvar()
        {
            return new RetornoDual();
        }

        public RetornoDual Carregar()
        {
            return new RetornoDual();
        }

        public bool GuilhotinaHabilitada { get; set; }
    }
}
