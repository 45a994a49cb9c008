/*
 * Defines the data kept for a closed sale in two parallel families: fiscal (ArqPdvCf with its
 * items, payments and installments) and non-fiscal (ArqPdvCnf and its counterparts). The header
 * holds no item or payment lists; Arquivo100 gathers ArqPdvCf, ArqPdvCfItem and ArqPdvCfPgto side
 * by side. Construction cascades: an item creates its tax record, a payment creates empty
 * installment lists, and each installment creates an ArqPdvCfFinanceiro, which in turn creates a
 * cheque object. No class here computes or checks totals; every amount is stored as given.
 */
using System;
using System.Collections.Generic;

using PDV.BL.Classes;

namespace PDV.BL.Classes
{
    #region [ Fechamento ]
    /// <summary>
    /// Header of one fiscal sale. Dates are strings, so their format is whatever the filler writes.
    /// The subtotal, discount, surcharge and tax totals are independent properties, and nothing
    /// here keeps them consistent with the items.
    /// </summary>
    [Serializable]
	public class ArqPdvCf
	{
		public int IdEmpresa { get; set; }
		public int IdPDVVendaCF { get; set; }
		public string CodPDV { get; set; }
		public int IdOperadorCaixa { get; set; }
		public string DatahoraEmissao { get; set; }
		public string DataMovto { get; set; }
		public int IdCliente { get; set; }
		public long Coo { get; set; }
		public string NumSerieECF { get; set; }
		public int Ccf { get; set; }
		/// <summary>
		/// A short, not a bool; the class places no limit on its value.
		/// </summary>
		public short Cancelado { get; set; }
		public decimal VlrSubtotal { get; set; }
		public decimal VlrDesconto { get; set; }
		public decimal VlrAcrescimo { get; set; }
		public decimal VlrDescontoTotal { get; set; }
		public decimal VlrAcrescimoTotal { get; set; }
		public decimal VlrTotal { get; set; }
        public decimal VlrICMS { get; set; }
        public decimal VlrIpi { get; set; }
        public decimal VlrPis { get; set; }
        public decimal VlrCofins { get; set; }
        public decimal VlrTotalTributos { get; set; }
        public decimal VlrTotalTributosFed { get; set; }
        public decimal VlrTotalTributosEst { get; set; }
        public decimal VlrTotalTributosMun { get; set; }
        public string DocCliente { get; set; }
		public string NomeCliente { get; set; }
		public string DatahoraInsercao { get; set; }
		public string DatahoraAlteracao { get; set; }
		public string Obs { get; set; }
		public int CodComanda { get; set; }
		public int IdDbpdv { get; set; }
        /// <summary>
        /// Not initialised, so it is null until a caller assigns a list, unlike the lists in
        /// Arquivo100 and ArqPdvCfPgto.
        /// </summary>
        public List<int> CodigosPedidos { get; set; }
        public string ModeloDoc { get; set; }
        /// <summary>
        /// Sat and NFCe both start null, and nothing in this class requires exactly one of them to
        /// be set, so readers must check before dereferencing.
        /// </summary>
        public ArqPdvCfSat Sat { get; set; }
        public ArqPdvCfNFCe NFCe { get; set; }
        public short treinamento { get; set; }
        public short UpdateFiscal { get; set; }
        public string VersaoPDV { get; set; }
        public int CodDevolucao { get; set; }
	}

    /// <summary>
    /// One sold line. The constructor creates Tributo, so callers can write item.Tributo fields at
    /// once; the TribSat block inside it is not created and stays null until assigned.
    /// </summary>
    [Serializable]
	public class ArqPdvCfItem
	{
        public int IdProduto { get; set; }
        public string Descricao { get; set; }
        public int IdEmbalagem { get; set; }
        public int IdVendedor { get; set; }
        public string Und { get; set; }
        public int NumeroItem { get; set; }
        public string CodBarra { get; set; }
        public string CodBarraEmbalagem { get; set; }
        public decimal VlrCusto { get; set; }
        public decimal VlrUnit { get; set; }
        public decimal Qtde { get; set; }
        public string Iat { get; set; }
        public decimal VlrBruto { get; set; }
        public decimal VlrDesconto { get; set; }
        public decimal VlrAcrescimo { get; set; }
        public decimal VlrDescontoTotal { get; set; }
        public decimal VlrAcrescimoTotal { get; set; }
        public decimal VlrLiquido { get; set; }
        public decimal VlrLiquidoTotal { get; set; }
        public int IdGenero { get; set; }
        public int IdGrupo { get; set; }
        public int IdSubgrupo { get; set; }
        public int CodMontagem { get; set; }
        /// <summary>
        /// Starts at 0 and is kept apart from Qtde; the class does not stop it from exceeding Qtde.
        /// </summary>
        public decimal QtdeDevolvida { get; set; }
        public decimal VlrComissao { get; set; }
        public short Cancelado { get; set; }
        public short Importado { get; set; }
        public string DescrReceita { get; set; }
        public string DescrNumSerie { get; set; }
        public string DatahoraEmissao { get; set; }
        public string DataMovto { get; set; }
        public string DatahoraInsercao { get; set; }
        public string DatahoraAlteracao { get; set; }
        public string Obs { get; set; }
        public long CodComanda { get; set; }
        public int CodPedido { get; set; }
        public string JustificativaCancelamento { get; set; }
        public short cartaoPromocao { get; set; }
        /// <summary>
        /// Replaced only by assignment; setting it to null discards the instance the constructor
        /// made, and later writes through it would then throw.
        /// </summary>
        public ArqPdvCfItemTributo Tributo { get; set; }

        public ArqPdvCfItem()
        {
            Tributo = new ArqPdvCfItemTributo();
        }
	}

    /// <summary>
    /// Per-item tax breakdown. PercAliquotaISS, VlrISS and PercAliquotaIpi are nullable, so for
    /// those a missing value (null) can be told apart from zero; the other amounts default to 0.
    /// </summary>
    [Serializable]
	public class ArqPdvCfItemTributo
	{
        public string CodCfop { get; set; }
        public decimal VlrTotalTributos { get; set; }
        public decimal VlrTotalTributosFed { get; set; }
        public decimal VlrTotalTributosEst { get; set; }
        public decimal VlrTotalTributosMun { get; set; }
        public decimal PercTotalTributos { get; set; }
        public string CodNcm { get; set; }
        public string ExcecaoTipi { get; set; }
        public int IdPerfilFiscal { get; set; }
        public int IdPerfilICMS { get; set; }
        public int CodOrigemICMS { get; set; }
        public string CodTributacao { get; set; }
        public decimal VlrBaseICMS { get; set; }
        public int IdAliquotaICMS { get; set; }
        public decimal PercAliquotaICMS { get; set; }
        public decimal VlrICMS { get; set; }
        public string CodTotParcial { get; set; }
        public int IdPerfilPis { get; set; }
        public string CodCstPis { get; set; }
        public decimal VlrBasePis { get; set; }
        public int IdAliquotaPis { get; set; }
        public decimal PercAliquotaPis { get; set; }
        public decimal VlrPis { get; set; }
        public string CodNaturezaReceitaPis { get; set; }
        public int IdPerfilCofins { get; set; }
        public string CodCstCofins { get; set; }
        public decimal VlrBaseCofins { get; set; }
        public int IdAliquotaCofins { get; set; }
        public decimal PercAliquotaCofins { get; set; }
        public decimal VlrCofins { get; set; }
        public string CodNaturezaReceitaCofins { get; set; }
        public int IdPerfilISS { get; set; }
        public decimal VlrBaseISS { get; set; }
        public int IdAliquotaISS { get; set; }
        public decimal? PercAliquotaISS { get; set; }
        public decimal? VlrISS { get; set; }
        public int IdPerfilIpi { get; set; }
        public string CodCstIpi { get; set; }
        public int IdAliquotaIpi { get; set; }
        public decimal? PercAliquotaIpi { get; set; }
        public decimal VlrBaseIpi { get; set; }
        public decimal VlrIpi { get; set; }
        public string CodClasseEnquadramentoIpi { get; set; }
        public string CodEnquadramentoIpi { get; set; }
        public string CodSeloControleIpi { get; set; }
        public int QtdeSeloControleIpi { get; set; }
        public string CodTipoProdutoSped { get; set; }
        public string DatahoraInsercao { get; set; }
        public string DatahoraAlteracao { get; set; }
        /// <summary>
        /// No constructor here creates it, so it is null unless assigned, and code reading
        /// Tributo.TribSat must check first.
        /// </summary>
        public ArqPdvCfItemTributoSat TribSat { get; set; }
        public string Cest { get; set; }
        
    }


    /// <summary>
    /// One payment of a fiscal sale. The constructor creates both installment lists empty, so they
    /// are not null after construction unless reassigned. VlrRecebido, VlrPago and VlrTroco are
    /// stored side by side, with no relation enforced between them.
    /// </summary>
    [Serializable]
	public class ArqPdvCfPgto
	{
        public int IdFormaPgto { get; set; }
        /// <summary>
        /// Nullable, so a payment can be recorded without a condition id rather than with 0.
        /// </summary>
        public int? IdCondPgto { get; set; }
        public int IdAdministradora { get; set; }
        public int IdFornecedor { get; set; }
        public string Cnpj { get; set; }
        public decimal VlrRecebido { get; set; }
        public decimal PercTaxaAdm { get; set; }
        public decimal VlrPago { get; set; }
        public decimal VlrTroco { get; set; }
        public decimal VlrAcrescimo { get; set; }
        public string TefNsuHost { get; set; }
        public string TEFNsuSitef { get; set; }
        public decimal TEFVlrAcrescimoTaxa { get; set; }
        public decimal TEFVlrAcrescimoServico { get; set; }
        public decimal TEFVlrAcrescimoSaque { get; set; }
        public string TEFBandeira { get; set; }
        public string TEFRede { get; set; }
        public string TEFTipoPgto { get; set; }
        public decimal TEFDescontoRedeCielo { get; set; }
        public string TEFDatahoraTransacao { get; set; }
        public string DatahoraEmissao { get; set; }
        public string DatahoraInsercao { get; set; }
        public string DatahoraAlteracao { get; set; }

        /// <summary>
        /// Identifica se esta parcela é TEF sendo: 0 não é tef, 1 é TEF e 2 é o Tef que pagou a parcela
        /// </summary>
        public int Tef { get; set; }

        /// <summary>
        /// Installments of this payment; each entry brings its own ArqPdvCfFinanceiro from its
        /// constructor.
        /// </summary>
        public List<ArqPdvCfPgtoCond> CfPgtoCond { get; set; }

        //Variável usa para salvar as parcelas caso seja TEF e exista um split da parcela
        public List<ArqPdvCfPgtoCond> CfPgtoCondAdm { get; set; }

        public ArqPdvCfPgto()
        {
            CfPgtoCond = new List<ArqPdvCfPgtoCond>();
            CfPgtoCondAdm = new List<ArqPdvCfPgtoCond>();
        }
	}

    /// <summary>
    /// One installment. Creating it also creates an ArqPdvCfFinanceiro and, through that, a cheque
    /// object, so a list of N installments holds N separate financial entries.
    /// </summary>
    [Serializable]
	public class ArqPdvCfPgtoCond
	{
        public ArqPdvCfPgtoCond()
        {
            LancFin = new ArqPdvCfFinanceiro();
        }

		public int IdCondicao { get; set; }
        public int NumParcela { get; set; }
        /// <summary>
        /// Kept apart from LancFin.DtVenc, which defaults to the moment LancFin was built. Nothing
        /// here copies one into the other, so both must be set if both are read.
        /// </summary>
        public string DataVcto { get; set; }
        public string DatahoraInsercao { get; set; }
        public string DatahoraAlteracao { get; set; }
        public decimal VlrParcela { get; set; }
		public ArqPdvCfFinanceiro LancFin { get; set; }
	}

    #endregion

    #region [ Nao Fiscal ]
    /// <summary>
    /// Header of a non-fiscal document, parallel to ArqPdvCf but without company id, tax totals,
    /// comanda, SAT or NFC-e links. Its items and payments are separate classes, and no list joins
    /// them here.
    /// </summary>
    [Serializable]
	public class ArqPdvCnf
	{
        public int IdCliente { get; set; }
		public string CodPDV { get; set; }
		public int IdOperadorCaixa { get; set; }
		public string DatahoraEmissao { get; set; }
		public string DataMovto { get; set; }
		public long Coo { get; set; }
		public string NumSerieECF { get; set; }
		public int Gnf { get; set; }
		public int Con { get; set; }
		public short Cancelado { get; set; }
		public decimal VlrSubtotal { get; set; }
		public decimal VlrDesconto { get; set; }
		public decimal VlrAcrescimo { get; set; }
		public decimal VlrDescontoTotal { get; set; }
		public decimal VlrAcrescimoTotal { get; set; }
		public decimal VlrTotal { get; set; }
        //Campos de documento fiscal.
        public string DocCliente { get; set; }
		public string NomeCliente { get; set; }
		public string DatahoraInsercao { get; set; }
        public string DatahoraAlteracao { get; set; }
        public string VersaoPdv { get; set; }
	}

    /// <summary>
    /// One non-fiscal line: it names a Totalizador string instead of a product, and its value
    /// fields mirror those of ArqPdvCfItem.
    /// </summary>
    [Serializable]
	public class ArqPdvCnfItem
	{
		public int NumeroItem { get; set; }
        public string Totalizador { get; set; }
        public decimal VlrBruto { get; set; }
        public decimal VlrDesconto { get; set; }
        public decimal VlrAcrescimo { get; set; }
        public decimal VlrDescontoTotal { get; set; }
        public decimal VlrAcrescimoTotal { get; set; }
        public decimal VlrLiquido { get; set; }
        public decimal VlrLiquidoTotal { get; set; }
        public short Cancelado { get; set; }
        public string DatahoraEmissao { get; set; }
        public string DataMovto { get; set; }
        public string DatahoraInsercao { get; set; }
        public string DatahoraAlteracao { get; set; }
	}

    /// <summary>
    /// Non-fiscal payment, close to ArqPdvCfPgto field for field; its constructor likewise creates
    /// both installment lists empty.
    /// </summary>
    [Serializable]
	public class ArqPdvCnfPgto
	{
        public int IdFormaPgto { get; set; }
        public int? IdCondPgto { get; set; }
        public int IdAdministradora { get; set; }
        public int IdFornecedor { get; set; }
        public string Cnpj { get; set; }
        public decimal PercTaxaAdm { get; set; }
        public decimal VlrRecebido { get; set; }
        public decimal VlrPago { get; set; }
        public decimal VlrTroco { get; set; }
        public string TefNsuHost { get; set; }
        public string TEFNsuSitef { get; set; }
        public string TEFDatahoraTransacao { get; set; }
        public decimal TEFVlrAcrescimoTaxa { get; set; }
        public decimal TEFVlrAcrescimoServico { get; set; }
        public decimal TEFVlrAcrescimoSaque { get; set; }
        public string TEFBandeira { get; set; }
        public string TEFRede { get; set; }
        public string TEFTipoPgto { get; set; }
        public decimal TEFDescontoRedeCielo { get; set; }
        public string DatahoraEmissao { get; set; }
		public string DatahoraInsercao { get; set; }
		public string DatahoraAlteracao { get; set; }
        /// <summary>
        /// Counterpart of ArqPdvCfPgto.Tef; nothing in this class limits it to the 0, 1 and 2
        /// values described there.
        /// </summary>
        public int tef { get; set; }
        public decimal VlrAcrescimo { get; set; }
        public List<ArqPdvCnfPgtoCond> CnfPgtoCond { get; set; }
        public List<ArqPdvCnfPgtoCond> CnfPgtoCondAdm { get; set; }

        public ArqPdvCnfPgto()
        {
            CnfPgtoCond = new List<ArqPdvCnfPgtoCond>();
            CnfPgtoCondAdm = new List<ArqPdvCnfPgtoCond>();
        }
	}

    /// <summary>
    /// Non-fiscal installment. It reuses the fiscal ArqPdvCfFinanceiro type, so both families
    /// produce the same kind of financial entry, and its constructor creates one per installment.
    /// </summary>
    [Serializable]
	public class ArqPdvCnfPgtoCond
	{
        public int IdCondicao { get; set; }
        public int NumParcela { get; set; }
        public string DataVcto { get; set; }
        public string DatahoraInsercao { get; set; }
        public string DatahoraAlteracao { get; set; }
        public decimal VlrParcela { get; set; }
		public ArqPdvCfFinanceiro LancFin { get; set; }

        public ArqPdvCnfPgtoCond()
        {
            LancFin = new ArqPdvCfFinanceiro();
        }
	}
    #endregion
}
