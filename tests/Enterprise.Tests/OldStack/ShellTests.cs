/*
 * Checks small shell pieces: the input box returns a value only on confirm, and the splash and
 * main windows open and close. Dialogs are answered by Ui.WhenOpen handlers that are queued before
 * the blocking call that shows them.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Draberix.Dialog;
using Draberix.Forms;
using Draberix.Models;
using Xunit;

namespace Enterprise.Tests.OldStack
{
    [Collection("OldStack")]
    public class ShellTests
    {
        [Fact]
        public void InputBoxReturnsTheTypedValueOnlyWhenConfirmed()
        {
            // Starting at "1" lets the confirmed case prove the value was replaced.
            string valor = "1";
            Ui.WhenOpen(f => f is frmInputBox, f =>
            {
                Ui.Find(f, "txtText").Text = "12";
                ((Button)Ui.Find(f, "btnConfirmar")).PerformClick();
            });
            // Confirmed blocks while the box is open; the handler above types 12 and clicks
            // Confirmar.
            Assert.True(InputBox.Confirmed("Quantidade", "Informe", ref valor));
            Assert.Equal("12", valor);

            Ui.WhenOpen(f => f is frmInputBox, f =>
            {
                Ui.Find(f, "txtText").Text = "99";
                ((Button)Ui.Find(f, "btnCancelar")).PerformClick();
            });
            // On Cancel the method returns false.
            Assert.False(InputBox.Confirmed("Quantidade", "Informe", ref valor));
            // On Cancel valor keeps the last confirmed "12", not the typed "99".
            Assert.Equal("12", valor);
        }

        [Fact]
        public void SplashAndMainShellOpenAndClose()
        {
            using (Splash splash = new Splash())
            {
                // A plain 400x300 bitmap is enough for the image argument.
                splash.Exibir(10, "Solus Retaguarda", new Bitmap(400, 300));
                splash.Show();
                // DoEvents processes pending messages so the window is actually shown before
                // Visible is checked.
                Application.DoEvents();
                Assert.True(splash.Visible);
                splash.Close();
            }

            using (mdlMain main = new mdlMain())
            {
                // The feed timer would fetch the (outside) Twitter timeline: not in a test.
                ((Timer)typeof(mdlMain).GetField("timerTwitter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).Stop();
                main.Show();
                Application.DoEvents();
                Assert.True(main.Visible);
                // Closing asks "Deseja realmente sair?": the user answers Yes.
                Ui.WhenOpen(f => f != main && f.GetType().Name.Contains("MessageBox"), f => f.DialogResult = DialogResult.Yes);
                main.Close();
                // Visible is false only if the answer was Yes and the close went through.
                Assert.False(main.Visible);
            }
        }
    }
}
