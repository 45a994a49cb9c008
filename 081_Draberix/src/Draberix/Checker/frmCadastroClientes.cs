/*
 * Registers or edits one client. The constructor lays out a column of labelled fields, plus the
 * photo, the capture button and the block-history list. OnLoad opens the record by ID and fills
 * the form, the history and the photo. ToConfirm copies the fields into bs.Tab and saves it. After
 * the save it writes a history entry if the block state changed, takes any pending photo, and
 * hands the code to the base confirm. Two flags are shared between these steps: bloqueadoAntes
 * holds the block state as loaded, and fotoPendente marks a photo asked for before the client had
 * a code.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using bsDraberix.Checker;
using Draberix.Controls.AccessControl;
using Draberix.Dialog;
using Draberix.Models;
using Draberix.Sql_Assistant;
using mdDraberix.Checker.Portaria;

namespace Draberix.Checker
{
    /// <summary>
    /// Client of the gate: name, documents, phones, tab, photo from the webcam, and the block with its reason,
    /// each block and unblock kept in the client's history (HISTORICOBLOQCLI).
    /// </summary>
    public class frmCadastroClientes : mdlBaseEdit
    {
        private readonly talsatorAccess_Server mainAccess;
        private readonly bsCDCLIENTES bs = new bsCDCLIENTES();
        private readonly bsHISTORICOBLOQCLI historico = new bsHISTORICOBLOQCLI();
        /// <summary>
        /// Block state as loaded. It stays false for a new client, so saving a new client as
        /// blocked counts as a change and writes a history entry.
        /// </summary>
        private bool bloqueadoAntes;
        /// <summary>
        /// Set when a photo is asked for while CODCLI is 0. ToConfirm then takes the photo after
        /// the save has given the client a code.
        /// </summary>
        private bool fotoPendente;

        private readonly TextBox txtNome = new TextBox { Name = "txtNome", Width = 300 };
        private readonly TextBox txtCpf = new TextBox { Name = "txtCpf", Width = 140 };
        private readonly TextBox txtRg = new TextBox { Name = "txtRg", Width = 140 };
        private readonly TextBox txtDocEstrangeiro = new TextBox { Name = "txtDocEstrangeiro", Width = 140 };
        private readonly TextBox txtFone = new TextBox { Name = "txtFone", Width = 140 };
        private readonly TextBox txtCelular = new TextBox { Name = "txtCelular", Width = 140 };
        private readonly TextBox txtEmail = new TextBox { Name = "txtEmail", Width = 300 };
        private readonly TextBox txtComanda = new TextBox { Name = "txtComanda", Width = 80 };
        private readonly CheckBox chkBloqueado = new CheckBox { Name = "chkBloqueado", Text = "Bloqueado" };
        private readonly TextBox txtMotivo = new TextBox { Name = "txtMotivo", Width = 300 };
        private readonly PictureBox picFoto = new PictureBox { Name = "picFoto", Location = new Point(480, 15), Size = new Size(220, 165), BorderStyle = BorderStyle.FixedSingle, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Button btnFoto = new Button { Name = "btnFoto", Text = "Capturar foto", Location = new Point(480, 185), Width = 220 };
        private readonly ListView lvHistorico = new ListView { Name = "lvHistorico", Location = new Point(10, 300), Size = new Size(690, 130), View = View.Details, FullRowSelect = true };

        public enmCrud TipoCrud;

        public frmCadastroClientes(talsatorAccess_Server aMainAccess)
        {
            mainAccess = aMainAccess;
            Text = "Cadastro de Clientes";
            tbGeneral.Text = "Cliente";
            // campos and rotulos are parallel arrays: entry i of one is labelled by entry i of the
            // other, so both must keep the same length and order. The checkbox carries its own
            // text, so its label is empty.
            Control[] campos = { txtNome, txtCpf, txtRg, txtDocEstrangeiro, txtFone, txtCelular, txtEmail, txtComanda, chkBloqueado, txtMotivo };
            string[] rotulos = { "Nome", "CPF", "RG", "Doc. estrangeiro", "Fone", "Celular", "E-mail", "Comanda", "", "Motivo do bloqueio" };
            for (int i = 0; i < campos.Length; i++)
            {
                tbGeneral.Controls.Add(new Label { Text = rotulos[i], Location = new Point(10, 18 + i * 27), Width = 150 });
                // Row i puts its field at y = 15 + i * 27 and its label 3 pixels lower. For
                // example, the tenth row (Motivo) sits at y = 258, which leaves room above the
                // history list at y = 300.
                campos[i].Location = new Point(165, 15 + i * 27);
                tbGeneral.Controls.Add(campos[i]);
            }
            lvHistorico.Columns.Add("Bloqueio", 120);
            lvHistorico.Columns.Add("Desbloqueio", 120);
            lvHistorico.Columns.Add("Motivo", 400);
            tbGeneral.Controls.AddRange(new Control[] { picFoto, btnFoto, lvHistorico });
            btnFoto.Click += delegate { CapturarFoto(); };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // ID 0 means a new client: nothing is opened and the fields stay empty.
            if (ID.ToInt() == 0)
                return;
            bs.Open(ID.ToInt());
            mdCDCLIENTES c = bs.Tab;
            txtNome.Text = c.RAZAOSOCIAL;
            txtCpf.Text = c.CPF;
            txtRg.Text = c.RG;
            txtDocEstrangeiro.Text = c.DOCESTRANGEIRO;
            txtFone.Text = c.FONE;
            txtCelular.Text = c.CELULAR;
            txtEmail.Text = c.EMAIL;
            // A tab code of 0 is shown as an empty box rather than "0".
            txtComanda.Text = c.CODCOMANDA == 0 ? "" : c.CODCOMANDA.ToString();
            txtMotivo.Text = c.MOTBLOQCLI;
            // The chained assignment also records the loaded state in bloqueadoAntes. Only "S"
            // counts as blocked; any other value shows as unblocked.
            chkBloqueado.Checked = bloqueadoAntes = c.BLOQCLI == "S";
            historico.CodCli = c.CODCLI;
            historico.Open(c.CODCLI);
            foreach (mdHISTORICOBLOQCLI h in historico.ListaHistorico)
                lvHistorico.Items.Add(new ListViewItem(new[] { Convert.ToString(h.DTBLOQUEIO), Convert.ToString(h.DTDESBLOQUEIO), h.MOTIVOBLOQUEIO }));
            // The file name is built from the client code, so code 57 gives
            // PastaImagensClientes\CODCLI(57).jpg. MostrarFoto leaves the box empty when the file
            // does not exist.
            MostrarFoto(dtDraberix.Checker.Global.dados.par.Geral.PastaImagensClientes + @"\CODCLI(" + c.CODCLI + ").jpg");
            if (StatusForm == enmStatusForm.Searching)
                tbGeneral.Enabled = false;
        }

        private void CapturarFoto()
        {
            // Without a code there is no file name yet, so the capture is deferred to the save.
            if (bs.Tab.CODCLI == 0)
            {
                fotoPendente = true;
                Msg.Information("A foto será capturada ao gravar o cliente.");
                return;
            }
            bool capturou = false;
            // The call reports success through the ref flag and returns the path of the image
            // file.
            string arquivo = bs.capturarImagem(ref capturou, bs.Tab.CODCLI);
            if (capturou)
                MostrarFoto(arquivo);
            else
                Msg.Warning("Não foi possível capturar a foto.");
        }

        private void MostrarFoto(string arquivo)
        {
            if (!File.Exists(arquivo))
                return;
            // Image.FromStream needs its stream open for as long as the image lives. Copying into
            // a new Bitmap lets both be disposed, which releases the file so a later capture can
            // overwrite it.
            using (FileStream fs = File.OpenRead(arquivo))
            using (Image img = Image.FromStream(fs))
                picFoto.Image = new Bitmap(img);
        }

        public override void ToConfirm()
        {
            // In search mode nothing is validated or saved; the base confirm alone handles it.
            if (StatusForm == enmStatusForm.Searching)
            {
                base.ToConfirm();
                return;
            }
            // A blank name, or one of spaces only, stops before anything is written.
            if (txtNome.Text.Trim() == "")
            {
                Msg.Warning("Informe o nome do cliente!");
                return;
            }
            mdCDCLIENTES c = bs.Tab;
            c.TIPOJURFIS = "F";
            c.RAZAOSOCIAL = txtNome.Text.Trim();
            c.CPF = txtCpf.Text;
            c.RG = txtRg.Text;
            c.DOCESTRANGEIRO = txtDocEstrangeiro.Text;
            c.FONE = txtFone.Text;
            c.CELULAR = txtCelular.Text;
            c.EMAIL = txtEmail.Text;
            c.CODCOMANDA = Draberix.Class.ConvertValue.ToInt(txtComanda.Text);
            c.BLOQCLI = chkBloqueado.Checked ? "S" : "N";
            c.MOTBLOQCLI = txtMotivo.Text;
            // INATIVO defaults to "N" only when it is empty; an existing value is kept.
            if (string.IsNullOrEmpty(c.INATIVO))
                c.INATIVO = "N";
            // On a failed save the method returns before the history, the photo and the base
            // confirm.
            if (!bs.Save(TipoCrud))
            {
                Msg.Error("Não foi possível gravar o cliente!");
                return;
            }
            // A history entry is written only when the checkbox differs from the state loaded in
            // OnLoad.
            if (chkBloqueado.Checked != bloqueadoAntes)
            {
                historico.CodCli = c.CODCLI;
                // bloquearDesbloquear receives the previous state. The last entry of
                // ListaHistorico is then saved: it is updated when the client was blocked before
                // (an unblock) and inserted when the client was not (a new block).
                if (historico.bloquearDesbloquear(bloqueadoAntes, txtMotivo.Text))
                {
                    historico.Tab = historico.ListaHistorico[historico.ListaHistorico.Count - 1];
                    historico.Save(bloqueadoAntes ? enmCrud.Update : enmCrud.Insert);
                }
            }
            // This runs after the save, so bs.Tab.CODCLI now holds the code the capture needs.
            if (fotoPendente)
                CapturarFoto();
            // The saved code goes into ID before the base confirm runs.
            ID.CentralObject = c.CODCLI;
            base.ToConfirm();
        }
    }
}
