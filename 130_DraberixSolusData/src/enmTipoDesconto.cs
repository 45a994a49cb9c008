/*
 * CAPA is value 0, so unset fields of this type default to it.
 */
namespace Draberix.Solus.Data
{
    public enum enmTipoDesconto
    {
        CAPA = 0,
        ITEM = 1,
        NENHUM = 2
    }
}
