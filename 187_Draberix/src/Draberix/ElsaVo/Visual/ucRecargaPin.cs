/*
 * Drives a PIN top-up screen: the user picks a carrier, then one of its PIN products, reviews the
 * amount and confirms, and the sale is then sent and stored through clsRetornoCargaTabelas.
 * iniciaControles loads the catalogue and fills the carrier list with a placeholder at index 0.
 * Choosing a carrier fills the product list, also with a placeholder at index 0. Choosing a
 * product enables the confirm button and shows a summary. In both lists Escape on the placeholder
 * steps back a level, and Escape on a real item returns to the placeholder. The lists and the
 * business object are held in fields set by iniciaControles and preencheEstadosAtuantes, which
 * must run before the summary and confirm steps read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draberix.ElsaVo.Business;
using Draberix.Framework.Data;
using System.Xml;


namespace Draberix.ElsaVo.Visual
{
    public partial class ucRecargaPin : UserControl
    {
        #region Atributos

        /// <summary>
        /// State code used to filter carriers; iniciaControles sets it to a fixed value on each
        /// run.
        /// </summary>
        private string ufPDV;
        /// <summary>
        /// Business and data object, rebuilt with a new database connection on every
        /// iniciaControles call.
        /// </summary>
        private clsRetornoCargaTabelas clsBusiness;
        /// <summary>
        /// All carrier/state rows from buscaEstadosAtuantes, unfiltered.
        /// </summary>
        private List<clsEstadosAtuantes> lstEstadosAtuantes;
        /// <summary>
        /// Rows from lstEstadosAtuantes whose state equals ufPDV.
        /// </summary>
        private List<clsEstadosAtuantes> lstEstados;
        /// <summary>
        /// Full catalogue as last loaded by preencheEstadosAtuantes or confirmaRecarga.
        /// exibirDadosRecarga searches it, so it stays null until a carrier has been chosen.
        /// </summary>
        private List<clsProdutos> lstProdutos;
        private List<clsProdutos> lstProdutosPin;
        /// <summary>
        /// Carriers bound to lbxOperadoras, with the placeholder at index 0.
        /// </summary>
        private List<clsOperadoras> lstOperadoras;
        #endregion

        public ucRecargaPin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Filling the lists on Load means data is read when the control is shown, not when it is
        /// constructed.
        /// </summary>
        private void ucRecargaPin_Load(object sender, EventArgs e)
        {
            iniciaControles();
        }

        #region Métodos dos Controles
        
        #region LBX Operadoras

        private void lbxOperadoras_Enter(object sender, EventArgs e)
        {
            lbxOperadoras.BackColor = System.Drawing.Color.Khaki;
        }

        private void lbxOperadoras_Leave(object sender, EventArgs e)
        {
            lbxOperadoras.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// On a real carrier, Escape goes back to the placeholder and Enter loads its products; on
        /// the placeholder, Escape closes the screen.
        /// </summary>
        private void lbxOperadoras_KeyUp(object sender, KeyEventArgs e)
        {
            if (lbxOperadoras.SelectedIndex > 0)
            {
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        lbxOperadoras.SelectedIndex = 0;
                        break;

                    case Keys.Enter:
                        preencheEstadosAtuantes();
                        break;
                }
            }
            else
            {
                Keys _combo = e.KeyCode;

                switch (_combo)
                {
                    case Keys.Escape:

                        // Removing the control from its parent's controls takes the screen off
                        // display.
                        this.Parent.Controls.Remove(this);
                        break;
                }

            }
        }

        /// <summary>
        /// preencheEstadosAtuantes ignores the placeholder, so clicking index 0 does nothing.
        /// </summary>
        private void lbxOperadoras_MouseClick(object sender, MouseEventArgs e)
        {
            preencheEstadosAtuantes();
        }

        #endregion

        #region ListBox Produtos Recarga Pin

        private void lbxProdutosPin_Enter(object sender, EventArgs e)
        {
            lbxProdutosPin.BackColor = System.Drawing.Color.Khaki;
        }

        private void lbxProdutosPin_Leave(object sender, EventArgs e)
        {
            lbxProdutosPin.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Same pattern as lbxOperadoras_KeyUp one level down. Enter on a real product arms the
        /// confirm button and shows the summary. Escape on the placeholder clears the products and
        /// returns to the carrier list.
        /// </summary>
        private void lbxProdutosPin_KeyUp(object sender, KeyEventArgs e)
        {
            if (lbxProdutosPin.SelectedIndex > 0)
            {
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        lbxProdutosPin.SelectedIndex = 0;
                        break;

                    case Keys.Enter:
                        // The button is enabled before Focus because a disabled button cannot take
                        // focus; the focused button then gets Enter, which confirms.
                        btnConfirmaRecargaPin.Enabled = true;
                        btnConfirmaRecargaPin.Focus();
                        exibirDadosRecarga();
                        break;
                }
            }
            else
            {
                Keys _combo = e.KeyCode;

                switch (_combo)
                {
                    case Keys.Escape:
                        String _msgErro = "SELECIONE A OPERADORA";
                        txtMsgRecargaPin.Text = _msgErro;
                        txtMsgRecargaPin.ForeColor = System.Drawing.Color.Red;
                        // Clearing the DataSource empties the list, so the previous carrier's
                        // products do not remain.
                        lbxProdutosPin.DataSource = null;
                        lbxOperadoras.SelectedIndex = 0;
                        lbxOperadoras.Focus();

                        break;
                }

            }
        }

        /// <summary>
        /// Clicks on the placeholder are ignored, so the confirm button stays disabled until a real
        /// product is picked.
        /// </summary>
        private void lbxProdutosPin_MouseClick(object sender, MouseEventArgs e)
        {
            if (lbxProdutosPin.SelectedIndex > 0)
            {
                btnConfirmaRecargaPin.Enabled = true;
                btnConfirmaRecargaPin.Focus();
                exibirDadosRecarga();
            }
        }

        #endregion

        #region Botão Confirmar Recarga

        private void btnConfirmaRecargaPin_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Enter on the focused button raises its Click handler, which sends.
                case Keys.Enter:
                    break;

                // Escape backs out of confirmation: the product list returns to its placeholder
                // and the button is disabled until a product is chosen again.
                case Keys.Escape:
                    String _msgErro = "SELECIONE O PRODUTO";
                    txtMsgRecargaPin.Text = _msgErro;
                    txtMsgRecargaPin.ForeColor = System.Drawing.Color.Red;
                    lbxProdutosPin.SelectedIndex = 0;
                    lbxProdutosPin.Focus();
                    btnConfirmaRecargaPin.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// After the attempt, whether it succeeded or not, focus moves to Nova Recarga. Enter there
        /// starts over and Escape closes the screen.
        /// </summary>
        private void btnConfirmaRecargaPin_Click(object sender, EventArgs e)
        {
            confirmaRecarga();

            btnReiniciaRecarga.Enabled = true;
            btnReiniciaRecarga.Focus();
        }

        #endregion

        #region Botão Reinicia Recarga

        private void btnReiniciaRecarga_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Enter on the focused button raises its Click handler, which starts over.
                case Keys.Enter:
                    break;

                case Keys.Escape:

                    this.Parent.Controls.Remove(this);
                    break;
            }
        }

        /// <summary>
        /// Starting over reloads everything from the database rather than only resetting the
        /// selections.
        /// </summary>
        private void btnReiniciaRecarga_Click(object sender, EventArgs e)
        {
            iniciaControles();
        }

        #endregion

        #region Botão Volta Menu

        private void btnVoltar_Click(object sender, EventArgs e)
        {
            this.Parent.Controls.Remove(this);
        }

        #endregion

        #endregion


        #region Métodos da Própria Classe

        /// <summary>
        /// Loads, as ucRecargaOnline does, the carriers of the store's state that have PIN products, with the
        /// placeholder at index 0.
        /// </summary>
        private void iniciaControles()
        {
            // The store state is fixed here; only carriers with a row for this state are offered.
            ufPDV = "SP";
            String eReturn = "";
            clsBusiness = new clsRetornoCargaTabelas(new DatabaseConnection(), out eReturn);

            lstEstadosAtuantes = clsBusiness.buscaEstadosAtuantes();
            lstEstados = lstEstadosAtuantes.Where(p => p.estadoAtuante == ufPDV).ToList();
            // Products whose modeloRecarga is "PIN" or "AMBOS" count as PIN products.
            lstProdutosPin = clsBusiness.listaTodosProdutos().Where(p => p.modeloRecarga == "PIN" || p.modeloRecarga == "AMBOS").ToList();
            // A carrier is kept only if it has a row for the store state and at least one PIN
            // product. For example, a carrier with SP rows but only products of other models is
            // dropped.
            lstOperadoras = clsBusiness.listaOperadoras().FindAll(p => lstEstados.Exists(b => b.codigoOperadora == p.codigoOperadora)
                                                                    && lstProdutosPin.Exists(b => b.codigoOperadora == p.codigoOperadora));

            // The placeholder goes in at index 0, and the handlers test SelectedIndex > 0 to tell
            // a real carrier from it.
            clsOperadoras AUX = new clsOperadoras();
            AUX.nomeOperadora = "SELECIONE A OPERADORA";
            AUX.codigoOperadora = "";
            lstOperadoras.Insert(0, AUX);

            lbxOperadoras.DataSource = lstOperadoras;
            lbxOperadoras.DisplayMember = "nomeOperadora";
            lbxOperadoras.ValueMember = "codigoOperadora";
            lbxOperadoras.SelectedIndex = 0;
            lbxOperadoras.Enabled = true;
            lbxOperadoras.Focus();

            // The product list stays empty and disabled, and the confirm button disabled, until a
            // carrier is chosen. A reload after a sale therefore starts from the first step.
            lbxProdutosPin.DataSource = null;
            lbxProdutosPin.Enabled = false;
            btnConfirmaRecargaPin.Enabled = false;
            txtMsgRecargaPin.Text = AUX.nomeOperadora;
            txtMsgRecargaPin.ForeColor = System.Drawing.Color.Red;
        }

        private void preencheEstadosAtuantes()
        {
            if (lbxOperadoras.SelectedIndex > 0)
            {
                string _ufPDV = "'"+lbxOperadoras.SelectedValue.ToString()+"'";
                // This is the carrier code because ValueMember is codigoOperadora;
                // exibirDadosRecarga switches it to the name only briefly and then restores it.
                string codigoBusca = lbxOperadoras.SelectedValue.ToString();
                String _msg = "";


                var lstEstadosAtuantes1 = lstEstadosAtuantes.Where(p => p.codigoOperadora.Equals(codigoBusca)).ToList();

                 
                var ufDefault = lstEstadosAtuantes1.FirstOrDefault(P => P.estadoAtuante.Equals(ufPDV));

                
                #region busca get produtos Pin

                // The catalogue is read again on each carrier choice and kept in lstProdutos,
                // which exibirDadosRecarga later searches by code.
                lstProdutos = clsBusiness.listaTodosProdutos();

                lstProdutosPin = lstProdutos.Where(p => p.modeloRecarga == "PIN" ||
                                                        p.modeloRecarga == "AMBOS").ToList();


                // Narrows the list to this carrier's PIN products. It may be empty, leaving only
                // the placeholder inserted below.
                var lstProdutosTrans1 = lstProdutosPin.Where(p => p.codigoOperadora.Equals(codigoBusca)).ToList();

                #endregion

                _msg = "NÃO HÁ PRODUTOS DISPONÍVEIS";
                lbxProdutosPin.Items.Remove(_msg);

                _msg = "SELECIONE O PRODUTO";

                clsProdutos lstProdutoDefault = new clsProdutos();
                lstProdutoDefault.nomeProduto = _msg;
                lstProdutoDefault.codigoProduto = "";
                // The placeholder at index 0 mirrors the carrier list, so the product handlers can
                // test SelectedIndex > 0.
                lstProdutosTrans1.Insert(0, lstProdutoDefault);

                lbxProdutosPin.DataSource = lstProdutosTrans1;

                lbxProdutosPin.DataSource = lstProdutosTrans1;
                lbxProdutosPin.DisplayMember = "nomeProduto";
                lbxProdutosPin.ValueMember = "codigoProduto";

                // The list is enabled before focusing so keys go straight to the products.
                lbxProdutosPin.Enabled = true;
                lbxProdutosPin.SelectedIndex = 0;
                lbxProdutosPin.Focus();

                txtMsgRecargaPin.ForeColor = System.Drawing.Color.Red;
                txtMsgRecargaPin.Text = _msg;
            }
        }

        private void confirmaRecarga()
        {
            // Input is blocked for the whole transaction and released in finally, so it is
            // unblocked even if a step throws.
            clsRetornoCargaTabelas.blockInput(true);
            try
            {
            txtMsgRecargaPin.Text = "PROCESSANDO RECARGA . . .";
            txtMsgRecargaPin.ForeColor = System.Drawing.Color.Red;
            // Update repaints the box now; the calls that follow keep the UI thread busy, and
            // without it the message would not show until they finish.
            txtMsgRecargaPin.Update();

            string _msg;

            // Code of the currently selected product; the confirm button is enabled by picking a
            // product past the placeholder.
            string codProduto = lbxProdutosPin.SelectedValue.ToString();
            

            int codigoOperador = 789456;

            lstProdutos = clsBusiness.listaTodosProdutos();

            // Finds the selected product by code in the freshly reloaded catalogue.
            var lstProdutosTrans2 = lstProdutos.FirstOrDefault(p => p.codigoProduto.Equals(lbxProdutosPin.SelectedValue.ToString()));

            // The purchase number follows the last sale stored.
            int chamaValor;
            clsBusiness.capturaUltimaVenda(out chamaValor);
            // For example, a last stored sale of 41 makes this request number 42.
            chamaValor++;
            

            decimal decChValTotal = lstProdutosTrans2.valorRecarga.ToDecimal();

            DateTime dtSistema = System.DateTime.Now;
            // Ten digits from local time: day, month, two-digit year, hour on a 24-hour clock and
            // minute.
            string timeStamp = dtSistema.ToString("ddMMyyHHmm").ToString();
            
            XmlDocument xml = new XmlDocument();

            // Builds the PIN request from the sequence number, product, operator code and
            // timestamp, and returns the reply XML.
            clsBusiness.recebeXml_TransacaoRecargaPIN(
                                            chamaValor,
                                            codProduto,
                                            codigoOperador,
                                            timeStamp,
                                            out xml,
                                            out _msg);

            string mberdados = "";

            // Reads the reply into the business object. The _msg from this call replaces the
            // earlier one and alone decides the outcome below, where an empty string means
            // success.
            clsBusiness.preencheObjetoRecarga(xml,out _msg, out mberdados);

            

            // On error the confirm button stays enabled, so the same selection can be sent again.
            if (_msg != "")
            {
                
                txtMsgRecargaPin.ForeColor = System.Drawing.Color.Red;
                txtMsgRecargaPin.Text = _msg;
                
            }
            else
            {
                // The sale is stored only after the reply was read without a message.
                clsBusiness.persistirRecargas(out _msg);

                if (_msg == "")
                {
                    txtMsgRecargaPin.ForeColor = System.Drawing.Color.Red;
                    txtMsgRecargaPin.Text = "RECARGA REALIZADA COM SUCESSO";
                    // Disabling stops the same recharge from being resent; Nova Recarga starts the
                    // next one.
                    btnConfirmaRecargaPin.Enabled = false;
                }
                else
                {
                    txtMsgRecargaPin.ForeColor = System.Drawing.Color.Red;
                    txtMsgRecargaPin.Text = _msg;
                    btnConfirmaRecargaPin.Enabled = false;
                }
            }
            }
            finally
            {
                clsRetornoCargaTabelas.blockInput(false);
            }
        }

        /// <summary>
        /// Builds the summary. It needs lstProdutos, filled by preencheEstadosAtuantes, and a real
        /// product selected.
        /// </summary>
        private void exibirDadosRecarga()
        {
            var produtosNome = lstProdutos.FirstOrDefault(p => p.codigoProduto.Equals(lbxProdutosPin.SelectedValue.ToString()));

            double vlrMaxProdSemDecimal = produtosNome.vlrMaximo.ToDouble();

            // The custom format prints "R$ " and then the number with two decimals, so 15 shows as
            // "R$ 15.00", using the current culture's decimal separator.
            string exibeValorRecarga = String.Format("{0:R$ 0.00}", vlrMaxProdSemDecimal);

            // ValueMember is switched to the name fields so SelectedValue yields display names;
            // the selection itself is unchanged.
            lbxOperadoras.ValueMember = "nomeOperadora";
            lbxProdutosPin.ValueMember = "nomeProduto";

            String _mbernomeoper = lbxOperadoras.SelectedValue.ToString();
            String _mbernomeprodutooperadora = lbxProdutosPin.SelectedValue.ToString();
            String _msgConfirma = "Aperte ENTER para CONFIRMAR ou ESC para reiniciar";

            txtMsgRecargaPin.BackColor = System.Drawing.Color.Khaki;
            txtMsgRecargaPin.ForeColor = System.Drawing.Color.Red;
            txtMsgRecargaPin.Text = "CONFIRME OS DADOS DA RECARGA" + "\r\n\r\n" +
                                    " Operadora: " + _mbernomeoper + "\r\n" + 
                                    " Produto: " + _mbernomeprodutooperadora + "\r\n" +
                                    " Valor: " + exibeValorRecarga + "\r\n\r\n" +
                                    _msgConfirma;

            // The code members must be restored because preencheEstadosAtuantes and
            // confirmaRecarga read SelectedValue as codes.
            lbxOperadoras.ValueMember = "codigoOperadora";
            lbxProdutosPin.ValueMember = "codigoProduto";
        }

        #endregion
        
        
    }
}
