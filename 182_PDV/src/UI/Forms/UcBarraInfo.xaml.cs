/*
 * Shows a status bar of terminal data: operator, fiscal printer, store and PDV code. Bindings read
 * from the shared GBL.SimpleCls object, whose DataHora property raises change notifications. The
 * four text fields stay collapsed until CarregarBarra shows them and fills them from
 * GBL.CriaDadosBarra.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using PDV.DL.Tabelas;
using Draberix.Database;
using System.Windows.Threading;
using System.ComponentModel.DataAnnotations;
using Draberix.Framework.IO;
using PDV.BL;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para UcBarraInfo.xaml
    /// </summary>
    public partial class UcBarraInfo : UserControl
    {
        public bool MostraDados { get; set; }

        public UcBarraInfo()
        {
            InitializeComponent();
            // Every instance binds to the same shared object, so one DataHora update reaches all
            // bars.
            this.DataContext = GBL.SimpleCls;
            // Fields stay visible in the designer and are hidden only at run time.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                SetaVisibilidade(Visibility.Collapsed);
            }
        }

        public void SetaVisibilidade(Visibility visibility)
        {
            txbOperador.Visibility = visibility;
            txbECF.Visibility = visibility;
            txbLoja.Visibility = visibility;
            txbPDV.Visibility = visibility;
        }

        /// <summary>
        /// Shows the fields, clears them and fills each one from GBL.CriaDadosBarra. A null model
        /// or an empty value leaves its field blank, with no text from an earlier call.
        /// </summary>
        public void CarregarBarra()
        {
            try
            {
                // Dispatcher.Invoke runs the update on the UI thread and rethrows its exceptions
                // on the caller, so the catch below also handles failures inside the lambda.
                this.Dispatcher.Invoke(() => 
                {
                    SetaVisibilidade(Visibility.Visible);
                    txbPDV.Text = "";
                    txbOperador.Text = "";
                    txbECF.Text = "";
                    txbLoja.Text = "";

                    ModeloBarraInfo md = GBL.CriaDadosBarra();

                    if (md != null)
                    {
                        if (!string.IsNullOrEmpty(md.CodPdv))
                            txbPDV.Text = md.CodPdv;
                        if (!string.IsNullOrEmpty(md.NomeOperador))
                            txbOperador.Text = md.NomeOperador;
                        if (!string.IsNullOrEmpty(md.NumeroEcf))
                            txbECF.Text = md.NumeroEcf;
                        if (!string.IsNullOrEmpty(md.IdEmpresa))
                            txbLoja.Text = md.IdEmpresa;
                    }
                });
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }

    /// <summary>
    /// Holds a date and time for binding and raises PropertyChanged on every assignment, even when
    /// the value is unchanged.
    /// </summary>
    public class SimpleClass : INotifyPropertyChanged
    {
        public SimpleClass(DateTime stepCnt)
        {
            DataHora = stepCnt;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private DateTime _dataHora;
        public DateTime DataHora
        {
            get { return _dataHora; }
            set
            { 
                _dataHora = value; 
                NotifyPropertyChanged("DataHora");
            }
        }
    }

}
