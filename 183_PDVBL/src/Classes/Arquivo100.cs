using System;
using System.Collections.Generic;

namespace PDV.BL.Classes
{
    /// <summary>
    /// A sale file: the receipt header, its items, payments, renegotiated-order payments and tipped
    /// sellers.
    /// </summary>
    [Serializable]
    public class Arquivo100 : ArquivoPdv
    {
        public ArqPdvCf Cf { get; set; }

        /// <summary>
        /// Lista para os itens do item
        /// </summary>
        public List<ArqPdvCfItem> CfItem { get; set; }

        /// <summary>
        /// Lista para os itens de pagamento.
        /// </summary>
        public List<ArqPdvCfPgto> CfPgto { get; set; }

        /// <summary>
        /// Lista para os pagamentos do cupom fiscal, mas que são de pedidos renegociados.
        /// </summary>
        public List<ArqPdvCfPgtoPedidoRenegociado> CfPgtoPedidoRenegociado { get; set; }

        /// <summary>
        /// Lista para os vendedores que receberam gorjeta
        /// </summary>
        public List<_VendedorGorjeta> VendedoresGorjeta { get; set; }

        /// <summary>
        /// Lists are created empty so callers can Add without null checks; Cf is not created and
        /// stays null until assigned.
        /// </summary>
        public Arquivo100()
        {
            CfItem = new List<ArqPdvCfItem>();
            CfPgto = new List<ArqPdvCfPgto>();
            CfPgtoPedidoRenegociado = new List<ArqPdvCfPgtoPedidoRenegociado>();
            VendedoresGorjeta = new List<_VendedorGorjeta>();
        }
    }
}
