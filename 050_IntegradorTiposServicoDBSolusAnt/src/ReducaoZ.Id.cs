/*
 * Adds an integer ID property to ReducaoZ, which derives from ClsSerializar.MapaResumo.
 */
namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ReducaoZ : ClsSerializar.MapaResumo
    {
        public int ID
        {
            get;
            set;
        }
    }
}
