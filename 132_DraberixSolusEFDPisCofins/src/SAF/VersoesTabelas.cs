/*
 * Shows a fixed, read-only list of code tables in a window, giving each table's code, description,
 * version and update date. InitializeComponent builds the list view with four columns and hooks
 * the Load event. When the form loads, criarListaVersoes clears the list, adds one row per table
 * and colours the rows in alternating bands. Dispose releases the components container, if there
 * is one, before the base form's cleanup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SAF
{
    /// <summary>
    /// Classe VersoesTabelas
    /// </summary>
    public class VersoesTabelas : Form
    {
        /// <summary>
        /// Custom list view that fills the whole form; its columns are created in
        /// InitializeComponent before any row is added.
        /// </summary>
        private Draberix.Controls.talsatorListview lstVersoes;
        private ColumnHeader colTabela;
        private ColumnHeader colDescricao;
        private ColumnHeader colVersao;
        private ColumnHeader colDataAtualizacao;
        private System.ComponentModel.IContainer components = null;

        public VersoesTabelas()
        {
            InitializeComponent();
        }

        private void VersoesTabelas_Load(object sender, EventArgs e)
        {
            criarListaVersoes();
        }

        private void criarListaVersoes()
        {
            // Clearing first keeps rows from doubling if the list is filled again.
            lstVersoes.Items.Clear();

            // Each string array fills the columns in order: table code, description, version,
            // update date; an empty date leaves that cell blank.
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.3", "Tabela Código da Situação Tributária Referente ao PIS/Pasep – CST-PIS", "1.0.0", "" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.4", "Tabela Código da Situação Tributária Referente à Cofins – CST-COFINS", "1.0.0", "" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.5", "Tabela Código de Contribuição Social Apurada", "1.0.0", "" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.6", "Tabela Código de Tipo de Crédito", "1.0.1", "03/01/2012" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.7", "Tabela Código de Base de Cálculo do Crédito", "1.0.0", "" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.8", "Tabela Código de Ajustes de Contribuição ou Créditos ", "1.0.0", "" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.9", "Tabela de Alíquotas de Créditos Presumidos da Agroindústria", "1.0.8", "11/11/2013" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.10", "Tabela Produtos Sujeitos à Incidência Monofásica da Contribuição Social - Alíquotas Diferenciadas (CST 02 e 04)", "1.14", "07/10/2015" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.11", "Tabela Produtos Sujeitos à Incidência Monofásica da Contribuição Social – Alíquotas por Unidade de Medida de Produto - (CST 03 e 04)", "1.19", "30/04/2015" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.12", "Tabela Produtos Sujeitos à Substituição Tributária da Contribuição Social (CST 05)", "1.0.2", "21/12/2011" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.13", "Tabela Produtos Sujeitos à Alíquota Zero da Contribuição Social (CST 06)", "1.0.8", "25/09/2011" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.14", "Tabela Operações com Isenção da Contribuição Social (CST 07)", "1.0.2", "25/09/2012" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.15", "Tabela Operações sem Incidência da Contribuição Social (CST 08)", "1.0.0", "" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.16", "Tabela Operações com Suspensão da Contribuição Social (CST 09)", "1.0.6", "01/10/2012" }));
            lstVersoes.Items.Add(new ListViewItem(new string[] { "4.3.17", "Tabela Outros Produtos e Operações Sujeitos Alíquotas Diferenciadas (CST 02)", "1.0.3", "27/06/2012" }));

            // Even indices get the blue-grey and odd ones the light grey, e.g. row 0 is
            // (190,205,213) and row 1 is (232,232,232), the same pair set as ItemBackColor and
            // ItemAlternateBackColor.
            for (int a = 0; a < lstVersoes.Items.Count; a++)
            {
                if (a % 2 == 0)
                {
                    lstVersoes.Items[a].BackColor = Color.FromArgb(190, 205, 213);
                }
                else
                {
                    lstVersoes.Items[a].BackColor = Color.FromArgb(232, 232, 232);
                }
            }

        }

        /// <summary>
        /// Disposes the components container only when called with disposing true and the container
        /// exists; base.Dispose runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the list and its columns are set up. The column widths
        /// 50+590+50+95 = 785 fit inside the fixed 790-pixel client width, and the Load handler is
        /// attached last.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstVersoes = new Draberix.Controls.talsatorListview();
            this.colTabela = new ColumnHeader();
            this.colDescricao = new ColumnHeader();
            this.colVersao = new ColumnHeader();
            this.colDataAtualizacao = new ColumnHeader();
            this.SuspendLayout();
            this.lstVersoes.Columns.AddRange(new ColumnHeader[] {
            this.colTabela,
            this.colDescricao,
            this.colVersao,
            this.colDataAtualizacao});
            this.lstVersoes.Dock = DockStyle.Fill;
            this.lstVersoes.FullRowSelect = true;
            this.lstVersoes.HideSelection = false;
            this.lstVersoes.ItemAlternateBackColor = Color.FromArgb(232, 232, 232);
            this.lstVersoes.ItemBackColor = Color.FromArgb(190, 205, 213);
            this.lstVersoes.Location = new Point(0, 0);
            this.lstVersoes.Name = "lstVersoes";
            this.lstVersoes.OwnerDraw = true;
            this.lstVersoes.Size = new Size(790, 291);
            this.lstVersoes.TabIndex = 0;
            this.lstVersoes.UseCompatibleStateImageBehavior = false;
            this.colTabela.Text = "Tabela";
            this.colTabela.Width = 50;
            this.colDescricao.Text = "Descrição";
            this.colDescricao.Width = 590;
            this.colVersao.Text = "Versão";
            this.colVersao.TextAlign = HorizontalAlignment.Right;
            this.colVersao.Width = 50;
            this.colDataAtualizacao.Text = "Data Atualização";
            this.colDataAtualizacao.TextAlign = HorizontalAlignment.Right;
            this.colDataAtualizacao.Width = 95;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new Size(790, 291);
            this.Controls.Add(this.lstVersoes);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Name = "VersoesTabelas";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Versões das Tabelas de Códigos - Sped Fiscal";
            this.Load += new EventHandler(this.VersoesTabelas_Load);
            this.ResumeLayout(false);

        }

    }
}
