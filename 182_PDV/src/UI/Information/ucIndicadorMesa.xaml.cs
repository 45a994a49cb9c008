/*
 * User control that shows one table model, supplied at construction and replaceable later through
 * the Mesa property. Every assignment raises PropertyChanged, so anything bound to Mesa refreshes.
 */
using PDV.UI.Forms;
using PDV.UI.Forms.ModeloVisual;
using PDV.UI.Helpers;
using System.ComponentModel;
using System.Windows.Controls;

namespace PDV.UI.Information
{
    /// <summary>
    /// Interaction logic for ucIndicadorMesa.xaml
    /// </summary>
    public partial class UcIndicadorMesa : UserControl, INotifyPropertyChanged
    {
        private ModeloMesa _mesa;

        #region CONSTRUTOR / FINALIZADOR

        public UcIndicadorMesa(ModeloMesa mesa)
        {
            InitializeComponent();
            // Set through the property after InitializeComponent, so the change notification fires
            // once the visual tree exists.
            Mesa = mesa;
        }

        #endregion

        /// <summary>
        /// Mesa apresentada pelo indicador.
        /// </summary>
        public ModeloMesa Mesa
        {
            get
            {
                return _mesa;
            }
            set
            {
                _mesa = value;
                // Raised on every assignment, even when the same model is assigned again.
                OnPropertyChanged("Mesa");
            }
        }

        #region MÉTODOS

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
