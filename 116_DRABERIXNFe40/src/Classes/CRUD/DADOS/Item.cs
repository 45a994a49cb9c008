using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// One product line of the invoice, holding commercial and taxable units and values.
    /// </summary>
    public class Item
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public int IdNotaFiscalEmissaoItem { get; set; }
        /// <summary>
        /// Id do produto
        /// </summary>
        public int IdProduto { get; set; }
        /// <summary>
        /// Code of the product as sent on the invoice, apart from the internal IdProduto.
        /// </summary>
        public string CodigoProduto { get; set; }
        /// <summary>
        /// Código de barra EAN
        /// </summary>
        public string CodigoGtin { get; set; }
        /// <summary>
        /// Descrição/Nome do produto
        /// </summary>
        public string Descricao { get; set; }
        /// <summary>
        /// Commercial unit; taxable unit and quantity are kept separately below.
        /// </summary>
        public string Und { get; set; }
        /// <summary>
        /// Order number of the item within the invoice.
        /// </summary>
        public int NumeroItem { get; set; }
        public string CodBarra { get; set; }
        public decimal VlrUnit { get; set; }
        public decimal Qtde { get; set; }
        public string Iat { get; set; }
        /// <summary>
        /// Gross value, e.g. 3 units at 10.00 give 30.00 before discount and surcharge.
        /// </summary>
        public decimal VlrBruto { get; set; }
        public decimal VlrDesconto { get; set; }
        public decimal VlrAcrescimo { get; set; }
        /// <summary>
        /// The per-unit and total discount and surcharge fields are stored side by side; keep them
        /// consistent.
        /// </summary>
        public decimal VlrDescontoTotal { get; set; }
        public decimal VlrAcrescimoTotal { get; set; }
        public decimal VlrLiquido { get; set; }
        public decimal VlrLiquidoTotal { get; set; }
        /// <summary>
        /// GTIN da unidade tributável.
        /// Caso não exista GTIN para a unidade tributável, a TAG deve ser deixada em branco. 
        /// </summary>
        public string CodigoGtinTrib { get; set; }
        public string UndTrib { get; set; }
        public decimal QtdeTrib { get; set; }
        public decimal VlrFrete { get; set; }
        public decimal VlrSeguro { get; set; }
        public decimal VlrDespAcessorias { get; set; }
        /// <summary>
        /// Flag telling whether the item value goes into the invoice total.
        /// </summary>
        public int IndTotal { get; set; }
        public string NumPedidoCompra { get; set; }
        public int NumItemPedidoCompra { get; set; }

        /// <summary>
        /// Em conformidade com a disposição da Cláusula nona e do Anexo II do Protocolo ICMS 44/19 é preenchido o campo
        /// cProdANVISA do produto específico:
        /// I - medicamento (NCM 30);
        /// II - perfume (NCM 3303.00);
        /// III - as fraldas descartáveis (NCM 9619.00.00), nos termos do Protocolo
        /// </summary>
        public string ProdutoEspecifico { get; set; }


        /// <summary>
        /// Movement date, kept apart from the insert and change timestamps.
        /// </summary>
        public DateTime DataMovto { get; set; }
        /// <summary>
        /// Data e hora de inserção
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }
        /// <summary>
        /// Data e hora de alteração
        /// </summary>
        public DateTime DataHoraAlteracao { get; set; }
    }
}
