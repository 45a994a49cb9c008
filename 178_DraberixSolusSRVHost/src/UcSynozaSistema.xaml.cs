/*
 * Groups the SYNOZA configuration, process and process-management controls under one tab control
 * and passes shared state down to them. SetDbCon gives all three the same DatabaseConnection, the
 * EditIcon setter forwards its action to the process control, and CarregarDados reloads each
 * control in turn. IniciarServicoAutomaticamente starts the process control only when the
 * configuration control's ProcessoAutomatico is set. Both the save button and F2 call Salvar, and
 * the first Loaded sets up Global's log and error handler.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Windows;
using Draberix.Framework.Windows.Handling;
using Draberix.Framework.Windows.Management;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Draberix.Solus.SRV.Host
{
    /// <summary>
    /// Interaction logic for UcSynozaSistema.xaml
    /// </summary>
    public partial class UcSynozaSistema : UserControl
    {
        #region Variaveis privadas
        private System.Action<bool, bool> _editIcon;
        public bool SetaMemoriaSQL = false;
        #endregion

        #region Propriedades
        public Window Owner { get; set; }
        public DatabaseConnection DbCon { get; set; }

        /// <summary>
        /// Exposes tabPrincipal to code outside this control.
        /// </summary>
        public TabControl tab
        {
            get { return this.tabPrincipal; }
        }

        /// <summary>
        /// The setter passes the action on to ucSynozaProcesso, which calls it without a null check
        /// when starting. It must be set before IniciarServico runs.
        /// </summary>
        public System.Action<bool, bool> EditIcon
        {
            get { return this._editIcon; }
            set
            {
                _editIcon = value;
                this.ucSynozaProcesso.EditIconSynoza = value;
            }
        }
        #endregion

        public UcSynozaSistema()
        {
            InitializeComponent();
            this.Loaded += UcIntegracaoSistema_Loaded;
        }

        #region Metodos Publicos

        public void CarregarDados()
        {
            // Loads run in order: config, then process, then management. The process control's
            // CarregarDados lets query errors through and nothing catches them here, so such an
            // error skips the loads after it.
            this.ucSynozaConfig.CarregarDados();
            this.ucSynozaProcesso.CarregarDados();
            this.ucSynozaProcessoGerencia.CarregarDados();
        }

        /// <summary>
        /// All three child controls share the same DatabaseConnection instance. UcSynozaProcesso
        /// builds new connections from its fields for each query.
        /// </summary>
        public void SetDbCon(DatabaseConnection db)
        {

            // The process control's CarregarDados does nothing while its DbCon is null, so this
            // must run before any load or start.
            this.DbCon = db;
            this.ucSynozaConfig.DbCon = db;
            this.ucSynozaProcesso.DbCon = db;
            this.ucSynozaProcessoGerencia.DbCon = db;
        }

        #endregion

        #region Metodos Privados

        private void Carregar()
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true when the try block completes. Both the save button and F2 in KeyUp call it.
        /// </summary>
        private bool Salvar()
        {
            var retorno = false;
            try
            {

                // NOTE: Retorno
                retorno = true;
            }
            catch (Exception ex)
            {
                Global.TratarErro(ex);
            }
            return retorno;
        }

        #endregion


        #region Metodos Publicos

        public void IniciarServicoAutomaticamente()
        {
            if (this.ucSynozaConfig.ProcessoAutomatico)
            {
                // Copied first, because IniciarServico hands SetaMemoriaSQL to the service on each
                // start.
                this.ucSynozaProcesso.SetaMemoriaSQL = this.SetaMemoriaSQL;
                this.ucSynozaProcesso.IniciarServico();
            }
        }

        #endregion

        #region Metodos de Eventos Privados

        private void FrmOpcoes_Loaded(object sender, RoutedEventArgs e)
        {
            Carregar();
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            Salvar();
        }

        private void UserControl_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F2 works as a save shortcut and fires on key release.
            if (e.Key == System.Windows.Input.Key.F2)
            {
                Salvar();
            }
        }

        #endregion

        bool passouLoad = false;
        private void UcIntegracaoSistema_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // UcSynozaProcesso runs the same setup, so Global's log and handler are replaced by
                // whichever Loaded event runs last.
                if (!passouLoad)
                {
                    passouLoad = true;
                    Global.DefinirLog();
                    Global.DefinirTrataErro();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
