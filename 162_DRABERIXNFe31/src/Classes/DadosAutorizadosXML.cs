/*
 * Two public strings, tipoDocumento and numDocumento, with no behavior.
 */
namespace DRABERIX.NFe31.Classes
{
    public class DadosAutorizadosXML
    {
        public string tipoDocumento;
        public string numDocumento;
    }
}
