using System;
using System.Collections.Generic;

namespace ClsSerializar
{
    /// <summary>
    /// Informações do cliente, vendedor que serão utilizadas durante
    /// a libanceção da venda que acomula no objeto _VendaPDV
    /// </summary>
    [Serializable()]
    public class _InfoVenda
    {
        public List<Pedido> CodPedidos 
        {
            // When the list is null or empty, the getter returns a new list with one default
            // Pedido. Items added to that returned list are not stored.
            get
            {
                if (pedidos == null || pedidos.Count == 0)
                {
                    return new List<Pedido>() { new Pedido() };
                }
                else
                    return pedidos;
            }
            set
            {
                // Null is accepted here, and the getter then returns the placeholder list.
                pedidos = value;
            }
        }
        public Int32 IDPDV = 0;
        public Int32 CODDEVOLUCAO = 0; //caso for venda de devolucao ele recebe o id da venda de entrada -> ja integrado das telas dela

        /// <summary>
        /// Values: 0 PDV sale, 1 room, 2 table, 3 tab.
        /// </summary>
        public Int32 TipoVda = 0; // 0 = Venda PDV, 1 = Quarto, 2 = Mesa, 3 = Comanda
        private List<Pedido> pedidos = new List<Pedido>();

        public Int32 CodComanda = 0;
        /// <summary>
        /// Starts as an empty array, not null.
        /// </summary>
        public String[] Observacao = new String[0];
        public Decimal PercDescComissao = 0;
        public Boolean ImportadoNF = false;
        public Boolean ImprimeComprovante = false;
        public Boolean ImprimeItensComprovante = false;
        public Boolean ImprimeContraVale = false;
        public Boolean ImprimeRespTEF = false;
        public _DadosVendedor DadosVendedor = new _DadosVendedor();
        public _DadosCliente DadosCliente = new _DadosCliente();
        public _NotaPromissoria NotaPromissoria = new _NotaPromissoria();

        //dados da nfce
        public string ModeloDoc = "";
        public string ChaveAcesso = "";
        public string AssinaturaQrCode = "";
        public string ProtocoloAutorizacao = "";
        /// <summary>
        /// Defaults to the time the object was created until an authorization time is set.
        /// </summary>
        public DateTime DataHoraAutorizacao = DateTime.Now;
        public Int32 Ambiente = 0;
        public Int32 Id_Externo = 0;
        //caso precise alterar os item no backoffice na venda NFCE Online
        public Boolean updateFiscal = false;
        //quando fizer o processo de ler todos arquivo do pdv ele vai marcar com a ultima atualizacao nivel sql
        public Int32 LastUpdateSql;
    }

    /// <summary>
    /// Informações de caixa, operador, data de movimento que será
    /// preenchido no objeto _VendaPdv durante o uso do caixa
    /// e de acordo com a venda
    /// </summary>
    [Serializable()]
    public class _InfoCaixa
    {
        public String ModeloEcf;
        public String NumeroSerieEcf;
        public Int32 CodLoja = 0;
        public Int32 PDV = 0;
        public Int32 CodOper = 0;
        /// <summary>
        /// Stays null unless set, unlike the numeric fields, which start at 0.
        /// </summary>
        public String nomeOper = null;
        public Int32 CodMovimento = 0;
        public Int32 Coo = 0;
        public Int32 Serie = 0;
        public Int32 CodImpSAT = 0;
        public DateTime DtHrAtual = DateTime.Now;
        public DateTime DtMovto = DateTime.Now;
    }
}
