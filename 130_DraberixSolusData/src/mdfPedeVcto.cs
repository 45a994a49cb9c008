/*
 * Asks for one date no earlier than the constructor's minimum and exposes it, time stripped,
 * through dataVcto. On load, cancel is hidden and disabled, and confirm moves into its place.
 */
using System;
using System.Windows.Forms;
using Draberix.Models;

namespace Draberix.Solus.Data
{
    public partial class mdfPedeVcto : mdlBaseEdit
    {

        #region Variaveis

        public DateTime dataVcto;

        #endregion

        public mdfPedeVcto(DateTime dataMinima)
        {
            InitializeComponent();
            dtVcto.MinDate = dataMinima;
        }

        private void mdfPedeVcto_Load(object sender, EventArgs e)
        {
            // This is set on load too, so dataVcto holds the picker's starting date even if it
            // never changes.
            dataVcto = dtVcto.Value.Date;

            this.btnCancelar.Visible = false;
            this.btnCancelar.Enabled = false;
            this.btnConfirmar.Location = this.btnCancelar.Location;

        }

        private void dtVcto_ValueChanged(object sender, EventArgs e)
        {
            dataVcto = dtVcto.Value.Date;
        }

    }
}
