namespace Draberix.Automacao.Dual.Bematech
{
    /// <summary>
    /// Bematech MP-100/MP-4000 (configuração mp2032 em BEMACFG); imprime pelos comandos ESC/POS da base DUAL.
    /// </summary>
    public class BMMP2032 : DUAL, IDUAL
    {
        public Structs.ICFGDUAL Configuracao { get; set; }

        /// <param name="modelo">Modelo da impressora na mp2032 (7 = MP-100, 5 = MP-4000)</param>
        /// <param name="termica">Impressora térmica</param>
        public BMMP2032(int modelo, bool termica)
        {
            DUAL.marca = "Bematech";
            Configuracao = new BEMACFG() { Termica = termica ? "1" : "0" };
        }
    }
}
