/*
 * Plain record carrying both tpIntegra as a string and tipoIntegracao as an int, with formaPgtoId
 * and detPagId as integer keys.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosCartoes
    {
        public int formaPgtoId; // NFC-e 3.10 relation to its payment
        public string tpIntegra;
        public string cnpjCredenciadora;
        public string bandeiraCartao;
        public string numeroAutorizacao;
        public int detPagId;
        public int tipoIntegracao;
    }
}
