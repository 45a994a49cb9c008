/*
 * Supplies the Epson configuration: three read-only font values, a set of settable string options,
 * and Salvar and Carregar methods that only return a new RetornoDual without writing or reading
 * any setting.
 */
using System;
using Draberix.Automacao.Dual.Structs;

namespace Draberix.Automacao.Dual.Epson88V
{
    public class EP88VCFG : ICFGDUAL
    {
        /// <summary>
        /// The three font values are fixed at 52, 42 and 21 and have no setter.
        /// </summary>
        public Int32 FontePequena
        {
            get { return 52; }
        }
        public Int32 FonteNormal
        {
            get { return 42; }
        }
        public Int32 FonteGrande
        {
            get { return 21; }
        }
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
        /// Each call returns a fresh default RetornoDual; no property is stored.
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
