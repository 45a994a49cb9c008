/*
 * Four public string fields for card data plus the int formaPgtoId, with no behavior.
 */
namespace DRABERIX.NFe31.Classes
{
    public class DadosCartoes
    {
        public string tpIntegra;
        public string cnpjCredenciadora;
        public string bandeiraCartao;
        public string numeroAutorizacao;
        public int formaPgtoId;
    }
}
