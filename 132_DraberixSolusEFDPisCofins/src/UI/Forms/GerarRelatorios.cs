/*
 * Dialog that takes a date range and generates reports for a CNPJ. Each constructor stores the
 * connection in the shared Globals.db, and the dates come either from the caller or from the
 * server clock. The picker handlers keep the date fields in sync, and ToConfirm passes them to
 * Relatorios, confirming or cancelling by its result.
 */
using Draberix.Database;
using Draberix.Log_Events;
using Draberix.Models;
using Draberix.Solus.EFD.PisCofins.Services;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Draberix.Solus.EFD.PisCofins.UI.Forms
{
    public partial class GerarRelatorios : mdlBaseEdit
    {
        private DateTime dataInicial;
        private DateTime dataFinal;
        private Relatorios Relatorios;
        private string cnpj = "";

        // Construtor com o CNPJ
        public GerarRelatorios(string CNPJ, DatabaseConnection db)
        {
            InitializeComponent();
            cnpj = CNPJ;

            // Replaces the shared connection that later Globals.db calls, such as the clearing
            // queries, run on.
            Globals.db = db;

            DateTime servidor = Globals.db.DateTimeServer();
            dataInicial = servidor;
            dataFinal = servidor;
        }

        public GerarRelatorios(string CNPJ, DateTime dtInicial, DateTime dtFinal, DatabaseConnection db)
        {
            InitializeComponent();
            dataInicial = dtInicial;
            dataFinal = dtFinal;
            cnpj = CNPJ;

            Globals.db = db;
        }

        private void GerarRelatorios_Load(object sender, EventArgs e)
        {
            // A date after 01/01/0001, the default DateTime, is shown in the picker; otherwise the
            // field takes the picker's designer value.
            if (dataInicial.Date > Convert.ToDateTime("01/01/0001"))
                dtpDataInicial.Value = dataInicial;
            else
            {
                dataInicial = dtpDataInicial.Value;
            }

            if (dataFinal.Date > Convert.ToDateTime("01/01/0001"))
                dtpDataFinal.Value = dataFinal;
            else
            {
                dataFinal = dtpDataFinal.Value;
            }

            this.dtpDataInicial.Select();
            this.dtpDataInicial.Focus();
        }

        private void dtpDataInicial_ValueChanged(object sender, EventArgs e)
        {
            dataInicial = dtpDataInicial.Value;
            // Raising the end picker's MinDate keeps the end date from being chosen before the
            // start.
            dtpDataFinal.MinDate = dtpDataInicial.Value;
        }

        private void dtpDataFinal_ValueChanged(object sender, EventArgs e)
        {
            dataFinal = dtpDataFinal.Value;
        }

        private void dtpDataInicial_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
                dtpDataFinal.Focus();

            // Runs on every key, not only Enter, so the fields track typed changes.
            dataInicial = dtpDataInicial.Value;
            dtpDataFinal.MinDate = dtpDataInicial.Value;
            dtpDataFinal.Refresh();
        }

        private void dtpDataFinal_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
                btnConfirmar.Focus();

            dataFinal = dtpDataFinal.Value;
        }

        /// <summary>
        /// An exception is logged, and the form is neither confirmed nor cancelled.
        /// </summary>
        public override void ToConfirm()
        {
            try
            {
                Relatorios = new Relatorios(cnpj, dataInicial, dataFinal, Globals.db);
                if (Relatorios.GerarRelatorio(true))
                    base.ToConfirm();
                else
                    base.ToCancel();
            }
            catch (Exception erro)
            {
                Globals.gravaLog(erro);
            }
        }
    }
}
