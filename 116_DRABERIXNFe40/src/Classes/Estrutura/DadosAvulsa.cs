/*
 * Plain public-field record with no behaviour; amounts and dates such as vlrTotalDAR and dtPgtoDAR
 * are strings, while numeroDocumentoArrecadacaoReceita and infNFeId are integers.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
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
