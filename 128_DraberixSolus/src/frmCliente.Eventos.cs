/*
 * Runs the customer edit screen. On load it fills the lookup combos (countries, states, delivery
 * zones, IE indicator, customer types). When editing, it then reads the customer, its vendors,
 * dependents and history; when inserting, it clears the fields instead. ToConfirm checks the
 * input, writes one CDCLIENTES row through SqlAssistant, and then saves card number, vendor links,
 * dependents and photo, all keyed by the code it chose. The shared fields crudTipo, ID and
 * firstTime choose between insert and update and keep change handlers quiet while the form is
 * being filled. The smaller handlers reload municipalities when a state is left, copy the main
 * address, filter keystrokes and record customer or card blocks in a history table.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Controls;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Models;
using Draberix.Sql_Assistant;

namespace Draberix.Solus
{
    // The customer screen's load, save and event handlers that its designer (frmCliente.Designer.cs) wires and its
    // pieces call, written from those callers.
    public partial class frmCliente
    {
        #region Carga e gravação

        private void frmCliente_Load(object sender, EventArgs e)
        {
            EncontrarTipoDependente();
            // Passing 0 binds the customer-type combo without forcing a value, so the binding's
            // default row stays selected.
            SelecionaTipoCli(0);
            // Countries come ordered by name; a null or table-less result leaves paises empty and
            // the combo bound to an empty list.
            dsetPaises = Global.Dados.db.AsDataset("SELECT IDPAISES, NOME FROM CDPAISES ORDER BY NOME");
            // Cleared before refilling so a second load does not list each country twice.
            paises.Clear();
            if (dsetPaises != null && dsetPaises.Tables.Count > 0)
                foreach (DataRow r in dsetPaises.Tables[0].Rows)
                    paises.Add(new Structs.ralmefenPais(Convert.ToInt32(r["IDPAISES"]), Convert.ToString(r["NOME"])));
            cmbPaises.DisplayMember = "NOME";
            cmbPaises.ValueMember = "IDPAIS";
            // DataSource is assigned after DisplayMember and ValueMember so the binding uses both
            // members from the start instead of rebinding.
            cmbPaises.DataSource = paises;
            string[] ufs = Estados.GetArrayOfEstados(35); // Brasil
            // The main, delivery and billing state combos are given the same list, each one
            // emptied first so entries are never duplicated.
            foreach (talsatorCombobox uf in new[] { cmbUFCliente, cmbUFEntrg, cmbUFCobranca })
            {
                uf.Items.Clear();
                uf.Items.AddRange(ufs);
            }
            // With 0, CarregarcbxIndIE falls to its default branch and selects index 0, the
            // contributor entry.
            PreencheComboZona(0);
            CarregarcbxIndIE(0);

            if (StatusForm == enmStatusForm.Update)
            {
                crudTipo = enmCrud.Update;
                CarregaDados();
                // Captured right after CarregaDados so it holds the stored inactive state and not
                // later edits; ToConfirm hands it to GravaDependentes.
                ClienteEraInativo = chkInativo.Checked;
                CarregarVendedoresLista();
                CarregaDependentes();
                CarregarHistorico();
            }
            else
            {
                // A new customer has no vendors, dependents or history to load, so only the fields
                // are cleared.
                crudTipo = enmCrud.Insert;
                LimparComponentes();
                // Selecting index 0 raises cmbTipoPessoa_SelectedIndexChanged, which enables CPF
                // and RG for an individual.
                cmbTipoPessoa.SelectedIndex = 0;
                lblDtCad.Text = DateTime.Now.ToString("dd/MM/yyyy");
            }
            // The webcam preview is attached to pbWebcam. The status label is shown only when the
            // connection failed, so a connected camera shows no text.
            zenraTix.targetPictureBox(pbWebcam);
            lbStatusWebcam.Text = zenraTix.connected ? "Webcam conectada" : "Webcam Desconectada";
            lbStatusWebcam.Visible = !zenraTix.connected;
            // Cleared last: until here chkProdRural_CheckedChanged and chkInativo_CheckedChanged
            // skip their checks, so filling the form from the database raises no validation or
            // warning.
            firstTime = false;
        }

        private void frmCliente_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Pairs with the targetPictureBox calls made on load and on tab change, so the
            // connection on zenraTix is closed whenever the form closes.
            zenraTix.closeConnection();
        }

        /// <summary>Dependents of the customer being edited (CDCLIENTEDEPENDENTE).</summary>
        private void CarregaDependentes()
        {
            // Emptied first so the list holds only the rows read now.
            listaDependentes.Clear();
            // Rows where the edited customer is the principal (D.CODCLI) are its dependents; the
            // join to CDCLIENTES supplies each dependent's name and inactive flag.
            DataSet ds = Global.Dados.db.AsDataset("SELECT D.CODDEPENDENTES, C.RAZAOSOCIAL, C.INATIVO, D.CODTIPODEPENDENTE FROM CDCLIENTEDEPENDENTE D INNER JOIN CDCLIENTES C ON (C.CODCLI = D.CODDEPENDENTES) WHERE D.CODCLI = " + ID.ToInt().ToString());
            // Each row becomes a Dependentes item. INATIVO equal to "S" marks it inactive, and a
            // CODTIPODEPENDENTE matching no entry of listaTiposDependentes leaves TipoDependente
            // null.
            if (ds != null && ds.Tables.Count > 0)
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    listaDependentes.Add(new Dependentes
                    {
                        CodDependente = ConvertValue.ToInt("CODDEPENDENTES", i, ds),
                        NomeDependente = ConvertValue.ToString("RAZAOSOCIAL", i, ds),
                        Inativo = ConvertValue.ToString("INATIVO", i, ds) == "S",
                        TipoDependente = listaTiposDependentes.FirstOrDefault(t => t.CODTIPODEPENDENTE == ConvertValue.ToInt("CODTIPODEPENDENTE", i, ds))
                    });
            preeencheGridDependente();

            // This customer as a dependent of another one.
            DataSet princ = Global.Dados.db.AsDataset("SELECT C.CODCLI, C.RAZAOSOCIAL FROM CDCLIENTEDEPENDENTE D INNER JOIN CDCLIENTES C ON (C.CODCLI = D.CODCLI) WHERE D.CODDEPENDENTES = " + ID.ToInt().ToString());
            // Only when a row exists are the principal's code and name shown; otherwise both
            // labels are blanked and the unlink button is disabled.
            bool temPrincipal = princ != null && princ.Tables.Count > 0 && princ.Tables[0].Rows.Count > 0;
            lblCodClientePrincipal.Text = temPrincipal ? ConvertValue.ToString("CODCLI", princ) : "";
            lblClientePrincipal.Text = temPrincipal ? ConvertValue.ToString("RAZAOSOCIAL", princ) : "";
            btnRemoverVincCliPrincipal.Enabled = temPrincipal;
        }

        /// <summary>Saves the customer: the columns CarregaDados reads, then vendors, dependents and photo.</summary>
        public override void ToConfirm()
        {
            // A true result ends the save before any database access.
            if (FaltaPreencher())
                return;
            // Password and confirmation are compared exactly as typed, before a customer code is
            // reserved.
            if (txtSenha.Text != txtConfirmaSenha.Text)
            {
                Msg.Warning("A senha e a confirmação não conferem!");
                txtSenha.Select();
                return;
            }

            // An insert takes a new code from GetMaxCodCliente and an update keeps the code in ID.
            // The same codCli keys the CDCLIENTES row and every later save step.
            int codCli = crudTipo == enmCrud.Insert ? GetMaxCodCliente() : ID.ToInt();
            SqlAssistant sa = new SqlAssistant(Global.Dados.db, "CDCLIENTES");
            // Server time is used so DTCADAST and DTALTERACAO match on insert and do not depend on
            // the workstation clock.
            DateTime agora = Global.Dados.db.DateTimeServer();
            // CODCLI and DTCADAST are sent only on insert, so an update keeps the original code
            // and registration date.
            if (crudTipo == enmCrud.Insert)
            {
                sa.AddField("CODCLI", codCli);
                sa.AddField("DTCADAST", enmTypeDateField.DateTime, agora);
            }
            sa.AddField("DTALTERACAO", enmTypeDateField.DateTime, agora);
            // Index 0 is an individual ("F") and any other index a legal entity ("J"), the same
            // split cmbTipoPessoa_SelectedIndexChanged uses.
            sa.AddField("TIPOJURFIS", cmbTipoPessoa.SelectedIndex == 0 ? "F" : "J");
            sa.AddField("CPF", txtcpf.Text);
            sa.AddField("CNPJ", txtCNPJ.Text);
            sa.AddField("RG", txtrg.Text);
            sa.AddField("IE", txtIE.Text);
            sa.AddField("INDIE", cbxIndIE.SelectedIndex + 1);
            sa.AddField("PRODUTOR_RURAL", chkProdRural.Checked);
            sa.AddField("RAZAOSOCIAL", txtRazaoSocial.Text);
            sa.AddField("FANTASIA", txtFantasia.Text);
            // A blank date leaves DTNASC out of the statement, so on update the stored date is not
            // overwritten.
            if (txtDtNasc.Text.Trim() != "")
                sa.AddField("DTNASC", enmTypeDateField.Date, ConvertValue.ToDateTime(txtDtNasc.Text));
            sa.AddField("ENDERECO", txtEndereco.Text);
            sa.AddField("NRCASA", txtNrCasa.Text);
            sa.AddField("NRCASACOBR", txtCobrancaNum.Text);
            sa.AddField("NRCASAENTR", txtEntregaNum.Text);
            sa.AddField("CEP", txtCEP.Text);
            sa.AddField("BAIRRO", txtBairro.Text);
            sa.AddField("ESTADO", cmbUFCliente.Text);
            sa.AddField("CIDADE", cmbMunicipioCliente.Text);
            sa.AddField("COMPLEMENTO", txtComplemento.Text);
            sa.AddField("FONE", txtTelefone1.Text);
            sa.AddField("FONE2", txtTelefone2.Text);
            sa.AddField("CELULAR", txtCelular.Text);
            sa.AddField("FAX", txtFax.Text);
            sa.AddField("CONTATO", txtContato.Text);
            sa.AddField("REFERENCIAENDERECO", txtReferencia.Text);
            sa.AddField("EMAIL", txtEmail.Text);
            sa.AddField("WEBSITE", txtWebSite.Text);
            sa.AddField("OBS", txtObs.Text);
            // A null SelectedValue (no types loaded or none chosen) is stored as 0; CODPAIS below
            // follows the same rule.
            sa.AddField("TIPOCLI", cmbTipoCliente.SelectedValue == null ? 0 : Convert.ToInt32(cmbTipoCliente.SelectedValue));
            // SENHA is written only when something other than empty or the "******" text is typed,
            // so otherwise the stored password is left out of the statement; Criptografa
            // transforms it before it is stored.
            if (txtSenha.Text != "" && txtSenha.Text != "******")
                sa.AddField("SENHA", Criptografa(txtSenha.Text));
            sa.AddField("DOCESTRANGEIRO", txtDocEstrang.Text);
            sa.AddField("ENDCOBR", txtCobrancaEnd.Text);
            sa.AddField("ESTADOCOBR", cmbUFCobranca.Text);
            sa.AddField("COMPLCOBR", txtCobrancaComplemento.Text);
            sa.AddField("CIDADECOBR", cmbMunicipioCobr.Text);
            sa.AddField("CEPCOBR", txtCobrancaCEP.Text);
            sa.AddField("BAIRROCOBR", txtCobrancaBairro.Text);
            sa.AddField("ENDENTRG", txtEntregaEndereco.Text);
            sa.AddField("ESTADOENTRG", cmbUFEntrg.Text);
            sa.AddField("COMPLENTRG", txtEntregaComplemento.Text);
            sa.AddField("CIDADEENTRG", cmbMunicipioEntrg.Text);
            sa.AddField("CEPENTRG", txtEntregaCEP.Text);
            sa.AddField("BAIRROENTRG", txtEntregaBairro.Text);
            sa.AddField("LIMITECRED", txtLimite.AsDecimal);
            sa.AddField("EMPRESA", txtEmpresa.Text);
            sa.AddField("FONEEMPR", txtFoneEmpresa.Text);
            sa.AddField("CARGO", txtCargo.Text);
            sa.AddField("RENDA", txtRenda.AsDecimal);
            sa.AddField("NRCARTAO", txtNrCartao.Text);
            sa.AddField("DATAVALCARD", txtDtValidadeCartao.Text);
            sa.AddField("DIAVCTOFATCARD", txtDiaVctoFaturaCartao.AsInt);
            sa.AddField("INSCRICAO_SUFRAMA", txtNumeroInscricaoSuframa.Text);
            sa.AddField("PERCDESC", txtDesconto.AsDecimal);
            sa.AddField("CODPAIS", cmbPaises.SelectedValue == null ? 0 : Convert.ToInt32(cmbPaises.SelectedValue));
            // Only a DadosZona item gives a zone code; with no zone selected CODZONA is 0.
            sa.AddField("CODZONA", cmbZonaEntrega.SelectedItem is DadosZona ? ((DadosZona)cmbZonaEntrega.SelectedItem).CodZona : 0);
            sa.AddField("BLOQCARTAO", chkBloquearCartao.Checked);
            sa.AddField("BLOQCLI", chkBloquearCliente.Checked);
            sa.AddField("INATIVO", chkInativo.Checked);
            sa.AddField("USAPDA", chkUsarNoPda.Checked);
            sa.AddField("PERMITEBARRAR", chkBarrar.Checked);

            // Update touches only the row whose CODCLI is the code chosen above.
            bool ok = crudTipo == enmCrud.Insert ? sa.Insert() : sa.Update(" WHERE CODCLI = " + codCli.ToString());
            // A failed write returns before ID, the code label or any related table changes.
            if (!ok)
            {
                Msg.Error("Não foi possível gravar o cliente!");
                return;
            }
            // From here ID holds the saved code, so later ID.ToInt() calls (block history,
            // dependents, unlink) use it even after an insert.
            ID.CentralObject = codCli;
            lblCod.Text = codCli.ToString();
            // These steps run only after the CDCLIENTES row exists, since each is keyed by codCli.
            AtualizaNrCartao(codCli);
            GravarVinculoVendedor(codCli);
            GravaDependentes(codCli, ClienteEraInativo);
            // The photo is written only when it changed, an image is present and a customer folder
            // path exists. CreateDirectory does nothing if the folder is already there, and
            // File.Create replaces an existing file. The image is saved as JPEG.
            if (ImageChanged && pbFoto.Image != null && PathDirCliente() != "")
            {
                Directory.CreateDirectory(PathDirCliente());
                using (FileStream foto = File.Create(PathImgCliente()))
                    pbFoto.Image.Save(foto, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            // Called only after every save step, so the base confirmation follows a complete save.
            base.ToConfirm();
        }

        #endregion

        #region Endereço, UF, município

        /// <summary>
        /// Reloads a municipality combo from the state typed in its paired state combo and
        /// upper-cases each name. For example, leaving cmbUFCliente with "SP" refills
        /// cmbMunicipioCliente with that state's municipalities.
        /// </summary>
        private void CarregarControleMunicipio(talsatorCombobox cmbUF, talsatorCombobox cmbMunicipio)
        {
            string atual = cmbMunicipio.Text;
            cmbMunicipio.Items.Clear();
            DataSet ds = Municipios.GetDataSetMunicipios(cmbUF.Text);
            if (ds != null && ds.Tables.Count > 0)
                foreach (DataRow r in ds.Tables[0].Rows)
                    cmbMunicipio.Items.Add(Convert.ToString(r["MUNICIPIO"]).ToUpper());
            cmbMunicipio.Text = atual;
        }

        private void cmbUFCliente_Leave(object sender, EventArgs e) { CarregarControleMunicipio(cmbUFCliente, cmbMunicipioCliente); }

        private void cmbUFEntrg_Leave(object sender, EventArgs e) { CarregarControleMunicipio(cmbUFEntrg, cmbMunicipioEntrg); }

        private void cmbUFCobranca_Leave(object sender, EventArgs e) { CarregarControleMunicipio(cmbUFCobranca, cmbMunicipioCobr); }

        private void cmbPaises_Leave(object sender, EventArgs e)
        {
            // A foreign customer ("EX") gives a foreign document instead of CPF/CNPJ.
            bool brasil = cmbPaises.SelectedValue == null || Convert.ToInt32(cmbPaises.SelectedValue) == 35;
            // A null SelectedValue counts as Brazil, so the foreign document field stays disabled
            // until another country is chosen.
            txtDocEstrang.Enabled = !brasil;
        }

        /// <summary>
        /// Overwrites the target address fields with the main address, whatever they held before.
        /// </summary>
        private void CopiaEndereco(talsatorTextBox endereco, talsatorTextBox num, talsatorTextBox bairro, talsatorTextBox compl, talsatorMaskedTextBox cep, talsatorCombobox uf, talsatorCombobox municipio)
        {
            endereco.Text = txtEndereco.Text;
            num.Text = txtNrCasa.Text;
            bairro.Text = txtBairro.Text;
            compl.Text = txtComplemento.Text;
            cep.Text = txtCEP.Text;
            uf.Text = cmbUFCliente.Text;
            municipio.Text = cmbMunicipioCliente.Text;
        }

        private void btnEntregaCopyEndereco_Click(object sender, EventArgs e)
        {
            CopiaEndereco(txtEntregaEndereco, txtEntregaNum, txtEntregaBairro, txtEntregaComplemento, txtEntregaCEP, cmbUFEntrg, cmbMunicipioEntrg);
        }

        private void btnCobrancaCopyEndereco_Click(object sender, EventArgs e)
        {
            CopiaEndereco(txtCobrancaEnd, txtCobrancaNum, txtCobrancaBairro, txtCobrancaComplemento, txtCobrancaCEP, cmbUFCobranca, cmbMunicipioCobr);
        }

        /// <summary>A delivery or billing address left empty takes the main address.</summary>
        private void CopiaEnderecoCapaParaEntregaCobranca()
        {
            // Only the street field decides: a filled street with a blank CEP or district is not
            // completed from the main address.
            if (txtEntregaEndereco.Text.Trim() == "")
                btnEntregaCopyEndereco_Click(this, EventArgs.Empty);
            if (txtCobrancaEnd.Text.Trim() == "")
                btnCobrancaCopyEndereco_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Control characters such as backspace always pass. Any other key that
        /// EncontraCaracteresInvalidos rejects is dropped by setting Handled.
        /// </summary>
        private void NumeroKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && EncontraCaracteresInvalidos(e.KeyChar))
                e.Handled = true;
        }

        private void txtNrCasa_KeyPress(object sender, KeyPressEventArgs e) { NumeroKeyPress(e); }

        private void txtEntregaNum_KeyPress(object sender, KeyPressEventArgs e) { NumeroKeyPress(e); }

        private void txtCobrancaNum_KeyPress(object sender, KeyPressEventArgs e) { NumeroKeyPress(e); }

        #endregion

        #region Documentos

        /// <summary>
        /// Strips dots, hyphens, slashes, spaces and commas, so a masked "1.2-3" becomes "123"; an
        /// all-mask field becomes empty.
        /// </summary>
        private static string RemoveCaracteres(string texto)
        {
            return texto.Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "").Replace(",", "");
        }

        private void txtcpf_Leave(object sender, EventArgs e)
        {
            // The check runs only when digits remain after stripping. ExisteCPF runs only if
            // Valida_Cpf returns true, and focus returns to the field only when both return true.
            if (RemoveCaracteres(txtcpf.Text).Trim() != "" && Valida_Cpf() && ExisteCPF())
                txtcpf.Select();
        }

        private void txtcnpj_Leave(object sender, EventArgs e)
        {
            // Same short-circuit order as the CPF check: Valida_Cnpj first, then ExisteCNPJ only
            // if it passed.
            if (RemoveCaracteres(txtCNPJ.Text).Trim() != "" && Valida_Cnpj() && ExisteCNPJ())
                txtCNPJ.Select();
        }

        private void txtIE_Leave(object sender, EventArgs e)
        {
            ValidaInscricaoEstadual();
        }

        private void txtRazaoSocial_Leave(object sender, EventArgs e)
        {
            // The trade name is filled from the legal name only while it is blank, so a typed
            // trade name is kept.
            if (txtFantasia.Text.Trim() == "")
                txtFantasia.Text = txtRazaoSocial.Text;
        }

        private void cmbTipoPessoa_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is an individual: CPF and RG are enabled and CNPJ disabled, and the date
            // label switches between birth and foundation.
            bool fisica = cmbTipoPessoa.SelectedIndex == 0;
            txtcpf.Enabled = txtrg.Enabled = fisica;
            txtCNPJ.Enabled = !fisica;
            lblDataNascFund.Text = fisica ? "Data nasc.:" : "Data fund.:";
        }

        /// <summary>The IE indicator: 1 contributor, 2 exempt, 9 not a contributor (index 0, 1, 2).</summary>
        private void CarregarcbxIndIE(int indIE)
        {
            // Items are added only when the combo is empty, so repeated calls never duplicate
            // them.
            if (cbxIndIE.Items.Count == 0)
                cbxIndIE.Items.AddRange(new object[] { "1 - Contribuinte ICMS", "2 - Contribuinte isento", "9 - Não contribuinte" });
            // A stored indicator maps to an index: 2 gives 1, 9 gives 2, and anything else (0
            // included) gives 0.
            cbxIndIE.SelectedIndex = indIE == 2 ? 1 : indIE == 9 ? 2 : 0;
        }

        private void cbxIndIE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing index 1 writes "ISENTO" into the IE field; other choices leave the text as
            // it is.
            if (cbxIndIE.SelectedIndex == 1)
                txtIE.Text = "ISENTO";
        }

        private void chkProdRural_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while the form is loading, so setting the checkbox from stored data does not
            // validate the IE.
            if (!firstTime)
                ValidaInscricaoEstadual();
        }

        private void txtDtNasc_Leave(object sender, EventArgs e)
        {
            // Only dates after today are rejected; today is accepted, and focus returns to the
            // field on rejection.
            if (txtDtNasc.Text.Trim() != "" && ConvertValue.ToDateTime(txtDtNasc.Text) > DateTime.Today)
            {
                Msg.Warning("Data inválida!");
                txtDtNasc.Select();
            }
        }

        private void txtDiaVctoFaturaCartao_Leave(object sender, EventArgs e)
        {
            // Days above 31 are clamped, so 45 becomes 31; lower values are left untouched.
            if (txtDiaVctoFaturaCartao.AsInt > 31)
                txtDiaVctoFaturaCartao.AsInt = 31;
        }

        private void txtLimite_Leave(object sender, EventArgs e)
        {
            // A negative limit is made positive, so -500 becomes 500.
            txtLimite.AsDecimal = Math.Abs(txtLimite.AsDecimal);
        }

        private void btnHelpSped_Click(object sender, EventArgs e)
        {
            SolusApplication.AbrirBrowserLinkSped();
        }

        #endregion

        #region Tipo de cliente

        private void SelecionaTipoCli(int codTipoCli)
        {
            // All customer types are loaded with no ORDER BY; without a result the combo keeps its
            // previous binding.
            DataSet ds = Global.Dados.db.AsDataset("SELECT CODTIPOCLI, DESCRICAO FROM CDTIPOCLIENTE");
            if (ds != null && ds.Tables.Count > 0)
            {
                cmbTipoCliente.DisplayMember = "DESCRICAO";
                cmbTipoCliente.ValueMember = "CODTIPOCLI";
                cmbTipoCliente.DataSource = ds.Tables[0];
                // A nonzero code selects that type after binding; 0 keeps the binding's default
                // row.
                if (codTipoCli != 0) cmbTipoCliente.SelectedValue = codTipoCli;
            }
        }

        private void btnCriarTipoCliente_Click(object sender, EventArgs e)
        {
            using (frmCadSimples f = new frmCadSimples("Tipo de cliente", "CDTIPOCLIENTE", "CODTIPOCLI", "Descrição", "DESCRICAO"))
            {
                // A nonzero code returned by Global.Run rebinds the combo and selects that type; 0
                // leaves it unchanged.
                int cod = Global.Run(f);
                if (cod != 0) SelecionaTipoCli(cod);
            }
        }

        #endregion

        #region Vendedores e dependentes

        /// <summary>
        /// Clears the name on every change so a stale name is not shown next to a new code before
        /// the next lookup.
        /// </summary>
        private void txtCodVendedor_TextChanged(object sender, EventArgs e) { lblNomeVendedor.Text = ""; }

        private void txtCodVendedor_Leave(object sender, EventArgs e)
        {
            // Leaving the field searches only for a nonzero code, while Enter passes the code even
            // when it is 0, the value the search button sends.
            if (txtCodVendedor.AsInt != 0) pesquisaVendedores(txtCodVendedor.AsInt);
        }

        private void txtCodVendedor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) pesquisaVendedores(txtCodVendedor.AsInt);
        }

        private void btnProcuraVendedor_Click(object sender, EventArgs e) { pesquisaVendedores(0); }

        private void btnAdicionarVendedor_Click(object sender, EventArgs e) { AdicionarVendedorLista(); }

        private void adicionarVendedorToolStripMenuItem_Click(object sender, EventArgs e) { AdicionarVendedorLista(); }

        private void RemoverVendedor()
        {
            // Does nothing when no row is selected.
            if (lstVendedores.SelectedIndices.Count == 0)
                return;
            // Assumes lstVendedores lists the vendors in the same order as listaVendedores, so its
            // selected index addresses the right element; the grid is rebuilt right after.
            listaVendedores.RemoveAt(lstVendedores.SelectedIndices[0]);
            PreeencherGridVendedor();
        }

        private void btnRemoverVendedor_Click(object sender, EventArgs e) { RemoverVendedor(); }

        private void removerVendedorToolStripMenuItem_Click(object sender, EventArgs e) { RemoverVendedor(); }

        private void lstVendedores_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete) RemoverVendedor();
        }

        private void txtCodDependente_Leave(object sender, EventArgs e)
        {
            // Same pattern as the vendor code: Leave searches only for a nonzero code, and Enter
            // always searches.
            if (txtCodDependente.AsInt != 0) PesquisaDependente(txtCodDependente.AsInt);
        }

        private void txtCodDependente_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) PesquisaDependente(txtCodDependente.AsInt);
        }

        private void btnPesquisaDependente_Click(object sender, EventArgs e) { PesquisaDependente(0); }

        private void btnAdicionarDependente_Click(object sender, EventArgs e) { AdicionaDependentes(); }

        /// <summary>Undoes this customer's link as a dependent of another one.</summary>
        private void btnRemoverVincCliPrincipal_Click(object sender, EventArgs e)
        {
            if (!Msg.Question("Remover o vínculo com o cliente principal?"))
                return;
            // Takes effect at once, without waiting for ToConfirm, and removes every row where
            // this customer is a dependent.
            Global.Dados.db.ToModify("DELETE FROM CDCLIENTEDEPENDENTE WHERE CODDEPENDENTES = " + ID.ToInt().ToString());
            lblCodClientePrincipal.Text = "";
            lblClientePrincipal.Text = "";
            btnRemoverVincCliPrincipal.Enabled = false;
        }

        #endregion

        #region Bloqueios

        /// <summary>Blocking asks the reason and opens a history row; unblocking closes it (HISTORICOBLOQCLI).</summary>
        private void Bloqueio(CheckBox chk, int tipoBloqueio)
        {
            // A customer not yet saved gets no history row; its checkbox state is saved later by
            // ToConfirm as BLOQCLI or BLOQCARTAO.
            if (crudTipo == enmCrud.Insert)
                return;
            // The customer and block kind are set on bs.Tab before either save path uses them.
            bs.Tab.CODCLI = ID.ToInt();
            bs.Tab.TIPOBLOQUEIO = tipoBloqueio;
            if (chk.Checked)
            {
                string motivo = "";
                // Cancelling the reason prompt unticks the box again and records nothing.
                if (!InputBox.Confirmed("Motivo do bloqueio:", "Bloqueio", ref motivo))
                {
                    chk.Checked = false;
                    return;
                }
                bs.Tab.MOTIVOBLOQUEIO = motivo;
                bs.Save(enmCrud.Insert);
            }
            else
                bs.Save(enmCrud.Update);
            // The flag is written at once: type 1 sets BLOQCARTAO and any other type BLOQCLI, to
            // 'S' when ticked and 'N' otherwise. The history is then reloaded to show the change.
            Global.Dados.db.ToModify("UPDATE CDCLIENTES SET " + (tipoBloqueio == 1 ? "BLOQCARTAO" : "BLOQCLI") + " = " + (chk.Checked ? "'S'" : "'N'") + " WHERE CODCLI = " + ID.ToInt().ToString());
            CarregarHistorico();
        }

        /// <summary>
        /// Wired to Click rather than CheckedChanged, so setting Checked while loading does not
        /// record a block. 0 is the customer block and 1 the card block.
        /// </summary>
        private void chkBloquearCliente_Click(object sender, EventArgs e) { Bloqueio(chkBloquearCliente, 0); }

        private void chkBloquearCartao_Click(object sender, EventArgs e) { Bloqueio(chkBloquearCartao, 1); }

        private void chkInativo_CheckedChanged(object sender, EventArgs e)
        {
            // Warns only after loading, only when the box becomes ticked, and only when the
            // customer has dependents.
            if (!firstTime && chkInativo.Checked && listaDependentes.Count > 0)
                Msg.Information("Os dependentes também serão inativados.");
        }

        #endregion

        #region Teclas, abas, webcam

        private void ProximoCampo(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the next tab stop, including nested controls and wrapping past
            // the last one.
            if (e.KeyCode == Keys.Return)
                SelectNextControl((Control)sender, true, true, true, true);
        }

        private void chkUsarNoPda_KeyDown(object sender, KeyEventArgs e) { ProximoCampo(sender, e); }

        private void chkInativo_KeyDown(object sender, KeyEventArgs e) { ProximoCampo(sender, e); }

        private void chkBloquearCliente_KeyDown(object sender, KeyEventArgs e) { ProximoCampo(sender, e); }

        private void chkBloquearCartao_KeyDown(object sender, KeyEventArgs e) { ProximoCampo(sender, e); }

        private void chkBarrar_KeyDown(object sender, KeyEventArgs e) { ProximoCampo(sender, e); }

        private void tcEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Opening the additional-info tab retries the webcam only while it is not connected.
            if (tcEdit.SelectedTab == tbInfoComp && !zenraTix.connected)
                zenraTix.targetPictureBox(pbWebcam);
        }

        private void btnCapturar_Click(object sender, EventArgs e)
        {
            CapturaImg();
        }

        #endregion
    }

    /// <summary>An item of the delivery-zone combo (CDZONAS).</summary>
    public class DadosZona
    {
        /// <summary>
        /// Holds one delivery zone for cmbZonaEntrega; ToConfirm reads CodZona from the selected
        /// item.
        /// </summary>
        public DadosZona(int codZona, string descricao) { CodZona = codZona; Descricao = descricao; }
        public int CodZona { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// The combo displays ToString, so each item shows its description.
        /// </summary>
        public override string ToString() { return Descricao; }
    }
}

namespace Draberix.Solus.CRUD
{
    /// <summary>A row of CDCLIENTEDEPENDENTE (a customer's dependent and its kind).</summary>
    public class CDCLIENTEDEPENDENTE
    {
        /// <summary>
        /// Plain fields matching the columns that bsCDCLIENTEDEPENDENTE.Save writes.
        /// </summary>
        public int CODCLI;
        public int CODDEPENDENTES;
        public int CODTIPODEPENDENTE;
    }
}

namespace Draberix.Solus
{
    /// <summary>
    /// Persists the dependent link held in Tab through the SqlAssistant passed to the base class.
    /// </summary>
    public class bsCDCLIENTEDEPENDENTE : Draberix.Sql_Assistant.mdlCrud
    {
        public CRUD.CDCLIENTEDEPENDENTE Tab = new CRUD.CDCLIENTEDEPENDENTE();

        public bsCDCLIENTEDEPENDENTE(DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa) : base(adb, asa) { }

        /// <summary>
        /// Open loads nothing; Tab keeps whatever values the caller assigns.
        /// </summary>
        public override void Open(int id) { }

        /// <summary>
        /// Clears sa so fields from an earlier call are not reused, points it at
        /// CDCLIENTEDEPENDENTE and adds the three columns from Tab; the result is what sa.Insert()
        /// returns.
        /// </summary>
        public override bool Save(Draberix.Sql_Assistant.enmCrud tp)
        {
            sa.Clear();
            sa.Table = "CDCLIENTEDEPENDENTE";
            sa.AddField("CODCLI", Tab.CODCLI);
            sa.AddField("CODDEPENDENTES", Tab.CODDEPENDENTES);
            sa.AddField("CODTIPODEPENDENTE", Tab.CODTIPODEPENDENTE);
            return sa.Insert();
        }
    }
}
