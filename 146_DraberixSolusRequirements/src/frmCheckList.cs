/*
 * Shows a list of requirements with their status and runs each one's action to meet it, either on
 * demand through the Executar button or automatically when the form is first shown. Items are kept
 * in itens, which AddItemToList fills and Atualizar redraws into the ListView in the same order,
 * so a row index in the view is also the index into itens. Executar is the single path that runs
 * an action: it checks whether the item may run and marks it met on success.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Draberix.Forms
{
    /// <summary>
    /// Lista de verificação: cada item mostra sua situação (0 atendido, 2 pendente, 5 não verificado).
    /// Um item pendente com script pode ser executado pelo botão Executar; o item adicionado com
    /// executarManual = false (inventário) é executado ao abrir a tela quando dispararInventario é true.
    /// </summary>
    public class frmCheckList : Form
    {
        /// <summary>
        /// One requirement: Acao is what Executar calls, and ExecutarManual separates items run
        /// from the button from those run when the form is shown.
        /// </summary>
        private class Item
        {
            public int Status;
            public string Descricao;
            public string Aguarde;
            public Action Acao;
            public bool ExecutarManual;
        }

        private readonly List<Item> itens = new List<Item>();
        private readonly ListView lista = new ListView();
        private readonly Label lblAguarde = new Label();
        private readonly Button btnExecutar = new Button();
        private readonly Button btnFechar = new Button();

        public bool dispararInventario { get; set; }

        public frmCheckList(string titulo, string mensagem, int altura)
        {
            Text = titulo;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(720, altura);

            Label lblMensagem = new Label { Text = mensagem, Dock = DockStyle.Top, Height = 30 };
            lista.View = View.Details;
            lista.FullRowSelect = true;
            lista.Dock = DockStyle.Fill;
            lista.Columns.Add("Situação", 110);
            lista.Columns.Add("Requisito", 590);
            lblAguarde.Dock = DockStyle.Bottom;
            Panel botoes = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            btnExecutar.Text = "Executar";
            btnExecutar.SetBounds(520, 6, 90, 25);
            btnExecutar.Click += (s, e) => { if (lista.SelectedIndices.Count > 0) Executar(itens[lista.SelectedIndices[0]]); };
            btnFechar.Text = "Fechar";
            btnFechar.SetBounds(620, 6, 90, 25);
            btnFechar.Click += (s, e) => Close();
            botoes.Controls.Add(btnExecutar);
            botoes.Controls.Add(btnFechar);
            Controls.Add(lista);
            Controls.Add(lblMensagem);
            Controls.Add(lblAguarde);
            Controls.Add(botoes);
            Shown += frmCheckList_Shown;
        }

        public void AddItemToList(int status, string descricao, string aguarde, Action acao, bool executarManual)
        {
            // Inserting at 0 shows the newest item first, and the whole view is rebuilt on every
            // add.
            itens.Insert(0, new Item { Status = status, Descricao = descricao, Aguarde = aguarde, Acao = acao, ExecutarManual = executarManual });
            Atualizar();
        }

        private void frmCheckList_Shown(object sender, EventArgs e)
        {
            // Iterates over a copy of itens, so an action that adds items does not break the loop.
            if (dispararInventario)
                foreach (Item item in itens.ToArray())
                    if (!item.ExecutarManual && item.Acao != null)
                        Executar(item);
        }

        private void Executar(Item item)
        {
            // Skips items without an action or already met. A manual item runs only while pending
            // (2), while an automatic one also runs from any other status, e.g. 5.
            if (item.Acao == null || item.Status == 0 || (item.ExecutarManual && item.Status != 2))
                return;

            lblAguarde.Text = item.Aguarde;
            Cursor = Cursors.WaitCursor;
            // The action runs on the UI thread, so the wait text and cursor are painted before it
            // blocks.
            Refresh();
            try
            {
                item.Acao();
                item.Status = 0;
            }
            catch (Exception erro)
            {
                // A failed action keeps its status, so it can be tried again.
                MessageBox.Show(erro.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
                lblAguarde.Text = "";
                Atualizar();
            }
        }

        private void Atualizar()
        {
            // Clearing and re-adding every row keeps view indices equal to itens indices; any
            // status other than 0 or 2 shows as not verified.
            lista.Items.Clear();
            foreach (Item item in itens)
                lista.Items.Add(new ListViewItem(new[] { item.Status == 0 ? "OK" : item.Status == 2 ? "Pendente" : "Não verificado", item.Descricao }));
        }
    }
}
