/*
 * Holds six counter values as strings, each a plain get/set property with no parsing or
 * validation.
 */
namespace Draberix.Automacao.ECF.Elgin
{
    public class MapaResumoELGIN
    {
        public string CcfCount { get; set; }
        public string GrgCount { get; set; }
        public string CfcCount { get; set; }
        public string CdcCount { get; set; }
        public string CerCount { get; set; }
        public string ConCount { get; set; }
    }
}
