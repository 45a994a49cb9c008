/*
 * Panel holding the CodPdv, IdEmpresa and UrlSynoza values, each exposed as a string property that
 * reads and writes its text box directly, with no validation or conversion.
 */
using System.Windows.Controls;

namespace pdvconfig
{
    /// <summary>
    /// Lógica interna para ConfigGeral.xaml
    /// </summary>
    public partial class ConfigGeral : UserControl
    {
        public ConfigGeral()
        {
            InitializeComponent();
        }

        public string CodPdv
        {
            get { return txtCodPdv.Text; }
            set { txtCodPdv.Text = value; }
        }

        public string IdEmpresa
        {
            get { return txtIdEmpresa.Text; }
            set { txtIdEmpresa.Text = value; }
        }

        public string UrlSynoza
        {
            get { return txtUrlSrvSynoza.Text; }
            set { txtUrlSrvSynoza.Text = value; }
        }
    }
}
