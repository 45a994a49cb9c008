/*
 * Gathers into one object the settings a PDV terminal uses. First come its own parameters:
 * item-assembly and commission types, the scale limit, receipt messages, local directories,
 * blind-closing options, colours, CF-e and NFC-e settings, and the TEF id. Regions follow that
 * mirror the general, financial, fiscal, restaurant and PDV parameter tables. Every field is a
 * plain property with no defaults or checks, so each value is whatever the loader assigns. Flags
 * mix bool, short and Int16 depending on the region.
 */
using Draberix.Framework.Data;
using Draberix.Solus.GB;
using PDV.DL;
using System;

namespace PDV.BL
{
    public class ParamPdv
    {
        #region Atributos Públicos
        public int IdEmpresa { get; set; }
        public int IdParamPdv { get; set; }
        /// <summary>
        /// TipoMontagemItem and TipoComissao hold enum values next to the string codes
        /// CodTipoMontagemProduto and CodTipoComissao. Nothing here keeps each pair in step, so
        /// whoever fills the object must set both.
        /// </summary>
        public EnmMontagemItem TipoMontagemItem { get; set; }
        public string CodTipoMontagemProduto { get; set; }
        public EnmTipoComissao TipoComissao { get; set; }
        public string CodTipoComissao { get; set; }
        public decimal VlrMaxPesoBalanca { get; set; }
        public bool SolicitaVendedor { get; set; }
        public string MsgPromoEcf { get; set; }
        public string MsgCabecalhoNf { get; set; }
        public string MsgRodapeNf { get; set; }
        public string MsgPromoEmissaoLista { get; set; }
        public string DirArqNfpLocal { get; set; }
        public string DirArqLocal { get; set; }
        public bool ImprimeValoresFechDia { get; set; }
        public bool ImprimeFechCaixaCego { get; set; }
        public string TipoFechCaixaCego { get; set; }
        /// <summary>
        /// The minimum closing hour is kept as text rather than a TimeSpan, so parsing is left to
        /// the code that reads it.
        /// </summary>
        public string HoraMinFechCaixa { get; set; }
        public bool PermiteRzCaixaAberto { get; set; }
        public bool ImprimeMesaLugar { get; set; }
        /// <summary>
        /// Colours are stored as strings, and the class neither parses nor validates them.
        /// </summary>
        public string RgbFormulario { get; set; }
        public string RgbComponente { get; set; }
        public string RgbTexto1 { get; set; }
        public string RgbTexto2 { get; set; }
        public short DefineLimiteMesa { get; set; }
        public short UsaConsumacao { get; set; }
        public short IncluiCouvertConsumacao { get; set; }
        public int NrViasComprovanteVenda { get; set; }

        public string MsgAdicionalSAT { get; set; }
        public string DirArqCfeLocal { get; set; }
        public bool SolicitaImpressaoExtratoCFe { get; set; }
        /// <summary>
        /// TipoImpressaoExtratoCFe and TipoNfce are char properties, so they hold '\0' until
        /// assigned.
        /// </summary>
        public char TipoImpressaoExtratoCFe { get; set; }
        public int TamMinDescricaoItem { get; set; }

        public string TipoContingenciaNfce { get; set; }
        public string JustContingenciaNfce { get; set; }
        public string CodSegContribuinteNfce { get; set; }
        public char TipoNfce { get; set; }
        public string InfoAdicNfce { get; set; }
        public string DirArqNfceLocal { get; set; }

        public int IdTef { get; set; }

        #endregion

        #region Tabela Parâmetro Geral

        /// <summary>
        /// This region mirrors ParamGeral field for field, except that it offers six payment-method
        /// ids instead of four.
        /// </summary>
        public short ValidaCpf { get; set; }
        public short ValidaCnpj { get; set; }
        /// <summary>
        /// Regraiat is the rounding rule as text. CadProdutoPesquisa takes its rule from
        /// bsPdv.SYS_REGRA_IAT, not from this property.
        /// </summary>
        public string Regraiat { get; set; }
        public int NumDigitoVlr { get; set; }
        public int NumDigitoQtde { get; set; }
        public int NumDigitoBalanca { get; set; }

        public String DirImgProduto { get; set; }
        public string DirArqImpressao { get; set; }
        public string UrlSrvHelp { get; set; }

        public string CodBarraComplConsumacao { get; set; }
        public string CodBarraComplCouvert { get; set; }

        public int IdFormaPgto1 { get; set; }
        public int IdFormaPgto2 { get; set; }
        public int IdFormaPgto3 { get; set; }
        public int IdFormaPgto4 { get; set; }
        public int IdFormaPgto5 { get; set; }
        public int IdFormaPgto6 { get; set; }

        public String DirArqNfp { get; set; }
        public String DirArqServidor { get; set; }
        public String DirArqCfe { get; set; }


        public int SenhaNumeroDigitosPDV { get; set; }
        public int SenhaNumeroDigitosSenha { get; set; }

        #endregion

        #region Tabela Parâmetro Financeiro

        public short VerificaLimiteSaldoCliente { get; set; }


        #endregion

        #region Tabela Fiscal

        public Decimal DescontoMaximoPermitido { get; set; }
        public Int16 DescontoSenha { get; set; }

        #endregion

        #region Tabela de Parámetros do Restaurante

        public short AlterLancFinPedido { get; set; }

        /// <summary>
        /// IdCodSegContribuinteNfce is a separate string from CodSegContribuinteNfce in the first
        /// region, and nothing links the two.
        /// </summary>
        public string IdCodSegContribuinteNfce { get; set; }
        public short TipoSenha { get; set; }


        #endregion

        #region Tabela de Parámetros do PDV

        public Int16 ImprimeCupomTreinamento { get; set; }
        public Int16 ExibeOpcaoCupomTreinamento { get; set; }
        public Int16 PedeSenhaVendaMultipla { get; set; }
        public Int16 CalcVlrLiquidoTxServico { get; set; }
        public string CodBarraComplTxServico { get; set; }
        public short PermiteTrocoGorjeta { get; set; }
        public short Exibe_tela_alterar_parcela { get; set; }
        public Int16 ExibeTotalConsultaComanda { get; set; }
        public Int16 ExibeTelalJustificativaCancel { get; set; }
        public String TextoGerarComanda { get; set; }
        public String TextoFecharComanda { get; set; }
        public String TextoEmitirListaComanda { get; set; }
        public Int16 TextoMenuComanda { get; set; }
        public Int16 PedeNumPessoasGerarFecharComanda { get; set; }
        public Int16 ImprimeRemotoFecharComanda { get; set; }
        public Int16 BarrarClienteNaoCadastrado { get; set; }
        public short ItensAuxiliaresAposGeradores { get; set; }
       
        #endregion
    }
}
