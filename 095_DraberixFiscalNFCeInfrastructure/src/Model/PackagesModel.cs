/*
 * Nested request shapes describe an NFC-e sale package and its events as plain settable properties
 * with no behaviour of their own. PacoteEnvioRequest is the root of a sale package. It holds the
 * issuer and the recipient, each with an EnderecoRequest address, plus lists of items and payments
 * and a block of totals. Each ItemRequest carries its tax data through ItemTributacaoRequest,
 * which nests one ICMS block and two blocks of the shared PIS/COFINS shape.
 * NfceService.FillsForNfceSale builds the whole tree, and CompleteSale passes it to AddJsonBody,
 * so renaming a property changes the JSON that is sent.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Fiscal.NFCe.Infrastructure.Model
{
    public class PackagesModel
    {
        /// <summary>
        /// Identifies a document by PDV code, number and series; Serie is a string here, as it is
        /// in PacoteEnvioRequest.
        /// </summary>
        public class EventoInutilizacaoRequest
        {
            public int CodPdv { get; set; }
            public int Numero { get; set; }
            public string Serie { get; set; }
        }

        /// <summary>
        /// Carries an access key and PDV code; CancelSale in NfceService posts an anonymous object
        /// with these keys plus CompanyId rather than an instance of this type.
        /// </summary>
        public class EventoCancelamentoRequest
        {
            public string ChaveAcesso { get; set; }
            public int CodPdv { get; set; }
        }        
    
        /// <summary>
        /// FillsForNfceSale always sets Contingencia and Denegado to false,
        /// JustificativaContingencia to an empty string and Ambiente to 1. DataHoraEmissao is the
        /// local clock time when the package is built. NumDocumento and Serie come from the
        /// configuration.
        /// </summary>
        public class PacoteEnvioRequest
        {
            public string CompanyId { get; set; }
            /// <summary>
            /// Filled from the configured PDV number through Convert.ToInt32.
            /// </summary>
            public int CodPdv { get; set; }
            public bool Denegado { get; set; }
            public bool Contingencia { get; set; }
            public int NumDocumento { get; set; }
            public string Serie { get; set; }
            public DateTime DataHoraEmissao { get; set; }
            public int Ambiente { get; set; }
            public string JustificativaContingencia { get; set; }
            public EmitenteRequest Emitente { get; set; }
            public DestinatarioRequest Destinatario { get; set; }
            public List<ItemRequest> Produtos { get; set; }
            public List<FormaPgtoRequest> Pagamentos { get; set; }
            public TotalRequest Total { get; set; }
        }

        public class EmitenteRequest
        {
            public string RazaoSocial { get; set; }
            public string Fantasia { get; set; }
            public string Cnpj { get; set; }
            public string IE { get; set; }
            public string IM { get; set; }
            public string Telefone { get; set; }
            public EnderecoRequest Endereco { get; set; }
        }
        
        /// <summary>
        /// The builder picks Cnpj or Cpf from the length of the consumer's document: more than 14
        /// characters goes to Cnpj with non-digits stripped, otherwise it goes to Cpf unchanged.
        /// For example, "12.345.678/0001-90" (18 chars) becomes Cnpj "12345678000190". Every other
        /// field is sent as null.
        /// </summary>
        public class DestinatarioRequest
        {
            public string NomeCliente { get; set; }
            public string Cnpj { get; set; }
            public string Cpf { get; set; }
            public string DocEstrangeiro { get; set; }
            public string IE { get; set; }
            public string IM { get; set; }
            public string Suframa { get; set; }            
            public string Telefone { get; set; }
            public string Email { get; set; }
            public EnderecoRequest Endereco { get; set; }
        }

        /// <summary>
        /// Every field is a string, including Numero, CodIbge and Cep. The issuer address converts
        /// AddressNumber with ToString, while the recipient address is sent with every field null.
        /// </summary>
        public class EnderecoRequest
        {            
            public string Rua { get; set; }
            public string Numero { get; set; }
            public string Complemento { get; set; }
            public string Bairro { get; set; }
            public string CodIbge { get; set; }
            public string Cidade { get; set; }
            public string UF { get; set; }
            public string Cep { get; set; }
            public string CodBacen { get; set; }
            public string Pais { get; set; }            
        }

        /// <summary>
        /// In FillsForNfceSale, VlrBruto, VlrLiquido and VlrLiquidoTotal all receive the item's
        /// TotalValue. Each discount and addition pair receives the same per-item value. The
        /// product barcode goes into CodigoProduto while CodBarra is always the literal "SEM GTIN".
        /// </summary>
        public class ItemRequest
        {
            public string CodigoProduto { get; set; }
            public string Descricao { get; set; }
            public string Und { get; set; }
            public string CodBarra { get; set; }
            public decimal VlrUnit { get; set; }
            public decimal Qtde { get; set; }
            /// <summary>
            /// One-letter flag; the builder always sends "T".
            /// </summary>
            public string Iat { get; set; }
            public decimal VlrBruto { get; set; }
            public decimal VlrDesconto { get; set; }
            public decimal VlrAcrescimo { get; set; }
            public decimal VlrDescontoTotal { get; set; }
            public decimal VlrAcrescimoTotal { get; set; }
            public decimal VlrLiquido { get; set; }
            public decimal VlrLiquidoTotal { get; set; }
            public string NumSerie { get; set; }
            public string NumReceita { get; set; }
            public decimal VlrTaxa { get; set; }
            public ItemTributacaoRequest Tributacao { get; set; }            
        }

        /// <summary>
        /// Pis and Cofins share the ItemTributacaoPisCofinsRequest shape, so any field added there
        /// appears in both blocks.
        /// </summary>
        public class ItemTributacaoRequest
        {
            public string CodCfop { get; set; }
            public decimal VlrTotalTributos { get; set; }
            public decimal PercTotalTributos { get; set; }
            public string CodNcm { get; set; }
            public string CodCEST { get; set; }
            public ItemTributacaoIcmsRequest Icms { get; set; }
            public ItemTributacaoPisCofinsRequest Pis { get; set; }
            public ItemTributacaoPisCofinsRequest Cofins { get; set; }
        }

        public class ItemTributacaoIcmsRequest
        {
            public int CodOrigemIcms { get; set; }
            public string CodTributacao { get; set; }
            public decimal VlrPautaIcms { get; set; }
            /// <summary>
            /// A string, produced by formatting the rule's numeric code with the invariant culture.
            /// </summary>
            public string ModalidadeBcIcms { get; set; }
            public decimal PercAliquotaReducaoBcIcms { get; set; }
            public decimal VlrReducaoBcIcms { get; set; }
            public decimal VlrBaseIcms { get; set; }
            public decimal PercAliquotaIcms { get; set; }
            public decimal VlrIcms { get; set; }
            public decimal PercAliquotaIcmsDesonerado { get; set; }
            public decimal VlrIcmsDesonerado { get; set; }
            public int MotivoDesoneracao { get; set; }
            public decimal PercFCP { get; set; }
            public decimal ValorFCP { get; set; }
            public decimal ValorBaseCalculoFCPST { get; set; }
            public decimal PercFCPST { get; set; }
            public decimal ValorFCPST { get; set; }
            public decimal ValorBaseCalculoFCP { get; set; }
        }

        public class ItemTributacaoPisCofinsRequest
        {
            public string CodCst { get; set; }
            public decimal VlrBase { get; set; }
            public decimal PercAliquota { get; set; }
            public decimal Vlr { get; set; }
        }

        /// <summary>
        /// The builder puts a payment's Value into both VlrFormapgto and VlrRecebidoCliente, and
        /// its ChangeValue into Troco.
        /// </summary>
        public class FormaPgtoRequest
        {
            public string Descricao { get; set; }
            public decimal VlrFormapgto { get; set; }
            public decimal VlrRecebidoCliente { get; set; }
            public decimal Troco { get; set; }
        }

        /// <summary>
        /// The builder rounds each sale-level total to two places with MidpointRounding.ToEven and
        /// makes it non-negative with Math.Abs. VlrTotalTributos is always sent as zero.
        /// </summary>
        public class TotalRequest
        {
            public decimal VlrTotalTributos { get; set; }
            public decimal VlrSubtotal { get; set; }
            public decimal VlrTotal { get; set; }
            public decimal VlrDesconto { get; set; }
            public decimal VlrAcrescimo { get; set; }
        }
    }
}
