using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Solus.EFD.PisCofins;
using Draberix.Solus.EFD.PisCofins.UI.Forms;
using Xunit;

namespace Enterprise.Tests.Efd
{
    /// <summary>
    /// 132's correction screens as GeradorSped shows them (opened as the ERP menu opens it): load a document, correct it,
    /// confirm; the row in DBSOLUS changes and the regenerated EFD file follows.
    /// </summary>
    [Collection("Efd.Globals")]
    public class EfdCorrecaoTests
    {
        static object Campo(object o, string nome)
        {
            return o.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Runs one of the screen's own event handlers, as the user's key or click raises it.</summary>
        static void Evento(object o, string handler, object sender)
        {
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new[] { sender, EventArgs.Empty });
        }

        /// <summary>
        /// Opens GeradorSped as the ERP menu does, shows its correction page, runs the user's steps on it and closes it;
        /// every message box is noted and closed as the user would. Gives the messages shown.
        /// </summary>
        static List<string> NaTela(DatabaseConnection db, string aba, string pagina, string tela, Action<object> passos)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            var msgs = new List<string>();
            Exception erro = null;
            var form = (GeradorSped)Activator.CreateInstance(typeof(GeradorSped), db, Globals.par, 1);
            form.Shown += delegate
            {
                var fecha = new System.Windows.Forms.Timer { Interval = 200 };
                fecha.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                        if (f != form && f.Visible && f.GetType().Name.Contains("MessageBox"))
                        {
                            var texto = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            msgs.Add(texto != null ? (string)texto.GetValue(f) : f.Text);
                            f.Close();
                            return;
                        }
                };
                fecha.Start();
                try
                {
                    ((TabControl)Campo(form, "tcEdit")).SelectedTab = (TabPage)Campo(form, aba);
                    if (pagina != null) ((TabControl)Campo(form, "tabControl1")).SelectedTab = (TabPage)Campo(form, pagina);
                    Application.DoEvents();
                    passos(Campo(form, tela));
                }
                catch (Exception ex) { erro = ex; }
                fecha.Stop();
                form.Close();
            };
            Application.Run(form);
            form.Dispose();
            if (erro != null) throw new Exception("na tela: " + string.Join(" | ", msgs), erro);
            return msgs;
        }

        const string ItemComCstDeSaida = @"
INSERT INTO CDTIPOPRODUTO (CODTIPOPRODUTO, DESCRICAO, VENDE, INATIVO) VALUES (1, 'REVENDA', 'S', 'N');
INSERT INTO fis_tipo_credito_pis_cofins (id_tipo_credito_pis_cofins, cod_tipo_credito_pis_cofins, descricao) VALUES (1, '101', 'ALIQUOTA BASICA');
INSERT INTO fis_base_calculo_credito_pis_cofins (id_base_calculo_credito_pis_cofins, cod_base_calculo_credito_pis_cofins, descricao) VALUES (1, '01', 'AQUISICAO PARA REVENDA');
INSERT INTO fis_nf_agrupamento (id_nf_agrupamento, descricao, obrigatorio_itens, bloco_efd_pis_cofins) VALUES (1, 'COMPRA PARA REVENDA', 'S', 'C');
UPDATE NFENTRADA SET TOTPIS = 0, TOTCOFINS = 0;
UPDATE NFENTRADAITEM SET CSTPIS = 1, CSTCOFINS = 1, CODTIPOPRODUTO = 1, COD_TIPO_CREDITO_PIS = '1', COD_TIPO_CREDITO_COFINS = '1', COD_NAT_BC_CRED_PIS = '1', COD_NAT_BC_CRED_COFINS = '1';
";

        // Job: in "Entrada de Nota" the note without grouping gets one from the combo, and its item with exit CSTs gets the
        // credit CST 50; DBSOLUS keeps both and the regenerated C170 carries the CST.
        [Fact]
        public void CorrigeCstDoItemDaNotaDeEntrada()
        {
            if (File.Exists(EfdTests.Arquivo())) File.Delete(EfdTests.Arquivo());
            var db = EfdTests.NovaBase(EfdTests.Dados + EfdTests.Entrada + ItemComCstDeSaida);
            var msgs = NaTela(db, "tbCorrecao", "tabPage2", "ucCorrecaoEntradaNota1", uc =>
            {
                var id = (Control)Campo(uc, "txtId");
                ((CheckBox)Campo(uc, "chkCapa")).Checked = true;
                id.Text = "1";
                Evento(uc, "btnPesquisa_Click", Campo(uc, "btnPesquisa"));
                var agrupamento = (ComboBox)Campo(uc, "cmbAgrupamento");
                Assert.True(((Control)Campo(uc, "pnlAgrupamento")).Enabled);
                Assert.Equal("COMPRA PARA REVENDA", agrupamento.GetItemText(agrupamento.Items[1]));
                agrupamento.SelectedIndex = 1;
                Evento(uc, "btnConfirma_Click", Campo(uc, "btnConfirma"));
                ((CheckBox)Campo(uc, "chkCapa")).Checked = false;

                ((CheckBox)Campo(uc, "chkItem")).Checked = true;
                id.Text = "1";
                Evento(uc, "btnPesquisa_Click", Campo(uc, "btnPesquisa"));
                Assert.True(((Control)Campo(uc, "pnlCSTPIS")).Enabled);
                Assert.False(((Control)Campo(uc, "pnlPRODUTO")).Enabled);
                ((Control)Campo(uc, "txtIDCSTPIS")).Text = "50";
                Evento(uc, "txtIDCSTPIS_Leave", Campo(uc, "txtIDCSTPIS"));
                ((Control)Campo(uc, "txtIDCSTCOFINS")).Text = "50";
                Evento(uc, "txtIDCSTCOFINS_Leave", Campo(uc, "txtIDCSTCOFINS"));
                Evento(uc, "btnConfirma_Click", Campo(uc, "btnConfirma"));
                Application.DoEvents();
            });
            Assert.Equal(new[] { "O registro foi alterado com êxito!", "O registro foi alterado com êxito!" }, msgs);
            Assert.Equal(1, db.SQL("SELECT id_nf_agrupamento FROM NFENTRADA WHERE IDENF = 1").ToInt());
            Assert.Equal(50, db.SQL("SELECT CSTPIS FROM NFENTRADAITEM WHERE IDENFITENS = 1").ToInt());

            Exception erro;
            EfdTests.Gerar(db, out erro);
            Assert.Null(erro);
            Assert.Contains("|C170|1|20|FEIJAO 1KG|6,00|UN|60,00|0|||1102||||||||||||||50|60,00|1,6500|||0,99|50|60,00|7,6000|||4,56||", File.ReadAllLines(EfdTests.Arquivo()));
            EfdTests.LimpaCst();
        }
        // Job: in "Emissão de Nota" the issued note's item with entry CSTs gets the exit CST 01 through the CST searches
        // and is confirmed; NFFATITEM keeps it and the regenerated C170 of the sale carries it.
        [Fact]
        public void CorrigeCstDoItemDaNotaEmitida()
        {
            if (File.Exists(EfdTests.Arquivo())) File.Delete(EfdTests.Arquivo());
            var db = EfdTests.NovaBase(EfdTests.Dados + EfdTests.Entrada + @"
INSERT INTO CDTIPOPRODUTO (CODTIPOPRODUTO, DESCRICAO, VENDE, INATIVO) VALUES (1, 'REVENDA', 'S', 'N');
UPDATE NFFATITEM SET CSTPIS = 50, CSTCOFINS = 50, CODTIPOPRODUTO = 1;");
            var msgs = NaTela(db, "tbCorrecao", "tabPage3", "ucCorrecaoEmissaoNota1", uc =>
            {
                ((Control)Campo(uc, "txtItemID")).Text = "1";
                Evento(uc, "btnItemPesquisa_Click", Campo(uc, "btnItemPesquisa"));
                var cstPis = (Draberix.Solus.EFD.PisCofins.UI.Controls.ucBuscaComposta)Campo(uc, "ucBuscaItemCSTPIS");
                var cstCofins = (Draberix.Solus.EFD.PisCofins.UI.Controls.ucBuscaComposta)Campo(uc, "ucBuscaItemCSTCOFINS");
                Assert.True(cstPis.Enabled && cstCofins.Enabled);
                Assert.True(cstPis.Pesquisa("1"));
                Assert.True(cstCofins.Pesquisa("1"));
                Evento(uc, "ToConfirm", Campo(uc, "btnConfirmarAlteracoes"));
                Application.DoEvents();
            });
            Assert.Equal(new[] { "O registro foi alterado com êxito!" }, msgs);
            Assert.Equal(1, db.SQL("SELECT CSTPIS FROM NFFATITEM WHERE IDNFFATITEM = 1").ToInt());

            Exception erro;
            EfdTests.Gerar(db, out erro);
            Assert.Null(erro);
            Assert.Contains("|C170|1|10|ARROZ 5KG|4,00|UN|100,00|0|||5102||||||||||||||01||1,6500|||0|01||7,6000|||0||", File.ReadAllLines(EfdTests.Arquivo()));
            EfdTests.LimpaCst();
        }
        // Job: in "Emissão de Nota" the product type is typed into its search box and Enter pressed: the text is looked up
        // as the type's code, so "2-1" is no type and "1" shows REVENDA.
        [Fact]
        public void BuscaTipoDeProdutoPeloTextoDigitado()
        {
            var db = EfdTests.NovaBase(EfdTests.Dados + @"
INSERT INTO CDTIPOPRODUTO (CODTIPOPRODUTO, DESCRICAO, VENDE, INATIVO) VALUES (1, 'REVENDA', 'S', 'N');");
            var descricoes = new List<string>();
            var msgs = NaTela(db, "tbCorrecao", "tabPage3", "ucCorrecaoEmissaoNota1", uc =>
            {
                var tipo = (Draberix.Solus.EFD.PisCofins.UI.Controls.ucBuscaComposta)Campo(uc, "ucBuscaTipoProduto");
                var texto = (TextBox)Campo(tipo, "txtPesquisa");
                foreach (var digitado in new[] { "2-1", "1" })
                {
                    texto.Text = digitado;
                    tipo.GetType().GetMethod("txt_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tipo, new object[] { texto, new KeyEventArgs(Keys.Return) });
                    Application.DoEvents();
                    descricoes.Add(tipo.Description);
                }
            });
            Assert.Equal(new[] { "Tipo do produto não encontrado!" }, msgs);
            Assert.Equal(new[] { "", "REVENDA" }, descricoes);
        }
        // Job: in "Venda PDV" a sold item without CSTs is loaded, given CST 01 for PIS and COFINS and confirmed;
        // VDAPDVITEM keeps them.
        [Fact]
        public void CorrigeCstDoItemDaVendaPdv()
        {
            var db = EfdTests.NovaBase(EfdTests.Dados + @"
INSERT INTO CDTIPOPRODUTO (CODTIPOPRODUTO, DESCRICAO, VENDE, INATIVO) VALUES (1, 'REVENDA', 'S', 'N');
INSERT INTO CDOPERADORES (CODOPER, NOME) VALUES (3, 'CAIXA 1');
INSERT INTO VDAPDV (IDVDAPDV, CODLOJA, CODPDV, CODOPER, COO, DTEMISSAO, DTMOVTO, CANCELADO, VLRTOTAL) VALUES (7, 1, 1, 3, 1001, '2024-01-12', '2024-01-12', 'N', 50);
INSERT INTO VDAPDVITEM (IDVDAPDVITEM, IDVDAPDV, CODBARRA, QTDE, PRECOVENDA, TOTALITEM, PERCPIS, PERCCOFINS, CANCELADO, DESCRICAO, UNIDADE, CODPROD, CODTIPOPRODUTO) VALUES (70, 7, '7890000000010', 2, 25, 50, 1.65, 7.6, 'N', 'ARROZ 5KG', 'UN', 10, 1);");
            var msgs = NaTela(db, "tbCorrecao", "tbvpdv", "ucCorrecaoVendaPDV1", uc =>
            {
                ((Control)Campo(uc, "txtID")).Text = "70";
                Evento(uc, "btnBuscaID_Click", Campo(uc, "btnBuscaID"));
                Assert.True(((Control)Campo(uc, "pnlCSTPIS")).Enabled);
                Assert.False(((Control)Campo(uc, "pnlPRODUTO")).Enabled);
                ((Control)Campo(uc, "txtIDCSTPIS")).Text = "1";
                Evento(uc, "txtIDCSTPIS_Leave", Campo(uc, "txtIDCSTPIS"));
                ((Control)Campo(uc, "txtIDCSTCOFINS")).Text = "1";
                Evento(uc, "txtIDCSTCOFINS_Leave", Campo(uc, "txtIDCSTCOFINS"));
                Evento(uc, "btnConfirmar_Click", Campo(uc, "btnConfirmar"));
                Application.DoEvents();
            });
            Assert.Equal(new[] { "O registro foi alterado com êxito!" }, msgs);
            Assert.Equal("1|1|10|UN", db.SQL("SELECT CAST(CSTPIS AS VARCHAR(9)) + '|' + CAST(CSTCOFINS AS VARCHAR(9)) + '|' + CAST(CODPROD AS VARCHAR(9)) + '|' + UNIDADE FROM VDAPDVITEM WHERE IDVDAPDVITEM = 70").ToString());
            EfdTests.LimpaCst();
        }
        // Job: "Identifica ECF" gives the PDV's sales of a period the ECF that issued them (model and serial number).
        [Fact]
        public void IdentificaEcfDasVendasDoPdv()
        {
            var db = EfdTests.NovaBase(@"
INSERT INTO CDECFS (IDECF, MARCA, MODELO, NUMSERIE, NUMECF, INATIVO) VALUES (2, 'BEMATECH', 'MP-4000 TH FI', 'BE091210100011220001', 1, 'N');
INSERT INTO PARAM_PDV (PDV) VALUES (1);
INSERT INTO VDAPDV (IDVDAPDV, CODLOJA, CODPDV, COO, TIPO, CODMOVIMENTO, DTMOVTO, CANCELADO) VALUES (7, 1, 1, 1001, 1, 100, '2024-01-12', 'N');
INSERT INTO VDAPDV (IDVDAPDV, CODLOJA, CODPDV, COO, TIPO, CODMOVIMENTO, DTMOVTO, CANCELADO) VALUES (8, 1, 1, 1002, 1, 100, '2024-02-01', 'N');");
            var msgs = NaTela(db, "tbIdentificaEcf", null, "ucDeterminaEcf3", uc =>
            {
                ((DateTimePicker)Campo(uc, "dtDe")).Value = new DateTime(2024, 1, 1);
                ((DateTimePicker)Campo(uc, "dtPara")).Value = new DateTime(2024, 1, 31);
                ((Control)Campo(uc, "txtIdEcf")).Text = "2";
                Evento(uc, "txtIdEcf_Leave", Campo(uc, "txtIdEcf"));
                ((Control)Campo(uc, "txtIdPdv")).Text = "1";
                Evento(uc, "txtIdPdv_Leave", Campo(uc, "txtIdPdv"));
                Evento(uc, "btnAdicionar_Click", Campo(uc, "btnAdicionar"));
                Assert.Equal(1, ((ListView)Campo(uc, "lstAlteracoes")).Items.Count);
                Evento(uc, "btnConfirma_Click", Campo(uc, "btnConfirma"));
                Application.DoEvents();
            });
            Assert.Equal(new[] { "Atualização concluída" }, msgs);
            Assert.Equal("BE091210100011220001", db.SQL("SELECT NUMSERIEECF FROM VDAPDV WHERE IDVDAPDV = 7").ToString());
            Assert.Equal("", db.SQL("SELECT ISNULL(NUMSERIEECF, '') FROM VDAPDV WHERE IDVDAPDV = 8").ToString());
        }
        // Job: the register validation of a run finds fill errors; the step's "Exibir Relatório" shows them in the
        // fill-error report (Reports\SQLSERVER\Erros_Preenchimento_PIS_COFINS.dll, built with 132) through the stand-in.
        [Fact]
        public void ErrosDePreenchimentoNoRelatorio()
        {
            string rel = Path.Combine(Application.StartupPath, "Reports", "SQLSERVER", "Erros_Preenchimento_PIS_COFINS.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(rel));
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(EfdCorrecaoTests).Assembly.Location), "Reports", "SQLSERVER", "Erros_Preenchimento_PIS_COFINS.dll"), rel, true);
            var db = EfdTests.NovaBase(EfdTests.Dados + "UPDATE CDCLIENTES SET CNPJ = '11.111.111/1111-11';");
            System.Data.DataTable linhas = null;
            try
            {
                var msgs = NaTela(db, "tbGeneral", null, "ucProcessos", p =>
                {
                    var form = ((Control)p).FindForm();
                    Assert.False((bool)form.GetType().GetMethod("ValidarIntegridadeDadosBase", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null }));
                    var uc = ((Control)p).Controls[0];
                    Evento(uc, "btnAbrirRelatorio_Click", Campo(uc, "btnAbrirRelatorio"));
                    var janela = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Erros_Preenchimento_PIS_COFINS");
                    linhas = (System.Data.DataTable)((DataGridView)janela.Controls[0].Controls[0].Controls[0]).DataSource;
                    janela.Close();
                });
                Assert.Equal(new[] { "Existem erros no cadastro base, deseja exibir o relatório?" }, msgs);
            }
            finally { Directory.Delete(Path.GetDirectoryName(rel), true); }
            Assert.Contains(linhas.Rows.Cast<System.Data.DataRow>(), r => (int)r["ID"] == 5 && r["CAMPOSINVALIDO"].ToString().Contains("CNPJ"));
        }
    }
}
