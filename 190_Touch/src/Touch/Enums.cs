/*
 * Declares two internal enums whose members take the default values zero through four.
 */
namespace Touch
{
    enum enmStatusComanda
    {
        ABERTA,
        FECHADA,
        BLOQUEADA,
        COBRANCA,
        LIMPEZA
    }
    enum enmStatusPesquisa
    {
        GENERO,
        GRUPO,
        SUBGRUPO,
        PRODUTO,
        CODBARRA
    }
}
