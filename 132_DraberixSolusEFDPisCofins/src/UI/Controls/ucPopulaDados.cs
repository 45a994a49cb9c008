/*
 * Runs the data steps that come before writing the EFD PIS/COFINS file, each shown on a ucItemList
 * row. While a step runs its row's ImageIndex is 4, it becomes 0 on success, and it becomes 1 on
 * failure before the exception is rethrown. ucCarregandoDados refreshes the shared
 * Globals.DBSOLUSQueries cache and forces each query to run. ucPopulaDados drives PopulaDadosBO
 * through a fixed sequence of fill steps and passes one warnings string to every step by ref.
 * ucBloco0 stores the user's answers in Globals, and PopularDados later reads the
 * ExcluirIcmsBasePisCofins answer from there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draberix.Forms;
using Draberix.Solus.EFD.PisCofins.Services;

namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    /// <summary>
    /// "Preparando Dados": loads the period's sales, notes, postings and summary maps (PopulaDadosBO) and fills
    /// in the PIS/COFINS fields they miss, showing the step on its item; warnings gather in Avisos.
    /// </summary>
    public class ucPopulaDados : UserControl
    {
        private readonly PopulaDadosBO bo;
        private readonly ucItemList item;
        /// <summary>
        /// The bar is the control's only child, and its height sets the control's height.
        /// </summary>
        private readonly ProgressBar prg = new ProgressBar { Dock = DockStyle.Top };
        /// <summary>
        /// Starts from the caller's warnings; each BO step receives it by ref and may extend it,
        /// and Avisos exposes the result.
        /// </summary>
        private string avisos;

        public ucPopulaDados(DateTime dataInicial, DateTime dataFinal, ucItemList itemLista, string avisosIniciais)
        {
            item = itemLista;
            avisos = avisosIniciais;
            Height = prg.Height;
            Controls.Add(prg);
            // The callback advances the bar only while the new value stays within Maximum, because
            // ProgressBar throws outside its range. With Maximum 100, Value 98 and n 5, the step
            // is skipped and the bar stays at 98. DoEvents lets the window repaint during the long
            // synchronous run.
            bo = new PopulaDadosBO(dataInicial, dataFinal, n => { if (prg.Value + n <= prg.Maximum) prg.Value += n; Application.DoEvents(); });
        }

        public bool MustExecute { get { return bo.MustExecute; } }

        public string Avisos { get { return avisos; } }

        public void PopularDados()
        {
            item.ImageIndex = 4;
            try
            {
                bo.CarregarDados();
                bo.ConsultarVendasRateioDescAcres();
                // The range is set only after loading and the rate query, so earlier progress is
                // bounded by the default maximum of 100. Math.Max keeps the range at least 1, so a
                // count of 0 gives a Maximum of 1.
                prg.Maximum = Math.Max(1, bo.CountRegistros);
                bo.PopularMapaResumo();
                bo.PopularFinanceiroSemRateioPDV();
                bo.PopularVendas(ref avisos);
                bo.PopularVendasItem(ref avisos);
                bo.RaterDescAcrescVendasItem();
                // Items before their notes: a note's step sums its totals from the corrected items and then drops both queries.
                bo.PopularEntradaNotasItem(ref avisos);
                bo.PopularEntradaNotas(ref avisos);
                bo.PopularSaidaNotasItem(ref avisos);
                bo.PopularSaidaNotas(ref avisos);
                // These steps run only when the option was checked in ucBloco0, and always after
                // every other fill step.
                if (Globals.ExcluirIcmsBasePisCofins)
                {
                    bo.PopularVendasItemSemIcms(ref avisos);
                    bo.PopularSaidaNotasItemSemIcms(ref avisos);
                }
                // The success icon is set only after every step has returned.
                item.ImageIndex = 0;
            }
            catch (Exception)
            {
                item.ImageIndex = 1;
                // The exception is rethrown so the caller still sees the failure after the row is
                // marked.
                throw;
            }
        }
    }

    /// <summary>"Carregando Dados": reads the period's cached queries once, so the blocks find them loaded.</summary>
    public class ucCarregandoDados : UserControl
    {
        private readonly ucItemList item;

        public ucCarregandoDados(ucItemList itemLista)
        {
            item = itemLista;
            // A zero height keeps the control invisible; its only visible effect is its row's
            // icon.
            Height = 0;
        }

        public void CarregarDados(object sender)
        {
            item.ImageIndex = 4;
            try
            {
                Globals.DBSOLUSQueries.Refresh();
                // Calling Count runs each query now, so the later steps find the data already
                // read.
                Globals.DBSOLUSQueries.VDAPDVQuery.Count();
                Globals.DBSOLUSQueries.VDAPDVITEMQuery.Count();
                Globals.DBSOLUSQueries.NFENTRADAQuery.Count();
                Globals.DBSOLUSQueries.NFENTRADAITEMQuery.Count();
                Globals.DBSOLUSQueries.NFFATQuery.Count();
                Globals.DBSOLUSQueries.NFFATITEMQuery.Count();
                item.ImageIndex = 0;
            }
            catch (Exception)
            {
                item.ImageIndex = 1;
                throw;
            }
        }
    }

    /// <summary>Tab of the access-key sync (the keys themselves come through PopulaDadosBO and the wsNFe service).</summary>
    public class ucChaveAcesso : UserControl
    {
    }

    /// <summary>
    /// "Solicitando Informações": asks what the 0000/0110 records need (kind of bookkeeping, previous receipt,
    /// activity, ICMS out of the base, reports), then runs the checks of the second stage and, when they pass,
    /// writes the file with PisCofins, marking the block items as it goes.
    /// </summary>
    public class ucBloco0 : UserControl
    {
        private readonly List<ucItemList> itens;
        private readonly Action<int> incrementa;
        private readonly Action<bool> habilitaGerar;
        /// <summary>
        /// A false result stops Confirmar before the file is written.
        /// </summary>
        private readonly Func<bool> segundaEtapa;
        /// <summary>
        /// This hook is optional and is called only when it is assigned.
        /// </summary>
        public Action DefineDataInicioFimEscrituracao;

        private readonly ComboBox cboTipoEscrituracao = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "cboTipoEscrituracao" };
        private readonly TextBox txtRecibo = new TextBox { Name = "txtRecibo" };
        private readonly ComboBox cboAtividade = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "cboAtividade" };
        private readonly CheckBox chkExcluirIcms = new CheckBox { Text = "Excluir ICMS da base de PIS/COFINS", Name = "chkExcluirIcms", AutoSize = true };
        private readonly CheckBox chkRelatorios = new CheckBox { Text = "Gerar relatórios", Name = "chkRelatorios", AutoSize = true };
        private readonly Button btnConfirmar = new Button { Text = "Confirmar", Name = "btnConfirmar" };

        public ucBloco0(List<ucItemList> itensEscrituracao, Action<int> incrementaProgresso, Action<bool> enabledBotaoGerar, Func<bool> executarSegundaEtapa)
        {
            itens = itensEscrituracao;
            incrementa = incrementaProgresso;
            habilitaGerar = enabledBotaoGerar;
            segundaEtapa = executarSegundaEtapa;

            cboTipoEscrituracao.Items.AddRange(new object[] { "0 - Original", "1 - Retificadora" });
            cboTipoEscrituracao.SelectedIndex = 0;
            cboAtividade.Items.AddRange(new object[] { "0 - Industrial ou equiparado", "1 - Prestador de serviços", "2 - Comércio", "3 - Financeira", "4 - Imobiliária", "9 - Outros" });
            // Each item's text begins with its code digit, which Confirmar reads back. The default
            // index 2 selects "2 - Comércio".
            cboAtividade.SelectedIndex = 2;

            // Controls fill the two columns left to right, so each label sits beside its input.
            // The two checkboxes share one row, and the button starts the next row.
            var tabela = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            tabela.Controls.Add(new Label { Text = "Tipo de escrituração:", AutoSize = true });
            tabela.Controls.Add(cboTipoEscrituracao);
            tabela.Controls.Add(new Label { Text = "Recibo anterior:", AutoSize = true });
            tabela.Controls.Add(txtRecibo);
            tabela.Controls.Add(new Label { Text = "Atividade:", AutoSize = true });
            tabela.Controls.Add(cboAtividade);
            tabela.Controls.Add(chkExcluirIcms);
            tabela.Controls.Add(chkRelatorios);
            tabela.Controls.Add(btnConfirmar);
            Controls.Add(tabela);
            Height = 150;
            btnConfirmar.Click += delegate { Confirmar(); };
        }

        /// <summary>Keeps the answers in Globals, runs the second stage and, when it passes, writes the file.</summary>
        public void Confirmar()
        {
            // The button is disabled before the work begins, so another click cannot start a
            // second run during it.
            btnConfirmar.Enabled = false;
            // The index equals the leading code, so 0 is "Original" and 1 is "Retificadora".
            Globals.TipoEscrituracao = cboTipoEscrituracao.SelectedIndex;
            Globals.NumeroRecibo = txtRecibo.Text;
            // The first character is parsed as the code, so "9 - Outros" gives 9. This works only
            // while every code has a single digit.
            Globals.IndicadorTipoAtividade = Convert.ToInt32(cboAtividade.Text.Substring(0, 1));
            Globals.ExcluirIcmsBasePisCofins = chkExcluirIcms.Checked;
            Globals.GerarRelatorios = chkRelatorios.Checked;
            if (DefineDataInicioFimEscrituracao != null) DefineDataInicioFimEscrituracao();

            // The row is found by exact description, and if there is no match, marking it is
            // skipped.
            ucItemList solicita = itens.Find(i => i.DescricaoItem == "Solicitando Dados");
            if (solicita != null) solicita.ImageIndex = 0;
            incrementa(1);
            try
            {
                // When the check fails, the method returns without writing, and the finally block
                // still runs.
                if (!segundaEtapa())
                    return;
                Services.PisCofins efd = new Services.PisCofins(Globals.db);
                efd.OutInstaceForm = this;
                // The generator receives the block rows and the progress callback, so it can mark
                // rows and advance the bar itself.
                efd.GerarArquivoDigital(itens, incrementa);
            }
            catch (Exception ex)
            {
                // Unlike the other controls, Confirmar logs and shows the error instead of
                // rethrowing it.
                Globals.log.Save(ex);
                Draberix.Dialog.Msg.Error(ex.Message);
            }
            finally
            {
                // This runs after success, an early return or an error, so the generate button is
                // always re-enabled.
                habilitaGerar(true);
            }
        }
    }
}
