/*
 * Hosts the system-integration screen, a WPF control made of a config panel and a process panel.
 * Its callback property setters and SetDbCon push their values down into those child panels, and
 * CarregarDados reloads the config panel before the process panel. On its first Loaded event it
 * sets up logging and error handling.
 */
using Draberix.Framework.Data;
using Draberix.Framework.Log;
using System;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Draberix.Solus.SRV.Host {
    public partial class UcIntegracaoSistema : UserControl {
        public Window Owner { get; set; }
        public DatabaseConnection DbCon { get; set; }
        public TabControl tab { get { return tabPrincipal; } }
        private Action<bool, bool> _editIcon;

        public Action<bool, bool> EditIcon {
            get { return _editIcon; }
            set {
                _editIcon = value;
                // The process panel calls it without a null check when starting.
                ucIntegracaoProcesso.EditIcon = value;
            }
        }

        private Action<bool> _carregarArquivoConfigDb;

        /// <summary>
        /// The setter stores the callback and then passes it, through the getter, to the config
        /// panel, so the control and the panel hold the same delegate.
        /// </summary>
        public Action<bool> CarregarArquivoConfigDb {
            get { return _carregarArquivoConfigDb; }

            set {
                _carregarArquivoConfigDb = value;
                UcIntegracaoConfig.CarregarArquivoConfigDb = CarregarArquivoConfigDb;
            }
        }
        /// <summary>
        /// Config and UcIntegracaoConfigProp both return the same config panel instance.
        /// </summary>
        public UcIntegracaoConfig Config { get { return UcIntegracaoConfig; } }
        public UcIntegracaoConfig UcIntegracaoConfigProp { get { return UcIntegracaoConfig; } }
        private Action<bool> _carregarDados;

        /// <summary>
        /// Forwards the callback the same way as CarregarArquivoConfigDb, but into the config
        /// panel's CarregarDadosDb.
        /// </summary>
        public Action<bool> CarregarDadosDb {
            get { return _carregarDados; }

            set {
                _carregarDados = value;
                UcIntegracaoConfig.CarregarDadosDb = CarregarDadosDb;
            }
        }

        /// <summary>
        /// Guards the Loaded handler, since WPF raises Loaded again each time the control is
        /// re-added to the visual tree.
        /// </summary>
        private bool passouLoad = false;
        public UcIntegracaoSistema() {
            InitializeComponent();
            Loaded += UcIntegracaoSistema_Loaded;
        }

        public void CarregarDados() {
            UcIntegracaoConfig.CarregarDados();
            ucIntegracaoProcesso.CarregarDados();
        }

        /// <summary>
        /// Keeps this control and its config and process panels on one connection; setting DbCon
        /// alone leaves the panels unchanged.
        /// </summary>
        public void SetDbCon(DatabaseConnection db) {
            DbCon = db;
            UcIntegracaoConfig.DbCon = db;
            ucIntegracaoProcesso.DbCon = db;
        }

        public void IniciarServicoAutomaticamente(bool SetaMemoriaSQL) {
            if (UcIntegracaoConfig.ProcessoAutomatico) {
            }
        }


        #region Métodos

        private void Carregar() {
            try { } catch (Exception ex) {
                Global.TratarErro(ex);
            }
        }

        private bool Salvar() {
            var result = false;
            try {
                result = true;
            }
            catch (Exception erro) {
                Global.TratarErro(erro);
            }
            return result;
        }

        #endregion



        /// <summary>
        /// The button click and the F2 key-up both run the same save routine; its result is ignored
        /// here.
        /// </summary>
        private void btnSalvar_Click(object sender, RoutedEventArgs e) {
            Salvar();
        }

        private void UserControl_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.F2) {
                Salvar();
            }
        }
        private void UcIntegracaoSistema_Loaded(object sender, RoutedEventArgs e) {
            try {
                if (!passouLoad) {
                    passouLoad = true;
                    // Log setup runs before error-handling setup, and both run only on the first
                    // Loaded event.
                    Global.DefinirLog();
                    Global.DefinirTrataErro();
                }
            }
            catch (Exception) { }
        }
    }
}
