/*
 * Holds a tipoDocumento and numDocumento pair as two plain strings.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosAutorizadosXML
    {
        public string tipoDocumento;
        public string numDocumento;
    }
}
