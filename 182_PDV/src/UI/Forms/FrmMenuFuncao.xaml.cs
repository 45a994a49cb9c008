/*
 * Menu window whose code-behind passes key presses and closing to shared GBL handlers, and on load
 * registers itself as GBL.TelaOwner and fills its info bar grid.
 */
using PDV.BL;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmMenuFuncao.xaml
    /// </summary>
    public partial class FrmMenuFuncao
    {
        #region Contrutores
        public FrmMenuFuncao()
        {
            InitializeComponent();
        }
        #endregion
        #region Métodos e Objetos/Propriedades
        public System.Windows.Window TelaOwnerFocus;
        #endregion

        #region Eventos
        #region Fechamento
        private void frmMenuFuncao_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.KeyDownTela(sender, e);
        }

        private void frmMenuFuncao_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // TelaOwnerFocus is never assigned in this class, so whatever the opener stored in it
            // is what GBL.ClosingTela receives.
            GBL.ClosingTela(sender, e, this.TelaOwnerFocus);
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            // Key-up and key-down both go to the same GBL.PreviewKeyDown with a null sender,
            // before the base handling runs.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
        #endregion
        #region Menu
        private void frmMenuFuncao_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            GBL.TelaOwner = this.frmMenuFuncao;
            GBL.CarregaBarraInfo(grdBarraInfo);
        }
        #endregion
        #endregion
    }
}
