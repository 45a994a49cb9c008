/*
 * Shows printed output in a single on-screen text box: Print creates the window when needed,
 * appends text with normalized line breaks and shows the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Draberix.Automacao
{
    /// <summary>
    /// Bobina na tela dos simuladores (SIMUDUAL, SIMUECF): cada impressão é acrescentada ao papel.
    /// </summary>
    public class FrmEmulador : Form
    {
        /// <summary>
        /// Shared by every Print call and recreated after the user closes the window, because
        /// closing a form shown with Show disposes it.
        /// </summary>
        private static FrmEmulador emulador;
        private readonly TextBox papel;

        public FrmEmulador()
        {
            Name = "FrmEmulador";
            Text = "Emulador";
            Width = 420;
            Height = 600;
            papel = new TextBox { Name = "papel", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9), BackColor = Color.White };
            Controls.Add(papel);
        }

        public static void Print(string texto, bool exibe = true)
        {
            if (emulador == null || emulador.IsDisposed)
                emulador = new FrmEmulador();
            // Null prints nothing. \r\n is first reduced to \n, so "a\r\nb" and "a\nb" both end
            // with one Environment.NewLine rather than a doubled \r.
            emulador.papel.AppendText((texto ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine));
            // With exibe false the text is still appended, but a hidden window stays hidden.
            if (exibe && !emulador.Visible)
                emulador.Show();
        }
    }
}
