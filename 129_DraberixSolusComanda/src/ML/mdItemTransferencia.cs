/*
 * Plain data record for an item moving between comandas: origin and destination codes, product,
 * quantity, total, vendor and timestamps. No behaviour; unassigned DateTime fields stay
 * DateTime.MinValue.
 */
using System;

namespace Draberix.Solus.Comanda.ML
{
    public class mdItemTransferencia
    {
        public TipoItemComanda tipoItem;
        public int id;
        public int idCmtComandaVda;
        public int codComandaOrigem;
        public int codComandaDestino;
        public int codProd;
        public string codBarra;
        public string descricao;
        public decimal qtde;
        public decimal vlrTotal;
        public int codVendedor;
        public string vendedor;
        public DateTime data;
        public DateTime hora;
        public DateTime dhtransferencia;
        public DateTime dtMovto;
    }
}
