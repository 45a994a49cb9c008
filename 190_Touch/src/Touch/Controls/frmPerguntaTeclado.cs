/*
 * Three touch dialogs built entirely in their constructors: a keypad that collects a typed value,
 * a yes/no question and a one-button notice. Each keypad key appends its caption to the text box.
 * OK parses that text, can split off a quantity, and applies whichever validation flags the caller
 * set. Only then does it fill Codigo and close with OK; a failed check leaves the dialog open
 * without a message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Draberix.Controls
{
    // Teclado numérico de toque: pergunta um código (mesa, garçom, quantidade, código de barras).
    public class frmPerguntaTeclado : Form
    {
        public Label lblPergunta = new Label();
        public talsatorTextBox _lblTeclado = new talsatorTextBox();
        public Button btnDecimal = new Button();
        public Button btnVezes = new Button();
        public Button btnPonto = new Button();
        private Button btnOk = new Button();
        private Button btnCancelar = new Button();
        private readonly bool codBarra;

        /// <summary>
        /// Public, but only the constructor reads it; changing it later does not re-enable the
        /// keys.
        /// </summary>
        public bool bloquear;
        public string Codigo = "";
        public decimal Qtde;
        /// <summary>
        /// Reset on every OK press, then set true only when a quantity was split off.
        /// </summary>
        public bool InformadaQtde;
        public bool ValidarDecimalDigits;
        public bool ValidarDecimalLegth;
        public bool ObrigaValorDecimalMaiorQueZero;
        /// <summary>
        /// Number of places the ValidarDecimalDigits check allows; with 2, 1,25 passes and 1,255 is
        /// refused, because it rounds to 1,26.
        /// </summary>
        public int DecimalDigits = 2;

        /// <summary>
        /// Write-only switches for the comma, x and point keys; the point key always starts
        /// disabled.
        /// </summary>
        public bool HabilitaBotaoDecimal { set { btnDecimal.Enabled = value; } }
        public bool HabilitaBotaoVezes { set { btnVezes.Enabled = value; } }
        public bool HabilitaBotaoPonto { set { btnPonto.Enabled = value; } }

        public frmPerguntaTeclado() : this(false, false) { }

        public frmPerguntaTeclado(bool bloquear) : this(bloquear, false) { }

        /// <summary>bloquear: só aceita o teclado físico (leitor); codBarra: aceita "qtde x código".</summary>
        public frmPerguntaTeclado(bool bloquear, bool codBarra)
        {
            this.bloquear = bloquear;
            this.codBarra = codBarra;
            Text = "Teclado";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 400);
            Font = new Font("Arial", 14F);
            lblPergunta.SetBounds(10, 10, 280, 30);
            _lblTeclado.SetBounds(10, 45, 280, 30);
            Controls.Add(lblPergunta);
            Controls.Add(_lblTeclado);
            // Phone-pad order, three keys per row; the comma and x slots reuse btnDecimal and
            // btnVezes, so the switches above reach them.
            string[] teclas = { "7", "8", "9", "4", "5", "6", "1", "2", "3", ",", "0", "x" };
            for (int i = 0; i < teclas.Length; i++)
            {
                Button b = teclas[i] == "," ? btnDecimal : teclas[i] == "x" ? btnVezes : new Button();
                b.Text = teclas[i];
                // For i = 10 (key 0): column 10 % 3 = 1 and row 10 / 3 = 3, which gives x = 105
                // and y = 265.
                b.SetBounds(10 + (i % 3) * 95, 85 + (i / 3) * 60, 90, 55);
                // Appends the clicked button's own caption, so one handler serves all twelve keys.
                b.Click += (s, e) => _lblTeclado.Text += ((Button)s).Text;
                b.Enabled = !bloquear;
                Controls.Add(b);
            }
            btnPonto.Text = ".";
            btnPonto.Enabled = false;
            btnPonto.SetBounds(10, 325, 90, 55);
            btnPonto.Click += (s, e) => _lblTeclado.Text += ".";
            btnOk.Text = "OK";
            btnOk.SetBounds(105, 325, 90, 55);
            btnOk.Click += btnOk_Click;
            btnCancelar.Text = "Sair";
            btnCancelar.SetBounds(200, 325, 90, 55);
            btnCancelar.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { btnPonto, btnOk, btnCancelar });
            AcceptButton = btnOk;
            CancelButton = btnCancelar;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string texto = _lblTeclado.Text.Trim();
            InformadaQtde = false;
            // With codBarra, "3x789" gives Qtde 3 and leaves "789" to validate; without codBarra
            // the x stays in the text.
            if (codBarra && texto.Contains("x"))
            {
                string[] partes = texto.Split('x');
                Qtde = Class.ConvertValue.ToDecimal(partes[0]);
                InformadaQtde = true;
                // Keeps only the part between the first and the second x, so "2x3x4" leaves "3".
                texto = partes[1];
            }
            // Refuses text that decimal.TryParse cannot read under the current culture; empty text
            // passes this check.
            if (ValidarDecimalLegth && texto != "" && !decimal.TryParse(texto, out decimal _))
                return;
            decimal valor = Class.ConvertValue.ToDecimal(texto);
            if (ValidarDecimalDigits && Math.Round(valor, DecimalDigits) != valor)
                return;
            if (ObrigaValorDecimalMaiorQueZero && valor <= 0)
                return;
            // Codigo gets the text without the quantity prefix, not the parsed number.
            Codigo = texto;
            DialogResult = DialogResult.OK;
        }
    }

    // Pergunta de Sim ou Não.
    public class frmPergunta : Form
    {
        public Label lblPergunta = new Label();
        /// <summary>
        /// Set by the button that was clicked; closing the window any other way leaves its last
        /// value, which is false on a new form.
        /// </summary>
        public bool SouN;

        public frmPergunta()
        {
            Text = "Pergunta";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 180);
            Font = new Font("Arial", 14F);
            lblPergunta.SetBounds(10, 10, 340, 90);
            Button btnSim = new Button { Text = "Sim", DialogResult = DialogResult.Yes };
            Button btnNao = new Button { Text = "Não", DialogResult = DialogResult.No };
            btnSim.SetBounds(40, 110, 130, 55);
            btnNao.SetBounds(190, 110, 130, 55);
            btnSim.Click += (s, e) => SouN = true;
            btnNao.Click += (s, e) => SouN = false;
            Controls.AddRange(new Control[] { lblPergunta, btnSim, btnNao });
        }
    }

    // Aviso com um botão OK.
    public class frmMensagem : Form
    {
        public Label lblInfo = new Label();

        public frmMensagem()
        {
            Text = "Mensagem";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 180);
            Font = new Font("Arial", 14F);
            lblInfo.SetBounds(10, 10, 340, 90);
            // OK closes the form through its DialogResult; with no CancelButton set, Esc does not
            // close this dialog.
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            btnOk.SetBounds(115, 110, 130, 55);
            Controls.AddRange(new Control[] { lblInfo, btnOk });
            AcceptButton = btnOk;
        }
    }
}
