/*
 * Runs a keyboard-driven online top-up screen where the user works through fixed steps: pick an
 * operator, pick a product, enter or accept an amount, type the area code and phone twice, then
 * confirm. Each step's KeyUp or MouseClick handler enables and focuses the next control, and
 * Escape goes back one step, clearing what was typed. iniciaControles loads operators and products
 * from the business object and resets every control, so it runs on Load, on restart and on Escape
 * from the confirm button. The selected product and the formatted amount in valorProduto are
 * shared across handlers until enviaRecarga builds the transaction, sends it and stores the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Draberix.ElsaVo.Business;
using Draberix.Framework.Data;
using System.Xml;

namespace Draberix.ElsaVo.Visual
{
    public partial class ucRecargaOnline : UserControl
    {

        /// <summary>
        /// The state used to filter operators. iniciaControles sets it to "SP", and
        /// preencheEstadosAtuantes reads it again.
        /// </summary>
        private String ufPDV;
        /// <summary>
        /// Business object that serves every load, lookup and submission. iniciaControles creates
        /// it again, with a new connection, on each reset.
        /// </summary>
        private clsRetornoCargaTabelas clsBusiness;
        /// <summary>
        /// Every operator-to-state row, loaded once per reset. preencheEstadosAtuantes filters it
        /// again by the chosen operator.
        /// </summary>
        private List<clsEstadosAtuantes> lstEstadosAtuantes;
        /// <summary>
        /// Only the rows from lstEstadosAtuantes whose state equals ufPDV. These decide which
        /// operators are offered.
        /// </summary>
        private List<clsEstadosAtuantes> lstEstados;
        private List<clsProdutos> lstProdutos;
        /// <summary>
        /// Products whose modeloRecarga is "ONLINE" or "AMBOS". preencheValorTextBox,
        /// validaPrecoVariavel and the Escape path of txtDDD_KeyUp use this list to resolve the
        /// selected product code.
        /// </summary>
        private List<clsProdutos> lstProdutosOnline;
        /// <summary>
        /// The operator list bound to lbxOperadoras. Index 0 is a placeholder with an empty code,
        /// so any SelectedIndex above 0 is a real operator.
        /// </summary>
        private List<clsOperadoras> lstOperadoras;
        /// <summary>
        /// The amount as shown to the user, for example "R$ 20,00". enviaRecarga strips the first
        /// three characters and the comma from it to build the value it sends, so it must keep this
        /// prefix and layout.
        /// </summary>
        private String valorProduto;

        /// <summary>
        /// Only builds the controls. Loading data and setting their enabled states waits for the
        /// Load event.
        /// </summary>
        public ucRecargaOnline()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The first reset happens here, once the control is created and about to be shown, so the
        /// list boxes can be bound and focused.
        /// </summary>
        private void ucRecargaOnline_Load(object sender, EventArgs e)
        {
            iniciaControles();
        }

        /// <summary>
        /// Each input control turns Khaki while it has focus and back to White when it loses it.
        /// The same pairing repeats for every field below.
        /// </summary>
        private void lbxOperadoras_Enter(object sender, EventArgs e)
        {
            lbxOperadoras.BackColor = Color.Khaki;
        }

        private void lbxOperadoras_Leave(object sender, EventArgs e)
        {
            lbxOperadoras.BackColor = Color.White;
        }

        /// <summary>
        /// With a real operator selected, Escape moves back to the placeholder and Enter loads that
        /// operator's products. When the placeholder is already selected, Escape removes this
        /// control from its parent and closes the screen.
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
                if (e.KeyCode == Keys.Escape)
                {
                    this.Parent.Controls.Remove(this);
                }
            }
        }

        /// <summary>
        /// A click always calls preencheEstadosAtuantes, which does nothing when the click leaves
        /// the placeholder at index 0 selected.
        /// </summary>
        private void lbxOperadoras_MouseClick(object sender, MouseEventArgs e)
        {
            preencheEstadosAtuantes();
        }

        private void lbxProdutos_Enter(object sender, EventArgs e)
        {
            lbxProdutos.BackColor = Color.Khaki;
        }

        private void lbxProdutos_Leave(object sender, EventArgs e)
        {
            lbxProdutos.BackColor = Color.White;
        }

        /// <summary>
        /// Works like the operator list. On the placeholder, Escape goes back a whole step: it
        /// clears the product binding, resets the operator list to its placeholder and focuses it
        /// again.
        /// </summary>
        private void lbxProdutos_KeyUp(object sender, KeyEventArgs e)
        {
            if (lbxProdutos.SelectedIndex > 0)
            {
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        lbxProdutos.SelectedIndex = 0;
                        break;

                    case Keys.Enter:
                        preencheValorTextBox();
                        break;
                }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        txtMsgRecargaOnline.Text = "SELECIONE A OPERADORA";
                        txtMsgRecargaOnline.ForeColor = Color.Red;
                        lbxProdutos.DataSource = null;
                        lbxOperadoras.SelectedIndex = 0;
                        lbxOperadoras.Focus();
                        break;
                }
            }
        }

        /// <summary>
        /// Clicking a real product fills the amount and keeps the confirm button disabled until the
        /// phone is confirmed again. Clicking the placeholder only shows a zero amount.
        /// </summary>
        private void lbxProdutos_MouseClick(object sender, MouseEventArgs e)
        {
            if (lbxProdutos.SelectedIndex > 0)
            {
                preencheValorTextBox();
                // Disabled after preencheValorTextBox runs. The order does not matter, because
                // that method never changes the button.
                btnConfirma.Enabled = false;
            }

            else
            {
                txtValor.Text = "R$ 0,00";
            }
        }

        private void txtValor_Enter(object sender, EventArgs e)
        {
            txtValor.BackColor = Color.Khaki;
        }

        private void txtValor_Leave(object sender, EventArgs e)
        {
            txtValor.BackColor = Color.White;
        }

        /// <summary>
        /// Enter validates the typed amount against the product's limits. Escape first clears a
        /// non-empty field, and a second Escape on the empty field disables it and goes back to the
        /// product list.
        /// </summary>
        private void txtValor_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    validaPrecoVariavel();
                    break;

                case Keys.Escape:
                    if (string.IsNullOrEmpty(txtValor.Text))
                    {
                        txtValor.Enabled = false;
                        lbxProdutos.SelectedIndex = 0;
                        lbxProdutos.Focus();
                    }
                    else
                    {
                        txtValor.Clear();
                    }
                    break;
            }
        }

        private void txtDDD_Enter(object sender, EventArgs e)
        {
            txtDDD.BackColor = Color.Khaki;
        }

        private void txtDDD_Leave(object sender, EventArgs e)
        {
            txtDDD.BackColor = Color.White;
        }

        /// <summary>
        /// The designer limits this box to two characters. Enter moves on only when exactly two
        /// characters are present and pass IsNumber. Two characters that fail that check are wiped
        /// on the next key release.
        /// </summary>
        private void txtDDD_KeyUp(object sender, KeyEventArgs e)
        {
            if (txtDDD.Text.Length == 2)
            {
                if (txtDDD.Text.IsNumber())
                {

                    switch (e.KeyCode)
                    {
                        case Keys.Enter:

                            txtFone.Enabled = true;
                            txtFone.Focus();
                            break;

                        case Keys.Escape:

                            txtDDD.Clear();
                            break;
                    }
                }
                else
                {
                    txtDDD.Text = "";
                }
            }
            else
            {
                if (txtDDD.Text.IsNullOrEmpty())
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Escape:
                            // Backing out of the empty area-code box needs to know how the amount
                            // was set. A fixed-price product returns to the product list, and a
                            // variable-price one returns to the amount box so it can be typed
                            // again.
                            String codProduto = lbxProdutos.SelectedValue.ToString();
                            clsProdutos prod = lstProdutosOnline.FirstOrDefault(p => p.codigoProduto.Equals(codProduto));
                            // The product is looked up in lstProdutosOnline by the code selected
                            // in lbxProdutos, so that list must still hold the products loaded for
                            // the current operator.
                            if (prod.vlrPrecoVariavel == false)
                            {
                                lbxProdutos.Focus();
                                lbxProdutos.SelectedIndex = 0;
                                txtValor.Clear();
                                groupBox1.Enabled = false;
                                txtDDD.Enabled = false;
                                txtFone.Enabled = false;
                            }
                            else
                            {
                                groupBox1.Enabled = false;
                                txtDDD.Enabled = false;
                                txtFone.Enabled = false;
                                txtValor.Clear();
                                txtValor.Focus();
                            }
                            break;
                    }
                }
                else
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Escape:
                            txtDDD.Text = "";
                            break;
                    }
                }
            }
        }

        private void txtFone_Enter(object sender, EventArgs e)
        {
            txtFone.BackColor = Color.Khaki;
        }

        private void txtFone_Leave(object sender, EventArgs e)
        {
            txtFone.BackColor = Color.White;
        }

        /// <summary>
        /// The phone box allows up to nine characters, so only 8 or 9 characters reach the numeric
        /// check. With 8 or 9 digits, Enter opens the confirmation group. With 7 or fewer, only
        /// Escape has an effect: it clears the box, or moves back to the area code if the box is
        /// already empty.
        /// </summary>
        private void txtFone_KeyUp(object sender, KeyEventArgs e)
        {
            if (txtFone.Text.Length > 7)
            {
                if (txtFone.Text.IsNumber())
                {

                    switch (e.KeyCode)
                    {
                        case Keys.Enter:

                            // The confirmation group and both of its boxes are enabled together,
                            // because iniciaControles and the Escape paths disable all three.
                            groupBox2.Enabled = true;
                            txtConfirmaDDD.Enabled = true;
                            txtConfirmaFone.Enabled = true;
                            txtConfirmaDDD.Focus();
                            txtMsgRecargaOnline.ForeColor = Color.Red;

                            txtMsgRecargaOnline.Text = "CONFIRME OS DADOS DO TELEFONE";
                            break;

                        case Keys.Escape:

                            txtFone.Text = "";
                            break;
                    }

                }
                else
                {
                    txtFone.Text = "";
                }
            }
            else
            {
                if (txtFone.Text.IsNullOrEmpty())
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Escape:

                            txtFone.Text = "";
                            txtDDD.Focus();
                            break;
                    }
                }
                else
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Escape:

                            txtFone.Text = "";
                            break;
                    }
                }
            }
        }

        private void txtConfirmaDDD_Enter(object sender, EventArgs e)
        {
            txtConfirmaDDD.BackColor = Color.Khaki;
        }

        private void txtConfirmaDDD_Leave(object sender, EventArgs e)
        {
            txtConfirmaDDD.BackColor = Color.White;
        }

        /// <summary>
        /// Uses the same two-digit rule as txtDDD_KeyUp. Escape on an empty confirmation box goes
        /// further back: it clears the first area code and phone, disables the confirmation group
        /// and asks for the phone data again.
        /// </summary>
        private void txtConfirmaDDD_KeyUp(object sender, KeyEventArgs e)
        {
            if (txtConfirmaDDD.Text.Length == 2)
            {
                if (txtConfirmaDDD.Text.IsNumber())
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Enter:

                            txtConfirmaFone.Focus();
                            break;

                        case Keys.Escape:

                            txtConfirmaDDD.Text = "";
                            break;
                    }
                }
                else
                {
                    txtConfirmaDDD.Clear();
                }
            }
            else
            {
                if (txtConfirmaDDD.Text.IsNullOrEmpty())
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Escape:

                            txtDDD.Clear();
                            txtFone.Clear();
                            txtMsgRecargaOnline.Text = "INFORME OS DADOS DO TELEFONE";
                            txtConfirmaDDD.Enabled = false;
                            txtConfirmaFone.Enabled = false;
                            groupBox2.Enabled = false;
                            txtDDD.Focus();
                            break;
                    }
                }
                else
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Escape:

                            txtConfirmaDDD.Text = "";
                            break;
                    }
                }
            }

        }

        private void txtConfirmaFone_Enter(object sender, EventArgs e)
        {
            txtConfirmaFone.BackColor = Color.Khaki;
        }

        private void txtConfirmaFone_Leave(object sender, EventArgs e)
        {
            txtConfirmaFone.BackColor = Color.White;
        }

        /// <summary>
        /// Uses the same 8-or-9-digit rule as txtFone_KeyUp. On Enter, both typed pairs must match
        /// exactly before anything goes on.
        /// </summary>
        private void txtConfirmaFone_KeyUp(object sender, KeyEventArgs e)
        {
            if (txtConfirmaFone.Text.Length > 7)
            {
                if (txtConfirmaFone.Text.IsNumber())
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Enter:

                            // Plain string equality, so "11" and "11" with the same phone digits
                            // pass, while any difference in either field shows the mismatch
                            // message and leaves the confirm button disabled.
                            if (txtDDD.Text == txtConfirmaDDD.Text && txtFone.Text == txtConfirmaFone.Text)
                            {
                                btnConfirma.Enabled = true;                                
                                // Called before focusing the confirm button, so the summary is on
                                // screen when the user presses Enter to submit.
                                exibirDadosRecarga();
                                btnConfirma.Focus();
                            }
                            else
                            {
                                txtMsgRecargaOnline.Text = "DADOS DO TELEFONE DIFERENTES";
                            }
                            break;

                        case Keys.Escape:

                            txtConfirmaFone.Text = "";
                            break;
                    }
                
                }
                else
                {
                    txtConfirmaFone.Text = "";
                }
            }

            else
            {
                if (txtConfirmaFone.Text.IsNullOrEmpty())
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Escape:

                            txtConfirmaFone.Text = "";
                            txtConfirmaDDD.Focus();
                            break;
                    }
                }
                else
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Escape:

                            txtConfirmaFone.Text = "";
                            break;
                    }
                }
            }            
        }

        private void btnConfirma_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Enter on the focused button raises its Click handler, which submits.
                case Keys.Enter:
                    break;

                // Escape from the confirm button abandons everything entered and reloads the
                // screen from scratch.
                case Keys.Escape:
                    iniciaControles();
                    break;
            }
        }

        private void btnConfirma_Click(object sender, EventArgs e)
        {
            enviaRecarga();
            // Also set inside enviaRecarga on its success and persistence-failure paths. This line
            // makes sure restarting is possible after every outcome, including an early error.
            btnReinicia.Enabled = true;
        }

        private void btnReinicia_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Enter on the focused button raises its Click handler, which starts over.
                case Keys.Enter:
                    break;

                case Keys.Escape:

                    // Escape on the restart button leaves the screen, the same way btnVoltar does.
                    this.Parent.Controls.Remove(this);
                    break;
            }
        }

        private void btnReinicia_Click(object sender, EventArgs e)
        {
            iniciaControles();
        }

        private void btnVoltar_Click(object sender, EventArgs e)
        {
            this.Parent.Controls.Remove(this);
        }

        /// <summary>
        /// Loads the data again and puts the screen back to its first step. Only the operator list
        /// stays enabled, every text box is cleared, and both phone groups and both action buttons
        /// are disabled.
        /// </summary>
        private void iniciaControles()
        {
            DatabaseConnection conn = new DatabaseConnection();
            ufPDV = "SP";
            String eReturn = "";
            clsBusiness  = new clsRetornoCargaTabelas(conn, out eReturn);

            List<clsOperadoras> operadoras = clsBusiness.listaOperadoras();
            lstEstadosAtuantes = clsBusiness.buscaEstadosAtuantes();
            // Every operator row is kept, and a separate list holds only the rows for the current
            // state.
            lstEstados = lstEstadosAtuantes.Where(p => p.estadoAtuante == ufPDV).ToList();
            lstProdutos = clsBusiness.listaTodosProdutos();
            // Keeps products whose recharge model is ONLINE or AMBOS. Products with any other
            // value are never offered on this screen.
            lstProdutosOnline = lstProdutos.Where(p => p.modeloRecarga == "ONLINE" || p.modeloRecarga == "AMBOS").ToList();

            // Filters in three steps: operators active in the state, then online products of those
            // operators, then only operators that still have at least one such product. An
            // operator that works in SP but has only offline products is dropped at the third
            // step.
            List<clsOperadoras> operadorasNaUF = operadoras.FindAll(p => lstEstados.Exists(b => b.codigoOperadora == p.codigoOperadora));
            List<clsProdutos> lstProdutosOnlineUf = lstProdutosOnline.FindAll(p => operadorasNaUF.Exists(b => b.codigoOperadora == p.codigoOperadora));
            lstOperadoras = operadorasNaUF.FindAll(p => lstProdutosOnlineUf.Exists(b => b.codigoOperadora == p.codigoOperadora));

            String textSelect = "SELECIONE A OPERADORA";
            // A placeholder entry at index 0 gives the list a "nothing chosen" state. Every
            // SelectedIndex > 0 test in this class relies on it.
            clsOperadoras AUX = new clsOperadoras();
            AUX.nomeOperadora = textSelect;
            AUX.codigoOperadora = "";
            lstOperadoras.Insert(0, AUX);

            lbxOperadoras.DataSource = lstOperadoras;
            lbxOperadoras.DisplayMember = "nomeOperadora";
            lbxOperadoras.ValueMember = "codigoOperadora";
            lbxOperadoras.SelectedIndex = 0;
            lbxOperadoras.Enabled = true;
            lbxOperadoras.Focus();

            // Unbinding the products means a product chosen in an earlier round cannot remain
            // selected after a restart.
            lbxProdutos.DataSource = null;
            lbxProdutos.Enabled = false;

            txtDDD.Text = "";
            txtFone.Text = "";
            txtConfirmaDDD.Text = "";
            txtConfirmaFone.Text = "";
            txtValor.Text = "";
            txtMsgRecargaOnline.Text = textSelect;
            txtMsgRecargaOnline.ForeColor = Color.Red;
            txtValor.Enabled = false;
            groupBox1.Enabled = false;
            groupBox2.Enabled = false;
            btnConfirma.Enabled = false;
            btnReinicia.Enabled = false;
        }

        /// <summary>
        /// Runs only when a real operator is selected. Products are reloaded from the business
        /// object, which also refreshes lstProdutosOnline for the lookups that follow, and are then
        /// narrowed to the chosen operator's online products.
        /// </summary>
        private void preencheEstadosAtuantes()
        {
            if (lbxOperadoras.SelectedIndex > 0)
            {
                
                String textSelect = "'"+lbxOperadoras.SelectedValue.ToString()+"'";
                String codigoBusca = lbxOperadoras.SelectedValue.ToString();
                String eReturn = "";
                List<clsEstadosAtuantes> auxEst = lstEstadosAtuantes.Where(p => p.codigoOperadora.Equals(codigoBusca)).ToList();
                clsEstadosAtuantes listaUF = auxEst.FirstOrDefault(P => P.estadoAtuante.Equals(ufPDV));
                lstProdutos = clsBusiness.listaTodosProdutos();
                lstProdutosOnline = lstProdutos.Where(p => p.modeloRecarga == "ONLINE" || p.modeloRecarga == "AMBOS").ToList();
                List<clsProdutos> lstProdutosFiltro = lstProdutosOnline.Where(p => p.codigoOperadora.Equals(codigoBusca)).ToList();

                lbxProdutos.Items.Remove("NÃO HÁ PRODUTOS DISPONÍVEIS");
                    textSelect = "SELECIONE O PRODUTO";
                    // A placeholder is added at index 0 of the product list so that it matches the
                    // operator list.
                    clsProdutos AUX = new clsProdutos();
                    AUX.nomeProduto = textSelect;
                    AUX.codigoProduto = "";
                    lstProdutosFiltro.Insert(0, AUX);
                    lbxProdutos.DataSource = lstProdutosFiltro;
                    lbxProdutos.DataSource = lstProdutosFiltro;
                    lbxProdutos.DisplayMember = "nomeProduto";
                    lbxProdutos.ValueMember = "codigoProduto";
                    lbxProdutos.Enabled = true;
                    lbxProdutos.SelectedIndex = 0;
                    lbxProdutos.Focus();
                    txtMsgRecargaOnline.ForeColor = Color.Red;
                    txtMsgRecargaOnline.Text = textSelect;
                }
        }
        
        /// <summary>
        /// Looks up the selected product by code. A fixed-price product takes its maximum value as
        /// the amount and goes straight to the area code. A variable-price product enables the
        /// amount box for typing.
        /// </summary>
        private void preencheValorTextBox()
        {
            String codProduto = lbxProdutos.SelectedValue.ToString();
            clsProdutos psp = lstProdutosOnline.FirstOrDefault(p => p.codigoProduto.Equals(codProduto));
            
            if (psp.vlrPrecoVariavel == false)
            { 
                // The custom format prints the literal "R$ " followed by the number with two
                // decimals, using the current culture's separator. For example, a maximum of 20
                // becomes "R$ 20,00" when that separator is a comma, which is the layout
                // enviaRecarga expects.
                valorProduto = string.Format("{0:R$ 0.00}", psp.vlrMaximo.ToDouble());    
                txtValor.Text = valorProduto;
                txtValor.Enabled = false;
                groupBox1.Enabled = true;
                String textoAux = "INFORME OS DADOS DO TELEFONE";
                txtMsgRecargaOnline.ForeColor = Color.Red;
                txtMsgRecargaOnline.Text = textoAux;
                txtDDD.Enabled = true;
                txtDDD.Focus();
            }
            else
            { 
                txtValor.Enabled = true;
                txtValor.BackColor = Color.Khaki;
                txtValor.Focus();
                txtMsgRecargaOnline.ForeColor = Color.Red;
                String textoAux = "INFORME O VALOR DA RECARGA";
                txtMsgRecargaOnline.Text = textoAux;
            }
        }

        /// <summary>
        /// Checks the typed amount against the product's minimum, maximum and increment. If it
        /// passes, the amount is reformatted into valorProduto and the area-code step opens. If it
        /// fails, the box is cleared and focus stays there.
        /// </summary>
        private void validaPrecoVariavel()
        {
            String auxProdutoText = "";
            String codProduto = lbxProdutos.SelectedValue.ToString();
            clsProdutos psp = lstProdutosOnline.FirstOrDefault(prod => prod.codigoProduto.Equals(codProduto));

            Double v = psp.vlrMinimo.ToDouble();
            // The remainder of the amount divided by the increment. Any remainder other than
            // exactly zero fails the test. For example, with an increment of 5, an amount of 25
            // gives 0 and passes, while 27 gives 2 and is rejected.
            Decimal i = Convert.ToDecimal(txtValor.Text.ToDouble()) % Convert.ToDecimal(psp.vlrIncremento.ToDouble());
            // The sign of the remainder is 0 only when the remainder is exactly zero, so d != 0
            // means the amount is not a multiple of the increment.
            Int32 d = Math.Sign(i);
            Double p = txtValor.Text.ToDouble();
            Boolean valida = true;

            if (p < v)
            {
                valida = false;
                auxProdutoText = "Valor informado menor do que o mínimo para esta recarga";
            }
            else if (p > psp.vlrMaximo.ToDouble())
            {
                valida = false;
                auxProdutoText = "Valor informado ultrapassa o valor máximo para esta recarga";
            }

            // This check runs after the range checks, so its message replaces theirs. With minimum
            // 10 and increment 5, an amount of 7 is below the minimum and also not a multiple, and
            // only the increment message is shown.
            if (d != 0)
            {
                valida = false;
                auxProdutoText = "Valor de incremento incorreto: apenas variação de R$ "+psp.vlrIncremento;
            }

            if (valida == false)
            {
                txtMsgRecargaOnline.Text = auxProdutoText;
                txtValor.Text = "";
                // Forces the cleared box to repaint at once, before focus returns to it.
                txtValor.Update();
                txtValor.Focus();
            }
            else
            {
                valorProduto = string.Format("{0:R$ 0.00}",p);
                txtValor.Text = valorProduto;
                auxProdutoText = "INFORME OS DADOS DO TELEFONE";
                txtMsgRecargaOnline.Text = auxProdutoText;
                groupBox1.Enabled = true;
                txtDDD.Enabled = true;
                // Only the area code is enabled at first. txtDDD_KeyUp enables the phone box once
                // two digits are entered.
                txtFone.Enabled = false;
                txtDDD.Focus();
            }
        }

        /// <summary>
        /// Submits the top-up. It takes the next purchase number, builds the transaction from the
        /// phone fields and valorProduto, sends it, and reads the reply. If the reply has no error,
        /// it stores the result and requests a confirmation for that purchase.
        /// </summary>
        private void enviaRecarga()
        {

            // Blocks input for the whole submission. The finally block below always releases it
            // again.
            clsRetornoCargaTabelas.blockInput(true);
            try
            {



            // Update repaints the message right away, so it is visible while the calls below run.
            txtMsgRecargaOnline.Text = "PROCESSANDO RECARGA . . .";
            txtMsgRecargaOnline.ForeColor = Color.Red;
            txtMsgRecargaOnline.Update();
            
            String codProduto = lbxProdutos.SelectedValue.ToString();
            String eReturn;
            // The product is looked up again in a fresh list from the business object, so the code
            // sent is taken from that list, not from the list bound earlier.
            List<clsProdutos> lstProdutos = clsBusiness.listaTodosProdutos();
            clsProdutos p = lstProdutos.FirstOrDefault(j => j.codigoProduto.Equals(codProduto));
            clsProdutoTransacao tr = new clsProdutoTransacao();
            // The purchase number follows the last sale stored.
            int ultimaVenda;
            clsBusiness.capturaUltimaVenda(out ultimaVenda);
            tr.codCompra = ultimaVenda + 1;
            tr.DDD = txtDDD.Text;
            tr.fone = txtFone.Text;
            DateTime dh = DateTime.Now;
            // Ten digits: day, month, two-digit year, hour and minute.
            tr.dataHoraOperacao = dh.ToString("ddMMyyHHmm");
            String vlrProdAux = valorProduto.Remove(0,3);//PASSA O VALOR VINDO [R$ 159,00] E ARRANCA "R$ "
            tr.valorProduto = vlrProdAux.Replace(",",".");//TROCA VIRGULA POR PONTO
            tr.codigoProduto = p.codigoProduto;
            XmlDocument xmlDoc = new XmlDocument();
            // The eReturn written here is overwritten by preencheObjetoRecarga on the next call,
            // so only the reply-parsing result decides which branch runs.
            clsBusiness.recebeXml_TransacaoRecargaOnline(tr,out xmlDoc, out eReturn);
            
            
            string codTransacao = "";
            clsBusiness.preencheObjetoRecarga(xmlDoc, out eReturn, out codTransacao);
            
            // On a parsing error, the message is shown and the confirm button stays as it was, so
            // the user can try the submission again.
            if (eReturn != "")
            {
                txtMsgRecargaOnline.ForeColor = Color.Red;
                txtMsgRecargaOnline.Text = eReturn;
                clsRetornoCargaTabelas.blockInput(false);
            }
            else
            {
                clsBusiness.persistirRecargas(out eReturn);

                if (eReturn == "")
                {
                    txtMsgRecargaOnline.ForeColor = Color.Red;
                    txtMsgRecargaOnline.Text = "RECARGA REALIZADA COM SUCESSO";
                    btnConfirma.Enabled = false;
                    btnReinicia.Enabled = true;
                    btnReinicia.Focus();

                    XmlDocument xmlDoc2 = new XmlDocument();
                    // The confirmation goes out only after the top-up was stored, using the same
                    // purchase number. If the confirmation fails, its error text replaces the
                    // success message.
                    clsBusiness.recebeXml_ConfirmacaoRecarga(tr.codCompra, 0, out xmlDoc2, out eReturn);
                    if (eReturn != "")
                    {
                        txtMsgRecargaOnline.Text = eReturn;
                    }
                }

                else
                {
                    // If storing fails, confirm is still disabled and restart is focused, so this
                    // transaction cannot be sent a second time from this screen.
                    txtMsgRecargaOnline.ForeColor = Color.Red;
                    txtMsgRecargaOnline.Text = eReturn;
                    btnConfirma.Enabled = false;
                    btnReinicia.Enabled = true;
                    btnReinicia.Focus();
                }
                clsRetornoCargaTabelas.blockInput(false);
            }
            }
            finally
            {
                // Releases the input block even if a call above throws, so the keyboard and mouse
                // are never left blocked.
                clsRetornoCargaTabelas.blockInput(false);
            }
                
        }

        /// <summary>
        /// Builds a readable summary for the user to check before confirming. Switching ValueMember
        /// to the name properties makes SelectedValue return the displayed operator and product
        /// names instead of their codes.
        /// </summary>
        private void exibirDadosRecarga()
        {
            lbxOperadoras.ValueMember = "nomeOperadora";
            lbxProdutos.ValueMember = "nomeProduto";
            String auxOperadora = lbxOperadoras.SelectedValue.ToString();
            String auxProduto = lbxProdutos.SelectedValue.ToString();
            String auxValor = txtValor.Text;
            String auxDDD = txtDDD.Text;
            String auxFone = txtFone.Text;

            String auxString = "Aperte ENTER para CONFIRMAR ou ESC para reiniciar";
            // The message box turns Khaki with black text to stand out from the red step prompts.
            // iniciaControles later resets only the text colour.
            txtMsgRecargaOnline.BackColor = Color.Khaki;
            txtMsgRecargaOnline.ForeColor = Color.Black;
            txtMsgRecargaOnline.Text = "CONFIRME OS DADOS DA RECARGA" + "\r\n\r\n" +
                                       " Operadora: " + auxOperadora + "\r\n" +
                                       " Produto: " + auxProduto + "\r\n" +
                                       " Valor: " + auxValor + "\r\n" +
                                       " DDD: " + auxDDD + "\r\n" +
                                       " Fone: " + auxFone + "\r\n\r\n" +
                                       auxString;


        // Restores the code members. enviaRecarga and the other handlers read SelectedValue as a
        // product code, so leaving the names in place would make later lookups by code fail.
        lbxOperadoras.ValueMember = "codigoOperadora";
        lbxProdutos.ValueMember = "codigoProduto";
        }
    }
}
