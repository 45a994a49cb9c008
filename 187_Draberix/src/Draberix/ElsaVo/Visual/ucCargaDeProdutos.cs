/*
 * Runs a table load on the UI thread each time the control loads and each time its receive button
 * is clicked. A business object fetches an XML document and turns it into objects. It then
 * persists operators, products and active states in that order, and the progress bar steps after
 * each stage. At the end the message box shows either a success text or the joined messages.
 * Escape on the receive button removes just this control from its parent, while the back button
 * empties the parent's whole control collection.
 */
using Draberix.ElsaVo.Business;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xaml;
using System.Xml.Serialization;
using Draberix.Framework.Data;
using Draberix.ElsaVo.Visual;
using System.Xml.Linq;

namespace Draberix.ElsaVo.Visual
{
    public partial class ucCargaDeProdutos : UserControl
    {
        public ucCargaDeProdutos()
        {
            InitializeComponent();

        }

        /// <summary>
        /// A new business object with a new connection is built on every call, so nothing carries
        /// over from one run to the next.
        /// </summary>
        private void receberProdutos()
        {
            DatabaseConnection conn = new DatabaseConnection();
            string msgErro = "";
            clsRetornoCargaTabelas clsBusiness = new clsRetornoCargaTabelas(conn, out msgErro);

            txtMsg.ForeColor = Color.Red;
            txtMsg.BackColor = Color.Khaki;
            txtMsg.Text = "AGUARDE ..... ATUALIZANDO A LISTA DE PRODUTOS";
            // Update repaints the box at once; without it the waiting text would not show until
            // the synchronous work below returns and the message loop runs again.
            txtMsg.Update();
            clsRetornoCargaTabelas.blockInput(true);

            progressBar1.Value = 0;
            // Five PerformStep calls of 200 each take the bar from 0 to exactly this maximum of
            // 1000.
            progressBar1.Maximum = 1000;
            progressBar1.Step = 200;

            progressBar1.Value = 0;
            string msg = "";
            string msgLog1 = "";
            string msgLog2 = "";
            string msgLog3 = "";
            string msgLog4 = "";

            XmlDocument xmlNode = new XmlDocument();

            //-- RECEBE E PERSISTE CARGA DE TABELAS --//

            clsBusiness.recebeXml_TransacaoCargadeTabelas(out xmlNode, out msg);
            // The persist calls below take no document, so they rely on this step having filled
            // the same instance first.
            clsBusiness.preencheObjetosCargaDeTabelas(xmlNode, out msgLog4);
            //-- CARREGA STATUS DA TELA AOS POUCOS --//
            progressBar1.PerformStep();
            //-- FIM CARREGA STATUS --------------- //
            bool blnPersiste = clsBusiness.persisteOperadoras(out msgLog1);
            //-- CARREGA STATUS DA TELA AOS POUCOS --//
            progressBar1.PerformStep();
            //-- FIM CARREGA STATUS --------------- //
            blnPersiste = clsBusiness.persisteProdutos(out msgLog2);
            //-- CARREGA STATUS DA TELA AOS POUCOS --//
            progressBar1.PerformStep();
            //-- FIM CARREGA STATUS --------------- //
            blnPersiste = clsBusiness.persisteEstadosAtuantes(out msgLog3);
            //-- CARREGA STATUS DA TELA AOS POUCOS --//
            progressBar1.PerformStep();
            //-- FIM CARREGA STATUS --------------- //

            progressBar1.PerformStep();

            msgErro = msg + System.Environment.NewLine + msgLog1 + System.Environment.NewLine + msgLog2 + System.Environment.NewLine + msgLog3 + System.Environment.NewLine + msgLog4;
            // Success depends only on all five messages being null or empty; the persist return
            // values play no part in it.
            if (string.IsNullOrEmpty(msg) && string.IsNullOrEmpty(msgLog1) && string.IsNullOrEmpty(msgLog2) && string.IsNullOrEmpty(msgLog3) && string.IsNullOrEmpty(msgLog4))
            {
                txtMsg.ForeColor = Color.Red;
                txtMsg.Text = "LISTA DE PRODUTOS ATUALIZADA COM SUCESSO";
                txtMsg.Update();
            
            }
            else
            {
                txtMsg.ForeColor = Color.Red;
                txtMsg.Text = System.Environment.NewLine + System.Environment.NewLine + msgErro;
                txtMsg.Update();
            }
            clsRetornoCargaTabelas.blockInput(false);

         }

      

        /// <summary>
        /// Showing the control starts a load straight away; the button only repeats it.
        /// </summary>
        private void ucListaProdutos_Load(object sender, EventArgs e)
        {
            receberProdutos();
            btnReceberProdutos.Focus();
        }

        private void btnReceberProdutos_Click(object sender, EventArgs e)
        {
            receberProdutos();
        }

        private void btnReceberProdutos_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Parent.Controls.Remove(this);
        }


        private void btnVoltar_Click(object sender, EventArgs e)
        {
            this.Parent.Controls.Clear();
        }
    }
}
