/*
 * Validates and links a client record on the client edit form. FaltaPreencher gathers
 * required-field and document checks into ValidadeField objects and returns true when something
 * blocks saving. The other methods handle lookups and persistence for CPF/CNPJ duplicates, the
 * card number, the photo path and webcam capture, and the salesperson and dependent links.
 * Salespeople and dependents live in the in-memory lists listaVendedores and listaDependentes,
 * which the grids redraw from. GravarVinculoVendedor and GravaDependentes then write those lists
 * to the database by deleting every link row for the client and inserting the current list again.
 */
#region Using

using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Controls;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Forms;
using Draberix.Functions;
using Draberix.Models;
using Draberix.Resources.Functions;
using Draberix.Security;
using Draberix.Solus.Comanda;
using Draberix.Solus.CRUD;
using Draberix.Solus.Data;
using Draberix.Solus.MovEstoque;
using Draberix.Solus.Param;
using Draberix.Solus.SolusEtiqueta.Functions;
using Draberix.Solus.SolusEtiqueta.View;
using ZenraTix;
using Draberix.Solus.dbControls;
using Draberix.Sql_Assistant;
using Control = System.Windows.Forms.Control;

#endregion

namespace Draberix.Solus
{
    public partial class frmCliente : mdlBaseEdit
    {
        /// <summary>
        /// Returns true when saving must stop. Checks that are only registered with Add take effect
        /// when Exec runs, so the CPF, CNPJ, IE and foreign-document entries from the first block
        /// are reported by the first Exec, together with the main address fields. If Valida_Cpf or
        /// Valida_Cnpj already failed, result is true, neither Exec runs and the method returns
        /// true without showing the list.
        /// </summary>
        private bool FaltaPreencher()
        {
            #region Inicializar variáveis

            var cv = new ValidadeField();
            bool result = false;

            #endregion

            #region Verifica informações iniciais

            // Clients with UF "EX" skip the CPF, CNPJ and IE checks entirely and are only required
            // to have a foreign document.
            if (cmbUFCliente.Text.ToUpper() != "EX")
            {
                // When a document error message is pending, CPF and CNPJ count as missing only if
                // the field's original text is empty and the control is enabled, so a disabled
                // field is never reported.
                if (MsgErroDocumento != "")
                {
                    cv.Add(this.txtcpf, " * CPF",
                        ((txtcpf.OriginalText == "") && (txtcpf.Enabled)));

                    cv.Add(this.txtCNPJ, " * CNPJ",
                        ((txtCNPJ.OriginalText == "") && (txtCNPJ.Enabled)));
                }
                
                // The flag is the negation of ValidaInscricaoEstadual, so the entry is reported
                // when the IE does not fit the selected UF.
                cv.Add(this.txtIE, " * Inscrição Estadual inválida para esta UF!",
                    (!ValidaInscricaoEstadual()));

                #region Valida cnpj

                // Index 1 of cmbTipoPessoa is the CNPJ case and index 0 the CPF case, so at most
                // one of these two blocks assigns result.
                if ((cmbTipoPessoa.SelectedIndex == 1))
                {
                    if ((!cmbUFCliente.Text.ToUpper().Equals("EX")) ||
                        (!txtCNPJ.Text.ToUpper().Equals("99.999.999/9999-99")))
                    {
                        // Valida_Cnpj returns false on an invalid CNPJ, so result becomes true and
                        // the later Exec calls are skipped.
                        result = !Valida_Cnpj();
                    }
                }

                #endregion

                #region Valida Cpf

                if (cmbTipoPessoa.SelectedIndex == 0)
                {
                    if ((!cmbUFCliente.Text.ToUpper().Equals("EX")) ||
                        (!txtcpf.Text.ToUpper().Equals("999.999.999-99")))
                    {
                        result = !Valida_Cpf();
                    }
                }

                #endregion

                #region Trata exceção para IE

                // Normalizes variants of the exempt marker, such as lower case, to exactly
                // "ISENTO" when RemoveCaracteres plus upper-casing yields "ISENTO", so the next
                // comparison and the saved value use one spelling.
                if (RemoveCaracteres(txtIE.Text).ToUpper() == "ISENTO")
                    txtIE.Text = "ISENTO";

                if (txtIE.Text != "ISENTO")
                {
                    // The duplicate search runs only for a non-empty, non-exempt IE on an active
                    // client, so inactive clients may share an IE.
                    if (!String.IsNullOrEmpty(txtIE.Text) && (!chkInativo.Checked))
                    {
                        // Strips '-', '.', ' ' and '/' from the stored IE before comparing it with
                        // the typed IE after RemoveCaracteres. For example, a stored "123.456-78"
                        // compares as "12345678". This client's own code and inactive clients are
                        // excluded, and a CODCLI above zero means another active client already
                        // holds the IE.
                        int aux = Global.Dados.db.SQL
                            (@" SELECT CODCLI FROM CDCLIENTES WHERE " +
                             @" REPLACE(REPLACE(REPLACE(REPLACE(IE,'-',''),'.',''),' ',''),'/','') = " +
                             Global.Dados.dbu.QuotedStr(RemoveCaracteres(txtIE.Text)) + @" " +
                             @" AND CODCLI <> '" + lblCod.Text + "' AND INATIVO = 'N'")
                            .ToInt();

                        if (aux > 0)
                        {
                            cv.Add(this.txtIE, " * Inscrição Estadual já existente!", true);
                        }
                    }
                }

                #endregion
            }
            else
            {
                #region Valida Doc. Estrangeiro

                // An empty foreign document and a short one get different messages. For example,
                // "AB12" (length 4) gets the minimum-length message, while "AB123" passes.
                if (txtDocEstrang.TextLength == 0)
                {
                    cv.Add(txtDocEstrang, " * Doc. Estrangeiro", true);
                }
                else if (txtDocEstrang.TextLength < 5)
                {
                    cv.Add(txtDocEstrang, " * Doc. Estrangeiro deve ter no mínimo 5 caracteres!", true);
                }

                #endregion
            }

            #endregion

            // Runs only when neither document validation failed, and reports the document entries
            // above together with the main address fields in one Exec.
            if (!result)
            {
                cv.Add(this.txtRazaoSocial, " * Razão Social", (txtRazaoSocial.Text == ""));

                #region Valida Dados Principais

                cv.Add(cmbUFCliente, " * (UF)", (cmbUFCliente.Text.Trim() == ""));
                cv.Add(cmbMunicipioCliente, " * Município", (cmbMunicipioCliente.Text.Trim() == ""));
                cv.Add(txtEndereco, " * Endereço ", (txtEndereco.Text == ""));
                cv.Add(txtNrCasa, " * Número do endereço", (txtNrCasa.Text == ""));
                cv.Add(txtBairro, " * Bairro", (txtBairro.Text == ""));
                cv.Add(cmbTipoCliente, " * Tipo de cliente", (cmbTipoCliente.SelectedItem == null));
                // The password mismatch is registered on both fields. Only the first entry carries
                // the message, while the second only flags the confirmation control.
                cv.Add(this.txtSenha, " * Senha não confere!", (txtSenha.Text != txtConfirmaSenha.Text));
                cv.Add(this.txtConfirmaSenha, (txtSenha.Text != txtConfirmaSenha.Text));

                // The same ValidadeField is then replaced with a fresh one, so the second Exec
                // reports only the delivery and billing fields and not this list again.
                result = cv.Exec(@"Falta preencher: ", false, true);
                cv = new ValidadeField();

                #endregion
            }

            if (!result)
            {
                #region Valida Endereço de entrega se estiver diferente da capa
                // Called before the delivery and billing checks, so whatever it writes into those
                // fields is what gets validated next.
                CopiaEnderecoCapaParaEntregaCobranca();

                cv.Add(this.cmbUFEntrg, " * (UF) do endereço de entrega", (cmbUFEntrg.Text.Trim() == ""));
                cv.Add(this.cmbMunicipioEntrg, " * Município do endereço de entrega", (cmbMunicipioEntrg.Text.Trim() == ""));
                cv.Add(this.txtEntregaBairro, " * Bairro do endereço de entrega", (txtEntregaBairro.Text == ""));
                cv.Add(this.txtEntregaEndereco, " * Endereço de entrega", (txtEntregaEndereco.Text == ""));
                cv.Add(this.txtEntregaNum, " * Número do endereço de entrega", (txtEntregaNum.Text == ""));

                #endregion

                #region Valida Endereço de cobrança se estiver diferente da capa

                cv.Add(this.cmbUFCobranca, " * (UF) do endereço de cobrança", (cmbUFCobranca.Text.Trim() == ""));
                cv.Add(this.cmbMunicipioCobr, " * Município do endereço de cobrança", (cmbMunicipioCobr.Text.Trim() == ""));
                cv.Add(this.txtCobrancaBairro, " * Bairro do endereço de cobrança", (txtCobrancaBairro.Text == ""));
                cv.Add(this.txtCobrancaEnd, " * Endereço de cobrança", (txtCobrancaEnd.Text == ""));
                cv.Add(this.txtCobrancaNum, " * Número do endereço de cobrança", (txtCobrancaNum.Text == ""));
                #endregion

                // The result of this second Exec becomes the method's result when the first batch
                // passed.
                result = cv.Exec(@"Falta preencher: ", false, true);
            }

            return result;
        }

        /// <summary>
        /// Does nothing when CodCli is null. Any exception is logged and not rethrown, so saving
        /// the client continues.
        /// </summary>
        private void AtualizaNrCartao(object CodCli)
        {
            try
            {
                if (CodCli != null)
                {
                    // The general parameters are opened before CartaUsaCodigoCliente is read, so
                    // the flag reflects the stored setting.
                    par.Geral.Open();

                    // The card number is set to the client code only when that parameter is on and
                    // the card field was left blank. For example, client 150 with an empty card
                    // gets NRCARTAO '150'.
                    if ((par.Geral.CartaUsaCodigoCliente) && (txtNrCartao.Text == ""))
                    {
                        Global.Dados.db.ToModify(
                            @"UPDATE CDCLIENTES SET NRCARTAO = '" + CodCli.ToString() +
                            @"' WHERE CODCLI = '" + CodCli.ToString() + @"'");
                    }
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao atualizar o número do cartão! \nSrc: " + e.Source, e);
            }
        }

        /// <summary>
        /// Returns the value produced by the CDCLIENTES/CODCLI generator, or 0 when the call
        /// throws; the error is logged.
        /// </summary>
        private int GetMaxCodCliente()
        {
            int codcli = 0;
            try
            {
                codcli = (Global.Dados.dbu.GeneratorID("CDCLIENTES",
                    "CODCLI", enmTypeGenerator.Writing));
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao retornar a última primary key da tabela <CDCLIENTES>! \nSrc: " + e.Source, e);
            }
            return codcli;
        }

        /// <summary>
        /// Disposing releases the bitmap's resources, and clearing the reference keeps the
        /// PictureBox from drawing an image that has already been disposed.
        /// </summary>
        private void LimparImagem()
        {
            if (pbFoto.Image != null)
            {
                pbFoto.Image.Dispose();
                pbFoto.Image = null;
            }
        }

        /// <summary>
        /// Builds the photo file path from the given folder, or from PARAM_GERAL when no folder is
        /// passed. A trailing backslash is ensured and "CODCLI(code).jpg" is appended. For example,
        /// "C:\img" with lblCod "42" gives "C:\img\CODCLI(42).jpg". It returns "" when the folder
        /// is blank or any step throws.
        /// </summary>
        private string PathImgCliente(string path_img_clientes = null)
        {
            try
            {
                string path = string.IsNullOrEmpty(path_img_clientes)
                                  ? Global.Dados.db.SQL(@"SELECT PATH_IMG_CLIENTES FROM PARAM_GERAL").ToString()
                                  : path_img_clientes;

                if ((!string.IsNullOrEmpty(path)) && (!string.IsNullOrWhiteSpace(path)))
                {
                    if (path[path.Length - 1] != '\\') path += @"\";

                    int cod = ConvertValue.ToInt(lblCod.Text);

                    path += @"CODCLI(" + cod.ToString() + ").jpg";
                    return path;
                }
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the configured photo folder with a trailing backslash, using the same rules as
        /// PathImgCliente but without a file name; it returns "" on a blank setting or an
        /// exception.
        /// </summary>
        private string PathDirCliente()
        {
            try
            {
                string path = Global.Dados.db.SQL(@"SELECT PATH_IMG_CLIENTES FROM PARAM_GERAL").ToString();

                if ((!string.IsNullOrEmpty(path)) && (!string.IsNullOrWhiteSpace(path)))
                {
                    if (path[path.Length - 1] != '\\') path += @"\";
                    return path;
                }
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns false only when the CNPJ_Errado parameter is on, the field's original text is
        /// not empty and ValidCNPJ rejects the text. In that case it warns, clears the field and
        /// puts focus back on it. With the parameter off, or on an exception, it returns true.
        /// </summary>
        private bool Valida_Cnpj()
        {
            #region Valida CNPJ

            bool result = true;

            try
            {
                if (par.Geral.CNPJ_Errado)
                {
                    if (txtCNPJ.OriginalText != "")
                    {
                        result = Functions.Utils.ValidCNPJ(txtCNPJ.Text);
                    }

                    if (!result)
                    {
                        Msg.Warning("CNPJ Inválido!");
                        txtCNPJ.Text = "";
                        txtCNPJ.Select();
                    }
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao validar CNPJ! \nSrc:" + e.Source, e);
            }

            #endregion

            return result;
        }

        /// <summary>
        /// Same rule as Valida_Cnpj for the CPF field: validation is gated by CPF_Errado, an empty
        /// original text counts as valid, and on rejection the field is cleared and focused.
        /// </summary>
        private bool Valida_Cpf()
        {
            #region Valida CPF

            var result = true;
            try
            {
                if (par.Geral.CPF_Errado)
                {
                    if (txtcpf.OriginalText != "")
                    {
                        result = Functions.Utils.ValidCPF(txtcpf.Text);
                    }

                    if (!result)
                    {
                        Msg.Warning("CPF Inválido!");
                        txtcpf.Text = "";
                        txtcpf.Select();
                    }
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao validar CPF! \nSrc: " + e.Source, e);
            }

            #endregion

            return result;
        }

        /// <summary>
        /// Looks for another client with the same CPF text, excluding the current ID. On a match it
        /// informs the user, clears and focuses the field and returns true. An empty field, no
        /// match or an exception returns false.
        /// </summary>
        private bool ExisteCPF()
        {
            bool result = false;
            try
            {
                if (txtcpf.OriginalText == "")
                {
                    return false;
                }

                string a = txtcpf.Text;
                string b = Global.Dados.db.SQL(@"SELECT CPF FROM CDCLIENTES WHERE CPF = " +
                                               Global.Dados.dbu.QuotedStr(a) +
                                               " AND CODCLI <> " + ID.ToInt()).ToString();
                // The comparison is against the formatted text exactly as stored, so the same CPF
                // saved with different formatting would not match.
                if (b == txtcpf.Text)
                {
                    Msg.Information("Cpf já cadastrado!");
                    txtcpf.Text = "";
                    txtcpf.Select();
                    return true;
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao verificar se o CPF já existe! \nSrc: " + e.Source, e);
            }
            return result;
        }

        /// <summary>
        /// Same duplicate check as ExisteCPF, applied to the CNPJ column and field.
        /// </summary>
        private bool ExisteCNPJ()
        {
            bool result = false;
            try
            {
                if (txtCNPJ.OriginalText == "")
                {
                    return false;
                }

                string a = txtCNPJ.Text;
                string b = Global.Dados.db.SQL(@"SELECT CNPJ FROM CDCLIENTES WHERE CNPJ = " +
                                               Global.Dados.dbu.QuotedStr(a) + " AND CODCLI <> " +
                                               ID.ToInt()).ToString();
                if (b == txtCNPJ.Text)
                {
                    Msg.Information("CNPJ já cadastrado!");
                    txtCNPJ.Text = "";
                    txtCNPJ.Select();
                    return true;
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao verificar se o CNPJ já existe! \nSrc: " + e.Source, e);
            }
            return result;
        }

        #region Webcam

        /// <summary>
        /// The previous image is released before the new frame is grabbed into pbFoto, and
        /// ImageChanged is raised before the grab. A failed capture shows a warning and logs the
        /// error.
        /// </summary>
        private void CapturaImg() // Captura a imagem
        {
            try
            {
                LimparImagem();
                ImageChanged = true;
                zenraTix.grabFrame(pbFoto);
            }
            catch (Exception e)
            {
                Msg.Warning("Erro ao capturar imagem!");
                Global.logEv.Save("Erro ao capturar imagem! \nSrc: " + e.Source, e);
            }
        }

        #endregion

        /// <summary>
        /// Returns the password unchanged except for the Criptografy.Crypto call, so whatever that
        /// routine produces is what this method yields.
        /// </summary>
        private string Criptografa(string Pwd)
        {
            string s = Criptografy.Crypto(Pwd);
            return s;
        }

        #region Dependentes

        /// <summary>
        /// Reloads the active dependent types into listaTiposDependentes and then into the combo.
        /// The list is cleared only when the query returns rows, so an empty result keeps the
        /// previous types and combo items.
        /// </summary>
        private void EncontrarTipoDependente()
        {
            try
            {
                DataSet info = Global.Dados.db.AsDataset(
                    @"SELECT * FROM CDTIPODEPENDENTE WHERE INATIVO = 'N'");
                if (info.Tables.Count > 0 && info.Tables[0].Rows.Count > 0)
                {
                    listaTiposDependentes.Clear();
                    for (int i = 0; i < info.Tables[0].Rows.Count; i++)
                    {
                        listaTiposDependentes.Add(
                            new TiposDependente(ConvertValue.ToInt("CODTIPODEPENDENTE", i, info),
                                                ConvertValue.ToString("DESCRICAO", i, info)));
                    }

                    AdicionaTipoDependentesCombo();
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao encontrar tipo do dependente! \nSrc: " + e.Source, e);
            }
        }

        /// <summary>
        /// Rebuilds cmbTipoDependente from listaTiposDependentes and selects the first type, so a
        /// dependent can be added without an explicit choice. A null or empty list leaves the combo
        /// untouched.
        /// </summary>
        private void AdicionaTipoDependentesCombo()
        {
            try
            {
                if (listaTiposDependentes != null && listaTiposDependentes.Count > 0)
                {
                    cmbTipoDependente.Items.Clear();
                    foreach (TiposDependente typeDependente in listaTiposDependentes)
                    {
                        cmbTipoDependente.Items.Add(typeDependente);
                    }

                    cmbTipoDependente.SelectedIndex = 0;
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao adicionar tipo de dependente! \nSrc:" + e.Source, e);
            }
        }

        /// <summary>
        /// Returns true for a key character that is not an ASCII letter or digit, so the caller can
        /// reject it. Character codes 8 and 13 (backspace and carriage return) are always allowed.
        /// The pattern is tested against a one-character string, so the {1,6} quantifier only ever
        /// sees one character.
        /// </summary>
        private bool EncontraCaracteresInvalidos(char entrada)
        {
            bool result = false;
            try
            {
                string validar = "[a-zA-Z0-9]{1,6}";
                Regex objPadrao = new Regex(validar);

                if ((entrada != 8) && (entrada != 13))
                {
                    if (!(objPadrao.IsMatch(entrada.ToString())))
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao encontrar caracteres inválidos! \nSrc: " + e.Source, e);
            }
            return result;
        }

        #endregion

        #region Vendedor

        /// <summary>
        /// Replaces the client's salesperson links. Every CDCLIENTEVENDEDOR row for codCli is
        /// deleted, and one row is inserted per entry of listaVendedores. The inserts happen only
        /// if the delete call reports success, so a failed delete leaves the old links in place.
        /// </summary>
        private void GravarVinculoVendedor(int codCli)
        {
            try
            {
                if (Global.Dados.db.ToModify
                    (@"DELETE FROM CDCLIENTEVENDEDOR WHERE CODCLI = '" + codCli.ToString() + @"'"))
                {
                    for (int i = 0; i < listaVendedores.Count; i++)
                    {
                        // The shared sa builder is cleared for each row, so fields from the
                        // previous insert are not carried into the next one.
                        Global.Dados.sa.Clear();
                        Global.Dados.sa.Table = "CDCLIENTEVENDEDOR";
                        Global.Dados.sa.AddField("CODVENDEDOR", listaVendedores[i].CodVendedor);
                        Global.Dados.sa.AddField("CODCLI", codCli);
                        Global.Dados.sa.Insert("CODCLIVEND");
                    }
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao gravar vinculo do cliente com o vendedor! \nSrc:" + e.Source, e);
            }
        }

        /// <summary>
        /// Adds the code and name currently shown in txtCodVendedor and lblNomeVendedor, as filled
        /// by pesquisaVendedores, to listaVendedores and redraws the grid. The duplicate check runs
        /// before the empty check, and nothing is written to the database here.
        /// </summary>
        private void AdicionarVendedorLista()
        {
            try
            {
                bool existeVendedor = listaVendedores.Exists(v => v.CodVendedor == txtCodVendedor.AsInt);
                if (existeVendedor)
                {
                    Msg.Information("Já existe um vínculo entre este cliente e vendedor!");
                    txtCodVendedor.Clear();
                    txtCodVendedor.Select();
                    return;
                }

                if (txtCodVendedor.Text == null || txtCodVendedor.Text == "")
                {
                    Msg.Information("Informe um código de vendedor!");
                    txtCodVendedor.Select();
                    return;
                }

                Vendedores newVendedor = new Vendedores();
                newVendedor.CodVendedor = txtCodVendedor.AsInt;
                newVendedor.NomeVendedor = lblNomeVendedor.Text;
                listaVendedores.Add(newVendedor);

                PreeencherGridVendedor();
                txtCodVendedor.Clear();
                txtCodVendedor.Select();
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao adicionar vendedor na lista! \nSrc: " + e.Source, e);
            }
        }

        /// <summary>
        /// With cod 0, a search dialog opens and the confirmed row's ID becomes the code;
        /// cancelling leaves 0, which clears the field. A non-zero code is looked up to fill the
        /// code and name and move focus to the add button. An unknown code warns and clears the
        /// field.
        /// </summary>
        private void pesquisaVendedores(int cod)
        {
            try
            {
                string sql = @" SELECT CV.CODVENDEDOR, CL.NOME FROM " +
                             @" CDVENDEDORES CV LEFT OUTER JOIN CDCOLABORADORES CL " +
                             @" ON CV.IDCDCOLABORADORES = CL.IDCDCOLABORADORES ";

                if (cod == 0)
                {
                    AdvancedQuery frm = new AdvancedQuery(Global.Dados.db, "CDVENDEDORES", "FINDVENDEDOR");
                    frm.Sql = sql;

                    frm.Table = "CDVENDEDORES";
                    frm.AddColumn("Cód.Vendedor", "CODVENDEDOR", 120);
                    frm.AddColumn("Nome", "NOME", 300);
                    if (frm.Confirmed())
                        cod = frm.ID.ToInt();
                }

                if (cod != 0)
                {
                    DataSet info = Global.Dados.db.AsDataset(sql + " WHERE CV.CODVENDEDOR = '" + cod.ToString() + "'");
                    if (info.Tables[0].Rows.Count > 0)
                    {
                        txtCodVendedor.AsInt = ConvertValue.ToInt("CODVENDEDOR", info);
                        lblNomeVendedor.Text = ConvertValue.ToString("NOME", info);
                        btnAdicionarVendedor.Select();
                    }
                    else
                    {
                        Msg.Warning("Não existe um vendedor cadastrado com este código!");
                        txtCodVendedor.Clear();
                        txtCodVendedor.Select();
                    }
                }
                else
                {
                    txtCodVendedor.Clear();
                    txtCodVendedor.Select();
                }
            }
            catch (Exception e)
            {
                Msg.Error("Ocorreu uma falha ao realizar esta pesquisa!\nUm log de erro será gerado!");
                Global.logEv.Save("Ocorreu um erro ao pesquisar o vendedor! \nSrc: " + e.Source, e);
            }
        }

        /// <summary>
        /// Appends the client's saved salespeople to listaVendedores without clearing it first. A
        /// new record uses the code from GetMaxCodCliente, and an existing record uses its ID. The
        /// WHERE on VD.INATIVO also drops links whose salesperson row has no match, because that
        /// column is then null.
        /// </summary>
        private void CarregarVendedoresLista()
        {
            try
            {
                int cod = 0;
                if (StatusForm == enmStatusForm.fsNew)
                {
                    cod = GetMaxCodCliente();
                }
                else
                {
                    cod = ID.ToInt();
                }

                DataSet info = Global.Dados.db.AsDataset(
                    @" SELECT CV.CODVENDEDOR, VD.IDCDCOLABORADORES, CL.NOME FROM " +
                    @" CDCLIENTEVENDEDOR CV LEFT OUTER JOIN CDVENDEDORES VD " +
                    @" ON (CV.CODVENDEDOR = VD.CODVENDEDOR) " +
                    @" LEFT OUTER JOIN CDCOLABORADORES CL " +
                    @" ON (VD.IDCDCOLABORADORES = CL.IDCDCOLABORADORES) " +
                    @" WHERE CV.CODCLI = '" + cod.ToString() + "' AND VD.INATIVO = 'N' ");

                if ((info.Tables.Count > 0) && (info.Tables[0].Rows.Count > 0))
                {
                    for (int i = 0; i < info.Tables[0].Rows.Count; i++)
                    {
                        Vendedores newVendedor = new Vendedores();
                        newVendedor.CodVendedor = ConvertValue.ToInt("CODVENDEDOR", i, info);
                        newVendedor.NomeVendedor = ConvertValue.ToString("NOME", i, info);

                        listaVendedores.Add(newVendedor);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao carregar a lista de vendedores! \nSrc:" + e.Source, e);
            }
        }

        /// <summary>
        /// Rebuilds the columns and rows from listaVendedores, so the grid rows follow the list
        /// order.
        /// </summary>
        private void PreeencherGridVendedor()
        {
            try
            {
                lstVendedores.Clear();
                lstVendedores.AddColumn("Cód. Vendedor", 120);
                lstVendedores.AddColumn("Nome", 425);

                if (listaVendedores.Count > 0)
                {
                    for (int i = 0; i < listaVendedores.Count; i++)
                    {
                        lstVendedores.AddItems(new String[]
                                                   {
                                                       listaVendedores[i].CodVendedor.ToString(),
                                                       listaVendedores[i].NomeVendedor,
                                                   });
                    }
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao preencher a lista de vededores! \nSrc: " + e.Source, e);
            }
        }

        #endregion

        #region CRUD Dependentes

        /// <summary>
        /// Uses the selected grid row's index directly as the index into listaDependentes, which
        /// holds only because preeencheGridDependente adds rows in list order.
        /// </summary>
        private void RemoverDependente()
        {
            try
            {
                if (lstDependentes.SelectedItems.Count <= 0)
                {
                    Msg.Information("Selecione um dependente para remover!");
                    lstDependentes.Select();
                    return;
                }

                int index = lstDependentes.SelectedIndices[0];

                // Removing an inactive dependent offers to reactivate that client, and answering
                // yes writes INATIVO false to its CDCLIENTES row at once. The entry is removed
                // from the list either way, and the link itself is only deleted when
                // GravaDependentes rewrites the links.
                if (listaDependentes[index].Inativo)
                {
                    if (Msg.Question("Removendo o dependente " + Global.Dados.dbu.QuotedStr(listaDependentes[index].NomeDependente) + " poderá existir a necessidade de torná-lo ativo.\r\nDeseja mudar o seu status para ativo?"))
                    {
                        Global.Dados.sa.Clear();
                        Global.Dados.sa.Table = "CDCLIENTES";
                        Global.Dados.sa.AddField("INATIVO", false);
                        Global.Dados.sa.Update(" WHERE CODCLI = " + listaDependentes[index].CodDependente.ToString());
                    }
                }

                listaDependentes.RemoveAt(index);
                preeencheGridDependente();
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao remover dependente da lista! \nSrc: " + e.Source, e);
            }
        }

        /// <summary>
        /// Checks run in order: the dependent is already in this list, it is already linked to any
        /// client in the database, the field is empty, no types are loaded, or no type is selected.
        /// Each failure shows a message, clears the input and returns. On success the entry is
        /// added with the selected type and the type combo goes back to its first item.
        /// </summary>
        private void AdicionaDependentes()
        {
            try
            {
                bool existeVendedor = listaDependentes.Exists(d => d.CodDependente == txtCodDependente.AsInt);
                if (existeVendedor)
                {
                    Msg.Information("Este cliente já é dependente. Favor verificar!");
                    txtCodDependente.Clear();
                    txtCodDependente.Select();
                    lblDescricaoDepedente.Text = "";
                    return;
                }

                // Counts saved links for this code under any client, so one client can be a
                // dependent of only one holder. Links already saved for the current client also
                // count here.
                if (Global.Dados.db.SQL("SELECT COUNT(*) FROM CDCLIENTEDEPENDENTE WHERE CODDEPENDENTES = " + txtCodDependente.AsInt.ToString()).ToInt() > 0)
                {
                    Msg.Information("Este cliente já é dependente de outro cliente. Favor verificar!");
                    txtCodDependente.Text = "";
                    lblDescricaoDepedente.Text = "";
                    txtCodDependente.Select();
                    return;
                }

                if (txtCodDependente.Text == null || txtCodDependente.Text == "")
                {
                    Msg.Information("Informe um cliente!");
                    txtCodDependente.Text = "";
                    lblDescricaoDepedente.Text = "";
                    txtCodDependente.Select();
                    return;
                }

                if (cmbTipoDependente.Items.Count == 0)
                {
                    Msg.Information("Não existem tipos de dependentes cadastrados!");
                    txtCodDependente.Text = "";
                    lblDescricaoDepedente.Text = "";
                    txtCodDependente.Select();
                    return;
                }

                if (cmbTipoDependente.SelectedIndex == -1)
                {
                    Msg.Information("É necessário selecionar um tipo de dependente!");
                    txtCodDependente.Text = "";
                    lblDescricaoDepedente.Text = "";
                    txtCodDependente.Select();
                    return;
                }

                Dependentes newDependente = new Dependentes();
                newDependente.CodDependente = txtCodDependente.AsInt;
                newDependente.NomeDependente = lblDescricaoDepedente.Text;
                if (((TiposDependente)cmbTipoDependente.Items[cmbTipoDependente.SelectedIndex]) != null)
                {
                    newDependente.TipoDependente = (TiposDependente)cmbTipoDependente.Items[cmbTipoDependente.SelectedIndex];
                }

                listaDependentes.Add(newDependente);

                preeencheGridDependente();
                txtCodDependente.Clear();
                txtCodDependente.Select();
                lblDescricaoDepedente.Text = "";

                if (cmbTipoDependente.Items.Count > 0)
                {
                    cmbTipoDependente.SelectedIndex = 0;
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao adicionar dependente na lista! \nSrc: " + e.Source, e);
            }
        }

        /// <summary>
        /// Columns and rows are recreated from listaDependentes on each call; the last column shows
        /// "S" or "N" from Inativo.
        /// </summary>
        private void preeencheGridDependente()
        {
            try
            {
                lstDependentes.Clear();
                lstDependentes.AddColumn("Cód. Cliente", 95);
                lstDependentes.AddColumn("Nome", 260);
                lstDependentes.AddColumn("Tipo do dependente", 120);
                lstDependentes.AddColumn("Inativo", 65);

                if (listaDependentes.Count > 0)
                {
                    for (int i = 0; i < listaDependentes.Count; i++)
                    {
                        lstDependentes.AddItems(new String[]
                                                    {
                                                        listaDependentes[i].CodDependente.ToString(),
                                                        listaDependentes[i].NomeDependente,
                                                        listaDependentes[i].TipoDependente.DESCRICAO,
                                                        listaDependentes[i].Inativo ? "S" : "N"
                                                    });
                    }
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao preencher grid de dependentes! \nSrc: " + e.Source, e);
            }
        }

        /// <summary>
        /// With cod 0, the dependent search dialog lists only active clients other than the current
        /// one; a confirmed row supplies the code. The current client is rejected explicitly.
        /// Otherwise the code fills the field and the name is read from RAZAOSOCIAL, or a warning
        /// clears the input when no active client has that code.
        /// </summary>
        private void PesquisaDependente(int cod)
        {
            var sql = "SELECT CODCLI, RAZAOSOCIAL, FANTASIA, CNPJ, CPF, NRCARTAO FROM CDCLIENTES";

            if (cod == 0)
            {
                string filter = " INATIVO = 'N'  AND CODCLI <> " + lblCod.Text;

                AdvancedQuery frm = new AdvancedQuery(Global.Dados.db, "CDCLIENTES", "PESQUISADEPENDENTES");
                frm.AditionalFilter = filter;
                frm.Sql = sql;
                frm.AddColumn("Código", "CODCLI", 90);
                frm.AddColumn("Razão Social", "RAZAOSOCIAL", 240);
                frm.AddColumn("Fantasia", "FANTASIA", 240);
                frm.AddColumn("Cnpj", "CNPJ", 120);
                frm.AddColumn("Cpf", "CPF", 120);
                frm.AddColumn("Núm. Cartão", "NRCARTAO", 120);
                if (frm.Confirmed())
                    cod = frm.ID.ToInt();
            }

            if (cod != 0)
            {
                if (cod.ToString() == lblCod.Text)
                {
                    Msg.Information("Não é permitido inserir o próprio cliente como seu dependente!");
                    txtCodDependente.Select();
                }
                else
                {
                    string strSql = sql +
                                    " WHERE CODCLI = " + cod.ToString() + " AND INATIVO = 'N'";

                    DataSet info = Global.Dados.db.AsDataset(strSql);

                    if ((info.Tables.Count != 0) && (info.Tables[0].Rows.Count > 0))
                    {
                        txtCodDependente.Text = cod.ToString();
                        lblDescricaoDepedente.Text = ConvertValue.ToString("RAZAOSOCIAL", info);
                        cmbTipoDependente.Select();
                    }
                    else
                    {
                        Msg.Warning("Cliente não encontrado!");
                        txtCodDependente.Clear();
                        lblDescricaoDepedente.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the dependent links for codCli. It reads the client's current INATIVO, deletes
        /// all its CDCLIENTEDEPENDENTE rows and inserts one per list entry with its type. If
        /// INATIVO differs from estavaInativo, every listed dependent is set to the same status
        /// after an information message.
        /// </summary>
        private void GravaDependentes(int codCli, bool estavaInativo)
        {
            try
            {
                bool inativo = Global.Dados.db.SQL(@" SELECT INATIVO FROM CDCLIENTES WHERE CODCLI = " + codCli.ToString()).ToBool();
                Global.Dados.db.ToModify(@" DELETE FROM CDCLIENTEDEPENDENTE WHERE CODCLI = " + codCli.ToString());

                // estavaInativo is the status the caller held before saving. Comparing it with the
                // freshly read value detects whether this save activated or inactivated the
                // client. For example, false before and true now means the dependents are
                // inactivated.
                var mudou = (inativo != estavaInativo);

                for (int i = 0; i < listaDependentes.Count; i++)
                {
                    Global.Dados.sa.Clear();
                    bsCDCLIENTEDEPENDENTE dep = new bsCDCLIENTEDEPENDENTE(Global.Dados.db, Global.Dados.sa);
                    dep.Tab.CODCLI = codCli;
                    dep.Tab.CODDEPENDENTES = listaDependentes[i].CodDependente;
                    dep.Tab.CODTIPODEPENDENTE = listaDependentes[i].TipoDependente.CODTIPODEPENDENTE;
                    dep.Save(enmCrud.Insert);
                }
                //INATIVAR OU ATIVAR DEPENDENTES
                if (mudou)
                {
                    if (listaDependentes.Count > 0)
                    {
                        string status = !inativo ? "ativados" : "inativados";
                        status = "Os dependentes serão " + status;

                        Msg.Information(status);

                        for (int i = 0; i < listaDependentes.Count; i++)
                        {
                            Global.Dados.sa.Clear();
                            Global.Dados.sa.Table = "CDCLIENTES";
                            Global.Dados.sa.AddField("INATIVO", inativo);
                            bool result = Global.Dados.sa.Update(" WHERE CODCLI = " + listaDependentes[i].CodDependente.ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao gravar lista de dependentes! \nSrc: " + e.Source, e);
            }
        }

        #endregion
    }
}
