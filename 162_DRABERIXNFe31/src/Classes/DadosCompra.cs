/*
 * Three public string fields for purchase references and the int infNfeId, with no behavior.
 */
namespace DRABERIX.NFe31.Classes
{
    public class DadosCompra
    {
        public string notaEmpenhoComprasPublicas;
        public string informacaoPedido;
        public string informacaoContrato;
        public int infNfeId;
    }
}
