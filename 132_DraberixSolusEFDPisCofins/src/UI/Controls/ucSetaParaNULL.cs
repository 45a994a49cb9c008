/*
 * Clears PIS/COFINS and related columns on issued notes, POS sale items and entry notes within a
 * date range, only for stores whose EMPRESA.REGIME_TRIBUTACAO is 3, while showing progress.
 * SetarInformacoes builds one ucItemList row per stage in pnlEtapas, runs the three SQL batches in
 * a fixed order, marks each row Loading and then OK or Error, and finally sets the caller's icon.
 * Controles holds the stage rows in reversed order, which AlterarItemLista relies on.
 */
using Draberix.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Draberix.Solus.EFD.PisCofins.Services;

namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    public partial class ucSetaParaNULL : UserControl
    {
        /// <summary>
        /// Each value is cast to int and assigned as a ucItemList ImageIndex, so the number picks
        /// an image by position.
        /// </summary>
        enum ItemImage
        {
            OK = 0,
            Error = 1,
            Warning = 2,
            Information = 3,
            Loading = 4,
            Blocked = 5,
            Clear = 6
        }

        /// <summary>
        /// Stage labels in run order: index 0 is Emissão de Notas, 1 Vendas, 2 Entrada de Notas,
        /// matching the ItemID values SetarInformacoes passes.
        /// </summary>
        List<string> EtapaInformacoes = new List<string> { "Emissão de Notas", "Vendas", "Entrada de Notas" };
        private List<Control> Controles = new List<Control>();

        private ucItemList itemLista;
        private DateTime dtInicial;
        private DateTime dtFinal;

        /// <summary>
        /// itemLista is the caller's row that shows the overall result; the two dates bound every
        /// UPDATE below.
        /// </summary>
        public ucSetaParaNULL(DateTime dtInicial, DateTime dtFinal, ucItemList item)
        {
            InitializeComponent();
            this.dtInicial = dtInicial;
            this.dtFinal = dtFinal;
            this.itemLista = item;
        }
        /// <summary>
        /// With setar false nothing is cleared: the caller's icon goes to OK and true is returned.
        /// Otherwise a stage that returns false marks its row Error and makes the result false, but
        /// later stages still run. An exception stops the sequence, marks the caller's item Error
        /// and is rethrown, so the final assignment is skipped.
        /// </summary>
        public bool SetarInformacoes(bool setar)
        {
            itemLista.ImageIndex = (int)ItemImage.Loading;
            if (setar)
            {
                bool retorno = true;
                Controles.Clear();
                pnlEtapas.Controls.Clear();
                populaEtapas(EtapaInformacoes);
                // DoEvents and Refresh between steps let the panel repaint while the UI thread is
                // busy with the SQL calls.
                Application.DoEvents();
                
                try
	            {
                    AlterarItemLista(0, ItemImage.Loading);
                    Refresh();
                    if (!setaEmissaoNotaParaNull())
                    {
                        AlterarItemLista(0, ItemImage.Error);
                        retorno = false;
                    }
                    else
                        AlterarItemLista(0, ItemImage.OK);
                    Application.DoEvents();

                    AlterarItemLista(1, ItemImage.Loading);
                    Refresh();
                    if (!setaVendaPDVParaNull())
                    {
                        AlterarItemLista(1, ItemImage.Error);
                        retorno = false;
                    }
                    else
                        AlterarItemLista(1, ItemImage.OK);
                    Application.DoEvents();

                    AlterarItemLista(2, ItemImage.Loading);
                    Refresh();
                    if (!setaEntradaNotaParaNull())
                    {
                            AlterarItemLista(2, ItemImage.Error);
                            retorno = false;
                    }
                    else
                        AlterarItemLista(2, ItemImage.OK);
                    Application.DoEvents();
	            }
	            catch (Exception Erro)
	            {
                    itemLista.ImageIndex = (int)ItemImage.Error;
                    retorno = false;
                    throw Erro;
	            }
                itemLista.ImageIndex = (retorno) ? (int)ItemImage.OK : (int)ItemImage.Error;
                return retorno;
            }
            else
            {
                itemLista.ImageIndex = (int)ItemImage.OK;
                return true;
            }
        }

        /// <summary>
        /// Adds the stages reversed, then reverses the list back so EtapaInformacoes keeps its
        /// order for the next call. With DockStyle.Top the control added last sits highest, so
        /// Controles ends as [Entrada de Notas, Vendas, Emissão de Notas] and Emissão de Notas
        /// shows at the top.
        /// </summary>
        private void populaEtapas(List<string> Etapas)
        {
            Etapas.Reverse();
            Etapas.ForEach(Etapa =>
                {
                    try
                    {
                        AdicionarItemLista((int)ItemImage.Clear, Etapa);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                });
            Etapas.Reverse();
        }
        /// <summary>
        /// Reverses Controles so ItemID follows EtapaInformacoes order, then restores it. Example:
        /// [Entrada, Vendas, Emissão] reversed puts Emissão at index 0, so ItemID 0 updates the
        /// Emissão de Notas row.
        /// </summary>
        private void AlterarItemLista(int ItemID, ItemImage Image)
        {
            Controles.Reverse();
            ((ucItemList)Controles[ItemID]).ImageIndex = Convert.ToInt32(Image);
            Controles.Reverse();
        }
        /// <summary>
        /// Each call clears pnlEtapas and re-adds every row, so the panel always mirrors Controles
        /// in its current order.
        /// </summary>
        private void AdicionarItemLista(int idxStatus, string descricaoItem)
        {
            Controles.Add(new ucItemList(idxStatus, descricaoItem, DockStyle.Top, "", null, true));

            pnlEtapas.Controls.Clear();
            pnlEtapas.Controls.AddRange(Controles.ToArray());
        }

        /// <summary>
        /// Clears NFENTRADA header columns, then NFENTRADAITEM columns, both filtered by the note's
        /// DTENTRADA and the store's regime; returns what Globals.db.ToModify returns.
        /// </summary>
        private bool setaEntradaNotaParaNull()
        {
            // The dates are spliced in as yyyyMMdd text, independent of culture. The SQL side
            // must read that text as a DATE. BETWEEN includes both ends.
            string SQLEntrada = @" DECLARE  
	@DT_INICIAL DATE,
	@DT_FINAL DATE,
	@FORMNFE INT

    SET @DT_INICIAL = "+ Globals.dbu.QuotedStr(this.dtInicial.ToString("yyyyMMdd", CultureInfo.InvariantCulture)) + @" SET @DT_FINAL = " + Globals.dbu.QuotedStr(this.dtFinal.ToString("yyyyMMdd", CultureInfo.InvariantCulture)) + @" 

    UPDATE NFENTRADA
	SET
		CNPJFORN = NULL,
		IDINFOCOMPLEMENTAR = NULL,
		TOTCOFINS = NULL,
		TOTPIS = NULL,	
		TOTCOFINSCRED = NULL,
		TOTPISCRED = NULL
	FROM
		NFENTRADA NF
		INNER JOIN EMPRESA EMP ON EMP.CODLOJA = NF.CODLOJA
	WHERE
		EMP.REGIME_TRIBUTACAO = 3 AND
		NF.DTENTRADA BETWEEN @DT_INICIAL AND @DT_FINAL

	UPDATE NFENTRADAITEM
	SET
		BASEPIS = NULL,
		BASECOFINS = NULL,
		VLRPIS = NULL,
		VLRCOFINS = NULL,
		COD_NAT_BC_CRED_PIS = NULL,
		COD_NAT_BC_CRED_COFINS = NULL,
		COD_TIPO_CREDITO_PIS = NULL,
		COD_TIPO_CREDITO_COFINS = NULL,
		CODPROD = NULL,
		CODTIPOPRODUTO = NULL,
		CSTPIS = NULL,
		CSTCOFINS = NULL,
		BASEPISCRED = NULL,
		BASECOFINSCRED = NULL,
		VLRPISCRED = NULL,
		VLRCOFINSCRED = NULL,
		PERCPIS = NULL,
		PERCOFINS = NULL,
		PERCPISCRED = NULL,
		PERCCOFINSCRED = NULL
	FROM
		NFENTRADAITEM ITEM
		INNER JOIN NFENTRADA NF ON NF.IDENF = ITEM.IDENF
		INNER JOIN EMPRESA EMP ON EMP.CODLOJA = NF.CODLOJA
	WHERE
		EMP.REGIME_TRIBUTACAO = 3 AND
		NF.DTENTRADA BETWEEN @DT_INICIAL AND @DT_FINAL";

            bool modificado = Globals.db.ToModify(SQLEntrada);
            return modificado;
        }
        /// <summary>
        /// Clears NFFAT header columns, then the matching NFFATITEM columns, for notes issued in
        /// the range, skipping notes whose CODFORM equals PARAM_VENDAS.COD_FORMNFE.
        /// </summary>
        private bool setaEmissaoNotaParaNull()
        {
            // If PARAM_VENDAS has no row, @FORMNFE stays NULL and, with ANSI_NULLS on, the !=
            // tests match no row, so neither UPDATE changes anything.
            string SQL = @" DECLARE  
	@DT_INICIAL DATE,
	@DT_FINAL DATE,
	@FORMNFE INT

    SET @DT_INICIAL = " + Globals.dbu.QuotedStr(this.dtInicial.ToString("yyyyMMdd", CultureInfo.InvariantCulture)) + @" SET @DT_FINAL = " + Globals.dbu.QuotedStr(this.dtFinal.ToString("yyyyMMdd", CultureInfo.InvariantCulture)) + @" 

    SELECT @FORMNFE = COD_FORMNFE FROM PARAM_VENDAS

	UPDATE NFFAT
	SET
		IDINFOCOMPLEMENTAR = NULL,
		TOTVLRPIS = NULL,
		TOTVLRCOFINS = NULL
	FROM
		NFFAT NF
		INNER JOIN EMPRESA EMP ON EMP.CODLOJA = NF.CODLOJASAIDA
	WHERE
		EMP.REGIME_TRIBUTACAO = 3 AND
		NF.DTEMISSAO BETWEEN @DT_INICIAL AND @DT_FINAL AND
		NF.CODFORM != @FORMNFE

	UPDATE NFFATITEM
	SET
		COD_NAT_BC_CRED_PIS = NULL,
		COD_NAT_BC_CRED_COFINS = NULL,
		COD_TIPO_CREDITO_PIS = NULL,
		COD_TIPO_CREDITO_COFINS = NULL,
		CODTIPOPRODUTO = NULL,
		CSTPIS = NULL,
		CSTCOFINS = NULL,
		NAT_RECEITA_PIS = NULL,
		NAT_RECEITA_COFINS = NULL,
		PERCPIS = NULL,
		PERCCOFINS = NULL,
		BASEPIS = NULL,
		BASECOFINS = NULL,
		VLRPIS = NULL,
		VLRCOFINS = NULL,
		VLRFRETE = NULL,
		VLRSEGURO = NULL
	FROM
		NFFATITEM ITEM
		INNER JOIN NFFAT NF ON NF.IDNFFAT = ITEM.IDNFFAT
		INNER JOIN EMPRESA EMP ON EMP.CODLOJA = NF.CODLOJASAIDA
	WHERE
		EMP.REGIME_TRIBUTACAO = 3 AND
		NF.DTEMISSAO BETWEEN @DT_INICIAL AND @DT_FINAL AND
		NF.CODFORM != @FORMNFE ";

            bool modificado = Globals.db.ToModify(SQL);
            return modificado;
        }
        /// <summary>
        /// Only VDAPDVITEM is updated; VDAPDV is joined just to filter by TIPO = 1, CODMOVIMENTO =
        /// 100 and DTMOVTO in range.
        /// </summary>
        private bool setaVendaPDVParaNull()
        {
            string SQL = @" DECLARE  
	@DT_INICIAL DATE,
	@DT_FINAL DATE,
	@FORMNFE INT

    SET @DT_INICIAL = " + Globals.dbu.QuotedStr(this.dtInicial.ToString("yyyyMMdd", CultureInfo.InvariantCulture)) + @" SET @DT_FINAL = " + Globals.dbu.QuotedStr(this.dtFinal.ToString("yyyyMMdd", CultureInfo.InvariantCulture)) + @" 

	UPDATE VDAPDVITEM
	SET
		BASEPIS = NULL,
		BASECOFINS = NULL,
		CODPROD = NULL,
		CODTIPOPRODUTO = NULL,
		NAT_RECEITA_PIS = NULL,
		NAT_RECEITA_COFINS = NULL,
		PERCPIS = NULL,
		PERCCOFINS = NULL,
		CSTPIS = NULL,
		CSTCOFINS = NULL,
		VLRPIS = NULL,
		VLRCOFINS = NULL
	FROM
		VDAPDVITEM ITEM
		INNER JOIN VDAPDV VDA ON VDA.IDVDAPDV = ITEM.IDVDAPDV
		INNER JOIN EMPRESA EMP ON EMP.CODLOJA = VDA.CODLOJA
	WHERE
		EMP.REGIME_TRIBUTACAO = 3 AND
		VDA.TIPO = 1 AND
		VDA.CODMOVIMENTO = 100 AND
		VDA.DTMOVTO BETWEEN @DT_INICIAL AND @DT_FINAL ";

            bool modificado = Globals.db.ToModify(SQL);
            return modificado;
        }
    }

    /// <summary>
    /// Value holder pairing a column alias and name with a width and alignment; the constructor
    /// copies its four arguments.
    /// </summary>
    public struct AdvancedCol
    {
        public string ColAlias;
        public string ColName;
        public int ColSize;
        public HorizontalAlignment ColAlign;

        public AdvancedCol(string Alias, string Name, int Size, HorizontalAlignment Align)
        {
            ColAlias = Alias;
            ColName = Name;
            ColSize = Size;
            ColAlign = Align;
        }
    }
}
