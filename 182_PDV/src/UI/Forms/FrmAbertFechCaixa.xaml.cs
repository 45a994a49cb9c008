/*
 * Runs the cash-register closing and opening for this PDV window once the window has rendered.
 * Processo reads the static operator state and then calls SenhaFechOperador, SenhaAbertOperador or
 * a re-login loop. Closing goes through FechamentoCego. On each pass, PreparaLinhasFechamento
 * fills a FecCaixa and three DataSets, and imprimeFechamento turns them into printable lines.
 * FechamentoCego then asks for counted values and GravaFechamento stores the result, after which
 * SenhaFechOperador prints the lines, saves them as text files and marks the register closed.
 * Opening takes an amount from FrmSuprimento, stores it through GravaAberturaCx and reloads
 * AberturaCx; state is shared through the statically imported bsPdv members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Draberix.Automacao.Dual;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using PDV.BL;
using PDV.BL.Classes;
using PDV.BL.Classes.TabelasArquivo;
using PDV.DL.Tabelas;
using Draberix.Framework.IO;
using Draberix.Framework.Windows.Enumerates;
using PDV.UI.Helpers.Enumerates;
using static PDV.BL.bsPdv;
using Draberix.Database;
using ZENNETOR;
using System.Text;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using PDV.BL.Enumerados;
using PDV.UI.Information;
using Prilalin.IntegracaoXml;
using WinForms = System.Windows.Forms;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmAbertFechCaixa.xaml
    /// </summary>
    public partial class FrmAbertFechCaixa
    {
        /// <summary>
        /// Holds the window that was GBL.TelaOwner when this form loaded. The Closing handler
        /// passes it back to GBL.ClosingTela.
        /// </summary>
        public Window TelaOwnerFocus;
        /// <summary>
        /// When true, IniciarCaixa clears the pending-task text and SenhaAbertOperador does not
        /// copy txtMensagem into the operator prompt. Processo sets it just before reopening after
        /// a close, so the second prompt carries no pending list.
        /// </summary>
        public Boolean NaoExibePendencia { get; set; }
        /// <summary>
        /// This class only reads it. When it is false and an operator is loaded, Processo takes the
        /// close-then-reopen path, and IniciarCaixa lists the closing as pending.
        /// </summary>
        public bool Fechamento { get; set; }
        /// <summary>
        /// Processo overwrites whatever a caller assigns, keeping the old value only as
        /// AberturaBackUp. It becomes true when an operator with a positive id is loaded, and later
        /// takes the result of MostraAbrirCaixa.
        /// </summary>
        public bool Abertura { get; set; }
        /// <summary>
        /// When true, Processo stops after a successful close instead of running the opening flow
        /// for the next operator.
        /// </summary>
        public bool ExecutadoPeloGerencia { get => _executadoPeloGerencia; set => _executadoPeloGerencia = value; }
        private bool _executadoPeloGerencia = false;

        /// <summary>
        /// InitializeComponent must run before Iniciar_UI, which writes txtTitulo and txtMensagem.
        /// Processo is attached to ContentRendered rather than called here, so the operator dialogs
        /// it opens appear only after this window has been drawn.
        /// </summary>
        public FrmAbertFechCaixa()
        {
            InitializeComponent();
            Iniciar_UI();
            this.Loaded += FrmAbertFechCaixa_Loaded;
            ContentRendered += FrmAbertFechCaixa_ContentRendered;
        }

        #region Impressão do Fechamento

        /// <summary>
        /// Retorna as linhas a serem impressas no fechamento do caixa
        /// </summary>
        /// <param name="tipoFechCaixa"></param>
        /// <param name="Fechamento"></param>
        /// <param name="DSVendas"></param>
        /// <param name="DSRecargas"></param>
        /// <param name="DSSupSanFormas"></param>
        /// <param name="fechamento"></param>
        /// <returns></returns>
        static private List<string> imprimeFechamento(TipoFecCaixa tipoFechCaixa, FecCaixa Fechamento, DataSet dsVendas, DataSet dsRecargas, DataSet dsSupSanFormas, bool fechamento, decimal valorGorjeta)
        {
            #region Declara Variaveis

            // Returns one string per printed line. It also merges the computed payment forms into
            // Fechamento.Pagamentos, so the FecCaixa passed in comes back with its payment list
            // filled, which FechamentoCego and GravaFechamento read later. The values come from
            // the FecCaixa totals and the three DataSets that PreparaLinhasFechamento produced.
            var retorno = new List<string>();
            // Line width is 40 columns when Pdv.UsaEcf is set, otherwise the printer's
            // FonteNormal. tamanhoDual starts equal to it but drops to 38 for two MarcaDual
            // values. It is used only for the separator after the cash total and for the
            // fiscal-printer signature block.
            var tamanhoDual = Pdv.UsaEcf ? 40 : DUALBLO.It_ecnf.Configuracao.FonteNormal;
            var tamanhoImpressao = Pdv.UsaEcf ? 40 : DUALBLO.It_ecnf.Configuracao.FonteNormal;
            if (Pdv.MarcaDual == "EPSON" || Pdv.MarcaDual == "EPSONV")
            {
                tamanhoDual = 38;
            }

            var somaVendaForma = false;
            #endregion
            
            #region Cabecalho

            retorno.Add(new String('*', tamanhoImpressao));
            retorno.Add(Empresa.Fantasia.AsString().FillRL(' ', tamanhoImpressao));
            retorno.Add(new String('*', tamanhoImpressao));

            // With fechamento true, the title names the closing and its type. With false, the
            // report is a partial reading ("LEITURA X") and the type goes on the following line,
            // so the two modes differ by one header line.
            if (fechamento)
            {
                switch (tipoFechCaixa)
                {
                    case TipoFecCaixa.Fiscal:
                        retorno.Add("Fechamento Caixa - Producao".FillRL(' ', tamanhoImpressao));
                        break;

                    case TipoFecCaixa.Treinamento:
                        retorno.Add("Fechamento Caixa - Treinamento".FillRL(' ', tamanhoImpressao));
                        break;

                    case TipoFecCaixa.Total:
                        retorno.Add("Fechamento Caixa - Total".FillRL(' ', tamanhoImpressao));
                        break;
                }
            }
            else
            {
                retorno.Add("LEITURA X ".FillRL(' ', tamanhoImpressao));
                switch (tipoFechCaixa)
                {
                    case TipoFecCaixa.Fiscal:
                        retorno.Add("Producao".FillRL(' ', tamanhoImpressao));
                        break;

                    case TipoFecCaixa.Treinamento:
                        retorno.Add("Treinamento".FillRL(' ', tamanhoImpressao));
                        break;

                    case TipoFecCaixa.Total:
                        retorno.Add("Total".FillRL(' ', tamanhoImpressao));
                        break;
                }
            }

            retorno.Add(new String('=', tamanhoImpressao));
            // CodPdv here is the trimmed code that PreparaLinhasFechamento copied from the opening
            // record. The dates and the operator come straight from the static AberturaCx and
            // OperadorCaixa, so both must be loaded before this runs.
            retorno.Add("PDV: " + Fechamento.CodPdv);
            retorno.Add("Dt. Emissao: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            retorno.Add("Dt. Abertura: " + AberturaCx.DatahoraEmissao.ToString("dd/MM/yyyy"));
            retorno.Add("Dt. Movimento Ref.: " + AberturaCx.DataMovto.ToString("dd/MM/yyyy"));
            retorno.Add("Operador: " + OperadorCaixa.IdOperador + " - " + OperadorCaixa.Nome);

            #endregion

            // Width of the right-aligned value column. It is 14 with Pdv.UsaEcf; otherwise it is
            // 12 when FonteNormal is 32 and 18 for any other font size. For example, a non-fiscal
            // printer at FonteNormal 48 gets 18 before the overrides below.
            var tamanhoFormaPgto = Pdv.UsaEcf ? 14 :
                                                      DUALBLO.It_ecnf.Configuracao.FonteNormal == 32 ? 12 : 18;

            // These overrides apply only to a non-fiscal printer (UsaDual without UsaEcf). They
            // run in order, so a brand match setting 13 or 10 comes after a model match setting
            // 27, and the later assignment wins. The second brand check repeats the first one's
            // value.
            if (!Pdv.UsaEcf && Pdv.UsaDual)
            {
                if (Pdv.ItDual.ToUpper() == "BMMP2500") tamanhoFormaPgto = 27;
                if (Pdv.MarcaDual.ToUpper() == "EPSON") tamanhoFormaPgto = 13;
                if (Pdv.MarcaDual.ToUpper() == "EPSONV" || Pdv.MarcaDual.ToUpper() == "EPSON") tamanhoFormaPgto = 13;
                if (Pdv.MarcaDual.ToUpper() == "SWEDA") tamanhoFormaPgto = 10;
            }

            // avancoLinha is false only for one ItDual model; when it is true, blank lines are
            // inserted between sections. ItDual is upper-cased here, so it must not be null.
            var avancoLinha = Pdv.ItDual.ToUpper() != "BMMP2500";

            #region Totais do Caixa

            if (avancoLinha)
            {
                retorno.Add("");
            }

            retorno.Add(new String('-', tamanhoImpressao));
            retorno.Add("Totalizadores".FillRL(' ', tamanhoImpressao));
            retorno.Add(new String('-', tamanhoImpressao));

            // Gross sales, net sales and coupon count appear only in the partial reading; a
            // closing report starts its totals at the discounts.
            if (!fechamento)
            {
                string VlrTotalVendaBruta = Fechamento.VlrTotalVendaBruta.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
                retorno.Add("Venda Bruta.............: " + VlrTotalVendaBruta + " R$");
            }

            // Discounts and surcharges printed here are the fiscal-sale sums only. GravaFechamento
            // adds the non-fiscal ones to them when it stores the totals.
            string VlrTotalDescontoVenda = Fechamento.VlrTotalDescontoVenda.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
            retorno.Add("Descontos...............: " + VlrTotalDescontoVenda + " R$");

            string VlrTotalAcrescimoVenda = Fechamento.VlrTotalAcrescimoVenda.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
            retorno.Add("Acrescimos..............: " + VlrTotalAcrescimoVenda + " R$");

            // The recharge total is the net value of RECARGA items. PreparaLinhasFechamento does
            // not fill it for a training report, so it shows zero there.
            string VlrTotalRecargaCelular = Fechamento.VlrTotalRecargaCelular.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
            retorno.Add("Recarga.................: " + VlrTotalRecargaCelular + " R$");

            string VlrTotalCancVenda = Fechamento.VlrTotalCancVenda.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
            retorno.Add("Cancelamentos de Cupons.: " + VlrTotalCancVenda + " R$");

            string VlrTotalCancItem = Fechamento.VlrTotalCancItem.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
            retorno.Add("Cancelamentos de Itens..: " + VlrTotalCancItem + " R$");

            if (!fechamento)
            {
                // Net sales on this line subtract the change given on non-cash forms. With
                // VlrTotalVendaLiquida 1000.00 and VlrTotalTrocoOutrasFormas 20.00, the line shows
                // 980.00.
                string VlrTotalVendaLiquida = (Fechamento.VlrTotalVendaLiquida - Fechamento.VlrTotalTrocoOutrasFormas).ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
                retorno.Add("Venda Liquida...........: " + VlrTotalVendaLiquida + " R$");

                string NumTotalVendas = Fechamento.NumTotalVendas.ToString().FillToLeft(' ', tamanhoFormaPgto);
                retorno.Add("Qtd Cupons..............: " + NumTotalVendas);
            }

            // The cancelled-coupon count is printed in both modes. NumTotalCancVenda counts sales
            // with cancelado = 1.
            string NumTotalCancVenda = Fechamento.NumTotalCancVenda.ToString().FillToLeft(' ', tamanhoFormaPgto);
            retorno.Add("Qtd Cancelamentos.......: " + NumTotalCancVenda);
            #endregion

            #region Formas de Pagamento

            var formasPgto = new List<string>();
            var fPgtoDetalhe = new List<string>();
            var desgTot = new List<string>();

            var lstFecCaixaForm = new List<FecCaixaForma>();

            // Stays -1 until a sales row described as DINHEIRO (any case) is seen, then holds that
            // row's index. The fallback block below runs only while it is still -1, that is, when
            // no cash sale was found.
            int numLinhaForma = -1;

            // Each sales row is one combination of payment form and administrator, with summed
            // received (VlrForma) and paid (VlrPago) values. It becomes one FecCaixaForma whose
            // description and totals depend on whether it is cash, cheque or any other form.
            if (dsVendas.Tables.Count != 0 && dsVendas.Tables[0].Rows.Count > 0)
            {
                for (var x = 0; x < dsVendas.Tables[0].Rows.Count; x++)
                {
                    var frm = new FecCaixaForma();
                    frm.IdFormaPgto = dsVendas.GetRowCell<int>(x, "ID_FORMA_PGTO");
                    frm.IdAdministradora = dsVendas.GetRowCell<int>(x, "ID_ADMINISTRADORA");
                    string fpgto_adm = dsVendas.GetRowCell<string>(x, "DESCRICAOADM");
                    frm.DescricaoAdministradora = fpgto_adm;
                    string fpgto_descrica = dsVendas.GetRowCell<string>(x, "DESCRICAO");
                    frm.VlrForma = dsVendas.GetRowCell<decimal>(x, "VlrForma");
                    frm.VlrPago = dsVendas.GetRowCell<decimal>(x, "VlrPago");

                    if (fpgto_descrica.ToUpper() == "DINHEIRO")
                    {
                        // Table 0 of dsSupSanFormas holds sangria per form and table 1 holds
                        // suprimento per form, in the order PreparaLinhasFechamento adds them.
                        // Each loop keeps the last matching row. For training closes the set has
                        // no tables, so this block is skipped.
                        if (!dsSupSanFormas.Tables.IsNull() && dsSupSanFormas.Tables.Count > 0)
                        {
                            for (int i = 0; i < dsSupSanFormas.Tables[0].Rows.Count; i++)
                            {
                                if (dsSupSanFormas.Tables[0].GetRowCell<int>(i, "id_forma_pgto") == frm.IdFormaPgto)
                                    frm.VlrSangria = dsSupSanFormas.Tables[0].GetRowCell<decimal>(i, "vlrSangria");
                            }

                            for (int i = 0; i < dsSupSanFormas.Tables[1].Rows.Count; i++)
                            {
                                if (dsSupSanFormas.Tables[1].GetRowCell<int>(i, "id_forma_pgto") == frm.IdFormaPgto)
                                    frm.VlrSuprimento = dsSupSanFormas.Tables[1].GetRowCell<decimal>(i, "vlrSuprimento");
                            }
                        }

                        frm.DescricaoForma = fpgto_descrica;
                        frm.VlrTotalVendaForma = frm.VlrPago;
                        // The cash row's calculated value nets out change paid on sales and on
                        // recharges. Received 500.00 with VlrTotalTroco 30.00 and
                        // VlrTotalTrocoRecargaCelular 5.00 leaves VlrForma at 465.00, while
                        // VlrTotalVendaForma keeps VlrPago.
                        frm.VlrForma -= Fechamento.VlrTotalTroco;
                        frm.VlrForma -= Fechamento.VlrTotalTrocoRecargaCelular;

                        numLinhaForma = x;
                    }
                    else if (fpgto_descrica.ToUpper() == "CHEQUE")
                    {
                        // Cheque takes only the sangria per form, never the suprimento. Both
                        // branches then build the same description, so they differ only in whether
                        // VlrSangria was looked up.
                        if (!dsSupSanFormas.Tables.IsNull() && dsSupSanFormas.Tables.Count > 0)
                        {
                            for (int i = 0; i < dsSupSanFormas.Tables[0].Rows.Count; i++)
                            {
                                if (dsSupSanFormas.Tables[0].GetRowCell<int>(i, "id_forma_pgto") == frm.IdFormaPgto)
                                    frm.VlrSangria = dsSupSanFormas.Tables[0].GetRowCell<decimal>(i, "vlrSangria");
                            }

                            // When present, the administrator name is appended upper-cased after "
                            // - ", so CHEQUE with administrator "abc" becomes "CHEQUE - ABC". The
                            // merge below compares this extended description.
                            fpgto_descrica += fpgto_adm.IsNullOrEmpty() ? "" : " - " + fpgto_adm.ToUpper();
                            frm.DescricaoForma = fpgto_descrica;
                            frm.VlrTotalVendaForma = frm.VlrPago;
                        }
                        else
                        {
                            fpgto_descrica += fpgto_adm.IsNullOrEmpty() ? "" : " - " + fpgto_adm.ToUpper();
                            frm.DescricaoForma = fpgto_descrica;
                            frm.VlrTotalVendaForma = frm.VlrPago;
                        }
                    }
                    else
                    {
                        // Any other form gets the same description rule and no sangria or
                        // suprimento, so its detail total is just its received value.
                        fpgto_descrica += fpgto_adm.IsNullOrEmpty() ? "" : " - " + fpgto_adm.ToUpper();
                        frm.DescricaoForma = fpgto_descrica;
                        frm.VlrTotalVendaForma = frm.VlrPago;
                    }
                    lstFecCaixaForm.Add(frm);
                }                
            }

            // With no cash sale, one entry is built from the first row of the sangria table. The
            // first row of the suprimento table supplies the form only when the sangria table gave
            // none. pgtoInsc records that a row was taken. Only row 0 of each table is read here.
            if (numLinhaForma == -1)
            {
                var frm = new FecCaixaForma();
                bool pgtoInsc = false;
                if (!dsSupSanFormas.Tables.IsNull() && dsSupSanFormas.Tables.Count > 0)
                {
                    if (dsSupSanFormas.Tables[0].Rows.Count > 0)
                    {
                        frm.IdFormaPgto = dsSupSanFormas.GetRowCell<int>(0, "ID_FORMA_PGTO");
                        frm.DescricaoForma = dsSupSanFormas.GetRowCell<string>(0, "Descricao");
                        frm.VlrSangria = dsSupSanFormas.Tables[0].GetRowCell<decimal>(0, "vlrSangria");
                        pgtoInsc = true;
                    }

                    if (dsSupSanFormas.Tables[1].Rows.Count > 0)
                    {
                        if (frm.IdFormaPgto < 1 && frm.DescricaoForma.IsNullOrEmpty())
                        {
                            frm.IdFormaPgto = dsSupSanFormas.Tables[1].GetRowCell<int>(0, "ID_FORMA_PGTO");
                            frm.DescricaoForma = dsSupSanFormas.Tables[1].GetRowCell<string>(0, "Descricao");
                            pgtoInsc = true;
                        }
                        frm.VlrSuprimento = dsSupSanFormas.Tables[1].GetRowCell<decimal>(0, "vlrSuprimento");
                    }
                }

                // The entry is added when a movement row was found or change was given. For Fiscal
                // or Treinamento with change, the form is forced to the catalogue's DINHEIRO id
                // and VlrForma is reduced by the change, e.g. by 15.00 when VlrTotalTroco is
                // 15.00. For Total, the entry keeps the form from the movement row.
                if (pgtoInsc || Fechamento.VlrTotalTroco > 0)
                {
                    if ((tipoFechCaixa == TipoFecCaixa.Fiscal || tipoFechCaixa == TipoFecCaixa.Treinamento) && Fechamento.VlrTotalTroco > 0)
                    {                        
                        frm.IdFormaPgto = BL.bsPdv.FormasPagto.Find(x => x.descricao.ToUpper() == "DINHEIRO").id_forma_pgto;
                        frm.DescricaoForma = "DINHEIRO";
                        frm.VlrForma -= Fechamento.VlrTotalTroco;
                    }
                    lstFecCaixaForm.Add(frm);
                }
            }

            // Each recharge row becomes its own entry, with VlrRecarga taken from the paid value.
            // Both branches do the same apart from the index bookkeeping. These entries reach the
            // detail section only through the merge that follows.
            if (dsRecargas.Tables.Count != 0 && dsRecargas.Tables[0].Rows.Count > 0)
            {
                for (var x = 0; x < dsRecargas.Tables[0].Rows.Count; x++)
                {
                    var frm = new FecCaixaForma();
                    frm.IdFormaPgto = dsRecargas.GetRowCell<int>(x, "ID_FORMA_PGTO");

                    string fpgto_descrica = dsRecargas.GetRowCell<string>(x, "DESCRICAO");
                    frm.VlrForma = dsRecargas.GetRowCell<decimal>(x, "VlrForma");
                    frm.VlrPago = dsRecargas.GetRowCell<decimal>(x, "VlrPago");

                    if (fpgto_descrica.ToUpper() == "DINHEIRO")
                    {
                        frm.VlrRecarga = frm.VlrPago;
                        frm.DescricaoForma = fpgto_descrica;

                        //ÚLTIMA POSIÇÃO DE DINHEIRO
                        numLinhaForma = x;
                    }
                    else
                    {
                        frm.VlrRecarga = frm.VlrPago;
                        frm.DescricaoForma = fpgto_descrica;
                    }

                    lstFecCaixaForm.Add(frm);
                }
            }

            //Caso a forma que estiver em lstFecCaixaForma já estiver na forma que estiver na Fechamento.Pagamentos, apenas soma estes valores.
            foreach (FecCaixaForma frm in lstFecCaixaForm)
            {
                // A match needs the same form id and an exactly equal description, compared
                // case-sensitively with Equals. A cash recharge entry therefore folds into the
                // cash sales entry, while "Dinheiro" and "DINHEIRO" stay apart. Values are summed,
                // but IdAdministradora is overwritten. Entries added earlier in this loop can
                // absorb later ones, because Pagamentos grows as the loop runs.
                if (Fechamento.Pagamentos.Count > 0)
                {
                    for (int i = 0; i < Fechamento.Pagamentos.Count; i++)
                    {
                        if (frm.IdFormaPgto == Fechamento.Pagamentos[i].IdFormaPgto && frm.DescricaoForma.Equals(Fechamento.Pagamentos[i].DescricaoForma))
                        {
                            somaVendaForma = true;

                            Fechamento.Pagamentos[i].VlrForma += frm.VlrForma;
                            Fechamento.Pagamentos[i].VlrPago += frm.VlrPago;
                            Fechamento.Pagamentos[i].VlrTotalVendaForma += frm.VlrTotalVendaForma;
                            Fechamento.Pagamentos[i].VlrRecarga += frm.VlrRecarga;
                            Fechamento.Pagamentos[i].VlrSangria += frm.VlrSangria;
                            Fechamento.Pagamentos[i].VlrSuprimento += frm.VlrSuprimento;
                            Fechamento.Pagamentos[i].IdAdministradora = frm.IdAdministradora;
                        }
                    }
                }

                // Unmatched entries are appended. The flag is cleared after every entry so that
                // one match does not suppress the next addition. FechamentoCego gives each pass a
                // new empty Pagamentos list, so merging only combines entries from this call.
                if (!somaVendaForma)
                {
                    Fechamento.Pagamentos.Add(frm);
                }
                
                somaVendaForma = false;
            }

            // One detail line is printed per merged entry, with total = VlrForma + VlrSuprimento -
            // VlrSangria. A cash entry with 365.00...
            foreach (FecCaixaForma frm in Fechamento.Pagamentos)
            {
                string fpgto_descrica = frm.DescricaoForma;

                string VlrForma = frm.VlrTotalVendaForma > 0 ? frm.VlrTotalVendaForma.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto) : null;

                string VlrRecarga = frm.VlrRecarga > 0 ? frm.VlrRecarga.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto) : null;

                string VlrTotal = (frm.VlrForma + frm.VlrSuprimento - frm.VlrSangria).ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);

                fpgto_descrica = "+ " + fpgto_descrica.FillToRight('.', 22);
                fPgtoDetalhe.Add(fpgto_descrica + ": " + VlrTotal + " R$");
            }
            #endregion

            #region Formas de Pagamento

            // The section header is printed only when at least one entry exists. A closing with no
            // sales, movements or change prints no detail block.
            if (fPgtoDetalhe.Count > 0)
            {
                if (avancoLinha)
                {
                    retorno.Add("");
                }

                retorno.Add(new String('-', tamanhoImpressao));
                retorno.Add("Detalhamento".FillRL(' ', tamanhoImpressao));
                retorno.Add(new String('-', tamanhoImpressao));
                retorno.AddRange(fPgtoDetalhe);
            }

            #endregion

            #region Informações Adicionais

            retorno.Add("");

            // Cash total = VlrTotalVendaLiquida + VlrAbertura + VlrTotalSuprimento +
            // VlrTotalContraVale + VlrTotalRecargaCelular + VlrTotalBaixaTitulo - VlrTotalSangria
            // - VlrTotalSangriaCheque. With 1000.00, 100.00, 50.00, 0, 20.00, 0, 200.00 and 30.00
            // it is 940.00. Unlike the printed net-sales line, it does not subtract change given
            // on other forms.
            var totalCaixa = Fechamento.VlrTotalVendaLiquida + Fechamento.VlrAbertura + Fechamento.VlrTotalSuprimento + Fechamento.VlrTotalContraVale + Fechamento.VlrTotalRecargaCelular + Fechamento.VlrTotalBaixaTitulo - Fechamento.VlrTotalSangria - Fechamento.VlrTotalSangriaCheque;

            var VlrTotalCaixa = totalCaixa.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
            retorno.Add("= Total caixa...........: " + VlrTotalCaixa + " R$");
            retorno.Add(new String('-', tamanhoDual));

            if (avancoLinha)
            {
                retorno.Add("");
            }

            retorno.Add("Informações adicionais");

            var VlrTotalContraVale = Fechamento.VlrTotalContraVale.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
            retorno.Add("Contra Vale.............: " + VlrTotalContraVale + " R$");

            var VlrAbertura = Fechamento.VlrAbertura.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
            retorno.Add("Abertura de Caixa.......: " + VlrAbertura + " R$");

            var VlrTotalSuprimento = Fechamento.VlrTotalSuprimento.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
            retorno.Add("Suprimento..............: " + VlrTotalSuprimento + " R$");

            var VlrTotalSangria = (Fechamento.VlrTotalSangria + Fechamento.VlrTotalSangriaCheque).ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
            retorno.Add("Sangria.................: " + VlrTotalSangria + " R$");

            // The tip total is the ref value PreparaLinhasFechamento filled for the same pass;
            // FechamentoCego passes it through unchanged.
            var gorjeta = valorGorjeta.ToString("#,##0.00").FillToLeft(' ', tamanhoFormaPgto);
            retorno.Add("Gorjeta.................: " + gorjeta + " R$");
            #endregion

            // With a fiscal printer, the signature block and the version footer are printed in
            // both modes. Otherwise the signature line appears only on a closing, not a partial
            // reading, and a trailing blank line is added in both modes.
            if (Pdv.UsaEcf)
            {
                retorno.Add(" ");
                retorno.Add(" ");
                retorno.Add(new String('-', tamanhoDual));
                retorno.Add("Assinatura Operador".FillRL(' ', tamanhoDual));

                // AssFileVersion comes from the statically imported bsPdv members. GravaFechamento
                // stores the same value as VersaoPdv.
                var ass = AssFileVersion;
                retorno.Add("DRABERIX SOLUS PDV - v" + ass);

                retorno.Add(new String('=', tamanhoDual));
            }
            else
            {
                if (fechamento)
                {
                    if (avancoLinha)
                    {
                        retorno.Add(" ");
                        retorno.Add(" ");
                    }

                    retorno.Add(new String('-', tamanhoImpressao));
                    retorno.Add("Assinatura Operador".FillRL(' ', tamanhoImpressao));
                }

                retorno.Add(" ");
            }

            return retorno;
        }

        /// <summary>
        /// Retorna as linhas a serem impressas no fechamento cego do caixa
        /// </summary>
        /// <param name="fec"></param>
        /// <param name="dsVendas"></param>
        /// <param name="dsRecargas"></param>
        /// <returns></returns>
        static private List<string> imprimeFechamentoCego(FecCaixa fec, DataSet dsVendas, DataSet dsRecargas)
        {
            // Builds the blind-closing report. For each payment entry it prints the operator's
            // count (VlrInformado) and the difference from the calculated VlrForma, then the
            // recharge and contra-vale totals and the product quantities. Any exception is logged
            // and the lines built so far are returned, so a failure gives the caller a shorter
            // report rather than an error.
            List<string> listaRetorno = new List<string>();
            try
            {
                #region Declara Variaveis

                int tamanhoImpressao = Pdv.UsaEcf ? 40 : DUALBLO.It_ecnf.Configuracao.FonteNormal;
                // Value column width is 9 on printers narrower than 40 columns or for one
                // MarcaDual value, and 18 otherwise. One ItDual model raises it to 31, and two
                // brands take one column off, so 18 becomes 17.
                var tamanhoDescr = tamanhoImpressao < 40 || Pdv.MarcaDual?.ToUpper() == "SWEDA" ? 9 : 18;

                // Unlike imprimeFechamento, ItDual is compared here without upper-casing. The
                // model value must therefore match in exact case to suppress the blank lines.
                var avancoLinha = Pdv.ItDual != "BMMP2500";

                if (!Pdv.UsaEcf && Pdv.UsaDual)
                {
                    if (Pdv.ItDual == "BMMP2500") tamanhoDescr = 31;
                    if (Pdv.MarcaDual == "EPSONV" || Pdv.MarcaDual == "EPSON") tamanhoDescr = tamanhoDescr - 1;
                }
                
                listaRetorno.Add(new String('*', tamanhoImpressao));
                listaRetorno.Add(Empresa.Fantasia.AsString().FillRL(' ', tamanhoImpressao));
                listaRetorno.Add(new String('*', tamanhoImpressao));
                listaRetorno.Add("Fechamento Cego de Caixa".FillRL(' ', tamanhoImpressao));
                listaRetorno.Add(new String('=', tamanhoImpressao));
                listaRetorno.Add("Pdv: " + PDV.BL.bsPdv.Pdv.CodPdv);
                listaRetorno.Add("Dt. Emissao: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                listaRetorno.Add("Dt. Abertura: " + AberturaCx.DatahoraEmissao.ToString("dd/MM/yyyy"));
                listaRetorno.Add("Dt. Movimento Ref.: " + AberturaCx.DataMovto.ToString("dd/MM/yyyy"));
                listaRetorno.Add("Operador: " + OperadorCaixa.IdOperador + " - " + OperadorCaixa.Nome);

                decimal valorTotalInformado = 0;
                decimal valorTotalDiferenca = 0;
                var listaInformado = new List<string>();
                var listaDiferenca = new List<string>();
                #endregion

                #region Formas de Pagamento

                // VlrForma here already includes the per-form suprimento minus sangria that
                // FechamentoCego adds before calling this. VlrInformado is either the operator's
                // confirmed count or, for TEF administrators, the copied calculated value.
                for (int i = 0; i < fec.Pagamentos.Count; i++)
                {
                    decimal valorConsultado = fec.Pagamentos[i].VlrForma;
                    decimal valorInformado = fec.Pagamentos[i].VlrInformado;
                    // The difference is counted minus calculated. Calculated 500.00 and counted
                    // 480.00 gives -20.00; counted 510.00 gives +10.00. Only positive values get
                    // an explicit plus; negatives carry the minus from ToString, and zero prints
                    // unsigned.
                    decimal valorDiferenca = valorInformado - valorConsultado;

                    string txtDif = "";
                    txtDif += valorDiferenca > 0 ? "+" : "";
                    txtDif += valorDiferenca.ToString("#,##0.00");

                    string strInformado = valorInformado.ToString("#,##0.00");
                    string strDiferenca = txtDif;

                    // The description is dot-filled to 20 characters so the counted and difference
                    // lines line up. The same padded text is used in both lists.
                    string descricao = fec.Pagamentos[i].DescricaoForma.FillToRight('.', 20);

                    var listaLinhaInformado = descricao + ": " + strInformado.FillToLeft(' ', tamanhoDescr) + " R$";
                    listaInformado.Add(listaLinhaInformado);
                    var listaLinhaDiferenca = descricao + ": " + strDiferenca.FillToLeft(' ', tamanhoDescr) + " R$";
                    listaDiferenca.Add(listaLinhaDiferenca);
                    // These running totals feed the "Total Informado" and "Total Diferencas"
                    // lines. The total difference follows the same sign rule as each line.
                    valorTotalDiferenca += valorDiferenca;
                    valorTotalInformado += valorInformado;
                }

                #endregion

                #region Valores Informados no Fechamento

                // A blank line precedes each section only when avancoLinha is true, matching the
                // spacing choice in imprimeFechamento.
                if (avancoLinha)
                {
                    listaRetorno.Add("");
                }
                
                listaRetorno.Add("".FillRL(' ', tamanhoImpressao));
                listaRetorno.Add("Valores Informados no Fechamento".FillRL(' ', tamanhoImpressao));
                listaRetorno.Add(new String('-', tamanhoImpressao));
                listaRetorno.AddRange(listaInformado);
                listaRetorno.Add(new String('-', tamanhoImpressao));
                string txtTotInformado = valorTotalInformado.ToString("#,##0.00").FillToLeft(' ', tamanhoDescr);
                listaRetorno.Add("Total Informado.....: " + txtTotInformado + " R$");
                listaRetorno.Add("".FillRL(' ', tamanhoImpressao));

                #endregion

                #region Diferenças Encontradas em Valores;

                if (avancoLinha)
                {
                    listaRetorno.Add("");
                }

                listaRetorno.Add("Diferencas Encontradas em Valores".FillRL(' ', tamanhoImpressao));
                listaRetorno.Add(new String('-', tamanhoImpressao));
                listaRetorno.AddRange(listaDiferenca);
                string txtTotDiferenca = "";
                txtTotDiferenca += valorTotalDiferenca > 0 ? "+" : "";
                txtTotDiferenca += valorTotalDiferenca.ToString("#,##0.00");
                listaRetorno.Add(new String('-', tamanhoImpressao));
                string txtTotalDif = txtTotDiferenca.FillToLeft(' ', tamanhoDescr);
                listaRetorno.Add("Total Diferencas....: " + txtTotalDif + " R$");
                listaRetorno.Add(new String('-', tamanhoImpressao));

                #endregion
                
                #region Demais Totalizadores informados no sistema

                if (avancoLinha)
                {
                    listaRetorno.Add("");
                }

                listaRetorno.Add("".FillRL(' ', tamanhoImpressao));
                listaRetorno.Add("Observacoes do Fechamento".FillRL(' ', tamanhoImpressao));
                listaRetorno.Add(new String('-', tamanhoImpressao));

                var formasFechamento = new List<string>();
                var listaRecargas = new List<string>();
                var listaTotais = new List<string>();

                var lstFecCaixaForm = new List<FecCaixaForma>();

                foreach (FecCaixaForma frm in lstFecCaixaForm)
                {
                    fec.Pagamentos.Add(frm);
                    string fpgto_descrica = frm.DescricaoForma;

                    string VlrForma = frm.VlrTotalVendaForma > 0 ? frm.VlrTotalVendaForma.ToString("#,##0.00").FillToLeft(' ', tamanhoDescr) : null;
                    string VlrRecarga = frm.VlrRecarga > 0 ? frm.VlrRecarga.ToString("#,##0.00").FillToLeft(' ', tamanhoDescr) : null;
                    string VlrTotal = frm.VlrTotalVendaForma + frm.VlrRecarga > 0 ? (frm.VlrTotalVendaForma + frm.VlrRecarga).ToString("#,##0.00").FillToLeft(' ', tamanhoDescr) : null;

                    if (!string.IsNullOrEmpty(VlrTotal))
                    {
                        listaTotais.Add(fpgto_descrica + " = " + VlrTotal + " R$");
                    }

                    if (!string.IsNullOrEmpty(VlrForma))
                    {
                        formasFechamento.Add(fpgto_descrica + " = " + VlrForma + " R$");
                    }

                    if (!string.IsNullOrEmpty(VlrRecarga))
                    {
                        listaRecargas.Add(fpgto_descrica + " = " + VlrRecarga + " R$");
                    }
                }

                #endregion

                #region Recargas de Celular
                
                // The recharge and contra-vale totals come from the FecCaixa fields filled by
                // PreparaLinhasFechamento, and they print even when zero.
                var vlrTotRecargas = fec.VlrTotalRecargaCelular.ToString("#,##0.00").FillToLeft(' ', tamanhoDescr);
                listaRetorno.Add("+ Recarga Celular...: " + vlrTotRecargas + " R$");

                #endregion

                #region Total de Contravales do Caixa;

                var vlrTotalContravaleCego = fec.VlrTotalContraVale.ToString("#,##0.00").FillToLeft(' ', tamanhoDescr);
                listaRetorno.Add("+ Contra Vale.......: " + vlrTotalContravaleCego + " R$");

                #endregion

                #region Total de Itens do Caixa;

                // Product lines come from imprimeItemFechamentoCego. It returns an empty list when
                // no blind-close items were collected, leaving just the separator.
                listaRetorno.Add(new String('-', tamanhoImpressao));
                listaRetorno.AddRange(imprimeItemFechamentoCego(fec));
                #endregion

                #region Final

                if (avancoLinha)
                {
                    listaRetorno.Add("");
                    listaRetorno.Add("");
                }

                listaRetorno.Add("");
                listaRetorno.Add("");
                listaRetorno.Add(new String('_', tamanhoImpressao));
                listaRetorno.Add("Assinatura Operador".FillRL(' ', tamanhoImpressao));
                listaRetorno.Add("");

                // The version footer is printed only with a fiscal printer; non-fiscal output ends
                // with the signature line and a blank line.
                if (Pdv.UsaEcf)
                {
                    string ass = AssFileVersion;
                    listaRetorno.Add("DRABERIX SOLUS PDV - v" + ass);

                    listaRetorno.Add(new String('=', tamanhoImpressao));
                }

                #endregion
            }
            catch (Exception ex)
            {
                // An exception stops the report at the point reached and is recorded only in the
                // info log.
                FNC.GravaLogInfo("Falha ao gerar a impressão do fechamento cego!" + Environment.NewLine + ex);
            }
            return listaRetorno;
        }

        static private List<string> imprimeItemFechamentoCego(FecCaixa Fechamento)
        {
            // Lists each blind-close product with its calculated quantity, followed by a total of
            // quantities. It returns an empty list when the FecCaixa or its item list is null or
            // empty, so callers can append the result unconditionally.
            var retorno = new List<string>();
            int tamanhoImpressao = Pdv.UsaEcf ? 40: DUALBLO.It_ecnf.Configuracao.FonteNormal;

            // There are two column widths: quantity (tamanhoDescrIte) and description
            // (tamanhoDescrItem). They are 9/21 for narrow fonts or one brand, otherwise 11/29,
            // and one ItDual model uses 20/38.
            var tamanhoDescrIte = tamanhoImpressao < 40 || Pdv.MarcaDual?.ToUpper() == "SWEDA" ? 9 : 11;
            var tamanhoDescrItem = tamanhoImpressao < 40 || Pdv.MarcaDual?.ToUpper() == "SWEDA" ? 21 : 29;

            if (!Pdv.UsaEcf && Pdv.UsaDual)
            {
                if (Pdv.ItDual == "BMMP2500")
                {
                    tamanhoDescrIte = 20;
                    tamanhoDescrItem = 38;
                }
            }

            // Quantities print with three decimals and thousands grouping, so 1234.5 becomes
            // 1,234.500 under a culture with comma grouping and point decimals.
            var frmQtd = "#,###0.000";
            
            if (Fechamento != null && Fechamento.Itens != null && Fechamento.Itens.Count > 0)
            {
                decimal totalRegistrado = 0;
                var lstItensFechCego = new List<string>();
                
                for (int i = 0; i < Fechamento.Itens.Count; i++)
                {
                    decimal qtd = Fechamento.Itens[i].QtdeCalculado;
                    string qtdCalc = qtd.ToString(frmQtd).FillToLeft(' ', tamanhoDescrIte);
                    // One query per item fetches the description from cad_produto and reads row 0,
                    // so each IdProduto is expected to exist there.
                    var sql = "select p.descricao from cad_produto p where p.id_produto = " + Fechamento.Itens[i].IdProduto.ToString();
                    var ds = dbLocal.GetDataSet(sql);
                    string descricaoProduto = ds.GetRowCell<string>(0, "Descricao");
                    descricaoProduto = descricaoProduto.FillToRight(' ', tamanhoDescrItem);

                    lstItensFechCego.Add("");
                    lstItensFechCego.Add(descricaoProduto + qtdCalc);
                    // The total adds raw quantities across all products, whatever their units;
                    // quantities 2 and 0.5 give 2.500.
                    totalRegistrado += qtd;
                }

                retorno.Add(new String('-', tamanhoImpressao));
                retorno.Add("Itens Vendidos".FillRL(' ', tamanhoImpressao));
                retorno.Add(new String('-', tamanhoImpressao));
                retorno.AddRange(lstItensFechCego);
                retorno.Add("");
                retorno.Add(new String('-', tamanhoImpressao));
                var totalregistradoTotal = totalRegistrado.ToString(frmQtd).FillToLeft(' ', tamanhoDescrIte);
                // The label is padded to the description width so the total lines up under the
                // quantity column.
                retorno.Add("Total Registrado........: ".FillToRight(' ', tamanhoDescrItem)  + totalregistradoTotal);
                retorno.Add(new String('-', tamanhoImpressao));
                retorno.Add("");
            }
            
            return retorno;
        }

        static private List<string> imprimeFechamentoResumoVenda(bool treinamento)
        {
            // Builds a sales summary by item, grouped under product genre, with subtotals, a grand
            // total and a separate list of cancelled items. The treinamento argument filters
            // training sales only with a fiscal printer; without one, the summary covers all
            // sales. When there are no sales rows, an empty list is returned.
            var retorno = new List<string>();
            int tamanhoImpressao = Pdv.UsaEcf ? 40 : DUALBLO.It_ecnf.Configuracao.FonteNormal;

            // Widths for quantity, description and value are 7/17/7 for narrow fonts or one brand,
            // otherwise 10/20/9. One ItDual model uses 16/26/12 and two brands use 13/18/8. The
            // brand check runs after the model check, so a brand match wins.
            var tamanhoQuantidade = tamanhoImpressao < 40 || Pdv.MarcaDual?.ToUpper() == "SWEDA" ? 7 : 10;
            var tamanhoDescricao = tamanhoImpressao < 40 || Pdv.MarcaDual?.ToUpper() == "SWEDA" ? 17 : 20;
            var tamanhoTotal = tamanhoImpressao < 40 || Pdv.MarcaDual?.ToUpper() == "SWEDA" ? 7 : 9;

            if (!Pdv.UsaEcf && Pdv.UsaDual)
            {
                if (Pdv.ItDual == "BMMP2500")
                {
                    tamanhoQuantidade = 16;
                    tamanhoDescricao = 26;
                    tamanhoTotal = 12;
                }

                if (Pdv.MarcaDual == "EPSON" || Pdv.MarcaDual == "EPSONV")
                {
                    tamanhoQuantidade = 13;
                    tamanhoDescricao = 18;
                    tamanhoTotal = 8;
                }
            }

            retorno.Add(new String('*', tamanhoImpressao));
            retorno.Add(Empresa.Fantasia.AsString().FillRL(' ', tamanhoImpressao));
            retorno.Add(new String('*', tamanhoImpressao));
            retorno.Add("Resumo de Vendas - Itens".FillRL(' ', tamanhoImpressao));
            retorno.Add(new String('=', tamanhoImpressao));
            retorno.Add("Pdv: " + PDV.BL.bsPdv.Pdv.CodPdv);
            retorno.Add("Dt. Emissao: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            retorno.Add("Dt. Movimento Ref. " + AberturaCx.DataMovto.ToString("dd/MM/yyyy"));

            // These queries fetch the first and last COO for this PDV. The first query takes
            // whatever row the database returns first; the second orders by coo descending to take
            // the highest. Each value stays 0 when the PDV has no sales.
            var sql = "select first 1 coo from pdv_venda_cf where cod_pdv = " + PDV.BL.bsPdv.Pdv.CodPdv;
            var ds = dbLocal.GetDataSet(sql);

            int coo = 0;
            if (ds.Tables[0].Rows.Count != 0)
            {
                coo = ds.GetCell<int>(0);
            }
            retorno.Add("COO venda inicial: " + coo.ToString());

            sql = "select first 1 coo from pdv_venda_cf where cod_pdv = " + PDV.BL.bsPdv.Pdv.CodPdv + " order by coo desc";
            var ds1 = dbLocal.GetDataSet(sql);

            int coof = 0;
            if (ds1.Tables[0].Rows.Count != 0)
            {
                coof = ds1.GetCell<int>(0);
            }
            retorno.Add("COO venda final: " + coof.ToString());


            retorno.Add(new String('-', tamanhoImpressao));
            retorno.Add("");

            retorno.Add("Quant.".FillToRight(' ', tamanhoQuantidade) +
                              "Descricao".FillToRight(' ', tamanhoDescricao) +
                              "Sub. Tot".FillToLeft(' ', tamanhoTotal));
            retorno.Add("");

            // With a fiscal printer, the summary is split by the training flag. Otherwise
            // strTreinamento is empty, and training and fiscal sales are summed together.
            var strTreinamento = !Pdv.UsaEcf ? "" : treinamento ? " and vda.treinamento = 1 " : " and vda.treinamento = 0 ";
            // When OrdemResumoVendaItens is "CODIGO" (any case), the product id comes before the
            // description in the GROUP BY list, after the genre. Any other value puts the
            // description first.
            var strOrdem = Pdv.OrdemResumoVendaItens.ToUpper() == "CODIGO" ? "P.ID_PRODUTO, P.DESCRICAO" : "P.DESCRICAO, P.ID_PRODUTO";

            // Sums quantity and net value per genre and product across closed sales (encerrado =
            // 1) where neither the sale nor the item is cancelled. The query has no PDV, operator
            // or date condition.
            sql = "select p.descricao_genero as genero, sum(qtde) as qtde, p.id_produto as idproduto, p.descricao as descricao, sum(vlr_liquido_total) as vlrtotal from pdv_venda_cf_item v " +
                                "inner join pdv_venda_cf vda on  vda.id_pdv_venda_cf = v.id_pdv_venda_cf " +
                                "inner join cad_produto p on p.id_produto = v.id_produto " +
                                "where vda.encerrado = 1 and v.cancelado = 0 and vda.cancelado = 0 " + strTreinamento +
                                " group by p.descricao_genero, " + strOrdem;

            // A failing query is swallowed, and ds2 keeps the empty DataSet created here.
            DataSet ds2 = new DataSet();
            try
            {
                ds2 = dbLocal.GetDataSet(sql);
            }
            catch
            {
            }
            string genero = "";
            decimal qtde;
            decimal vlrTotal = 0.00m;
            string descricao = "";
            decimal totalPagar = 0.00m;
            decimal subTotal = 0;
            decimal vlrTotalGeral = 0.00m;

            // The first row's genre opens the first group. With no rows, the heading is an empty
            // string, and the whole list is discarded at the end anyway.
            if (ds2.Tables[0].Rows.Count != 0)
                genero = ds2.GetRowCell<string>(0, "genero");
            retorno.Add(genero);
            retorno.Add(new String('-', tamanhoImpressao));

            // Control break on genre: when a row's genre differs from the current one, the
            // previous group's quantity and value subtotals are printed and reset. With rows A
            // 2/10.00, A 1/5.00 and B 3/9.00, group A closes with 3 and 15.00 when B starts, B's 3
            // and 9.00 print after the loop, and the grand total is 24.00. Rows of one genre must
            // arrive together to get one subtotal per genre.
            for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
            {
                if (genero != ds2.GetRowCell<string>(i, "genero"))
                {
                    retorno.Add(new String('-', tamanhoImpressao));
                    retorno.Add(subTotal.ToString().FillToRight(' ', tamanhoQuantidade) +
                                         genero.FillToRight(' ', tamanhoDescricao) +
                                         totalPagar.ToString().FillToLeft(' ', tamanhoTotal) + " R$");
                    totalPagar = 0;
                    subTotal = 0;
                    genero = ds2.GetRowCell<string>(i, "genero");
                    retorno.Add("");
                    retorno.Add(genero);
                    retorno.Add(new String('-', tamanhoImpressao));
                }
                qtde = ds2.GetRowCell<decimal>(i, "qtde");
                descricao = ds2.GetRowCell<string>(i, "descricao");
                vlrTotal = ds2.GetRowCell<decimal>(i, "vlrtotal");
                // subTotal sums quantities, totalPagar sums the group's values, and vlrTotalGeral
                // sums all values. Only the first two reset at each genre change.
                subTotal += qtde;
                totalPagar += vlrTotal;
                vlrTotalGeral += vlrTotal;
                retorno.Add(qtde.ToString().FillToRight(' ', tamanhoQuantidade) +
                                    descricao.FillToRight(' ', tamanhoDescricao) +
                                    vlrTotal.ToDecimalFormat(2).FillToLeft(' ', tamanhoTotal) + " R$");
            }
            // The last group has no following genre change, so its subtotal is printed here after
            // the loop.
            retorno.Add(new String('-', tamanhoImpressao));
            retorno.Add(subTotal.ToString().FillToRight(' ', tamanhoQuantidade) +
                                genero.FillToRight(' ', tamanhoDescricao) +
                                totalPagar.ToString().FillToLeft(' ', tamanhoTotal) + " R$");
            retorno.Add("");
            retorno.Add(new String('-', tamanhoImpressao));
            retorno.Add("Total Geral.: ".FillToRight(' ', 13) +
                        "".FillToRight(' ', tamanhoDescricao - 3) +
                        vlrTotalGeral.ToString().FillToLeft(' ', tamanhoTotal) + " R$");
            
            // Lists products from cancelled sales or cancelled items, summed per product with the
            // same ordering choice. This query has no training filter.
            sql = "select sum(qtde) as qtde, p.id_produto as idproduto, p.descricao as descricao, sum(vlr_liquido_total) as vlrtotal from pdv_venda_cf_item v " +
                            "inner join pdv_venda_cf vda on  vda.id_pdv_venda_cf = v.id_pdv_venda_cf " +
                            "inner join cad_produto p on p.id_produto = v.id_produto " +
                            "where ((vda.cancelado = 1) or (v.cancelado = 1))  " +
                            "group by " + strOrdem;

            var ds1t = dbLocal.GetDataTable(sql);

            // The cancelled block is added only when that query returns rows.
            if (ds1t.Rows.Count > 0)
            {
                retorno.Add("");
                retorno.Add("");
                retorno.Add(new String('-', tamanhoImpressao));
                retorno.Add("ITENS CANCELADOS".FillRL(' ', tamanhoImpressao));
                retorno.Add(new String('-', tamanhoImpressao));
            
                retorno.Add("Quant.".FillToRight(' ', tamanhoQuantidade) +
                                          "Descricao".FillToRight(' ', tamanhoDescricao) +
                                          "Total".FillToLeft(' ', tamanhoTotal));
                retorno.Add(new String('-', tamanhoImpressao));

                for (int i = 0; i < ds1t.Rows.Count; i++)
                {
                    qtde = ds1t.GetRowCell<decimal>(i, "qtde");
                    descricao = ds1t.GetRowCell<string>(i, "descricao");
                    vlrTotal = ds1t.GetRowCell<decimal>(i, "vlrtotal");
                
                    retorno.Add(qtde.ToString().FillToRight(' ', tamanhoQuantidade) +
                                          descricao.FillToRight(' ', tamanhoDescricao) +
                                          vlrTotal.ToDecimalFormat(2).FillToLeft(' ', tamanhoTotal) + " R$");
                }
                retorno.Add(new String('-', tamanhoImpressao));
                retorno.Add(new String('=', tamanhoImpressao));
            }
            // When the main query returned no rows, the whole summary, including any cancelled
            // block, is replaced by an empty list. The callers' Count checks then skip printing
            // and saving it.
            if (ds2.Tables[0].Rows.Count == 0)
                retorno = new List<string>();
            return retorno;
        }
        #endregion

        #region Fechamento e Abertura do caixa

        #region Métodos Privados

        /// <summary>
        /// Retorna código do PDV para consulta no fechamento
        /// </summary>
        /// <param name="tipoFech"></param>
        /// <param name="abertura"></param>
        /// <returns></returns>
        static private string DefineCodPdv(TipoFecCaixa tipoFech, AberturaCaixa abertura)
        {
            // Builds the text that follows "cod_pdv = " inside the parentheses of
            // PreparaLinhasFechamento's filters. Fiscal uses the opening's code, training adds 100
            // to it, and Total joins both with " or cod_pdv = ". With Codpdv "7", Fiscal gives 7
            // quoted, Treinamento gives 107 quoted, and Total gives 7 quoted, then " or cod_pdv =
            // ", then 107 quoted. The caller's parentheses keep that OR separate from the other
            // AND conditions.
            string codPdvFechamento = "";
            int codPdvSoftDRABERIX = 0;
            if (tipoFech == TipoFecCaixa.Treinamento)
            {
                codPdvSoftDRABERIX = abertura.Codpdv.ToInt32() + 100;
                codPdvFechamento = codPdvSoftDRABERIX.ToString().Trim().ToQuoted();
            }
            else if (tipoFech == TipoFecCaixa.Total)
            {
                codPdvSoftDRABERIX = abertura.Codpdv.ToInt32() + 100;
                codPdvFechamento = abertura.Codpdv.Trim().ToQuoted() + " or cod_pdv = " + codPdvSoftDRABERIX.ToString().Trim().ToQuoted();
            }
            else
            {
                codPdvFechamento = abertura.Codpdv.Trim().ToQuoted();
            }
            return codPdvFechamento;
        }

        /// <summary>
        /// Gera toda a sql para captação dos valores do fechamento
        /// </summary>
        /// <param name="tipoFecCaixa"></param>
        /// <param name="abertura"></param>
        /// <param name="FchCx"></param>
        /// <param name="DSVendas"></param>
        /// <param name="DSRecargas"></param>
        /// <param name="DSSupSanFormas"></param>
        /// <param name="fechamento"></param>
        static private void PreparaLinhasFechamento(TipoFecCaixa tipoFecCaixa, AberturaCaixa abertura, ref FecCaixa FchCx,
                                                   ref DataSet DSVendas, ref DataSet DSRecargas, ref DataSet DSSupSanFormas, bool fechamento, ref decimal valorGorjeta)
        {
           
        // Fills FchCx, the sales, recharge and movement DataSets, and the tip, all through ref
        // parameters. Each scalar sum runs in its own try with an empty catch, so a failed query
        // leaves that field at its previous value and the rest still run. The per-form and
        // movement queries are not wrapped that way. Their failure jumps to the outer catch, which
        // shows the last SQL text and skips the remaining steps, including the identity fields.
        var codPdvFechamento = DefineCodPdv(tipoFecCaixa, abertura);
            
            //Conforme o tipo a ser gerado segue seus filtros de buscas.
            string sql = "";
            // Training filter appended to queries on the fiscal sales tables. For Total it adds
            // nothing, so both fiscal and training sales are counted, and DefineCodPdv includes
            // both PDV codes to match.
            string treinamento = "";
            switch (tipoFecCaixa)
            {
                case TipoFecCaixa.Fiscal:
                    treinamento = " and treinamento = 0 ";
                    break;
                case TipoFecCaixa.Treinamento:
                    treinamento = " and treinamento = 1 ";
                    break;
                case TipoFecCaixa.Total:
                    treinamento = "";
                    break;
                default:
                    break;
            }

            try
            {
                //Saldo em espécie no caixa = somatoria das formas de pagamentos + suprimentos + Abertura + Vendas - Sangrias
                if (tipoFecCaixa != TipoFecCaixa.Treinamento)
                {
                    // Opening, suprimento and sangria are skipped for training closes, so those
                    // fields stay at their initial values there. These queries filter by the
                    // opening's own code, not codPdvFechamento. Progress messages are shown only
                    // during a real closing.
                    if (fechamento)
                        GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Suprimento..." });
                    // Sums suprimento values over pairs of a suprimento row and one of this
                    // operator's opening rows on this PDV. It leaves out the pair where the
                    // opening links that suprimento as its opening amount, and keeps all pairs
                    // when the opening links none.
                    sql = " select sum(vlr_total) as somasuprimento from " +
                          " pdv_suprimento, pdv_abertura_caixa where " +
                          " pdv_abertura_caixa.id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                          " pdv_abertura_caixa.cod_pdv=" + abertura.Codpdv.Trim().ToQuoted() + " and " +
                          " (pdv_abertura_caixa.id_pdv_suprimento != pdv_suprimento.id_pdv_suprimento or pdv_abertura_caixa.id_pdv_suprimento is null)";
                    try
                    {
                        FchCx.VlrTotalSuprimento = (dbLocal.GetDataSet(sql).GetCell<decimal>(0));
                    }
                    catch { }

                    if (fechamento)
                        GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Abertura..." });
                    // The opening amount is the suprimento row that the opening record links
                    // through id_pdv_suprimento, as GravaAberturaCx stores it.
                    sql = " select sum(vlr_total) as somaabertura from " +
                              " pdv_suprimento, pdv_abertura_caixa where " +
                              " pdv_abertura_caixa.id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                              " pdv_abertura_caixa.cod_pdv=" + abertura.Codpdv.Trim().ToQuoted() +
                              "and pdv_abertura_caixa.id_pdv_suprimento = pdv_suprimento.id_pdv_suprimento";
                    try
                    {
                        FchCx.VlrAbertura = (dbLocal.GetDataSet(sql).GetCell<decimal>(0));
                    }
                    catch { }                    

                    if (fechamento)
                        GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Sangria..." });
                    // Cash sangria covers sangria payment rows whose form is the catalogue entry
                    // described as DINHEIRO. The next query does the same for CHEQUE, and the two
                    // are added together when printed and stored.
                    sql = " select sum(vlr_total) as somasangria from " +
                              " pdv_sangria s " +
                              " inner join pdv_sangria_pgto   p on s.id_pdv_sangria = p.id_pdv_sangria " +
                              " where " +
                              " s.id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                              " cod_pdv=" + abertura.Codpdv.Trim().ToQuoted() + " and " +
                              "   p.id_forma_pgto = (  select id_forma_pgto from cad_forma_pgto where upper(descricao) = 'DINHEIRO')";
                    try
                    {
                        FchCx.VlrTotalSangria = (dbLocal.GetDataSet(sql).GetCell<decimal>(0));
                    }
                    catch { }

                    sql = " select sum(vlr_total) as somasangria from " +
                              " pdv_sangria s " +
                              " inner join pdv_sangria_pgto   p on s.id_pdv_sangria = p.id_pdv_sangria " +
                              " where " +
                              " s.id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                              " cod_pdv=" + abertura.Codpdv.Trim().ToQuoted() + " and " +
                              "  p.id_forma_pgto = (  select id_forma_pgto from cad_forma_pgto where upper(descricao) = 'CHEQUE')";

                    try
                    {
                        FchCx.VlrTotalSangriaCheque = (dbLocal.GetDataSet(sql).GetCell<decimal>(0));
                    }
                    catch { }
                }

                //Total de vendas do dia (na somatoria das vendas não estão computados recargas de celular, contra-vales e baixa de títulos)
                //somatoria das formas de pagamento (dinheiro, TEF, cartão, fatura, etc) – total de troco
                //Total de títulos baixados
                //Total de recargas de celular
                //Total de contra-vale
                
                if (fechamento)
                    GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Contra Vale..." });
                // The contra-vale total is the change recorded on payment rows flagged contra_vale
                // = 1 in non-cancelled sales. The troco query below takes the remaining rows, so
                // the two split the change between them.
                sql = "select sum(f.vlr_troco) from pdv_venda_cf_pgto f, pdv_venda_cf v " +
                              " where " +
                              " v.id_operador_caixa = " + abertura.IdOperadorCaixa + " and " +
                              " (v.cod_pdv = "+ codPdvFechamento +") and v.cancelado <> 1 and f.contra_vale = 1 and " +
                              "v.id_pdv_venda_cf = f.id_pdv_venda_cf and v.cancelado = 0" + treinamento;
                try
                {
                    FchCx.VlrTotalContraVale = (dbLocal.GetDataSet(sql).GetCell<decimal>(0));
                }
                catch { }

                #region VALOR DA GORJETA

                if (fechamento)
                    GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Gorjeta..." });

                // Sums the apportioned seller tips over this operator's non-cancelled sales.
                // COALESCE makes the result 0 instead of null when there are none.
                sql = " select   " +
                    "COALESCE(sum(g.vlr_gorjeta_rateado), 0) as gorjeta " + 
                    " from " +
                    "    pdv_venda_vendedores_gorjeta as g " +
                    " join " +
                    "    pdv_venda_cf as cf " +
                    " on " +
                    "      g.id_pdv_venda_cf = cf.id_pdv_venda_cf " +
                    " where " +
                    "    cf.id_operador_caixa = " + abertura.IdOperadorCaixa + " and " +
                    "      ( cf.cod_pdv = " + codPdvFechamento + " ) and " +
                    "      cf.cancelado <> 1 " + treinamento;

                try
                {
                    // valorGorjeta is overwritten on every pass, so FechamentoCego ends up holding
                    // the value from its last pass.
                    valorGorjeta = (dbLocal.GetDataSet(sql).GetCell<decimal>(0));
                }
                catch
                {
                }
                #endregion

                if (fechamento)
                    GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Troco..." });
                sql = "select sum(f.vlr_troco) from pdv_venda_cf_pgto f, pdv_venda_cf v " +
                              " where " +
                              " v.id_operador_caixa = " + abertura.IdOperadorCaixa + " and " +
                              " (v.cod_pdv = " + codPdvFechamento + ") and v.cancelado <> 1 and f.contra_vale <> 1 and " +
                              "v.id_pdv_venda_cf = f.id_pdv_venda_cf and v.cancelado = 0" + treinamento;
                try
                {
                    FchCx.VlrTotalTroco = (dbLocal.GetDataSet(sql).GetCell<decimal>(0));
                }
                catch { }

                // Change on non-fiscal (cnf) sales is stored as VlrTotalTrocoRecargaCelular and
                // subtracted from cash in imprimeFechamento. None of the cnf queries here take the
                // training filter.
                sql = "select sum(f.vlr_troco) from pdv_venda_cnf_pgto f, pdv_venda_cnf v " +
                              " where " +
                              " v.id_operador_caixa = " + abertura.IdOperadorCaixa + " and " +
                              " (v.cod_pdv = " + codPdvFechamento + ") and v.cancelado <> 1 and " +
                              "v.id_pdv_venda_cnf = f.id_pdv_venda_cnf and v.cancelado = 0";

                try
                {
                    FchCx.VlrTotalTrocoRecargaCelular = (dbLocal.GetDataSet(sql).GetCell<decimal>(0));
                }
                catch { }

                // Id of the catalogue form described as "dinheiro" (any case). The next two sums
                // use it to keep only change given on other forms.
                var idformapgto = BL.bsPdv.FormasPagto.Find(x => x.descricao.ToLower() == "dinheiro").id_forma_pgto;
                sql = "select sum(f.vlr_troco) from pdv_venda_cf_pgto f, pdv_venda_cf v " +
                              " where " +
                              " v.id_operador_caixa = " + abertura.IdOperadorCaixa + " and " +
                              " (v.cod_pdv = " + codPdvFechamento + ") and v.cancelado <> 1 " +
                              " and f.id_forma_pgto <> " + idformapgto.ToString() +
                              " and v.id_pdv_venda_cf = f.id_pdv_venda_cf and v.cancelado = 0" + treinamento;
                try
                {
                    FchCx.VlrTotalTrocoOutrasFormas = (dbLocal.GetDataSet(sql).GetCell<decimal>(0));
                }
                catch { }

                sql = "select sum(f.vlr_troco) from pdv_venda_cnf_pgto f, pdv_venda_cnf v " +
                              " where " +
                              " v.id_operador_caixa = " + abertura.IdOperadorCaixa + " and " +
                              " (v.cod_pdv = " + codPdvFechamento + ") and v.cancelado <> 1 " +
                              " and f.id_forma_pgto <> " + idformapgto.ToString() +
                              " and v.id_pdv_venda_cnf = f.id_pdv_venda_cnf and v.cancelado = 0";

                try
                {
                    FchCx.VlrTotalTrocoRecargaCelularOutrasFormas = (dbLocal.GetDataSet(sql).GetCell<decimal>(0));
                }
                catch { }

                if (fechamento)
                    GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Descontos..." });

                // Discounts, and surcharges below, are summed separately for fiscal (cf) and
                // non-fiscal (cnf) sales. GravaFechamento stores each pair as one total.
                sql = " select sum(vlr_desconto_total) as somadescontototal from " +
                      " pdv_venda_cf where " +
                      " id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                      " (cod_pdv = " + codPdvFechamento + ") and cancelado <> 1"+treinamento;
                try
                {
                    FchCx.VlrTotalDescontoVenda = (dbLocal.GetDataSet(sql).GetRowCell<decimal>(0, "somadescontototal"));
                }
                catch { }

                sql = " select sum(vlr_desconto_total) as somadescontototal from " +
                      " pdv_venda_cnf where " +
                      " id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                      " (cod_pdv = " + codPdvFechamento + ") and cancelado <> 1";
                try
                {
                    FchCx.VlrTotalDescontoRecargaCelular = (dbLocal.GetDataSet(sql).GetRowCell<decimal>(0, "somadescontototal"));
                }
                catch { }

                if (fechamento)
                    GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Acréscimos..." });
                sql = " select sum(vlr_acrescimo_total) as somaacrescimototal from " +
                      " pdv_venda_cf where " +
                      " id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                      " (cod_pdv = " + codPdvFechamento + ") and cancelado <> 1"+ treinamento;
                try
                {
                    FchCx.VlrTotalAcrescimoVenda = (dbLocal.GetDataSet(sql).GetRowCell<decimal>(0, "somaacrescimototal"));
                }
                catch { }

                sql = " select sum(vlr_acrescimo_total) as somaacrescimototal from " +
                      " pdv_venda_cnf where " +
                      " id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                      " (cod_pdv = " + codPdvFechamento + ") and cancelado <> 1";
                try
                {
                    FchCx.VlrTotalAcrescimoRecargaCelular = (dbLocal.GetDataSet(sql).GetRowCell<decimal>(0, "somaacrescimototal"));
                }
                catch { }

                if (fechamento)
                    GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Cancelamentos..." });
                // Sums the value of cancelled sales. The next query sums cancelled items inside
                // sales that remain valid, so a cancelled sale's items are not counted again.
                sql = " select sum(vlr_total) from pdv_venda_cf where " +
                      " vlr_total is not null and " +
                      " id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                      " (cod_pdv = " + codPdvFechamento + ") and cancelado = 1 "+treinamento;
                try
                {
                    FchCx.VlrTotalCancVenda = (dbLocal.GetDataSet(sql).GetCell<decimal>(0));
                }
                catch { }

                sql = " select sum(vlr_liquido_total) as vlrItensCancelados from " +
                      " pdv_venda_cf_item vi inner join pdv_venda_cf v on v.id_pdv_venda_cf = vi.id_pdv_venda_cf " +
                      " where vi.cancelado = 1 and v.cancelado = 0 and " +
                      " v.id_operador_caixa = " + abertura.IdOperadorCaixa + treinamento +
                      " and (v.cod_pdv = " + codPdvFechamento + ") ";
                try
                {
                    FchCx.VlrTotalCancItem = (dbLocal.GetDataSet(sql).GetCell<decimal>(0));
                }
                catch { }

                if (fechamento)
                    GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Nr. de Cancelamentos..." });
                // Count of cancelled sales, printed as "Qtd Cancelamentos".
                sql = " select count(id_pdv_venda_cf) from pdv_venda_cf" +
                      " where" +
                      " id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                      " (cod_pdv = " + codPdvFechamento + ") and cancelado = 1"+treinamento;
                try
                {
                    FchCx.NumTotalCancVenda = dbLocal.GetDataSet(sql).GetCell<int>(0);
                }
                catch { }

                if (fechamento)
                    GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Formas de Pagamentos..." });

                // Per-form sales rows for imprimeFechamento, grouped by form, its description,
                // administrator name (aliased descricaoAdm) and administrator id. VlrForma is the
                // sum received and VlrPago the sum paid, over closed, non-cancelled sales.
                sql = " select fv.id_forma_pgto, f.descricao, a.descricao as descricaoAdm, fv.id_administradora, sum(fv.vlr_recebido) as VlrForma, sum(fv.vlr_pago) as VlrPago " +
                      " from pdv_venda_cf_pgto fv " +
                      " inner join pdv_venda_cf v on v.id_pdv_venda_cf = fv.id_pdv_venda_cf " +
                      " inner join cad_forma_pgto f on f.id_forma_pgto = fv.id_forma_pgto " +
                      " left outer join cad_administradora a on a.id_administradora = fv.id_administradora " +
                      " where " +
                      " v.id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                      " (v.cod_pdv = " + codPdvFechamento + ")" +
                      " and encerrado = 1 and v.cancelado <> 1" + treinamento +
                      " group by" +
                      " fv.id_forma_pgto,f.descricao, a.descricao, fv.id_administradora";
                DSVendas = dbLocal.GetDataSet(sql);

                //Valores das sangrias e suprimentos
                if (tipoFecCaixa != TipoFecCaixa.Treinamento)
                {
                    // Two tables are added in this order: sangria per form, then suprimento per
                    // form. imprimeFechamento reads them as index 0 and 1. Both group over every
                    // row of the movement tables, with no operator or PDV condition.
                    sql = " select fpgto.descricao, san.id_forma_pgto as id_forma_pgto, sum (san.valor) as vlrSangria from " +
                          " pdv_sangria_pgto san inner join cad_forma_pgto fpgto on fpgto.id_forma_pgto = san.id_forma_pgto" +
                          " group by fpgto.descricao, id_forma_pgto";
                    DataTable t = dbLocal.GetDataTable(sql);
                    DSSupSanFormas.Tables.Add(t);

                    sql = " select fpgto.descricao, sup.id_forma_pgto as id_forma_pgto, sum (sup.valor) as vlrSuprimento from " +
                          " pdv_suprimento_pgto sup inner join cad_forma_pgto fpgto on fpgto.id_forma_pgto = sup.id_forma_pgto" +
                          " group by fpgto.descricao, id_forma_pgto";

                    DataTable t1 = dbLocal.GetDataTable(sql);
                    DSSupSanFormas.Tables.Add(t1);
                }
                //TOTAIS DE RECARGA
                
                if (tipoFecCaixa != TipoFecCaixa.Treinamento)
                {
                    if (fechamento)
                        GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Recargas de Celular..." });

                    // Recharge payment rows come from this operator's non-fiscal sales under the
                    // opening's PDV code that contain an item with totalizador 'RECARGA'. They are
                    // grouped per form and administrator, and the step is skipped for training
                    // closes.
                    sql = " select fv.id_forma_pgto, f.descricao, a.descricao, fv.id_administradora,  " +
                          " sum(fv.VLR_RECEBIDO) as vlrforma, sum(fv.vlr_pago) as vlrpago, sum(fv.vlr_troco) as vlrtroco " +
                          " from pdv_venda_cnf_pgto fv " +
                          " inner join pdv_venda_cnf v on v.id_pdv_venda_cnf = fv.id_pdv_venda_cnf " +
                          " inner join cad_forma_pgto f on f.id_forma_pgto = fv.id_forma_pgto " +
                          " inner join pdv_venda_cnf_item i on v.id_pdv_venda_cnf = i.id_pdv_venda_cnf " +
                          " left outer join cad_administradora a on a.id_administradora=fv.id_administradora " +
                          " where " +
                          " i.totalizador = 'RECARGA' and " +
                          " v.id_operador_caixa=" + abertura.IdOperadorCaixa + " and " +
                          " v.cod_pdv=" + abertura.Codpdv.Trim().ToQuoted() + " and" +
                          " v.cancelado <> 1" +
                          " group by" +
                          " fv.id_forma_pgto,f.descricao, a.descricao, fv.id_administradora";
                    DSRecargas = dbLocal.GetDataSet(sql);

                    // The recharge total is the net value of non-cancelled RECARGA items in
                    // non-cancelled sales.
                    sql = " select sum(i.vlr_liquido_total) " +
                          " from " +
                          " pdv_venda_cnf v " +
                          " inner join pdv_venda_cnf_item i on v.id_pdv_venda_cnf = i.id_pdv_venda_cnf " +
                          " where " +
                          " i.totalizador = 'RECARGA' and " +
                          " v.id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                          " v.cod_pdv=" + abertura.Codpdv.Trim().ToQuoted() + " and i.cancelado <> 1 and v.cancelado <> 1";
                    try
                    {
                        FchCx.VlrTotalRecargaCelular = dbLocal.GetDataSet(sql).GetCell<decimal>(0);
                    }
                    catch { }
                }

                if (fechamento)
                    GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Gravando Nr. de Vendas..." });
                // Coupon count for the partial reading. It has no cancelado condition, so
                // cancelled sales are included.
                sql = " select count(id_pdv_venda_cf) from pdv_venda_cf where " +
                      " id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                      " (cod_pdv = " + codPdvFechamento + ") "+treinamento;
                try
                {
                    FchCx.NumTotalVendas = dbLocal.GetDataSet(sql).GetCell<int>(0);
                }
                catch { }

                // Gross sales is the sum of vlr_subtotal over non-cancelled sales.
                sql = " select sum(vlr_subtotal) as somatotal from " +
                      " pdv_venda_cf where " +
                      " id_operador_caixa=" + abertura.IdOperadorCaixa + " and" +
                      " (cod_pdv = " + codPdvFechamento + ") and cancelado <> 1" + treinamento;
                try
                {
                    FchCx.VlrTotalVendaBruta = (dbLocal.GetDataSet(sql).GetRowCell<decimal>(0, "somatotal"));
                }
                catch { }

                // Runs after the sales rows are loaded, so FecCaixa.CalculaVlrTotalVenda receives
                // the complete per-form data.
                FchCx.CalculaVlrTotalVenda(DSVendas);

                if (fechamento)
                    GBL.FechaTelaProcesso();

                // Identity fields are copied only when every step before them succeeded.
                // DatahoraEmissao takes the system time from FNC.RetornaDataHoraSistema.
                FchCx.IdEmpresa = abertura.IdEmpresa;
                FchCx.CodPdv = abertura.Codpdv.Trim();
                FchCx.IdOperadorCaixa = abertura.IdOperadorCaixa;
                FchCx.DatahoraEmissao = FNC.RetornaDataHoraSistema();
                FchCx.DataMovto = abertura.DataMovto;
            }
            catch (Exception ex)
            {
                // The message includes the last SQL text built, which identifies the failing query
                // when the failure came from an unwrapped call.
                GBL.ExibirTelaMsg(new List<string> { "Erro ao preparar as linhas do fechamento do caixa. Último SQL = " + sql });
                FNC.TratarErro(ex);
            }
        }

        private string CapturaItemFecCego(string tipoFechamento)
        {
            // SQL for blind-close products: non-cancelled items of non-cancelled sales whose
            // product has INFORMA_FECH_CEGO = 1, inserted from the opening timestamp on. The
            // timestamp is formatted MM-dd-yyyy HH:mm:ss and quoted. Quantities are summed per
            // product, barcode and description, so one product can yield several rows.
            string strSQL = "";
            strSQL = "SELECT I.ID_PRODUTO, I.COD_BARRA, I.DESCRICAO, SUM(I.QTDE) as QTDE " +
                                            "FROM PDV_VENDA_CF_ITEM I " +
                                            "INNER JOIN CAD_PRODUTO P ON I.id_produto = P.id_produto " +
                                            "INNER JOIN PDV_VENDA_CF CF ON CF. ID_PDV_VENDA_CF = I.ID_PDV_VENDA_CF " +
                                            "WHERE CF.CANCELADO = 0 AND I.CANCELADO = 0 AND P.INFORMA_FECH_CEGO = 1 " +
                                            "AND I.datahora_insercao >= " + BL.bsPdv.AberturaCx.DatahoraEmissao.ToString("MM-dd-yyyy HH:mm:ss").ToQuoted() + " " +
                                            "GROUP BY I.ID_produto, I.COD_BARRA, I.DESCRICAO " +
                                            "ORDER BY I.ID_produto, I.COD_BARRA, I.DESCRICAO";
            return strSQL;
        }

        private string CapturaItens()
        {
            // Uses the same period and cancellation rules as CapturaItemFecCego, but covers every
            // product and groups by product id only, giving one quantity per product.
            string strSQL = "SELECT I.ID_PRODUTO, SUM(I.QTDE) as QTDE " +
                                    "FROM PDV_VENDA_CF_ITEM I " +
                                    "INNER JOIN CAD_PRODUTO P ON I.id_produto = P.id_produto " +
                                    "INNER JOIN PDV_VENDA_CF CF ON CF. ID_PDV_VENDA_CF = I.ID_PDV_VENDA_CF " +
                                    "WHERE CF.CANCELADO = 0 AND I.CANCELADO = 0  " +
                                    "AND I.datahora_insercao >= " + BL.bsPdv.AberturaCx.DatahoraEmissao.ToString("MM-dd-yyyy HH:mm:ss").ToQuoted() + " " +
                                    "GROUP BY I.ID_produto " +
                                    "ORDER BY I.ID_produto ";
            return strSQL;
        }

        private void InformarItemFechamentoCego(ref FecCaixa FecFiscal)
        {
            // Runs only when the TipoFechCaixaCego parameter is set. Each row becomes a
            // FecCaixaProd with the calculated quantity and the current time. QtdeInformado is not
            // assigned here.
            string tipoBD;
            tipoBD = BL.bsPdv.Parametros.TipoFechCaixaCego;
            if (tipoBD != null && tipoBD != "")
            {
                string strSQLItem = CapturaItemFecCego(tipoBD);
                DataSet itemFecCego = dbLocal.GetDataSet(strSQLItem);
                if (itemFecCego.Tables.Count > 0 && itemFecCego.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < itemFecCego.Tables[0].Rows.Count; i++)
                    {
                        FecCaixaProd item = new FecCaixaProd();
                        item.DatahoraInsercao = DateTime.Now;
                        item.IdEmpresa = BL.bsPdv.Empresa.IdEmpresa;
                        item.IdProduto = itemFecCego.GetRowCell<int>(i, "ID_PRODUTO");
                        item.QtdeCalculado = itemFecCego.GetRowCell<decimal>(i, "QTDE");
                        FecFiscal.Itens.Add(item);
                    }
                }
            }
        }

        private void ObterItensVendidos(ref FecCaixa fecFiscal)
        {
            // Fills ItensVendidos under the same parameter condition. GravaFechamento puts these
            // only into the file bundle. Errors are logged and the closing continues without them.
            try
            {
                string tipoBD = BL.bsPdv.Parametros.TipoFechCaixaCego;
                if (!string.IsNullOrEmpty(tipoBD))
                {
                    string strSQLItem = CapturaItens();
                    DataSet itensVendidos = dbLocal.GetDataSet(strSQLItem);
                    if (itensVendidos.Tables.Count > 0 && itensVendidos.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < itensVendidos.Tables[0].Rows.Count; i++)
                        {
                            FecCaixaProdutoVendido item = new FecCaixaProdutoVendido
                            {
                                IdProduto = itensVendidos.GetRowCell<int>(i, "ID_PRODUTO"),
                                Quantidade = itensVendidos.GetRowCell<decimal>(i, "QTDE")
                            };
                            fecFiscal.ItensVendidos.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("Erro ao consultar itens vendidos para contabilização do estoque : " + ex.Message);
            }
        }

        private DataTable TotalizadoresFec(DateTime dataMovto, int tipo)
        {
            // Totals per partial totalizer code and ICMS rate for one movement date. numPDV is
            // kept as the code when it is above 100, otherwise 100 is added, so "7" queries 107
            // and 7, while "105" queries 105 twice. tipo 0 keeps fiscal sales, 1 keeps training
            // sales, and any other value keeps both. On error it logs and returns null.
            try
            {
                int numPDV = PDV.BL.bsPdv.Pdv.CodPdv.ToInt32() > 100 ? PDV.BL.bsPdv.Pdv.CodPdv.ToInt32() : PDV.BL.bsPdv.Pdv.CodPdv.ToInt32() + 100;
                string strTreinamento;
                switch (tipo)
                {
                    case 0:
                        strTreinamento = " and v.treinamento = 0";
                        break;
                    case 1:
                        strTreinamento = " and v.treinamento = 1";
                        break;
                    default:
                        strTreinamento = " ";
                        break;
                }

                // The serial-number filter applies only with a fiscal printer.
                string numSerieEcf = Pdv.UsaEcf ? " and v.num_serie_ecf = '" + Pdv.NumSerieEcf + "' " : "";

                var strSQL = " select t.cod_tot_parcial as totalizador, t.perc_aliquota_icms as percentual, sum(i.vlr_liquido_total) as valor from pdv_venda_cf v " +
                             " inner join pdv_venda_cf_item i on v.id_pdv_venda_cf = i.id_pdv_venda_cf " +
                             " inner join pdv_venda_cf_item_tributacao t on i.id_pdv_venda_cf_item = t.id_pdv_venda_cf_item and t.id_pdv_venda_cf = i.id_pdv_venda_cf " +
                             " where (v.cod_pdv = " + numPDV.ToString().Trim().ToQuoted() + " or v.cod_pdv = " + PDV.BL.bsPdv.Pdv.CodPdv.Trim().ToQuoted() + ") and v.data_movto = '" + dataMovto.ToString("yyyy-MM-dd") + "' " + numSerieEcf + " and i.cancelado = 0 and v.cancelado = 0 " + strTreinamento +
                             " group by t.cod_tot_parcial, t.perc_aliquota_icms";
                var dtTabela = dbLocal.GetDataTable(strSQL);
                return dtTabela;
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("Erro ao consultar totalizadores para fechamento de caixa exceção : " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Grava fechamento persistindo a informação em SQLite e disparando para imediato para do servidor
        /// </summary>
        /// <param name="FecFiscal"></param>
        private void GravaFechamento(FecCaixa FecFiscal)
        {
            // Inserts the closing header through PDVDAO, then one payment row per Pagamentos
            // entry, a derived cash row when needed, and per-item rows. Each failed insert shows
            // message 87 and returns before the bundle is built. It then builds an Arquivo104 that
            // mirrors those rows, writes it with FNC.GravarArquivoSqlLite, and calls
            // ExecutaPdvArq("send") only when the write succeeds.
            bool gravaOK = false;
            // One record object per table is reused across iterations, and every field is
            // reassigned before each insert.
            pdv_fech_caixa fecPdv = new pdv_fech_caixa();
            pdv_fech_caixa_pgto fechPdvPagto = new pdv_fech_caixa_pgto();
            fecPdv.cod_pdv = FecFiscal.CodPdv.Trim();
            fecPdv.datahora_emissao = FecFiscal.DatahoraEmissao;
            fecPdv.datahora_insercao = DateTime.Now;
            fecPdv.data_movto = FecFiscal.DataMovto;
            fecPdv.id_empresa = FecFiscal.IdEmpresa;
            fecPdv.id_operador_caixa = FecFiscal.IdOperadorCaixa;
            fecPdv.num_total_canc_venda = FecFiscal.NumTotalCancVenda;
            fecPdv.vlr_abertura = FecFiscal.VlrAbertura;
            fecPdv.vlr_informado_caixa = FecFiscal.VlrInformadoCaixa;
            // Surcharges and discounts are stored as fiscal plus non-fiscal totals, and sangria as
            // cash plus cheque.
            fecPdv.vlr_total_acrescimo_venda = FecFiscal.VlrTotalAcrescimoVenda + FecFiscal.VlrTotalAcrescimoRecargaCelular;
            fecPdv.vlr_total_baixa_titulo = FecFiscal.VlrTotalBaixaTitulo;
            fecPdv.vlr_total_canc_venda = FecFiscal.VlrTotalCancVenda;
            fecPdv.vlr_total_canc_item = FecFiscal.VlrTotalCancItem;
            fecPdv.vlr_total_contra_vale = FecFiscal.VlrTotalContraVale;
            fecPdv.vlr_total_desconto_venda = FecFiscal.VlrTotalDescontoVenda + FecFiscal.VlrTotalDescontoRecargaCelular;
            fecPdv.vlr_total_recarga_celular = FecFiscal.VlrTotalRecargaCelular;
            fecPdv.vlr_total_sangria = FecFiscal.VlrTotalSangria + FecFiscal.VlrTotalSangriaCheque;
            fecPdv.vlr_total_suprimento = FecFiscal.VlrTotalSuprimento;
            // With no net sales, the stored sales value falls back to suprimento plus opening, so
            // no sales with suprimento 50.00 and opening 100.00 stores 150.00. The bundle's
            // VlrTotalVenda further down takes VlrTotalVendaLiquida as it is.
            fecPdv.vlr_total_venda = FecFiscal.VlrTotalVendaLiquida == 0 ? FecFiscal.VlrTotalSuprimento + FecFiscal.VlrAbertura : FecFiscal.VlrTotalVendaLiquida;
            fecPdv.vlr_troco = FecFiscal.VlrTotalTroco;
            fecPdv.vlr_troco_recarga = FecFiscal.VlrTotalTrocoRecargaCelular;

            int idfechpdv = 0;
            // idfechpdv is the new header key and becomes the parent key of every payment and item
            // row.
            gravaOK = PDVDAO.InsereFechCaixa(fecPdv, out idfechpdv);

            if (!gravaOK)
            {
                GBL.ExibirTelaMsg(87, -1);
                return;
            }

            // contDinheiro receives the key InsereFechCaixaPgto hands back on each insert, and
            // idsPgto keeps the key of each payment row, so each upload row below carries the key
            // of its own stored row as IdPdvFechCaixaPgto.
            var contDinheiro = 0;
            var idsPgto = new List<int>();
            if (FecFiscal.Pagamentos.Count > 0)
            {
                var teveDinheiro = false;
                for (int i = 0; i < FecFiscal.Pagamentos.Count; i++)
                {
                    // Latches true once any entry is described as dinheiro in any case. It decides
                    // whether a derived cash row is added after the loop.
                    if (!teveDinheiro)
                        teveDinheiro = FecFiscal.Pagamentos[i].DescricaoForma.ToString().ToLower() == "dinheiro";
                    fechPdvPagto.datahora_alteracao = DateTime.Now;
                    fechPdvPagto.datahora_emissao = FecFiscal.DatahoraEmissao;
                    fechPdvPagto.datahora_insercao = DateTime.Now;
                    fechPdvPagto.id_empresa = FecFiscal.IdEmpresa;
                    fechPdvPagto.id_forma_pgto = FecFiscal.Pagamentos[i].IdFormaPgto;
                    fechPdvPagto.id_pdv_fech_caixa = idfechpdv;
                    fechPdvPagto.vlr_calculado = FecFiscal.Pagamentos[i].VlrForma;
                    fechPdvPagto.vlr_total_venda_forma = FecFiscal.Pagamentos[i].VlrTotalVendaForma;
                    fechPdvPagto.vlr_informado = FecFiscal.Pagamentos[i].VlrInformado;
                    fechPdvPagto.vlr_recarga = FecFiscal.Pagamentos[i].VlrRecarga;
                    fechPdvPagto.vlr_sangria = FecFiscal.Pagamentos[i].VlrSangria;
                    fechPdvPagto.vlr_suprimento = FecFiscal.Pagamentos[i].VlrSuprimento;
                    fechPdvPagto.id_administradora = FecFiscal.Pagamentos[i].IdAdministradora;

                    gravaOK = PDVDAO.InsereFechCaixaPgto(fechPdvPagto, out contDinheiro);
                    if (!gravaOK)
                    {
                        GBL.ExibirTelaMsg(87, -1);
                        return;
                    }
                    idsPgto.Add(contDinheiro);
                }

                // When there is no cash entry but there is an opening or suprimento amount, a cash
                // row is derived. Its calculated value is suprimento + opening + recharges - cash
                // sangria, e.g. 50.00 + 100.00 + 20.00 - 30.00 = 140.00, and its informed value is
                // VlrInformadoCaixa. Its key lands in contDinheiro for the bundle but is not added
                // to idsPgto. The form id falls back to 0 when the catalogue has no dinheiro
                // entry.
                if (!teveDinheiro)
                {
                    if (FecFiscal.VlrAbertura > 0 || FecFiscal.VlrTotalSuprimento > 0)
                    {
                        var lst = BL.bsPdv.FormasPagto.FindAll(x => x.descricao.ToLower() == "dinheiro");

                        fechPdvPagto.datahora_alteracao = DateTime.Now;
                        fechPdvPagto.datahora_emissao = FecFiscal.DatahoraEmissao;
                        fechPdvPagto.datahora_insercao = DateTime.Now;
                        fechPdvPagto.id_empresa = FecFiscal.IdEmpresa;
                        fechPdvPagto.id_forma_pgto = lst.Count > 0 ? lst[0].id_forma_pgto : 0;
                        fechPdvPagto.id_pdv_fech_caixa = idfechpdv;
                        fechPdvPagto.vlr_calculado = FecFiscal.VlrTotalSuprimento + FecFiscal.VlrAbertura + FecFiscal.VlrTotalRecargaCelular - FecFiscal.VlrTotalSangria;
                        fechPdvPagto.vlr_total_venda_forma = 0;
                        fechPdvPagto.vlr_informado = FecFiscal.VlrInformadoCaixa;
                        fechPdvPagto.vlr_recarga = 0;
                        fechPdvPagto.vlr_sangria = FecFiscal.VlrTotalSangria;
                        fechPdvPagto.vlr_suprimento = FecFiscal.VlrTotalSuprimento + FecFiscal.VlrAbertura;

                        gravaOK = PDVDAO.InsereFechCaixaPgto(fechPdvPagto, out contDinheiro);
                        if (!gravaOK)
                        {
                            GBL.ExibirTelaMsg(87, -1);
                            return;
                        }
                    }
                }
            }
            else
            {
                // The same derived cash row is written when there are no payment entries at all;
                // the same amounts, added in a different order, give the same calculated value.
                if (FecFiscal.VlrAbertura > 0 || FecFiscal.VlrTotalSuprimento > 0)
                {
                    var lst = BL.bsPdv.FormasPagto.FindAll(x => x.descricao.ToLower() == "dinheiro");

                    fechPdvPagto.datahora_alteracao = DateTime.Now;
                    fechPdvPagto.datahora_emissao = FecFiscal.DatahoraEmissao;
                    fechPdvPagto.datahora_insercao = DateTime.Now;
                    fechPdvPagto.id_empresa = FecFiscal.IdEmpresa;
                    fechPdvPagto.id_forma_pgto = lst.Count > 0 ? lst[0].id_forma_pgto : 0;
                    fechPdvPagto.id_pdv_fech_caixa = idfechpdv;
                    fechPdvPagto.vlr_calculado = FecFiscal.VlrTotalSuprimento + FecFiscal.VlrTotalRecargaCelular + FecFiscal.VlrAbertura - FecFiscal.VlrTotalSangria;
                    fechPdvPagto.vlr_total_venda_forma = 0;
                    fechPdvPagto.vlr_informado = FecFiscal.VlrInformadoCaixa;
                    fechPdvPagto.vlr_recarga = 0;
                    fechPdvPagto.vlr_sangria = FecFiscal.VlrTotalSangria;
                    fechPdvPagto.vlr_suprimento = FecFiscal.VlrTotalSuprimento + FecFiscal.VlrAbertura;

                    gravaOK = PDVDAO.InsereFechCaixaPgto(fechPdvPagto, out contDinheiro);
                    if (!gravaOK)
                    {
                        GBL.ExibirTelaMsg(87, -1);
                        return;
                    }
                }
            }

            // Item rows depend on TipoFechCaixaCego. "P" stores one product row per item, and "T"
            // looks up the product's closing type in cad_produto and stores a type row. With any
            // other value the loop inserts nothing, and gravaOK keeps its earlier true value.
            int id_pdv_fech_caixa_produto = 0, id_pdv_fech_caixa_tipo = 0;
            pdv_fech_caixa_produto fechPdvCaxProd = new pdv_fech_caixa_produto();
            pdv_fech_caixa_tipo fechPdvCaxTipo = new pdv_fech_caixa_tipo();
            for (int i = 0; i < FecFiscal.Itens.Count; i++)
            {
                if (BL.bsPdv.Parametros.TipoFechCaixaCego == "P")
                {
                    fechPdvCaxProd.datahora_insercao = FecFiscal.Itens[i].DatahoraInsercao;
                    fechPdvCaxProd.datahora_alteracao = DateTime.Now;
                    fechPdvCaxProd.id_empresa = FecFiscal.Itens[i].IdEmpresa;
                    fechPdvCaxProd.id_pdv_fech_caixa = idfechpdv;
                    fechPdvCaxProd.id_produto = FecFiscal.Itens[i].IdProduto;
                    fechPdvCaxProd.qtde_calculado = FecFiscal.Itens[i].QtdeCalculado;
                    fechPdvCaxProd.qtde_informado = FecFiscal.Itens[i].QtdeInformado;

                    gravaOK = PDVDAO.InsereFechCaixaProduto(fechPdvCaxProd, out id_pdv_fech_caixa_produto);

                }
                else if (BL.bsPdv.Parametros.TipoFechCaixaCego == "T")
                {
                    fechPdvCaxTipo.datahora_insercao = FecFiscal.Itens[i].DatahoraInsercao;
                    fechPdvCaxTipo.datahora_alteracao = DateTime.Now;
                    fechPdvCaxTipo.id_empresa = FecFiscal.Itens[i].IdEmpresa;
                    fechPdvCaxTipo.id_pdv_fech_caixa = idfechpdv;
                    // One query per item reads id_tipo_fech_produto, and row 0 is taken.
                    var strSQl = "select id_tipo_fech_produto as idtfech from cad_produto where id_produto = " + FecFiscal.Itens[i].IdProduto;
                    var dsfech = dbLocal.GetDataSet(strSQl);
                    fechPdvCaxTipo.id_tipo_fech_produto = dsfech.GetRowCell<int>(0, "idtfech");
                    fechPdvCaxTipo.qtde_calculado = FecFiscal.Itens[i].QtdeCalculado;
                    fechPdvCaxTipo.qtde_informado = FecFiscal.Itens[i].QtdeInformado;
                    gravaOK = PDVDAO.InsereFechCaixaTipo(fechPdvCaxTipo, out id_pdv_fech_caixa_tipo);
                }
                if (!gravaOK)
                {
                    GBL.ExibirTelaMsg(87, -1);
                    return;
                }
            }
            
            // The bundle repeats the header values, with dates as strings, and adds VersaoPdv. It
            // is written once, after all rows are in.
            var arqPdvFech = new ArqPdvFecCaixa();
            var arq = new Arquivo104();

            arqPdvFech.CodPdv = FecFiscal.CodPdv.Trim();
            arqPdvFech.DatahoraEmissao = FecFiscal.DatahoraEmissao.ToShortDateTimeString();
            arqPdvFech.DatahoraInsercao = DateTime.Now.ToShortDateTimeString();
            arqPdvFech.DataMovto = FecFiscal.DataMovto.ToShortDateString();
            arqPdvFech.IdEmpresa = FecFiscal.IdEmpresa;
            arqPdvFech.IdOperadorCaixa = FecFiscal.IdOperadorCaixa;
            arqPdvFech.IdPdvFechCaixa = idfechpdv;
            arqPdvFech.NumTotalCancVenda = FecFiscal.NumTotalCancVenda;
            arqPdvFech.VlrAbertura = FecFiscal.VlrAbertura;
            arqPdvFech.VlrInformadoCaixa = FecFiscal.VlrInformadoCaixa;
            arqPdvFech.VlrTotalAcrescimoVenda = FecFiscal.VlrTotalAcrescimoVenda + FecFiscal.VlrTotalAcrescimoRecargaCelular;
            arqPdvFech.VlrTotalBaixaTitulo = FecFiscal.VlrTotalBaixaTitulo;
            arqPdvFech.VlrTotalCancVenda = FecFiscal.VlrTotalCancVenda;
            arqPdvFech.VlrTotalCancItem = FecFiscal.VlrTotalCancItem;
            arqPdvFech.VlrTotalContraVale = FecFiscal.VlrTotalContraVale;
            arqPdvFech.VlrTotalDescontoVenda = FecFiscal.VlrTotalDescontoVenda + FecFiscal.VlrTotalDescontoRecargaCelular;
            arqPdvFech.VlrTotalRecargaCelular = FecFiscal.VlrTotalRecargaCelular;
            arqPdvFech.VlrTotalSangria = FecFiscal.VlrTotalSangria + FecFiscal.VlrTotalSangriaCheque;
            arqPdvFech.VlrTotalSuprimento = FecFiscal.VlrTotalSuprimento;
            arqPdvFech.VlrTotalVenda = FecFiscal.VlrTotalVendaLiquida;
            arqPdvFech.VlrTroco = FecFiscal.VlrTotalTroco;
            arqPdvFech.VlrTrocoRecarga = FecFiscal.VlrTotalTrocoRecargaCelular;
            arqPdvFech.VersaoPdv = AssFileVersion;
            arq.Fechamento = arqPdvFech;
            // Item entries follow the same "P"/"T" split as the inserts above.
            for (int i = 0; i < FecFiscal.Itens.Count; i++)
            {
                if (BL.bsPdv.Parametros.TipoFechCaixaCego == "P")
                {
                    var itfec = new ArqPdvFecCaixaProd();
                    itfec.DatahoraInsercao = FecFiscal.Itens[i].DatahoraInsercao.ToString();
                    itfec.IdEmpresa = FecFiscal.Itens[i].IdEmpresa;
                    itfec.IdPdvFechCaixa = idfechpdv;
                    itfec.IdPdvFechCaixaProduto = id_pdv_fech_caixa_produto;
                    itfec.IdProduto = FecFiscal.Itens[i].IdProduto;
                    itfec.QtdeCalculado = FecFiscal.Itens[i].QtdeCalculado;
                    itfec.QtdeInformado = FecFiscal.Itens[i].QtdeInformado;
                    arq.FechaCxProduto.Add(itfec);
                }
                else if (BL.bsPdv.Parametros.TipoFechCaixaCego == "T")
                {
                    var itfec = new ArqPdvFecCaixaTipo();
                    itfec.DatahoraInsercao = FecFiscal.Itens[i].DatahoraInsercao.ToString();
                    itfec.IdEmpresa = FecFiscal.Itens[i].IdEmpresa;
                    itfec.IdPdvFechCaixa = idfechpdv;
                    itfec.IdPdvFechCaixa_tipo = id_pdv_fech_caixa_tipo;
                    itfec.IdTipoFechProduto = fechPdvCaxTipo.id_tipo_fech_produto.ToString();
                    itfec.QtdeCalculado = FecFiscal.Itens[i].QtdeCalculado;
                    itfec.QtdeInformado = FecFiscal.Itens[i].QtdeInformado;
                    arq.FechaCxTipo.Add(itfec);
                }
            }

            // Payment entries take IdPdvFechCaixaPgto from idsPgto[i]. These line up because both
            // loops walk Pagamentos in the same order and the insert loop added exactly one key
            // per entry.
            if (FecFiscal.Pagamentos.Count > 0)
            {
                var teveDinheiro = false;
                for (int i = 0; i < FecFiscal.Pagamentos.Count; i++)
                {
                    if (!teveDinheiro)
                        teveDinheiro = FecFiscal.Pagamentos[i].DescricaoForma.ToString().ToLower() == "dinheiro";

                    var itfec = new ArqPdvFecCaixaForma();
                    var idDinheiro = BL.bsPdv.FormasPagto.Find(x => x.descricao.ToLower() == "dinheiro").id_forma_pgto;

                    // fechPdvPagto.datahora_emissao was set from FecFiscal.DatahoraEmissao in the
                    // insert loop.
                    itfec.DatahoraEmissao = fechPdvPagto.datahora_emissao.ToShortDateTimeString();
                    itfec.DatahoraInsercao = DateTime.Now.ToShortDateTimeString();
                    itfec.DescricaoForma = FecFiscal.Pagamentos[i].DescricaoForma;
                    itfec.IdEmpresa = FecFiscal.IdEmpresa;
                    itfec.IdFormaPgto =FecFiscal.Pagamentos[i].IdFormaPgto;
                    itfec.IdPdvFechCaixa = idfechpdv;
                    itfec.IdPdvFechCaixaPgto = idsPgto[i];
                    itfec.VlrCalculado = FecFiscal.Pagamentos[i].VlrForma;
                    itfec.VlrTotalVendaForma = FecFiscal.Pagamentos[i].VlrTotalVendaForma;
                    itfec.VlrInformado = FecFiscal.Pagamentos[i].VlrInformado;
                    itfec.VlrRecarga = FecFiscal.Pagamentos[i].VlrRecarga;
                    itfec.VlrSangria = FecFiscal.Pagamentos[i].VlrSangria;
                    itfec.VlrSuprimento = FecFiscal.Pagamentos[i].VlrSuprimento;
                    itfec.IdAdministradora = FecFiscal.Pagamentos[i].IdAdministradora;
                    arq.FechaCxPgto.Add(itfec);
                }

                // The bundle's derived cash row differs from the stored one. Its calculated value
                // also subtracts positive change given on other forms for sales and recharges, so
                // 140.00 minus 10.00 and 5.00 gives 125.00. Its VlrRecarga carries the recharge
                // total, where the stored row has 0.
                if (!teveDinheiro)
                {
                    if (FecFiscal.VlrAbertura > 0 || FecFiscal.VlrTotalSuprimento > 0)
                    {
                        var lst = FormasPagto.FindAll(x => x.descricao.ToLower() == "dinheiro");

                        var itfec = new ArqPdvFecCaixaForma();

                        itfec.DatahoraEmissao = fechPdvPagto.datahora_emissao.ToShortDateTimeString();
                        itfec.DatahoraInsercao = DateTime.Now.ToShortDateTimeString();
                        itfec.DescricaoForma = lst[0].descricao;
                        itfec.IdEmpresa = FecFiscal.IdEmpresa;
                        itfec.IdFormaPgto = lst.Count > 0 ? lst[0].id_forma_pgto : 0;
                        itfec.IdPdvFechCaixa = idfechpdv;
                        itfec.IdPdvFechCaixaPgto = contDinheiro;
                        itfec.VlrCalculado = FecFiscal.VlrTotalSuprimento + FecFiscal.VlrAbertura + FecFiscal.VlrTotalRecargaCelular - FecFiscal.VlrTotalSangria -
                                             (FecFiscal.VlrTotalTrocoOutrasFormas > 0 ? FecFiscal.VlrTotalTrocoOutrasFormas : 0) -
                                             (FecFiscal.VlrTotalTrocoRecargaCelularOutrasFormas > 0 ? FecFiscal.VlrTotalTrocoRecargaCelularOutrasFormas : 0);
                        itfec.VlrTotalVendaForma = 0;
                        itfec.VlrInformado = FecFiscal.VlrInformadoCaixa;
                        itfec.VlrRecarga = FecFiscal.VlrTotalRecargaCelular;
                        itfec.VlrSangria = FecFiscal.VlrTotalSangria;
                        itfec.VlrSuprimento = FecFiscal.VlrTotalSuprimento + FecFiscal.VlrAbertura;
                        arq.FechaCxPgto.Add(itfec);
                    }
                }
            }
            else
            {
                // With no payment entries, the bundle's cash row uses the stored formula without
                // the change deductions, but still carries the recharge total.
                if (FecFiscal.VlrAbertura > 0 || FecFiscal.VlrTotalSuprimento > 0)
                {
                    var lst = FormasPagto.FindAll(x => x.descricao.ToLower() == "dinheiro");

                    var itfec = new ArqPdvFecCaixaForma();

                    itfec.DatahoraEmissao = fechPdvPagto.datahora_emissao.ToShortDateTimeString();
                    itfec.DatahoraInsercao = DateTime.Now.ToShortDateTimeString();
                    itfec.DescricaoForma = lst[0].descricao;
                    itfec.IdEmpresa = FecFiscal.IdEmpresa;
                    itfec.IdFormaPgto = lst.Count > 0 ? lst[0].id_forma_pgto : 0;
                    itfec.IdPdvFechCaixa = idfechpdv;
                    itfec.IdPdvFechCaixaPgto = contDinheiro;
                    itfec.VlrCalculado = FecFiscal.VlrTotalSuprimento + FecFiscal.VlrAbertura + FecFiscal.VlrTotalRecargaCelular - FecFiscal.VlrTotalSangria;
                    itfec.VlrTotalVendaForma = 0;
                    itfec.VlrInformado = FecFiscal.VlrInformadoCaixa;
                    itfec.VlrRecarga = FecFiscal.VlrTotalRecargaCelular;
                    itfec.VlrSangria = FecFiscal.VlrTotalSangria;
                    itfec.VlrSuprimento = FecFiscal.VlrTotalSuprimento + FecFiscal.VlrAbertura;
                    arq.FechaCxPgto.Add(itfec);
                }
            }

            //PRODUTOS VENDIDOS
            if (FecFiscal.ItensVendidos != null && FecFiscal.ItensVendidos.Any())
            {
                // Sold-product quantities go only into the bundle; no table insert is made for
                // them here.
                foreach (var item in FecFiscal.ItensVendidos)
                {
                    var itpEstoque = new ArqPdvFecCaixaProdutoEstoque() { IdProduto = item.IdProduto, Quantidade = item.Quantidade };

                    arq.FecCaixaProdutosVendidos.Add(itpEstoque);
                }
            }

            // The bundle is sent only when writing it succeeded; otherwise message 80 is shown.
            gravaOK = FNC.GravarArquivoSqlLite(arq);
            if (!gravaOK)
                GBL.ExibirTelaMsg(80, -1);
            else
                GBL.ExecutaPdvArq("send");
        }

        /// <summary>
        /// Prepara as linhas para o fechamento do caixa cego
        /// </summary>
        /// <param name="Linhas"></param>
        /// <param name="LinhasTreinamento"></param>
        /// <param name="LinhasTotal"></param>
        /// <param name="fechamento"></param>
        public void FechamentoCego(ref List<string> Linhas, ref List<string> LinhasTreinamento, ref List<string> LinhasTotal,
                                   ref List<string> LinhasFecCego, ref List<string> LinhasFecResumoVenda, ref List<string> LinhasFecResumoVendaTreinamento, bool fechamento)
        {
            try
            {
                // Resets the three report lists and runs one to three passes of
                // PreparaLinhasFechamento and imprimeFechamento. When fechamento is true, it then
                // adjusts per-form values, asks for counted amounts, collects products, builds the
                // blind-close and sales-summary lines, and calls GravaFechamento. The other three
                // lists are assigned only when their conditions hold, so callers pass them in
                // empty. With fechamento false, only the report lines are built.
                Linhas = new List<string>();
                LinhasTreinamento = new List<string>();
                LinhasTotal = new List<string>();

                FecCaixa FecFiscal = new FecCaixa();
                bool SemDadosTreinamento = false;
                DataSet DSVendas = new DataSet();
                DataSet DSRecargas = new DataSet();
                DataSet DSSupSanFormas = new DataSet();
                System.Data.DataTable DSCupons = new System.Data.DataTable();
                System.Data.DataTable CuponsTreinamento = new System.Data.DataTable();

                DSCupons = TotalizadoresFec(BL.bsPdv.AberturaCx.DataMovto, 1);
                CuponsTreinamento = TotalizadoresFec(BL.bsPdv.AberturaCx.DataMovto, 2);
                // Shared across passes; each call to PreparaLinhasFechamento overwrites it.
                var valorGorjeta = new decimal(0);
                

                // Pass 0 is fiscal, 1 is training and 2 is total. The FecCaixa and DataSets are
                // replaced at the start of each pass, so after the loop FecFiscal holds the last
                // pass's figures, which everything below uses.
                for (int tipoFech = 0; tipoFech < 3; tipoFech++)
                {
                    FecFiscal = new FecCaixa();
                    FecFiscal.Pagamentos = new List<FecCaixaForma>();
                    FecFiscal.Itens = new List<FecCaixaProd>();
                    DSVendas = new DataSet();
                    DSRecargas = new DataSet();
                    DSSupSanFormas = new DataSet();
                    // With UsaSat or UsaNFCE, setting tipoFech to 2 makes this the only pass. A
                    // closing uses Total, and a partial reading uses Treinamento or Fiscal
                    // according to the training mode. Only LinhasTotal is filled, and only when
                    // UsaDual is set.
                    if (Pdv.UsaSat || Pdv.UsaNFCE)
                    {
                        tipoFech = 2;
                        SemDadosTreinamento = true;
                        TipoFecCaixa tipoCx = TipoFecCaixa.Total;
                        if (!fechamento)
                        {
                            tipoCx = Status.ModoTreinamentoAtivo ? TipoFecCaixa.Treinamento : TipoFecCaixa.Fiscal;
                        }

                        PreparaLinhasFechamento(tipoCx, BL.bsPdv.AberturaCx, ref FecFiscal, ref DSVendas, ref DSRecargas, ref DSSupSanFormas, fechamento, ref valorGorjeta);
                        //imprime apenas o dual que é nosso sat/nfce.
                        if (Pdv.UsaDual)
                        {
                            LinhasTotal = imprimeFechamento(tipoCx, FecFiscal, DSVendas, DSRecargas, DSSupSanFormas, fechamento, valorGorjeta);
                        }
                    }
                    else
                    {
                        #region FECHAMENTO FISCAL - ECF
                        if (tipoFech == 0)
                        {
                            PreparaLinhasFechamento(TipoFecCaixa.Fiscal, BL.bsPdv.AberturaCx, ref FecFiscal, ref DSVendas, ref DSRecargas, ref DSSupSanFormas, fechamento, ref valorGorjeta);
                            if (Pdv.UsaEcf || Pdv.UsaDual)
                            {
                                Linhas = imprimeFechamento(TipoFecCaixa.Fiscal, FecFiscal, DSVendas, DSRecargas, DSSupSanFormas, fechamento, valorGorjeta);
                            }
                        }
                        #endregion

                        #region FECHAMENTO TREINAMENTO - ECF
                        else if (tipoFech == 1)
                        {
                            PreparaLinhasFechamento(TipoFecCaixa.Treinamento, BL.bsPdv.AberturaCx, ref FecFiscal, ref DSVendas, ref DSRecargas, ref DSSupSanFormas, fechamento, ref valorGorjeta);
                            // Training lines are kept only when training data exists. If DSVendas
                            // has a table, its row count decides; DSRecargas is consulted only
                            // when DSVendas has no table, and DSRecargas stays empty for training.
                            // SemDadosTreinamento then becomes true, meaning training data was
                            // found.
                            if (DSVendas.Tables.Count > 0 ? DSVendas.Tables[0].Rows.Count > 0 : DSRecargas.Tables.Count > 0 ? DSRecargas.Tables[0].Rows.Count > 0 : false)
                            {
                                SemDadosTreinamento = true;
                                if (Pdv.UsaEcf || Pdv.UsaDual)
                                {
                                    LinhasTreinamento = imprimeFechamento(TipoFecCaixa.Treinamento, FecFiscal, DSVendas, DSRecargas, DSSupSanFormas, fechamento, valorGorjeta);
                                }
                            }
                        }
                        #endregion

                        #region FECHAMENTO TOTAL - ECF/DUAL
                        else
                        {
                            PreparaLinhasFechamento(TipoFecCaixa.Total, BL.bsPdv.AberturaCx, ref FecFiscal, ref DSVendas, ref DSRecargas, ref DSSupSanFormas, fechamento, ref valorGorjeta);
                            if (Pdv.UsaEcf || Pdv.UsaDual)
                            {
                                LinhasTotal = imprimeFechamento(TipoFecCaixa.Total, FecFiscal, DSVendas, DSRecargas, DSSupSanFormas, fechamento, valorGorjeta);
                            }

                            // Without training data the Total report is dropped, leaving only the
                            // fiscal report.
                            if (!SemDadosTreinamento)
                            {
                                LinhasTotal = new List<string>();
                            }
                        }
                        #endregion
                    }
                }

                // The operator and PDV code come from the opening record; GravaFechamento trims
                // the code before storing it.
                FecFiscal.IdOperadorCaixa = BL.bsPdv.AberturaCx.IdOperadorCaixa;
                FecFiscal.CodPdv = BL.bsPdv.AberturaCx.Codpdv;

                if (fechamento)
                {
                    // For each form, the suprimento and sangria totals over all movement rows of
                    // that form replace the values imprimeFechamento set, and VlrForma grows by
                    // their difference. For example, 465.00 with suprimento 100.00 and sangria
                    // 200.00 becomes 365.00. The closing report lines were built before this, so
                    // they show the earlier figures, while the blind close and the stored rows use
                    // these.
                    for (int i = 0; i < FecFiscal.Pagamentos.Count; i++)
                    {
                        var strsup = "select sum(pgtosup.valor) from pdv_suprimento as sup, pdv_suprimento_pgto as pgtosup where sup.id_pdv_suprimento = pgtosup.id_pdv_suprimento " +
                                                " and pgtosup.id_forma_pgto = " + FecFiscal.Pagamentos[i].IdFormaPgto.ToString();
                        var ds = dbLocal.GetDataSet(strsup);

                        var strsan = "select sum(pgtosan.valor) from pdv_sangria as san, pdv_sangria_pgto as pgtosan where san.id_pdv_sangria = pgtosan.id_pdv_sangria " +
                                     " and pgtosan.id_forma_pgto = " + FecFiscal.Pagamentos[i].IdFormaPgto.ToString();
                        var ds1 = dbLocal.GetDataSet(strsan);

                        FecFiscal.Pagamentos[i].VlrSangria = ds1.GetRowCell<decimal>(0, "SUM");
                        FecFiscal.Pagamentos[i].VlrSuprimento = ds.GetRowCell<decimal>(0, "SUM");
                        FecFiscal.Pagamentos[i].VlrForma += (FecFiscal.Pagamentos[i].VlrSuprimento - FecFiscal.Pagamentos[i].VlrSangria);
                    }                    
                    
                    // Counted values are asked for only when ImprimeFechCaixaCego is true.
                    if (BL.bsPdv.Parametros.ImprimeFechCaixaCego != false)
                    {
                        if (FecFiscal.Pagamentos.Count > 0)
                        {
                            var frmDinheiro = false;

                            //Despreza se o valor da administradora for definido pelo proprio fechamento, com isso ja pega o valor total
                            for (int i = 0; i < FecFiscal.Pagamentos.Count; i++)
                            {
                                // Latches true once a cash entry is seen, which decides whether a
                                // separate cash prompt follows.
                                if (!frmDinheiro)
                                    frmDinheiro = FecFiscal.Pagamentos[i].DescricaoForma.ToString().ToLower() == "dinheiro";

                                var tefadm = false;
                                // Forms tied to an administrator whose id_tef is positive are not
                                // asked for. Their counted value is set to the calculated VlrForma
                                // and added to VlrInformadoCaixa.
                                if (FecFiscal.Pagamentos[i].IdAdministradora > 0)
                                    tefadm = Administradoras.Find(x => x.id_administradora == FecFiscal.Pagamentos[i].IdAdministradora).id_tef > 0;
                                if (FecFiscal.Pagamentos[i].IdAdministradora > 0 & tefadm)
                                {
                                    FecFiscal.Pagamentos[i].VlrInformado = FecFiscal.Pagamentos[i].VlrForma;
                                    FecFiscal.VlrInformadoCaixa += FecFiscal.Pagamentos[i].VlrInformado;
                                }
                                else
                                {
                                    // Other forms repeat the prompt until the operator enters at
                                    // least 0.01 and confirms it, and Esc is not allowed. After a
                                    // refused entry the same parameter object is reused; after a
                                    // rejected confirmation a fresh one is built. Each confirmed
                                    // value is stored on the entry and added to VlrInformadoCaixa.
                                    var ppf = new ParamPedeValor { titulo = FecFiscal.Pagamentos[i].DescricaoForma, valor = -1, textoSolicitacao = "Valor da Forma de Pagamento (R$): ", permiteEsc = false, vlrMinPermitido = 0.01m, nType = Draberix.Framework.Windows.Enumerates.NumberType.decimal2 };

                                    bool pedevalor = true;
                                    while (pedevalor)
                                    {
                                        if (GBL.PedeValor(ppf, "", SYS_NUM_DEC_QTDE))
                                        {
                                            if (GBL.ExibeTelaPergunta("Atenção", "Confirma o valor de  R$ " + ppf.valor.ToString() + "  Forma de Pagamento " + FecFiscal.Pagamentos[i].DescricaoForma + "?", false))
                                            {
                                                pedevalor = false;
                                                FecFiscal.Pagamentos[i].VlrInformado = ppf.valor.ConvertTo<decimal>();
                                                FecFiscal.VlrInformadoCaixa += FecFiscal.Pagamentos[i].VlrInformado;                                                
                                            }
                                            else
                                            {
                                                ppf = new ParamPedeValor { titulo = FecFiscal.Pagamentos[i].DescricaoForma, valor = -1, textoSolicitacao = "Valor da Forma de Pagamento (R$): ", permiteEsc = false, vlrMinPermitido = 0.01m, nType = Draberix.Framework.Windows.Enumerates.NumberType.decimal2 };
                                            }
                                        }
                                    }
                                }
                            }

                            // With no cash entry but an opening or suprimento amount, a separate
                            // DINHEIRO prompt sets VlrInformadoCaixa. GravaFechamento writes that
                            // as the informed value of the derived cash row.
                            if (!frmDinheiro)
                            {
                                if (FecFiscal.VlrAbertura > 0 || FecFiscal.VlrTotalSuprimento > 0)
                                {
                                    var ppf = new ParamPedeValor { titulo = "DINHEIRO", valor = -1, textoSolicitacao = "Valor da Forma de Pagamento (R$): ", permiteEsc = false, vlrMinPermitido = 0.01m, nType = Draberix.Framework.Windows.Enumerates.NumberType.decimal2 };
                                    bool pedevalor = true;
                                    while (pedevalor)
                                    {
                                        if (GBL.PedeValor(ppf, "", SYS_NUM_DEC_QTDE))
                                        {
                                            if (GBL.ExibeTelaPergunta("Atenção", "Confirma o valor de  R$ " + ppf.valor.ToString() + "  Forma de Pagamento DINHEIRO ?", false))
                                            {
                                                pedevalor = false;
                                                FecFiscal.VlrInformadoCaixa = ppf.valor.ConvertTo<decimal>();
                                            }
                                            else
                                            {
                                                ppf = new ParamPedeValor { titulo = "DINHEIRO", valor = -1, textoSolicitacao = "Valor da Forma de Pagamento (R$): ", permiteEsc = false, vlrMinPermitido = 0.01m, nType = Draberix.Framework.Windows.Enumerates.NumberType.decimal2 };
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no payment entries at all, the same cash prompt runs under the
                            // same condition; with neither opening nor suprimento, nothing is
                            // asked.
                            if (FecFiscal.VlrAbertura > 0 || FecFiscal.VlrTotalSuprimento > 0)
                            {
                                var ppf = new ParamPedeValor { titulo = "DINHEIRO", valor = -1, textoSolicitacao = "Valor da Forma de Pagamento (R$): ", permiteEsc = false, vlrMinPermitido = 0.01m, nType = Draberix.Framework.Windows.Enumerates.NumberType.decimal2 };
                                bool pedevalor = true;
                                while (pedevalor)
                                {
                                    if (GBL.PedeValor(ppf, "", SYS_NUM_DEC_QTDE))
                                    {
                                        if (GBL.ExibeTelaPergunta("Atenção", "Confirma o valor de  R$ " + ppf.valor.ToString() + "  Forma de Pagamento DINHEIRO ?", false))
                                        {
                                            pedevalor = false;
                                            FecFiscal.VlrInformadoCaixa += ppf.valor.ConvertTo<decimal>();                                            
                                        }
                                        else
                                        {
                                            ppf = new ParamPedeValor { titulo = "DINHEIRO", valor = -1, textoSolicitacao = "Valor da Forma de Pagamento (R$): ", permiteEsc = false, vlrMinPermitido = 0.01m, nType = Draberix.Framework.Windows.Enumerates.NumberType.decimal2 };
                                        }
                                    }
                                }
                            }
                        }                        
                    }
                 
                    // Blind-close items and sold items are loaded only now, after the prompts, so
                    // they cover sales up to this moment.
                    InformarItemFechamentoCego(ref FecFiscal);
                    ObterItensVendidos(ref FecFiscal);
                    FecFiscal.DataMovto = BL.bsPdv.AberturaCx.DataMovto;

                    //IMPRESSÃO FECH. CEGO
                    if (BL.bsPdv.Parametros.ImprimeFechCaixaCego && (Pdv.UsaEcf || Pdv.UsaDual))
                    {
                        // Built only when ImprimeFechCaixaCego is set and some printer is in use.
                        // It reads the counted values just collected.
                        LinhasFecCego = imprimeFechamentoCego(FecFiscal, DSVendas, DSRecargas);
                    }

                    if (FecFiscal.Pagamentos.Count > 0)
                    {
                        // The sales summary is built only when at least one payment entry exists
                        // and EmiteResumoVendaItens is set. The training version is built only
                        // with a fiscal printer.
                        if (Pdv.EmiteResumoVendaItens && (Pdv.UsaEcf || Pdv.UsaDual))
                        {
                            LinhasFecResumoVenda = imprimeFechamentoResumoVenda(false);
                            if (Pdv.UsaEcf)
                                LinhasFecResumoVendaTreinamento = imprimeFechamentoResumoVenda(true);
                        }
                    }

                    // The emission time is refreshed just before storing, replacing the time
                    // PreparaLinhasFechamento set during the last pass.
                    FecFiscal.DatahoraEmissao = FNC.RetornaDataHoraSistema();
                    GravaFechamento(FecFiscal);
                }
            }
            catch (Exception ex)
            {
                // GravarErroExibirTela shows and records any exception. Lists already assigned
                // keep their content, and GravaFechamento may not have run.
                GBL.GravarErroExibirTela(ex);
            }
        }

        /// <summary>
        /// Imprime fechamento utilizando a impressora fiscal ou não fiscal
        /// </summary>
        /// <param name="Linhas"></param>
        /// <returns></returns>
        private bool FechamentoImpressora(List<string> Linhas)
        {
            // Checks for low paper, then sends the lines to the fiscal printer through
            // bsPdv.ImprimeRG. Any return code other than 1 counts as failure: it shows the
            // printer message on the reduced keyboard if present and returns false, so the caller
            // keeps that part pending.
            bool impressoOk = true;
            Draberix.Automacao.ECF.RetornoIF retornoIF = new Draberix.Automacao.ECF.RetornoIF();
            PDV.BL.bsPdv.CapturaExibePapelAcabandoEcf();
            retornoIF = BL.bsPdv.ImprimeRG(Linhas.ToArray(), true, false);
            if (retornoIF.Retorno.Codigo != 1)
            {
                if (Pdv.UsaTecladoReduzido)
                {
                    BL.bsPdv.TECBLO.MsgECF();
                }
                impressoOk = false;
            }

            return impressoOk;
        }

        private void GravaAberturaCx(Arquivo103 suprimento, int idSuprimento)
        {
            // Records an opening. The movement date and emission time come from the system clock,
            // and the insertion and change times from the database clock. On a failed insert,
            // message 81 is shown and nothing else happens. Otherwise the last opening for this
            // PDV is reloaded into AberturaCx, and later closes filter by its operator, PDV code
            // and timestamp.
            bool gravaOK = false;
            pdv_abertura_caixa aberturaPdv = new pdv_abertura_caixa();
            DateTime dataHoraSistema = FNC.RetornaDataHoraSistema();
            DateTime dataHoraBd = PDVDAO.RetornaDataHoraBd();
            aberturaPdv.cod_pdv = Pdv.CodPdv.Trim();
            aberturaPdv.data_movto = dataHoraSistema;
            aberturaPdv.datahora_alteracao = dataHoraBd;
            aberturaPdv.datahora_emissao = dataHoraSistema;
            aberturaPdv.datahora_insercao = dataHoraBd;
            aberturaPdv.id_empresa = Pdv.IdEmpresa;
            // The suprimento link is stored only for a positive id. PreparaLinhasFechamento uses
            // this link to separate the opening amount from other suprimentos.
            if (idSuprimento > 0)
            {
                aberturaPdv.id_pdv_suprimento = idSuprimento;
            }
            aberturaPdv.id_operador_caixa = OperadorCaixa.IdOperador;

            int idAbertura = 0;
            gravaOK = PDVDAO.InsereAberturaCaixa(aberturaPdv, out idAbertura);

            if (!gravaOK)
            {
                GBL.ExibirTelaMsg(81, -1);
                return;
            }

            var ultimaAbertura = PDVDAO.CarregaUltimaAberturaCaixa(aberturaPdv.cod_pdv);
            BL.bsPdv.AberturaCx = FNC.Converte(ultimaAbertura);

            var arqAbertura = new ArqPdvAberturaCaixa();
            arqAbertura.CodPdv = aberturaPdv.cod_pdv.Trim();
            arqAbertura.DatahoraAlteracao = aberturaPdv.datahora_alteracao.ToShortDateTimeString();
            arqAbertura.DatahoraEmissao = aberturaPdv.datahora_emissao.ToShortDateTimeString();
            arqAbertura.DatahoraInsercao = aberturaPdv.datahora_insercao.ToShortDateTimeString();
            arqAbertura.DataMovto = aberturaPdv.data_movto.ToShortDateString();
            arqAbertura.IdEmpresa = aberturaPdv.id_empresa;
            arqAbertura.IdOperadorCaixa = aberturaPdv.id_operador_caixa;
            arqAbertura.IdPdvAberturaCaixa = idAbertura;
            arqAbertura.IdPdvSuprimento = aberturaPdv.id_pdv_suprimento;

            var arq = new Arquivo101();
            arq.AberturaCaixa = arqAbertura;

            // The suprimento captured by FrmSuprimento travels in the same bundle, with its
            // timestamps replaced by the opening's.
            if (suprimento != null)
            {
                suprimento.Suprimento.DataHoraEmissao = dataHoraSistema.ToShortDateTimeString();
                suprimento.Suprimento.DataHoraInsercao = dataHoraBd.ToShortDateTimeString();
                arq.Suprimento = suprimento.Suprimento;
                arq.SuprimentoPgto = suprimento.SuprimentoPgto;
            }

            // Unlike GravaFechamento, this does not call ExecutaPdvArq("send"); only a failed
            // write is reported, with message 80.
            gravaOK = FNC.GravarArquivoSqlLite(arq);
            if (!gravaOK)
                GBL.ExibirTelaMsg(80, -1);
        }
        #endregion

        #region Interface de Obtenção dos Valores

        /// <summary>
        /// Valida senha do caixa anterior e informa os valores das formas de pagamentos
        /// </summary>
        /// <returns></returns>
        private bool SenhaFechOperador()
        {
            // Returns true after an accepted operator prompt, and false when the operator presses
            // Esc or an exception occurs. When BL.Status.CaixaFechado is already set, it only
            // shows a message and returns false.
            bool retorno = false;

            try
            {
                if (!BL.Status.CaixaFechado)
                {
                    // The operator dialog repeats until it is accepted or Esc is pressed; a
                    // refusal without Esc shows it again.
                    while (true)
                    {
                        FrmPermOperador fOper = new FrmPermOperador();
                        fOper.PermiteEsc = true;
                        fOper.Titulo = "Fechamento do caixa";
                        fOper.txtMensagem.Text = this.txtMensagem.Text;
                        GBL.FrmPermOperadorREF.Acesso = TipoAcessoOperador.permite_acesso_gerencia;

                        Window wOwner = GBL.GetOwnerWindow();
                        if (wOwner != null) fOper.Owner = wOwner;

                        // Each accepted prompt starts with six empty report lists. FechamentoCego
                        // fills them by ref, and the code below prints and saves whichever are
                        // non-empty.
                        if (fOper.ShowDialog() == true)  // Aciona a senha do operador.
                        {
                            List<string> Linhas = new List<string>();
                            List<string> LinhasTreinamento = new List<string>();
                            List<string> LinhasTotal = new List<string>();
                            List<string> LinhasFecCego = new List<string>();
                            List<string> LinhasFecResumoVenda = new List<string>();
                            List<string> LinhasFecResumoVendaTreinamento = new List<string>();

                            if (BL.bsPdv.Pdv.UsaTecladoReduzido && BL.bsPdv.Pdv.ItTeclado != "PCAT")
                            {
                                BL.bsPdv.TECBLO.LimpaDisplay();
                                BL.bsPdv.TECBLO.ExibirTexto("Fechamento ...");
                            }

                            GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Fechamento ..." });

                            // With a fiscal printer, any open fiscal document is cancelled before
                            // the open-coupon check below.
                            if (Pdv.UsaEcf)
                            {
                                //Verifica se ficou documento fiscal aberto e fecha forçando cancelamento.
                                FNC.CancelaDocAberto(true, true, false);
                            }

                            // cpo is true when no coupon is open, and only then are the figures
                            // computed, printed and saved. The steps after the printing block,
                            // which mark the register closed, run in either case.
                            bool cpo = !BL.bsPdv.CupomAberto(false);
                            //EMITE FECHAMENTO CEGO NÃO CONSIDERANDO TREINAMENTO
                            if (cpo)
                            {
                                try
                                {
                                    FechamentoCego(ref Linhas, ref LinhasTreinamento, ref LinhasTotal, ref LinhasFecCego,
                                                   ref LinhasFecResumoVenda, ref LinhasFecResumoVendaTreinamento, true);
                                }
                                catch (Exception ex)
                                {
                                    FNC.TratarErro(ex);
                                    GBL.ExibirTelaMsg(new List<string> { "Falha ao informar o valor do fechamento do caixa!" });
                                }
                            }

                            // Printing and file saving happen only when ImprimeValoresFechDia is
                            // set. FechamentoCego has already stored the closing by this point.
                            if (BL.bsPdv.Parametros.ImprimeValoresFechDia && cpo)
                            {
                                #region ECF - IMPRESSAO > ECF - GERA ARQUIVO

                                if (Pdv.UsaEcf)
                                {
                                    #region IMPRESSÃO E GERAÇÃO DO ARQUIVO

                                    // Training mode is left for the duration of fiscal printing
                                    // and entered again after the loop.
                                    if (Status.ModoTreinamentoAtivo)
                                    {
                                        GBL.ModoTreinamentoEcfSair();
                                    }

                                    // Each flag means "this part still has to print". A part
                                    // clears its flag on success, and the loop repeats until every
                                    // flag is clear or the operator declines a retry. In this
                                    // branch, imprimeUltCupomNFCE guards the fiscal lines in
                                    // Linhas.
                                    bool imprimeProd = true;
                                    bool imprimeProdTreinamento = true;
                                    bool imprimeUltCupomNFCE = true;
                                    bool imprimeFechCaixa = true;
                                    bool imprimeFechCaixaCego = true;
                                    bool imprimeResumoVenda = true;
                                    bool imprimeResumoVendaTreinamento = true;

                                    while (imprimeFechCaixa)
                                    {
                                        string status = string.Empty;

                                        // The fiscal printer's status is checked first. A failed
                                        // check skips printing for this round and offers a retry
                                        // showing the returned status text.
                                        if (BL.bsPdv.VerificaStatusImpLeituraEcf(ref status))
                                        {
                                            if (Pdv.UsaTecladoReduzido && Pdv.ItTeclado != "PCAT")
                                            {
                                                BL.bsPdv.TECBLO.LimpaDisplay();
                                                BL.bsPdv.TECBLO.ExibirTexto("Fechamento na impressora.");
                                            }
                                            GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Fechamento na impressora." });

                                            if (imprimeUltCupomNFCE) imprimeUltCupomNFCE = !FechamentoImpressora(Linhas);
                                            // With a non-fiscal printer as well, the training,
                                            // total, blind-close and training-summary lines go
                                            // there in that order. Each part runs only after the
                                            // parts before it have cleared. None of it runs unless
                                            // RetornaStatus(7) answers 286, and FNC.Imprimir
                                            // counts as success when it returns 0.
                                            if (Pdv.UsaDual)
                                            {
                                                RetornoDual retornoDual = new RetornoDual();
                                                retornoDual = DUALBLO.It_ecnf.RetornaStatus(7);

                                                if (retornoDual.Retorno.Codigo == 286)
                                                {
                                                    if (!imprimeUltCupomNFCE && imprimeProdTreinamento && LinhasTreinamento.Count > 0)
                                                    {
                                                        LinhasTreinamento = FNC.AvancoLinhasDual(LinhasTreinamento);
                                                        bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, LinhasTreinamento, false, false, false, true);
                                                        retornoDual = FNC.Imprimir(bsPdv.ListImpDual, true);
                                                        imprimeProdTreinamento = !(retornoDual.Retorno.Codigo == 0 ? true : false);
                                                    }
                                                    else
                                                    {
                                                        if (LinhasTotal.Count < 1)
                                                            imprimeProdTreinamento = false;
                                                    }

                                                    if (!imprimeUltCupomNFCE && !imprimeProdTreinamento && imprimeProd && LinhasTotal.Count > 0)
                                                    {
                                                        LinhasTotal = FNC.AvancoLinhasDual(LinhasTotal);
                                                        bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, LinhasTotal, false, false, false, true);
                                                        retornoDual = FNC.Imprimir(bsPdv.ListImpDual, true);
                                                        imprimeProd = !(retornoDual.Retorno.Codigo == 0 ? true : false);
                                                    }
                                                    else
                                                    {
                                                        if (LinhasTotal.Count < 1)
                                                            imprimeProd = false;
                                                    }

                                                    if (LinhasFecCego.Count > 0 && !imprimeUltCupomNFCE && !imprimeProdTreinamento && !imprimeProd && imprimeFechCaixaCego)
                                                    {
                                                        LinhasFecCego = FNC.AvancoLinhasDual(LinhasFecCego);
                                                        bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, LinhasFecCego, false, false, false, true);
                                                        retornoDual = FNC.Imprimir(bsPdv.ListImpDual, true);
                                                        imprimeFechCaixaCego = !(retornoDual.Retorno.Codigo == 0 ? true : false);
                                                    }
                                                    else
                                                    {
                                                        imprimeFechCaixaCego = false;
                                                    }

                                                    if (LinhasFecResumoVendaTreinamento.Count > 0 && !imprimeUltCupomNFCE && !imprimeProdTreinamento && !imprimeProd && !imprimeFechCaixaCego)
                                                    {
                                                        LinhasFecResumoVendaTreinamento = FNC.AvancoLinhasDual(LinhasFecResumoVendaTreinamento);
                                                        bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, LinhasFecResumoVendaTreinamento, false, false, false, true);
                                                        retornoDual = FNC.Imprimir(bsPdv.ListImpDual, true);
                                                        imprimeResumoVendaTreinamento = !(retornoDual.Retorno.Codigo == 0 ? true : false);
                                                    }
                                                    else
                                                    {
                                                        imprimeResumoVendaTreinamento = false;
                                                    }
                                                }
                                                else
                                                {
                                                    if (Pdv.UsaTecladoReduzido)
                                                    {
                                                        BL.bsPdv.TECBLO.MsgConfirmacao();
                                                    }
                                                    if (!BL.bsPdv.ExibirTelaPergunta(MSG_TITULO_PDV, "Erro de impressão.\n" + retornoDual.Retorno.Mensagem + "Tentar novamente?", true))
                                                    {
                                                        imprimeFechCaixa = false;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Without a non-fiscal printer, the training and
                                                // total reports are not printed, and the blind close
                                                // goes to the fiscal printer once the fiscal lines
                                                // have succeeded.
                                                imprimeProdTreinamento = false;
                                                imprimeProd = false;
                                                if (LinhasFecCego.Count > 0 && !imprimeUltCupomNFCE && imprimeFechCaixaCego) imprimeFechCaixaCego = !FechamentoImpressora(LinhasFecCego); else imprimeFechCaixaCego = false;
                                            }

                                            // The sales summary prints on the fiscal printer last,
                                            // and only after every earlier part has cleared.
                                            if (LinhasFecResumoVenda.Count > 0 && !imprimeUltCupomNFCE && !imprimeProdTreinamento && !imprimeProd && !imprimeFechCaixaCego && imprimeResumoVenda)
                                                imprimeResumoVenda = !FechamentoImpressora(LinhasFecResumoVenda); else imprimeResumoVenda = false;

                                            // Any pending part offers a retry, and declining stops
                                            // the loop with those parts unprinted. On a retry, the
                                            // printer is queried with RetornaStatus(33), and
                                            // EncerraRG is called when it answers 121.
                                            if (imprimeUltCupomNFCE | imprimeFechCaixaCego | imprimeResumoVenda | imprimeProdTreinamento | imprimeProd)
                                            {
                                                string strMsg = "Erro de impressão.\n Tentar novamente?";
                                                if (Pdv.UsaTecladoReduzido)
                                                {
                                                    BL.bsPdv.TECBLO.MsgConfirmacao();
                                                }
                                                FrmPergunta fP = new FrmPergunta(MSG_TITULO_ECF, strMsg);

                                                Window wOwnerPergunta = GBL.GetOwnerWindow();
                                                if (wOwnerPergunta != null) fP.Owner = wOwnerPergunta;

                                                if (fP.ShowDialog() != true)
                                                {
                                                    imprimeFechCaixa = false;
                                                    GBL.FechaTelaProcesso();
                                                }
                                                else
                                                {
                                                    Draberix.Automacao.ECF.RetornoIF retFim = BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(33);

                                                    if (retFim.Retorno.Codigo == 0)
                                                        BL.FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(33)", retFim.Erros);
                                                    else if (retFim.Retorno.Codigo == 121)
                                                    { //Código ANTIGO de Fim de impressão.
                                                        BL.bsPdv.ECFBLO.It_ecf.EncerraRG();

                                                    }

                                                    GBL.FechaTelaProcesso();
                                                }
                                            }
                                            else
                                            {
                                                imprimeFechCaixa = false;
                                                GBL.FechaTelaProcesso();
                                                if (Pdv.UsaTecladoReduzido && Pdv.ItTeclado != "PCAT")
                                                {
                                                    BL.bsPdv.TECBLO.LimpaDisplay();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            string strMsg = "Erro de impressão.\n" + status + "Tentar novamente?";
                                            if (Pdv.UsaTecladoReduzido)
                                            {
                                                BL.bsPdv.TECBLO.MsgConfirmacao();
                                            }
                                            FrmPergunta fP = new FrmPergunta(MSG_TITULO_ECF, strMsg);

                                            Window wOwnerPergunta = GBL.GetOwnerWindow();
                                            if (wOwnerPergunta != null) fP.Owner = wOwnerPergunta;

                                            if (fP.ShowDialog() != true)
                                            {
                                                imprimeFechCaixa = false;
                                            }
                                            GBL.FechaTelaProcesso();
                                        }
                                    }

                                    // Training mode is restored after printing if it was active.
                                    if (Status.ModoTreinamentoAtivo)
                                    {
                                        GBL.ModoTreinamentoEntrar();
                                    }
                                }

                                #endregion
                                #region DUAL - IMPRESSAO

                                else if (Pdv.UsaDual && (Pdv.UsaSat || Pdv.UsaNFCE))
                                {
                                    // Path for a non-fiscal printer with UsaSat or UsaNFCE. It
                                    // uses the same staged flags. Linhas, the total lines and the
                                    // blind-close lines are each followed by the footer from
                                    // RodapeGeralNF after line advances. A part clears only when
                                    // its final Imprimir call returns 0.
                                    bool imprimeProd = true;
                                    bool imprimeProdTreinamento = true;
                                    bool imprimeUltCupomNFCE = true;
                                    bool imprimeFechCaixa = true;
                                    bool imprimeFechCaixaCego = true;
                                    bool dualSweda = Pdv.MarcaDual?.ToUpper() == "SWEDA";
                                    RetornoDual retornoDual = new RetornoDual();

                                    while (imprimeFechCaixa)
                                    {
                                        retornoDual = DUALBLO.It_ecnf.RetornaStatus(7);

                                        // Printing runs only while RetornaStatus(7) answers 286;
                                        // any other answer shows the printer message and asks
                                        // whether to retry.
                                        if (retornoDual.Retorno.Codigo == 286)
                                        {
                                            GBL.ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Fechamento na impressora." });

                                            // Linhas prints first. With nothing to print, its flag
                                            // is cleared so the later parts can go ahead.
                                            if (imprimeUltCupomNFCE && Linhas.Count > 0)
                                            {
                                                bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, Linhas, false, false, false, true);
                                                retornoDual = FNC.Imprimir(bsPdv.ListImpDual);

                                                var retRodape = new List<string>();
                                                retRodape.AddRange(FNC.RodapeGeralNF("", false));
                                                retRodape = FNC.AvancoLinhasDual(retRodape);

                                                bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, retRodape, false, false, dualSweda, true);

                                                retornoDual = FNC.Imprimir(bsPdv.ListImpDual, true);
                                                imprimeUltCupomNFCE = !(retornoDual.Retorno.Codigo == 0 ? true : false);
                                            }
                                            else
                                                imprimeUltCupomNFCE = false;

                                            // Training lines follow the fiscal ones. An empty
                                            // training list clears its flag here so the later
                                            // parts are not held back.
                                            if (!imprimeUltCupomNFCE && imprimeProdTreinamento && LinhasTreinamento.Count > 0)
                                            {
                                                LinhasTreinamento = FNC.AvancoLinhasDual(LinhasTreinamento);
                                                bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, LinhasTreinamento, false, false, false, true);
                                                retornoDual = FNC.Imprimir(bsPdv.ListImpDual, true);
                                                imprimeProdTreinamento = !(retornoDual.Retorno.Codigo == 0 ? true : false);
                                            }
                                            else
                                            {
                                                if (LinhasTreinamento.Count < 1)
                                                    imprimeProdTreinamento = false;
                                            }

                                            if (!imprimeUltCupomNFCE && !imprimeProdTreinamento && imprimeProd && LinhasTotal.Count > 0)
                                            {
                                                bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, LinhasTotal, false, false, false, true);
                                                retornoDual = FNC.Imprimir(bsPdv.ListImpDual);

                                                var retRodape = new List<string>();
                                                retRodape.AddRange(FNC.RodapeGeralNF("", false));
                                                retRodape = FNC.AvancoLinhasDual(retRodape);

                                                bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, retRodape, false, false, dualSweda, true);

                                                retornoDual = FNC.Imprimir(bsPdv.ListImpDual, true);

                                                imprimeProd = !(retornoDual.Retorno.Codigo == 0 ? true : false);
                                            }
                                            else
                                            {
                                                if (LinhasTotal.Count < 1)
                                                    imprimeProd = false;
                                            }

                                            if (LinhasFecCego.Count > 0 && !imprimeUltCupomNFCE && !imprimeProdTreinamento && !imprimeProd && imprimeFechCaixaCego)
                                            {
                                                bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, LinhasFecCego, false, false, false, true);
                                                retornoDual = FNC.Imprimir(bsPdv.ListImpDual);

                                                var retRodape = new List<string>();
                                                retRodape.AddRange(FNC.RodapeGeralNF("", false));
                                                retRodape = FNC.AvancoLinhasDual(retRodape);

                                                bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, retRodape, false, false, dualSweda, true);

                                                retornoDual = FNC.Imprimir(bsPdv.ListImpDual, true);
                                                imprimeFechCaixaCego = !(retornoDual.Retorno.Codigo == 0 ? true : false);
                                            }
                                            else
                                            {
                                                imprimeFechCaixaCego = false;
                                            }

                                            // If any part is still pending, the operator is asked
                                            // whether to retry, and declining leaves the loop.
                                            if ((imprimeUltCupomNFCE | imprimeFechCaixaCego | imprimeProdTreinamento | imprimeProd))
                                            {
                                                if (Pdv.UsaTecladoReduzido)
                                                {
                                                    BL.bsPdv.TECBLO.MsgConfirmacao();
                                                }
                                                if (!BL.bsPdv.ExibirTelaPergunta(MSG_TITULO_PDV, "Erro de impressão.\n Tentar novamente?", true))
                                                {
                                                    imprimeFechCaixa = false;
                                                }
                                            }
                                            else
                                            {
                                                imprimeFechCaixa = false;
                                            }
                                        }
                                        else
                                        {
                                            if (Pdv.UsaTecladoReduzido)
                                            {
                                                BL.bsPdv.TECBLO.MsgConfirmacao();
                                            }
                                            if (!BL.bsPdv.ExibirTelaPergunta(MSG_TITULO_PDV, "Erro de impressão.\n" + retornoDual.Retorno.Mensagem + "Tentar novamente?", true))
                                            {
                                                imprimeFechCaixa = false;
                                            }
                                        }
                                    }
                                }
                                #endregion
                                #endregion

                                var pastaFech = "Fechamentos\\";

                                // Files more than 30 whole days old are removed from
                                // "Fechamentos\\", a path relative to the working directory,
                                // before the new ones are written.
                                deleteArquivos(pastaFech, 30);

                                var dataHora = DateTime.Now;

                                // The file-name suffix is "_DtMovto_" with the movement date as
                                // ddMMyy, "_Pdv_" with the trimmed PDV code, "_Oper_" with the
                                // operator id, then "_" and the current time as HHmmss, and
                                // ".txt".
                                var auxDataHora = "_DtMovto_" + BL.bsPdv.AberturaCx.DataMovto.ToString("ddMMyy") +
                                            "_Pdv_" + BL.bsPdv.AberturaCx.Codpdv.TrimEnd().TrimStart() +
                                            "_Oper_" + BL.bsPdv.AberturaCx.IdOperadorCaixa +
                                            "_" + dataHora.ToString("HHmmss") + ".txt";

                                // str starts null, and concatenating a line onto null gives just
                                // that line, so the text can be built with += from the first line
                                // on. The fiscal, training (after a blank line) and total reports
                                // share one "Fech" file.
                                string str = null;
                                if (Linhas.Count > 0)
                                {
                                    Linhas.ForEach(l => str += l + "\r\n");
                                }
                                if (LinhasTreinamento.Count > 0)
                                {
                                    str += "\r\n";
                                    LinhasTreinamento.ForEach(l => str += l + "\r\n");
                                }
                                if (LinhasTotal.Count > 0)
                                {
                                    LinhasTotal.ForEach(l => str += l + "\r\n");
                                }
                                // The "Fech" file is written only when at least one of the three
                                // reports contributed text.
                                if (str.IsNotNullOrEmpty())
                                {
                                    var nomeArquivo = pastaFech + "Fech" + auxDataHora;
                                    FileHelper.Write(nomeArquivo, str, false, true, true);
                                }

                                #region FECH. CEGO

                                // The blind-close report and the sales summary each get their own
                                // file. The summary is also printed here, outside the retry loops,
                                // only with a non-fiscal printer, no fiscal printer and
                                // EmiteResumoVendaItens set.
                                if (LinhasFecCego.Count > 0)
                                {
                                    str = null;
                                    LinhasFecCego.ForEach(l => str += l + "\r\n");
                                    var nomeArquivo = pastaFech + "FechCego" + auxDataHora;
                                    FileHelper.Write(nomeArquivo, str, false, true, true);
                                }
                                if (LinhasFecResumoVenda.Count > 0) //impressão não fiscal, fecha impressão
                                {
                                    if (Pdv.UsaDual && Pdv.EmiteResumoVendaItens && !Pdv.UsaEcf) //se estiver vindo das telas desse pdv, deve imprimir.
                                    {
                                        LinhasFecResumoVenda = FNC.AvancoLinhasDual(LinhasFecResumoVenda);
                                        bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, LinhasFecResumoVenda, false, false, false, true);
                                        FNC.Imprimir(bsPdv.ListImpDual, true);
                                    }
                                    str = null;
                                    LinhasFecResumoVenda.ForEach(l => str += l + "\r\n");
                                    var nomeArquivo = pastaFech + "FechResVenda" + auxDataHora;
                                    FileHelper.Write(nomeArquivo, str, false, true, true);
                                }

                                #endregion
                            }

                            // These steps run after any accepted prompt: the register is marked
                            // closed, the operator is cleared, and the method returns true.
                            FNC.VerificaOperadorAberturaCaixa();
                            BL.Status.CaixaFechado = true;
                            BL.bsPdv.OperadorCaixa = null;
                            retorno = true;
                            break;
                        }
                        else
                        {
                            if (fOper.ApertouEsc)
                            {
                                retorno = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    GBL.ExibirTelaMsg(new List<string> { "Caixa fechado!" });
                }
            }
            catch (Exception)
            {
                GBL.ExibirTelaMsg(new List<string> { "Erro ao concluir o fechamento do caixa." });
                retorno = false;
            }
            finally
            {
                // The progress screen is closed in every case, including after the early messages
                // and the exception path.
                GBL.FechaTelaProcesso();
            }
            return retorno;
        }

        /// <summary>
        /// Valida senha do operador e registra a abertura do caixa
        /// </summary>
        /// <returns></returns>
        private bool SenhaAbertOperador()
        {
            // Asks once for an operator. On refusal it clears the operator, marks the register
            // closed and returns false. On acceptance it stores the operator and validates
            // initialization; if a coupon is still open, failure recovery runs and no opening is
            // recorded, yet the method returns true. Otherwise FrmSuprimento asks for the opening
            // amount.
            bool retorno = false;

            try
            {
                FrmPermOperador fOper = new FrmPermOperador();
                fOper.PermiteEsc = true;
                fOper.Titulo = "Abertura do caixa";
                // When NaoExibePendencia is true, the operator prompt shows no pending-task text.
                if (!NaoExibePendencia)
                {
                    fOper.txtMensagem.Text = this.txtMensagem.Text;
                }

                Window wOwner = GBL.GetOwnerWindow();
                if (wOwner != null) fOper.Owner = wOwner;

                if (fOper.ShowDialog() == true)
                {
                    BL.bsPdv.OperadorCaixa = fOper.OperadorCaixaAutorizado;
                    FNC.ValidarInicializacao();

                    if (BL.bsPdv.CupomAberto(false))
                    {
                        FNC.RecuperarInformacoesFalha();
                    }
                    else
                    {
                        FrmSuprimento fSuprimento = new FrmSuprimento();
                        fSuprimento.txtTitulo.Text = "Abertura do caixa";
                        fSuprimento.SetaFormaPagto = false;
                        fSuprimento.GravarSuprimento = false;
                        // PermiteZero lets the opening amount be zero. GravaAberturaCx then
                        // receives the captured suprimento and its id.
                        fSuprimento.PermiteZero = true;

                        wOwner = GBL.GetOwnerWindow();
                        if (wOwner != null) fSuprimento.Owner = wOwner;

                        // Cancelling the amount dialog returns false, with the operator already
                        // stored and CaixaFechado unchanged.
                        if (fSuprimento.ShowDialog().Value)
                        {
                            GravaAberturaCx(fSuprimento.Suprimento, fSuprimento.IdPdvSuprimentoGravado);
                        }
                        else
                        {
                            return false;
                        }

                        // CaixaFechado is cleared only after an opening has gone through
                        // GravaAberturaCx.
                        BL.Status.CaixaFechado = false;
                    }
                }
                else
                {
                    BL.bsPdv.OperadorCaixa = null;
                    BL.Status.CaixaFechado = true;
                    return false;
                }

                retorno = true;
            }
            catch
            {
                GBL.ExibirTelaMsg(new List<string> { "Erro de abertura do caixa." });
                retorno = false;
            }
            return retorno;
        }

        #endregion

        #region Métodos de abertura/fechamento na HOME

        public bool MostraFecharCaixa()
        {
            // The event-table cleanup runs only after a successful close, and its result becomes
            // the return value.
            bool retorno = true;
            txtTitulo.Text = "Fechamento do caixa";
            retorno = SenhaFechOperador();
            if (retorno)
            {
                retorno = FNC.LimpaTabelasEventosPDV();
            }
            return retorno;
        }

        public bool MostraAbrirCaixa()
        {
            // Input blocking is released before the operator prompt appears.
            BL.FNC.BlockInput(false);
            bool retorno = true;
            txtTitulo.Text = "Abertura do caixa";
            retorno = SenhaAbertOperador();
            return retorno;
        }

        /// <summary>
        /// Método Processa os eventos Fechamento e Abertura
        /// </summary>
        private void Processo()
        {
            // Chooses between close-then-reopen, open only, or re-login to a register left open,
            // based on the loaded operator and the Fechamento flag. The result is written to
            // DialogResult in the finally block, which closes the window.
            bool retorno = true;
            try
            {
                var AberturaBackUp = Abertura;
                // Abertura is recomputed as true only when an operator with a positive id is
                // loaded. The caller's value survives as AberturaBackUp for the re-login check.
                if (OperadorCaixa != null)
                {
                    Abertura = OperadorCaixa.IdOperador > 0;
                }
                else
                {
                    Abertura = false;
                }

                if (!Fechamento & Abertura)
                {
                    BL.FNC.BlockInput(false);

                    // When FrmMenuComanda.PodeFecharCaixa returns false, the open-comandas message
                    // is shown instead of closing.
                    if (FrmMenuComanda.PodeFecharCaixa())
                    {
                        retorno = MostraFecharCaixa();
                        // After a successful close, the opening follows at once with the pending
                        // list suppressed, unless ExecutadoPeloGerencia is set.
                        if (!ExecutadoPeloGerencia & retorno)
                        {
                            NaoExibePendencia = true;
                            retorno = MostraAbrirCaixa();
                            Abertura = retorno;
                        }
                    }
                    else
                    {
                        GBL.ExibirTelaMsg(new List<string> { "Existem Comandas / Mesas abertas, portanto o Fechamento de Caixa não pode ser realizado." });
                        // When closing is refused, an operator must still be confirmed. Refusing
                        // makes the window return false; accepting leaves retorno true and nothing
                        // else runs.
                        if (!GBL.ExibeTelaPermissaoOperador("Informe o operador para iniciar o PDV", TipoAcessoOperador.NENHUM, true, " ", true))
                        {
                            retorno = false;
                        }
                    }
                }
                else if (!Abertura)
                {
                    BL.FNC.BlockInput(false);
                    if (retorno)
                    {
                        retorno = MostraAbrirCaixa();
                        Abertura = retorno;
                    }
                }
                else
                {
                    BL.FNC.BlockInput(false);
                    // An operator is loaded and Fechamento is true. When the caller's Abertura was
                    // false and Status.RealizadoFechamento is false, an operator must identify
                    // again before use.
                    if (retorno && !AberturaBackUp && !Status.RealizadoFechamento)
                    {

                        var idOperador = new StringBuilder();
                        idOperador.Append(OperadorCaixa.IdOperador);
                        idOperador.Append(" - " + OperadorCaixa.Nome);
                        BL.FNC.BlockInput(false);

                        if (BL.bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            BL.bsPdv.TECBLO.LimpaDisplay();
                            BL.bsPdv.TECBLO.ExibirTexto("PDV ENCERRADO COM O CAIXA ABERTO", "COD. OPERADOR: " + OperadorCaixa.IdOperador + ". PRESSIONE <ESC>");
                        }

                        GBL.ExibirTelaMsg(new List<string>() { "O PDV foi encerrado com o caixa aberto pelo operador " + idOperador + "!" });
                        // Loops until the stored operator identifies or another operator passes
                        // authorization. Esc shuts the application down, and any other refusal
                        // shows the explanation and repeats the prompt.
                        while (true)
                        {
                            var mensagem =
                                "Por favor informe o código e a senha do operador que abriu o caixa ou um operador com acesso a gerência!";
                            GBL.FrmPermOperadorREF = new FrmPermOperador();
                            GBL.FrmPermOperadorREF.FechaTelaSeOperNaoAutorizado = true;
                            GBL.FrmPermOperadorREF.Titulo = "Informe o operador para iniciar o PDV";
                            GBL.FrmPermOperadorREF.Acesso = TipoAcessoOperador.NENHUM;
                            GBL.FrmPermOperadorREF.PermiteEsc = true;

                            var wOwner = GBL.GetOwnerWindow();
                            if (wOwner != null) GBL.FrmPermOperadorREF.Owner = wOwner;

                            if (GBL.FrmPermOperadorREF.ShowDialog() == true)
                            {
                                // The training-change permission is taken from whoever
                                // authenticated, before it is known whether that operator is
                                // accepted.
                                BL.bsPdv.VendaPdv.PdvAbertoOperadorPermissaoTreinamento =
                                    GBL.FrmPermOperadorREF.OperadorCaixaAutorizado.PermiteAlterPDV.ToBool();

                                var operadorAutorizado = GBL.FrmPermOperadorREF.OperadorCaixaAutorizado.IdOperador ==
                                    BL.bsPdv.OperadorCaixa.IdOperador;

                                if (!operadorAutorizado)
                                {
                                    var senha = GBL.FrmPermOperadorREF.OperadorCaixaAutorizado.Senha;
                                    operadorAutorizado = GBL.Autorizado(GBL.FrmPermOperadorREF.OperadorCaixaAutorizado.IdOperador.ToString(), senha, TipoAcessoOperador.Todos, true);
                                    if (operadorAutorizado)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    FNC.ValidarInicializacao();
                                    break;
                                }
                            }
                            else
                            {
                                if (GBL.FrmPermOperadorREF.ApertouEsc)
                                {
                                    BL.bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.PdvFinalizado);
                                    FNC.FecharAplicacao();
                                }
                                else
                                {
                                    GBL.ExibirTelaMsg(new List<string>() { mensagem });
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BL.FNC.TratarErro(ex);
                retorno = false;
            }
            finally
            {
                try
                {
                    // In WPF, setting DialogResult throws when the window was not shown with
                    // ShowDialog, so the assignment is guarded. When it succeeds, the window
                    // closes with that result.
                    this.DialogResult = retorno;
                }
                catch { }
            }
        }

        /// <summary>
        /// Método Inicia o caixa com as informações de pendência
        /// </summary>
        private void IniciarCaixa()
        {
            //Exibe uma com as informações de Abertura ou Fechamento pendente
            string msg = "";
            // Builds the pending-task text. With Fechamento false it lists the missing closing
            // and, when Abertura is true, the opening as well. With Abertura false and Fechamento
            // true it lists only the opening. When both are true, nothing is written and
            // txtMensagem keeps its current text.
            if (NaoExibePendencia)
            {
                txtMensagem.Text = "";
            }
            else
            {
                if (!Fechamento)
                {
                    msg += "\n Fechamento do caixa não realizado.";
                    if (Abertura)
                    {
                        msg += "\n Abertura do caixa.";
                    }
                }
                if (!Abertura & Fechamento)
                {
                    msg += "\n Abertura do caixa.";
                }
                if (msg != "")
                {
                    msg = "Pendências : " + msg;
                    txtMensagem.Text = msg;
                }
            }
        }
        #endregion

        #endregion

        #region Eventos

        private void FrmAbertFechCaixa_ContentRendered(object sender, EventArgs e)
        {
            // Processo runs once the content is rendered, so its dialogs appear over a visible
            // window.
            Processo();
        }

        private void FrmAbertFechCaixa_Loaded(object sender, RoutedEventArgs e)
        {
            // Saves the current owner so it can be handed back on closing, then makes this window
            // the global owner. It also resets the DescansoTela.Descanso counter, which the key
            // and mouse handlers here reset too, and loads the info bar.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this.frmAbertFechCaixa;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(this.grdBarraInfo);
        }
        #endregion

        #region Métodos Private

        /// <summary>
        /// Método Iniciar a Interface
        /// </summary>
        private void Iniciar_UI()
        {
            // Registers this instance in GBL.FrmAbertFechCaixaREF and clears the title and
            // message; Processo and IniciarCaixa fill them later.
            Owner = GBL.GetOwnerWindow(this);
            GBL.FrmAbertFechCaixaREF = this;

            txtTitulo.Text = "";
            txtMensagem.Text = "";
        }

        private void frmAbertFechCaixa_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Enter or the configured enter key closes the window with true, and Esc or the
            // configured escape key closes it with false. Every key is then passed on to
            // GBL.KeyDownTela.
            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEnter.Value))
            {
                DialogResult = true;
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEsc.Value))
            {
                DialogResult = false;
            }
            GBL.KeyDownTela(sender, e);
        }

        private void frmAbertFechCaixa_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Passes the owner saved at load to GBL.ClosingTela.
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void frmAbertFechCaixa_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmAbertFechCaixa_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
        #endregion

        /// <summary>
        /// Exclui arquivos de uma determinada pasta.
        /// </summary>
        /// <param name="pasta">Informar o caminho da pasta completa, por exemplo: pdv\log\ sempre com uma barra invertida no final.</param>
        /// <param name="qtdeDiasAnteriores">Informar a quantidade de dias anteriores a data de hoje para deletar os arquivos</param>
        private void deleteArquivos(string pasta, int qtdeDiasAnteriores)
        {
            // Deletes every file in the folder whose last write is more than qtdeDiasAnteriores
            // whole days ago. TimeSpan.Days truncates, so with 30 a file 30 days and 23 hours old
            // stays and one 31 days old is removed. A missing folder is ignored, and any error
            // stops the loop and goes to TratarErro.
            try
            {
                bool exists = Directory.Exists(pasta);
                if (exists)
                {
                    DirectoryInfo d = new DirectoryInfo(pasta);
                    FileInfo[] Files = d.GetFiles();
                    var filtraComData = Files.FindAll(a => (DateTime.Now.Subtract(a.LastWriteTime).Days) > qtdeDiasAnteriores);
                    foreach (FileInfo file in filtraComData)
                    {
                        file.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                BL.FNC.TratarErro(ex);
            }
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Both key-up and key-down previews go to GBL.PreviewKeyDown before the base handler
            // runs.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
    }
}
