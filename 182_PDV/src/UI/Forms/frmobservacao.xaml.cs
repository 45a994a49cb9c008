using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

using PDV.UI;

namespace PDV.UI.Forms
{
    [Serializable]
    public partial class FrmObservacao : Window
    {
        #region Variaveis
        public Window TelaOwnerFocus;
        #endregion
        #region Propriedades


        public string Observacao
        {
            get { return txtObservacao.Text; }
            set { txtObservacao.Text = value; }
        }

        public int MinCaracteres
        {
            get { return _minCaracteres; }
            set { _minCaracteres = value; }
        }

        public int MaxCaracteres
        {
            get { return _maxCaracteres; }
            set { _maxCaracteres = value; }
        }

        int _minCaracteres = 0;
        int _maxCaracteres = 0;
        #endregion


        #region Inicialização
        public FrmObservacao(string msg)
        {
            this.InitializeComponent();
            txtObservacao.Focus();
            txtMensagem.Text = msg;
        }
        #endregion

        #region Eventos
        private void frmObservacao_Loaded(object sender, RoutedEventArgs e)
        {
            // The previous owner must be saved before this window replaces it, so closing can hand
            // focus back to it.
            TelaOwnerFocus = GBL.TelaOwner;

            GBL.TelaOwner = frmObservacao;

            //Reseta o tempo de tela de descanso para 0
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            //Acionamento da Busca da Barra de Informação
            GBL.CarregaBarraInfo(grdBarraInfo);

        }

        private void txtObservacao_KeyUp(object sender, KeyEventArgs e)
        {
            //Reseta o tempo de tela de descanso para 0
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmObservacao_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            //Reseta o tempo de tela de descanso para 0
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.PreviewKeyDown(null, e);


            base.OnPreviewKeyUp(e);
        }
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            //Reseta o tempo de tela de descanso para 0
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyDown(e);
        }
        private void txtObservacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //Reseta o tempo de tela de descanso para 0
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // Esc and Enter come from the configured POS keyboard codes, converted to WPF keys, so
            // they may not be the physical Esc and Enter.
            if (e.Key == GBL.ConverteTeclas((short)BL.bsPdv.Teclado.CodEsc.Value))
            {
                //Cancela a Operação
                this.DialogResult = false;
                // Setting DialogResult closes the window, which WPF allows only when it was opened
                // with ShowDialog.
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)BL.bsPdv.Teclado.CodEnter.Value))
            {
                // A MinCaracteres of 0 turns the minimum check off.
                if ((MinCaracteres != 0) && txtObservacao.Text.Length < MinCaracteres)
                {
                    //Observacao não atingiu valor mínimo
                    GBL.ExibirTelaMsg(new List<string>() { "Esta observação não é suficiente. Mínimo de 5 caracteres." });
                }
                else
                {
                    // The maximum is checked only when MaxCaracteres is exactly 350; any other
                    // value, including 0, accepts any length.
                    if ((MaxCaracteres == 350) && txtObservacao.Text.Length > 350)
                    {
                        //Observacao ultrapassou o valor máximo
                        GBL.ExibirTelaMsg(new List<string>() { "Esta observação ultrapassou o maximo permitido. Maximo de 350 caracteres." });
                    }
                    else 
                    {
                        // Sucesso
                        this.DialogResult = true;
                    }
                }

                // Enter is consumed whether the note was accepted or rejected.
                e.Handled = true;
            }
            else
            {
                // Once the text is exactly 350 characters, every key other than Esc, Enter,
                // Backspace and Delete is swallowed, whatever MaxCaracteres holds.
                if (txtObservacao.Text.Length == 350 && e.Key != Key.Back && e.Key != Key.Delete)
                {
                    e.Handled = true;
                }
            }
        }
        private void frmObservacao_MouseMove(object sender, MouseEventArgs e)
        {
            //Reseta o tempo de tela de descanso para 0
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
        #endregion


    }
}
