/*
 * Three text fields plus the infNfeId integer key, with no behaviour.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosCompra
    {
        public string notaEmpenhoComprasPublicas;
        public string informacaoPedido;
        public string informacaoContrato;
        public int infNfeId;
    }
}
