/*
 * Declares two numbered enums, one with two layout values and one with five point-of-sale kinds
 * numbered from 1. It also declares a struct that holds one point-of-sale record's fields as
 * strings.
 */
namespace Draberix.Config
{
    public enum enmLayoutIbpt
    {
        Detalhado = 1,
        Resumido = 2
    }

    public enum enumPontoVenda
    {
        PDV = 1,
        SGV = 2,
        TOUCH = 3,
        MOBCOM = 4,
        RANGE = 5
    }

    public struct ralmefenPontodeVenda
    {
        public string ID_PONTOVENDA;
        public string PONTOVENDA;
        public string IDENTIFICADORPV;
        public string DESCRICAO;
        public string INATIVO;
        public string IDORIGEM;
        public string TABELA;
        public string PRIMARYKEY;
    }
}
