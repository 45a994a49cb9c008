/*
 * Adds an integer ID property to VendaPDV, which derives from ClsSerializar._VendaPDV.
 */
namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class VendaPDV : ClsSerializar._VendaPDV
    {
        public int ID
        {
            get;
            set;
        }
    }
}
