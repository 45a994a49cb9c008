/*
 * Value type holding the emitting agency, agent and DAR payment data of one infNFe record; DAR
 * value and dates are text, while the DAR number is an int.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosAvulsa
    {
        public string CNPJ;
        public string OrgaoEmitente;
        public string MatriculaAgente;
        public string NomeAgente;
        public string Fone;
        public string UF;
        public int NumeroDocumentoArrecadacaoReceita;
        public string DataEmissaoDAR;
        public string ValorTotalDAR;
        public string ReparticaoEmitente;
        public string DataPagamentoDAR;
        public int infNFe_Id;
    }
}
