/*
 * Lets the user edit a list of table settings kept in a file. The constructor that takes the file
 * path creates the CfgTabelas store, which Load needs. Load opens the store and fills the list box
 * with one text line per item, and closing the form saves it. Each entry sits at the same index in
 * bs.Tabelas and lstTab.Items, so adding, editing and removing always change both.
 */
using Draberix.Log_Events;
using System;
using System.Windows.Forms;

namespace Draberix.Solus.EnviaCargaPDV
{
    internal partial class frmEditList : Draberix.Models.mdlBase
    {
        public frmEditList()
        {
            InitializeComponent();
        }

        public frmEditList(string ArqBin)
            : this()
        {
            this.bs = new CfgTabelas(ArqBin);
        }

        #region Funções

        private CfgTabelas bs { get; set; }

        private bool Removido { get; set; }

        #endregion        

        #region Eventos

        private void frmEditList_Load(object sender, EventArgs e)
        {
            bs.Open();

            lstTab.Items.Clear();
            for (int i = 0; i < bs.Tabelas.Count; i++)
            {
                lstTab.Items.Add(getTextoList(bs.Tabelas[i]));
            }

            this.Text = "Lista de Tabelas [" + bs.FileName + "]";
        }

        private void frmEditList_FormClosed(object sender, FormClosedEventArgs e)
        {
            // An empty list is saved only after a removal, so a list that was never loaded does not
            // overwrite the file.
            if (bs.Tabelas.Count > 0 || Removido)
            {
                bs.Save();
            }
        }

        private string getTextoList(ItemCfgTabela itm)
        {
            // Builds one fixed-width row: title and table at width 30 each, three one-character
            // flags, a space, then the SQL length. The Courier New font keeps these columns lined
            // up. For example, a 1234-character SQL shows as 001234.
            return ( Draberix.Class.ConvertValue.ToString(itm.Titulo, 30)
                     + Draberix.Class.ConvertValue.ToString(itm.Tabela, 30)
                     + Draberix.Class.ConvertValue.ToString(itm.ValidaData.ToString(), 1)
                     + Draberix.Class.ConvertValue.ToString(itm.VerificaInativos.ToString(), 1)
                     + Draberix.Class.ConvertValue.ToString(itm.GeraAbertura.ToString(), 1)
                     + " " + Draberix.Class.ConvertValue.ToString(itm.SQL.Length.ToString("000000"), 6)
                   );
        }

        #endregion

        private void Adicionar()
        {
            frmEdit f = new frmEdit();
            if (f.Confirmed())
            {
                bs.Tabelas.Add(f.bs);

                lstTab.Items.Add(getTextoList(f.bs));
            }
        }

        private void Alterar()
        {
            int i = lstTab.SelectedIndex;
            if (i == -1)
                return;

            frmEdit f = new frmEdit();
            // The editor works on a copy of the stored item, so cancelling leaves the stored item
            // unchanged.
            f.bs.Assign(bs.Tabelas[i]);
            if (f.Confirmed())
            {
                // The list row is rebuilt at the same index so it shows the new values.
                bs.Tabelas[i].Assign(f.bs);

                lstTab.Items[i] = getTextoList(f.bs);
            }
        }

        private void Remover()
        {
            int i = lstTab.SelectedIndex;
            if ((i != -1) && Draberix.Dialog.Msg.Question("Tem certeza que deseja remover este item ?"))
            {
                bs.Tabelas.RemoveAt(i);
                // Lets FormClosed save even if this removal empties the list.
                Removido = true;

                lstTab.Items.RemoveAt(i);
            }
        }

        private void adicionarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Adicionar();
        }

        private void removerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Remover();
        }

        private void lstTab_DoubleClick(object sender, EventArgs e)
        {
            Alterar();
        }

        private void lstTab_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the selected item for editing, just as a double-click does.
            if (e.KeyData == Keys.Enter)
            {
                Alterar();
            }
        }
    }
}
