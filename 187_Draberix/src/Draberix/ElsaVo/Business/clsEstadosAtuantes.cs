/*
 * Pairs a codigoOperadora with one estadoAtuante, as public fields.
 */
namespace Draberix.ElsaVo.Business
{
    public class clsEstadosAtuantes
    {
        public string codigoOperadora;
        public string estadoAtuante;
    }
}
