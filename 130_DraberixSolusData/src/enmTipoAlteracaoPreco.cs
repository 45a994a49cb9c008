/*
 * Four members with explicit values 0 to 3; NENHUM is 3.
 */
namespace Draberix.Solus.Data
{
    public enum enmTipoAlteracaoPreco
    {
        DESCONTO = 0,
        ACRESCIMO = 1,
        AMBOS = 2,
        NENHUM = 3
    }
}
