/*
 * Public fields for the avulsa data of a nota. Everything is a string except
 * numeroDocumentoArrecadacaoReceita and infNFeId, which are ints, so dates and amounts such as
 * vlrTotalDAR stay unparsed.
 */
namespace DRABERIX.NFe31.Classes
{
    public class DadosAvulsa
    {
        public string cnpj;
        public string orgaoEmitente;
        public string matriculaAgente;
        public string nomeAgente;
        public string fone;
        public string uf;
        public int numeroDocumentoArrecadacaoReceita;
        public string dataEmissaoDAR;
        public string vlrTotalDAR;
        public string reparticaoEmitente;
        public string dtPgtoDAR;
        public int infNFeId;
    }
}
