using Draberix.Framework.Data;
using Draberix.Framework.IO;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Draberix.Solus.SRV.Host
{
    public partial class UcServicoDraberix : UserControl
    {
        /// <summary>
        /// Each child panel keeps its own copy of the delegate, so a later assignment here replaces
        /// theirs.
        /// </summary>
        private Action<bool, bool> _editIcon;
        private Action<bool> _carregarArquivoConfigDb;
        public Action<bool, bool> EditIcon
        {
            get => _editIcon;
            set
            {
                _editIcon = value;
                UcIntegracao.EditIcon = value;
                UcSynoza.EditIcon = value;
            }
        }
        
        public Action<bool> CarregarArquivoConfigDb
        {
            get => _carregarArquivoConfigDb;
            set
            {
                _carregarArquivoConfigDb = value;
                // Reads back through the getter, so the field must be stored before forwarding.
                UcIntegracaoSistema.CarregarArquivoConfigDb = CarregarArquivoConfigDb;
            }
        }

        public DatabaseConnection DbConn { get; set; }

        /// <summary>
        /// Setar a conexão em todos os usercontrols
        /// </summary>
        /// <param name="db"></param>
        public void SetDbConn(DatabaseConnection db)
        {
            DbConn = db;
            // All three panels share the same connection object; UcSynozaConsumoCarga gets it only
            // here.
            UcIntegracaoSistema.SetDbCon(db);
            UcSynozaConsumoCarga.SetDbConn(db);
            UcSynozaSistema.SetDbCon(db);
        }

        
        /// <summary>
        /// Controle da integração
        /// </summary>
        public UcIntegracaoSistema UcIntegracao { get => UcIntegracaoSistema; }

        /// <summary>
        /// Controle da consumo de carga
        /// </summary>
        public UcSynozaSistema UcSynoza { get => UcSynozaSistema; }

        /// <summary>
        /// Controle da tabcontrol
        /// </summary>
        public TabControl tab { get => tabP; }

        /// <summary>
        /// Carregar os dados no serviço de integração e de consumo de carga do SYNOZA
        /// </summary>
        /// <param name="Action"></param>
        public void CarregarDadosDb(bool Action)
        {
            UcIntegracaoSistema.CarregarDados();
            UcSynozaSistema.CarregarDados();
        }
        
        /// <summary>
        /// Construtor
        /// </summary>
        public UcServicoDraberix()
        {
            InitializeComponent();
            // Named children exist only after InitializeComponent, so this wiring must come after
            // it.
            UcIntegracaoSistema.CarregarDadosDb = CarregarDadosDb;
        }
        
        /// <summary>
        /// Iniciar serviço de integração automaticamente
        /// </summary>
        /// <param name="setaMemoriaSQL"></param>
        public void IniciarServicoIntegracaoAutomaticamente(bool setaMemoriaSQL)
        {            
            UcIntegracaoSistema.IniciarServicoAutomaticamente(setaMemoriaSQL);
        }

        /// <summary>
        /// Iniciar o serviço de consuomo de carga automaticamente
        /// </summary>
        /// <param name="setaMemoriaSQL"></param>
        public void IniciarServicoSynozaAutomaticamente(bool setaMemoriaSQL)
        {          
            // The start call takes no argument, so the flag must be set before it.
            UcSynozaSistema.SetaMemoriaSQL = setaMemoriaSQL;
            UcSynozaSistema.IniciarServicoAutomaticamente();
        }
    }
}
