using System.Collections.Generic;

namespace Draberix.KDS
{
    /// <summary>
    /// Classe que define o agregado mdPedido
    /// </summary>
    public class mdPedido
    {
        public mdCapa capa;                         // Capa do pedido
        public List<mdItem> itens;                  // Lista de Items do Pedido
        /// <summary>
        /// Never set by the constructor, so it is null unless the caller fills it; InsereItem uses
        /// each mdItem's own itemMonitor instead.
        /// </summary>
        public List<mdItemMonitor> itensMonitor;    // Lista com os monitores de cada item no caso do pedido parcial
        public mdObservacao observacao;             // Observação do pedido

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public mdPedido()
        {
            capa = new mdCapa();
            itens = new List<mdItem>();  
            // An empty observation (obs null) is skipped by InserePedido, so a default mdPedido
            // stores no order-level note.
            observacao = new mdObservacao();
        }
    }
}
