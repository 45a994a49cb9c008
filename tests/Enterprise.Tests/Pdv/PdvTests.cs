using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Draberix.Automacao.TEF.Classes;
using Draberix.Framework.Data;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using PDV.BL;
using PDV.DL;
using PDV.DL.Tabelas;
using Xunit;

namespace Enterprise.Tests.Pdv
{
    /// <summary>
    /// The till's jobs through its business layer (183) and PDV_DAO (184) on a local Firebird
    /// database made from database/dbpdv.sql, wired as FrmMain/FrmSplashScreen wire them. The
    /// screens (182, WPF) do not run here: each test makes the calls its screen makes.
    /// </summary>
    [Collection("Pdv serial")]
    public class PdvTests : IDisposable
    {
        private readonly List<string> mensagens = new List<string>();
        private readonly string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string nomeCache = Akavache.BlobCache.ApplicationName;
        private readonly System.Globalization.CultureInfo cultura = System.Threading.Thread.CurrentThread.CurrentCulture;

        /// <summary>As the splash does: error handler, local database from pdvconfig values, DAO, ids.</summary>
        private void AbrePdv(string nome)
        {
            string file = Enterprise.Tests.Framework.FirebirdDatabase.Create(nome);
            DatabaseConnection db = new DatabaseConnection("FIREBIRD", "127.0.0.1", file, "SYSDBA", "masterkey");
            foreach (string comando in File.ReadAllText(Schema()).Split(';'))
                if (comando.Contains("CREATE TABLE"))
                    db.ExecuteNonQuery(comando);

            FNC.DefinirTrataErro();
            ArquivoConfigPdv config = new ArquivoConfigPdv
            {
                LocalDbProviderName = "FIREBIRD", LocalDbHostName = "127.0.0.1", LocalDbName = file,
                LocalDbUserName = "SYSDBA", LocalDbPassword = bsSeguranca.Encriptar("masterkey")
            };
            Assert.True(FNC.TentarConectarDbLocal(config));
            config.CodigoPdv = "001";
            bsPdv.ArqConfigPdv = config;
            // The movement queue (Akavache stand-in) goes to a folder of these tests.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "enterprise-pdv-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id));
            Akavache.BlobCache.ApplicationName = "DraberixPdv8";
            FNC.InstanciarDAO();
            PDV_DAO.GeraID = FNC.GenerateID;
            bsPdv.REFERENCIA_ExibirTelaMsg11 = msgs => mensagens.AddRange(msgs);

            bsPdv.Pdv = new CadPdv { IdEmpresa = 1, CodPdv = "001" };
            bsPdv.Parametros = new ParamPdv();
            bsPdv.OperadorCaixa = new CadOperadorCaixa { IdOperador = 7 };
        }

        /// <summary>A product as the ERP sends it to the till: product, barcode and its taxation.</summary>
        private static void CadastraProduto(string codBarra, decimal preco)
        {
            bsPdv.dbLocal.ExecuteNonQuery("insert into cad_produto (id_empresa, id_produto, descricao, und_venda, vlr_preco_venda, pesavel, embalagem, separa_unidade, solicita_num_serie, solicita_num_receita, solicita_cliente, permite_fraciona, vende_pelo_total, tributado_iss) values (1, 10, 'ARROZ 1KG', 'UN', " + preco.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", 0, 0, 0, 0, 0, 0, 1, 0, 0)");
            bsPdv.dbLocal.ExecuteNonQuery("insert into cad_produto_codbarra (id_empresa, id_produto, cod_barra, principal) values (1, 10, '" + codBarra + "', 1)");
            bsPdv.dbLocal.ExecuteNonQuery("insert into cad_produto_tributacao (id_empresa, id_produto, cod_tot_parcial, cod_tributacao, cod_cfop, cod_ncm) values (1, 10, 'F1', '060', '5405', '10063021')");
        }

        /// <summary>FrmVenda: the scanned barcode opens the sale (header row) and sells the item (item row).</summary>
        private BsVenda VendeItem(string nome)
        {
            LigaTelaVenda(nome);
            CadastraProduto("7891000100103", 5.25m);
            BsVenda venda = new BsVenda { CodBarra = "7891000100103", Qtde = 2 };
            bsPdv.VendaPdv = venda;
            Assert.True(venda.VendeProdutoPDV(false, false, false), string.Join("|", mensagens));
            return venda;
        }

        /// <summary>The screen callbacks FrmMain hands to the BL, the company and the opening; Dispose clears them.</summary>
        private void LigaTelaVenda(string nome)
        {
            AbrePdv(nome);
            FNC.DefinirLog();
            bsPdv.REFERENCIA_SetaGridHoraOperVenda = (hora, oper, venda) => { };
            bsPdv.REFERENCIA_AtualizaVendaUI = () => bsPdv.VendaPdv.vlr_subtotal = bsPdv.VendaPdv.listaProd.FindAll(p => !p.Inativo).Sum(p => p.produto.VlrBruto);
            bsPdv.REFERENCIA_SetaVendedor_UI = nome2 => { };
            bsPdv.REFERENCIA_AtualizaGridVolumeSubtotal = (idx, cancelado, desconto, obs) => { };
            bsPdv.REFERENCIA_ExibirTelaProcesso = (titulo, msgs) => { };
            bsPdv.REFERENCIA_FechaTelaProcesso = () => { };
            bsPdv.Empresa = new CadEmpresa { IdEmpresa = 1 };
            bsPdv.AberturaCx = new AberturaCaixa { IdEmpresa = 1, Codpdv = "001", IdOperadorCaixa = 7, DataMovto = DateTime.Today };
            Status.CaixaFechado = false;
            Status.VendaTotalizada = false;
        }

        public void Dispose()
        {
            bsPdv.REFERENCIA_SetaGridHoraOperVenda = null;
            bsPdv.REFERENCIA_AtualizaVendaUI = null;
            bsPdv.REFERENCIA_SetaVendedor_UI = null;
            bsPdv.REFERENCIA_AtualizaGridVolumeSubtotal = null;
            bsPdv.REFERENCIA_ExibirTelaProcesso = null;
            bsPdv.REFERENCIA_FechaTelaProcesso = null;
            bsPdv.REFERENCIA_ExibirTelaPermissaoOperador = null;
            bsPdv.REFERENCIA_ExibirTelaPermissaoOperador3 = null;
            bsPdv.REFERENCIA_ExibirTelaJustificativaCancelamento = null;
            bsPdv.REFERENCIA_PedeValor5 = null;
            bsPdv.REFERENCIA_ExibirTelaPergunta = null;
            bsPdv.REFERENCIA_ExibirTelaMsg1 = null;
            bsPdv.REFERENCIA_GravarErroExibirTela2 = null;
            bsPdv.REFERENCIA_ExibirTelaMsg6 = null;
            bsPdv.REFERENCIA_ExibirTelaMsg7 = null;
            bsPdv.REFERENCIA_IdentificaConsumidor = null;
            FNC.SetaFrmPagamentoDisplayTL_UI = null;
            Status.ModoTreinamentoAtivo = false;
            bsPdv.TECBLO = null;
            bsPdv.ECFBLO = null;
            bsPdv.TEFBLO = null;
            bsPdv.DUALBLO = null;
            bsPdv.ListImpDual = null;
            bsPdv.Log = null;
            bsPdv.ArqConfigPdv = null;
            bsPdv.dbLegacy = null;
            bsPdv.dbLegacyComanda = null;
            bsPdv.dbServer = null;
            bsPdv.dbu = null;
            bsPdv.SqlAst = null;
            bsPdv.par = null;
            bsPdv.FProd = null;
            bsPdv.paramCouvertConsumacao = null;
            Status.ConectadoServidor = false;
            bsPdv.SATBLO = null;
            bsPdv.NFCEBLO = null;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            Akavache.BlobCache.ApplicationName = nomeCache;
            Form rolo = Application.OpenForms["FrmEmulador"];
            if (rolo != null)
                rolo.Dispose();
            Status.EmProcessoVenda = false;
            if (bsPdv.VendaPdv != null)
                FNC.CupomAberto(false);
        }

        private static string Schema([CallerFilePath] string src = "")
        {
            return Path.Combine(Path.GetDirectoryName(src), "../../../database/dbpdv.sql");
        }

        /// <summary>
        /// Opening (FrmAbertFechCaixa with FrmSuprimento): the opening float is a suprimento, the
        /// opening row points at it, and AberturaCx is reloaded from the stored row.
        /// </summary>
        [Fact]
        public void AbreCaixaComSuprimentoInicial()
        {
            AbrePdv("pdv_abertura");
            DateTime agora = FNC.RetornaDataHoraSistema();
            pdv_suprimento suprimento = new pdv_suprimento
            {
                cod_pdv = "001", data_movto = agora, datahora_emissao = agora, datahora_insercao = agora,
                datahora_alteracao = agora, id_empresa = 1, id_operador_caixa = 7, vlr_total = 100m
            };
            int idSuprimento;
            Assert.True(bsPdv.PDVDAO.InsereSuprimento(suprimento, out idSuprimento));
            Assert.True(bsPdv.PDVDAO.InsereSuprimentoPgto(new pdv_suprimento_pgto { id_pdv_suprimento = idSuprimento, id_empresa = 1, id_forma_pgto = 1, valor = 100m, datahora_emissao = agora, datahora_insercao = agora, datahora_alteracao = agora }));

            pdv_abertura_caixa abertura = new pdv_abertura_caixa
            {
                cod_pdv = "001", data_movto = agora, datahora_emissao = agora, datahora_insercao = bsPdv.PDVDAO.RetornaDataHoraBd(),
                datahora_alteracao = agora, id_empresa = 1, id_operador_caixa = 7, id_pdv_suprimento = idSuprimento
            };
            int idAbertura;
            Assert.True(bsPdv.PDVDAO.InsereAberturaCaixa(abertura, out idAbertura));
            Assert.True(idAbertura > 0);

            pdv_abertura_caixa ultima = bsPdv.PDVDAO.CarregaUltimaAberturaCaixa("001");
            Assert.Equal(idAbertura, ultima.id_pdv_abertura_caixa);
            Assert.Equal(idSuprimento, ultima.id_pdv_suprimento);
            Assert.Equal(7, ultima.id_operador_caixa);
        }

        /// <summary>
        /// A till that is closed refuses the scanned item with its own message, before any lookup.
        /// </summary>
        [Fact]
        public void CaixaFechadoRecusaVenda()
        {
            AbrePdv("pdv_fechado");
            Status.CaixaFechado = true;
            try
            {
                BsVenda venda = new BsVenda { CodBarra = "7891000100103", Qtde = 1 };
                bsPdv.VendaPdv = venda;
                Assert.False(venda.VendeProdutoPDV(false, false, false));
                Assert.Contains("O Caixa está fechado.", mensagens);
            }
            finally
            {
                Status.CaixaFechado = false;
            }
        }

        /// <summary>
        /// Sangria (FrmSangria) and suprimento (FrmSuprimento): the header takes its id from
        /// SYS_TABLE_CONTROL and the payment-form row is linked to it.
        /// </summary>
        [Fact]
        public void SangriaESuprimento()
        {
            AbrePdv("pdv_sangria");
            DateTime agora = FNC.RetornaDataHoraSistema();
            pdv_sangria sangria = new pdv_sangria
            {
                cod_pdv = "001", data_movto = agora, datahora_emissao = agora, datahora_insercao = agora,
                datahora_alteracao = agora, id_empresa = 1, id_operador_caixa = 7, vlr_total = 30m, obs = "troco"
            };
            Assert.True(bsPdv.PDVDAO.InsereSangria(ref sangria));
            Assert.True(sangria.id_pdv_sangria > 0);
            Assert.True(bsPdv.PDVDAO.InsereSangriaPgto(new pdv_sangria_pgto { id_pdv_sangria = sangria.id_pdv_sangria, id_empresa = 1, id_forma_pgto = 1, valor = 30m, datahora_emissao = agora, datahora_insercao = agora, datahora_alteracao = agora }));

            int idSuprimento;
            Assert.True(bsPdv.PDVDAO.InsereSuprimento(new pdv_suprimento { cod_pdv = "001", data_movto = agora, datahora_emissao = agora, datahora_insercao = agora, datahora_alteracao = agora, id_empresa = 1, id_operador_caixa = 7, vlr_total = 20m }, out idSuprimento));
            Assert.True(bsPdv.PDVDAO.InsereSuprimentoPgto(new pdv_suprimento_pgto { id_pdv_suprimento = idSuprimento, id_empresa = 1, id_forma_pgto = 1, valor = 20m, datahora_emissao = agora, datahora_insercao = agora, datahora_alteracao = agora }));

            Assert.Equal(30m, bsPdv.dbLocal.GetDataSet("select sum(p.valor) from pdv_sangria s inner join pdv_sangria_pgto p on s.id_pdv_sangria = p.id_pdv_sangria where s.cod_pdv = '001'").GetCell<decimal>(0));
            Assert.Equal(20m, bsPdv.dbLocal.GetDataSet("select sum(p.valor) from pdv_suprimento s inner join pdv_suprimento_pgto p on s.id_pdv_suprimento = p.id_pdv_suprimento where s.cod_pdv = '001'").GetCell<decimal>(0));
        }

        /// <summary>
        /// Closing (FrmAbertFechCaixa.GravaFechamento): the header with the totals, then one row per
        /// payment form under its id; the last closing is read back by the till code.
        /// </summary>
        [Fact]
        public void FechaCaixaComTotaisPorForma()
        {
            AbrePdv("pdv_fechamento");
            DateTime agora = FNC.RetornaDataHoraSistema();
            pdv_fech_caixa fechamento = new pdv_fech_caixa
            {
                cod_pdv = "001", datahora_emissao = agora, datahora_insercao = agora, data_movto = agora, id_empresa = 1,
                id_operador_caixa = 7, vlr_abertura = 100m, vlr_total_sangria = 30m, vlr_total_suprimento = 20m, vlr_total_venda = 15.5m
            };
            int idFechamento;
            Assert.True(bsPdv.PDVDAO.InsereFechCaixa(fechamento, out idFechamento));
            int idPgto;
            Assert.True(bsPdv.PDVDAO.InsereFechCaixaPgto(new pdv_fech_caixa_pgto { id_pdv_fech_caixa = idFechamento, id_empresa = 1, id_forma_pgto = 1, vlr_calculado = 105.5m, vlr_informado = 105.5m, vlr_total_venda_forma = 15.5m, datahora_emissao = agora, datahora_insercao = agora, datahora_alteracao = agora }, out idPgto));

            pdv_fech_caixa ultimo = bsPdv.PDVDAO.CarregaUltimoFechamentoCaixa("001");
            Assert.Equal(idFechamento, ultimo.id_pdv_fech_caixa);
            Assert.Equal(15.5m, ultimo.vlr_total_venda);
            Assert.Equal(105.5m, bsPdv.dbLocal.GetDataSet("select vlr_informado from pdv_fech_caixa_pgto where id_pdv_fech_caixa = " + idFechamento).GetCell<decimal>(0));
        }

        /// <summary>
        /// A barcode no product carries is refused with the code and the lookup's message, and
        /// nothing is sold.
        /// </summary>
        [Fact]
        public void CodigoDeBarrasDesconhecidoRecusado()
        {
            AbrePdv("pdv_barra");
            Status.CaixaFechado = false;
            Status.VendaTotalizada = false;
            BsVenda venda = new BsVenda { CodBarra = "7890000000000", Qtde = 1 };
            bsPdv.VendaPdv = venda;
            Assert.False(venda.VendeProdutoPDV(false, false, false));
            Assert.Contains("7890000000000", mensagens);
            Assert.Empty(venda.listaProd);
        }

        /// <summary>
        /// A sale (FrmVenda, then FrmPagamento.FecharCupom and FinalizaVenda): the scanned barcode
        /// opens the sale and stores the item, the cash payment and the closed header are written.
        /// With no fiscal device (training mode) FecharCupom prints the internal order on the DUAL emulator.
        /// </summary>
        [Fact]
        public void VendaEmDinheiro()
        {
            Status.ModoTreinamentoAtivo = true;
            BsVenda venda = VendeItem("pdv_venda");
            Assert.Equal(10.5m, venda.vlr_subtotal);

            venda.FormasList.Add(new _FormaPGTO { CodForma = 1, Descricao = "DINHEIRO", ValorPago = 20m, ValorForma = 10.5m, DataHoraEmissao = DateTime.Now, CondPagto = new MdCondicaoPgto() });
            Assert.True(venda.GravaVendaCf());
            foreach (Produto prod in venda.listaProd)
                Assert.True(venda.AtualizaItemVenda(prod));
            venda.GravaPgtoVenda(venda.FormasList, false);

            Assert.Equal(10.5m, bsPdv.dbLocal.GetDataSet("select vlr_total from pdv_venda_cf where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<decimal>(0));
            Assert.Equal(2m, bsPdv.dbLocal.GetDataSet("select qtde from pdv_venda_cf_item where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<decimal>(0));
            Assert.Equal(10.5m, bsPdv.dbLocal.GetDataSet("select vlr_pago from pdv_venda_cf_pgto where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<decimal>(0));

            bsPdv.Pdv.UsaDual = true;
            bsPdv.Pdv.ItDual = "EMULADOR";
            bsPdv.DUALBLO = new BsDual();
            bsPdv.DUALBLO.CarregarDriver(bsPdv.Pdv.ItDual);
            FNC.SetaFrmPagamentoDisplayTL_UI = texto => { };
            bsPdv.Parametros.MsgCabecalhoNf = "MERCADO TESTE";
            bsPdv.Parametros.MsgRodapeNf = "";
            venda.Valores.Pagar = 10.5m;
            venda.coo = FNC.ModoTreinamentoRetornaNumeroCupom();
            FNC.ModoTreinamentoAtualizaCoo(venda.coo);
            FNC.ImprimeVendaModoTreinamento(new List<string> { "OBRIGADO" });
            string papel = Application.OpenForms["FrmEmulador"].Controls["papel"].Text;
            Assert.Contains("PEDIDO INTERNO", papel);
            Assert.Contains("Numero: " + venda.coo, papel);
            Assert.Contains("001 7891000100103 ARROZ 1KG", papel);
            Assert.Contains("TOTAL PEDIDO R$", papel);
            Assert.Contains(9.5m.ToString("#,##0.00"), papel);
        }

        /// <summary>
        /// An NFC-e till (FrmVenda → VendeProdutoPDV, NFCEBLO.ValidaProduto) sells an item whose CFOP is
        /// 5403, one of those the validation's own message lists as accepted.
        /// </summary>
        [Fact]
        public void VendaNfceComCfop5403()
        {
            LigaTelaVenda("pdv_nfce_cfop");
            CadastraProduto("7891000100103", 5.25m);
            bsPdv.dbLocal.ExecuteNonQuery("update cad_produto_tributacao set cod_cfop = '5403', cod_tributacao = '60'");
            bsPdv.Pdv.UsaNFCE = true;
            bsPdv.NFCEBLO = new bsNfce();
            bsPdv.REFERENCIA_ExibirTelaMsg1 = (titulo, msgs) => mensagens.AddRange(msgs);
            BsVenda venda = new BsVenda { CodBarra = "7891000100103", Qtde = 2 };
            bsPdv.VendaPdv = venda;
            Assert.True(venda.VendeProdutoPDV(false, false, false), string.Join("|", mensagens));
            Assert.Single(venda.listaProd);
        }

        /// <summary>
        /// Imported orders paid with renegotiated forms (FrmPagamento → GravaPgtoVenda): the forms are
        /// spread over the orders, each order gets exactly its value, and a form left once every order
        /// is paid is still saved.
        /// </summary>
        [Fact]
        public void FormasRenegociadasRepartidasEntrePedidos()
        {
            BsVenda venda = VendeItem("pdv_pedidos");
            venda.Pedidos = new List<Pedido> { new Pedido { CodPedido = 1, VlrBruto = 10m }, new Pedido { CodPedido = 2, VlrBruto = 5m } };
            foreach (decimal valor in new[] { 12m, 1m, 2m, 0.5m })
                venda.FormasList.Add(new _FormaPGTO { CodForma = 1, Descricao = "DINHEIRO", ValorPago = valor, ValorForma = valor, DataHoraEmissao = DateTime.Now, CondPagto = new MdCondicaoPgto() });
            Assert.True(venda.GravaVendaCf());
            venda.GravaPgtoVenda(venda.FormasList, true);

            Assert.Equal(10m, bsPdv.listaDadosFormaImpRenegociadas.Where(d => d.CodPedido == 1).Sum(d => d.VlrForma));
            Assert.Equal(5m, bsPdv.listaDadosFormaImpRenegociadas.Where(d => d.CodPedido == 2).Sum(d => d.VlrForma));
            Assert.Equal(4, bsPdv.dbLocal.GetDataSet("select count(*) from pdv_venda_cf_pgto where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<int>(0));
        }

        /// <summary>
        /// Salesperson, customer and promotion (FrmVendedor sets VendaPdv.Vendedor, FrmPedeCliente calls
        /// GBL.PedeCliBanco with the typed CPF, the product lookup takes the running promotion): the item
        /// sells at the promotional price under the salesperson, and the sale row names the customer.
        /// </summary>
        [Fact]
        public void VendaComVendedorClienteEPromocao()
        {
            LigaTelaVenda("pdv_vend_cli");
            CadastraProduto("7891000100103", 5.25m);
            bsPdv.dbLocal.ExecuteNonQuery("insert into cad_vendedor (id_empresa, id_vendedor, nome, perc_comissao) values (1, 5, 'JOAO', 2)");
            bsPdv.dbLocal.ExecuteNonQuery("insert into cad_cliente (id_empresa, id_cliente, nome, cpf, cliente_bloqueado, cartao_bloqueado, data_val_cartao) values (1, 3, 'MARIA', '123.456.789-09', 0, 0, '')");
            bsPdv.dbLocal.ExecuteNonQuery("insert into promocao (id_empresa, id_promocao, data_inicio, data_final, sem_data_final, cartao_promocao) values (1, 1, current_date - 1, current_date + 1, 0, 0)");
            bsPdv.dbLocal.ExecuteNonQuery("insert into promocao_item (id_empresa, id_promocao, id_promocao_item, id_produto, vlr_preco_venda, vlr_preco_promo, tipo_promocao) values (1, 1, 1, 10, 5.25, 4.5, '0')");
            bsPdv.REFERENCIA_ExibirTelaMsg1 = (titulo, msgs) => mensagens.AddRange(msgs);
            BsVenda venda = new BsVenda { CodBarra = "7891000100103", Qtde = 2 };
            bsPdv.VendaPdv = venda;

            venda.Vendedor = FNC.Converte(bsPdv.PDVDAO.CarregaCadVendedor().Single());
            Type tipoBusca = typeof(PDV.GBL).Assembly.GetType("PDV.UI.Forms.FrmPedeCliente+TipoBuscaCli");
            Assert.Equal("MARIA", typeof(PDV.GBL).GetMethod("PedeCliBanco", new[] { tipoBusca, typeof(string) }).Invoke(null, new[] { Enum.Parse(tipoBusca, "CPF"), "12345678909" }));
            Assert.True(venda.VendeProdutoPDV(false, false, false), string.Join("|", mensagens));

            Produto item = venda.listaProd.Single();
            Assert.True(item.produto.EmPromocao);
            Assert.Equal(9m, item.produto.VlrBruto);
            Assert.Equal(5, item.CodVendedor);
            venda.FormasList.Add(new _FormaPGTO { CodForma = 1, Descricao = "DINHEIRO", ValorPago = 9m, ValorForma = 9m, DataHoraEmissao = DateTime.Now, CondPagto = new MdCondicaoPgto() });
            Assert.True(venda.GravaVendaCf());
            Assert.True(venda.AtualizaItemVenda(item));
            Assert.Equal(3, bsPdv.dbLocal.GetDataSet("select id_cliente from pdv_venda_cf where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<int>(0));
            Assert.Equal(5, bsPdv.dbLocal.GetDataSet("select id_vendedor from pdv_venda_cf_item where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<int>(0));
        }

        /// <summary>
        /// Cancelling an item (FrmVenda, key CodCancProduto): with the supervisor's permission and a
        /// justification the item row is flagged cancelled and the item leaves the subtotal.
        /// </summary>
        [Fact]
        public void CancelaItemComJustificativa()
        {
            BsVenda venda = VendeItem("pdv_canc_item");
            bsPdv.REFERENCIA_ExibirTelaPermissaoOperador3 = (idx, titulo, acesso, esc, msg, transp) => true;
            bsPdv.REFERENCIA_ExibirTelaJustificativaCancelamento = (min, titulo) => "cliente desistiu";
            Assert.True(BsVenda.CancelaItem(0, ""));
            Assert.True(venda.listaProd[0].Inativo);
            Assert.Equal(1, bsPdv.dbLocal.GetDataSet("select cancelado from pdv_venda_cf_item where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<int>(0));
        }

        /// <summary>
        /// Cancelling a sale (GBL, key CodCancCupom → BsVenda.CancelaCupom) on a till without a
        /// fiscal printer: the number asked for is the last sale; header and items are flagged.
        /// </summary>
        [Fact]
        public void CancelaVenda()
        {
            BsVenda venda = VendeItem("pdv_canc_venda");
            Assert.True(venda.GravaVendaCf());
            bsPdv.REFERENCIA_ExibirTelaPermissaoOperador = (titulo, acesso, esc, transp) => true;
            bsPdv.REFERENCIA_PedeValor5 = (titulo, sub, texto, msg, transp, valor, minimo) => valor;
            bsPdv.REFERENCIA_ExibirTelaJustificativaCancelamento = (min, titulo) => "erro de digitacao";
            Assert.True(venda.CancelaCupom());
            Assert.Equal(1, bsPdv.dbLocal.GetDataSet("select cancelado from pdv_venda_cf where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<int>(0));
            Assert.Equal(1, bsPdv.dbLocal.GetDataSet("select cancelado from pdv_venda_cf_item where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<int>(0));
        }

        /// <summary>
        /// Z reduction (FrmMenuGerencia.ReducaoZ → bsPdv.EmitirRZ) on the ECF simulator the splash
        /// loads: once confirmed, the Z is printed and recorded in PARAM_LOCAL, and the summary map
        /// (GeraMapaResumo) is stored as a PDV_RZ row and dated in PARAM_LOCAL.
        /// </summary>
        [Fact]
        public void ReducaoZComMapaResumoNoSimulador()
        {
            LigaTelaVenda("pdv_rz");
            bsPdv.dbLocal.ExecuteNonQuery("insert into param_local (srv_ativo) values (0)");
            bsPdv.ECFBLO = new BsEcf { exibeEmulador = false };
            bsPdv.ECFBLO.CarregarDriver(null);
            bsPdv.REFERENCIA_ExibirTelaMsg1 = (titulo, msgs) => mensagens.AddRange(msgs);
            bsPdv.REFERENCIA_ExibirTelaMsg6 = (titulo, erros) => { };
            bsPdv.REFERENCIA_ExibirTelaPergunta = (titulo, msg, sim) => !msg.Contains("Tentar novamente");
            Assert.True(bsPdv.EmitirRZ(false));
            Assert.Equal(1, bsPdv.dbLocal.GetDataSet("select count(*) from param_local where coo_inicial_ultima_z is not null").GetCell<int>(0));
            Assert.DoesNotContain(mensagens, m => m.Contains("Número do ECF"));
            Assert.Equal(DateTime.Today, bsPdv.dbLocal.GetDataSet("select data_ultimo_mapa from param_local").GetCell<DateTime>(0));
            Assert.Equal(1, bsPdv.dbLocal.GetDataSet("select count(*) from pdv_rz").GetCell<int>(0));
        }

        /// <summary>
        /// Sale on a till whose fiscal device is the ECF simulator (splash: FNC.ComunicaECF; FrmVenda:
        /// the first item opens the coupon and is registered on it; FrmPagamento.FecharCupom: the sale
        /// rows, TotalizaCupomFiscal, the cash payment on the form's ECF index, EncerraCupomFiscal):
        /// the sale row carries the COO the simulator opened the coupon with.
        /// </summary>
        [Fact]
        public void VendaPeloEcfNoSimulador()
        {
            LigaTelaVenda("pdv_ecf");
            CadastraProduto("7891000100103", 5.25m);
            bsPdv.Pdv.UsaEcf = true;
            bsPdv.Pdv.ItEcf = "SIMULADOR";
            bsPdv.Pdv.PortaEcf = "COM1";
            bsPdv.Pdv.VelocidadeEcf = 115200;
            bsPdv.REFERENCIA_ExibirTelaPergunta = (titulo, msg, sim) => true;
            bsPdv.REFERENCIA_ExibirTelaMsg1 = (titulo, msgs) => mensagens.AddRange(msgs);
            bsPdv.REFERENCIA_IdentificaConsumidor = (exibeCpfCnpj, escRemoveCpf) => false;
            Assert.Equal(1, FNC.ComunicaECF().Retorno.Codigo);
            BsVenda venda = new BsVenda { CodBarra = "7891000100103", Qtde = 2 };
            bsPdv.VendaPdv = venda;
            Assert.True(venda.VendeProdutoPDV(false, false, false), string.Join("|", mensagens));
            Assert.True(venda.coo > 0);

            _FormaPGTO forma = new _FormaPGTO { CodForma = 1, CodFormaImpressora = 1, Descricao = "DINHEIRO", ValorPago = 20m, ValorForma = 10.5m, DataHoraEmissao = DateTime.Now, CondPagto = new MdCondicaoPgto() };
            venda.FormasList.Add(forma);
            Assert.True(venda.GravaVendaCf());
            foreach (Produto prod in venda.listaProd)
                venda.AtualizaItemVenda(prod);
            venda.GravaPgtoVenda(venda.FormasList, false);
            Assert.Equal(1, bsPdv.ECFBLO.It_ecf.TotalizaCupomFiscal(venda.Valores.Acrescimo2, venda.Valores.Desconto2).Retorno.Codigo);
            Assert.Equal(1, bsPdv.ECFBLO.It_ecf.EfetuaPagamentoCupomFiscal(forma.CodFormaImpressora, forma.ValorPago).Retorno.Codigo);
            Assert.Equal(1, bsPdv.ECFBLO.It_ecf.EncerraCupomFiscal(new string[0]).Retorno.Codigo);

            Assert.Equal(venda.coo, bsPdv.dbLocal.GetDataSet("select coo from pdv_venda_cf where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<int>(0));
            Assert.Equal("2D", bsPdv.dbLocal.GetDataSet("select modelo_doc from pdv_venda_cf where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<string>(0));
            string papel = Application.OpenForms["FrmEmulador"].Controls["papel"].Text;
            Assert.Contains("Nr Cupom : " + venda.coo, papel);
            Assert.Contains("ARROZ 1KG", papel);
            Assert.Contains("Troco                          " + 9.5m.ToString("#,##0.00"), papel);
        }

        /// <summary>
        /// Card payment (splash: cad_tef → ConfiguraTef; FrmTef: IniciaFuncaoTef/IniciaTransacaoSiTef on
        /// the SiTef client; FrmPagamento: the transaction on the payment form, the sale rows,
        /// ConfirmarTransTef and ImprimeCCDDual) with the till's printer on the DUAL emulator.
        /// </summary>
        [Fact]
        public void PagamentoCartaoTefComComprovanteNoEmulador()
        {
            BsVenda venda = VendeItem("pdv_tef");
            bsPdv.Pdv.UsaTef = true;
            bsPdv.Pdv.UsaDual = true;
            bsPdv.Pdv.ItDual = "EMULADOR";
            bsPdv.DUALBLO = new BsDual();
            bsPdv.DUALBLO.CarregarDriver(bsPdv.Pdv.ItDual);
            bsPdv.dbLocal.ExecuteNonQuery("insert into cad_tef (id_empresa, id_tef, nome, servidor_ip, cod_loja, msg_pinpad) values (1, 1, 'SITEF', '127.0.0.1', '00000000', 'DRABERIX')");

            FNC.ComunicaTef();
            bsPdv.Tef = FNC.Converte(bsPdv.PDVDAO.CarregaCadTef().First());
            Assert.Equal(1, bsPdv.TEFBLO.It_tef.ConfiguraTef(bsPdv.Tef.ServidorIp, bsPdv.Tef.CodLoja, "SP000183", new ConfiguracaoTEF()).Retorno.Codigo);
            venda.coo = 183;
            DateTime agora = FNC.RetornaDataHoraSistema();
            Assert.Equal(1, bsPdv.TEFBLO.It_tef.IniciaFuncaoTef(3, venda.vlr_subtotal, venda.coo, agora, "OPERADOR", "[10;29;31;42]").Retorno.Codigo);
            TransacaoTEF transacao = null;
            Assert.Equal(1, bsPdv.TEFBLO.It_tef.IniciaTransacaoSiTef(0, ref transacao).Retorno.Codigo);

            _FormaPGTO forma = new _FormaPGTO { CodForma = 3, Descricao = "CARTAO CREDITO", UsaTef = true, ValorPago = transacao.ValorInformado, ValorForma = 10.5m, DataHoraEmissao = agora, CondPagto = new MdCondicaoPgto(), TransacaoTef = transacao };
            venda.FormasList.Add(forma);
            Assert.True(venda.GravaVendaCf());
            venda.GravaPgtoVenda(venda.FormasList, false);
            Assert.Equal("C", bsPdv.dbLocal.GetDataSet("select tef_tipo_pgto from pdv_venda_cf_pgto where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<string>(0));

            int pendentes;
            bsPdv.TEFBLO.It_tef.RetornaTransacoesPendentes(agora, venda.coo, out pendentes);
            Assert.Equal(1, pendentes);
            Assert.Equal(1, bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef(1, venda.coo, FNC.RetornaDataHoraSistema()).Retorno.Codigo);
            bsPdv.TEFBLO.It_tef.RetornaTransacoesPendentes(agora, venda.coo, out pendentes);
            Assert.Equal(0, pendentes);

            List<string> comprovante = FNC.AvancoLinhasDual(new List<string> { "COMPROVANTE DE CREDITO OU DEBITO", forma.Descricao, forma.TransacaoTef.TextoViaCliente });
            bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, comprovante, false, false, false, false);
            Assert.Equal(1, FNC.Imprimir(bsPdv.ListImpDual, true).Retorno.Codigo);
            string papel = Application.OpenForms["FrmEmulador"].Controls["papel"].Text;
            Assert.Contains("CARTAO CREDITO", papel);
            Assert.Contains("10,50", papel);
        }

        /// <summary>
        /// Sale through SAT (splash: FNC.ComunicaSat on the emulator the till falls back to;
        /// FrmPagamento.FecharCupom: the sale rows, then SATBLO.VendaSat): the CF-e is issued, its
        /// number and key land on the sale row and the extract is printed on the DUAL emulator (the
        /// emulator takes no Code128 over 15 characters, so the key's barcodes are refused there).
        /// </summary>
        [Fact]
        public void VendaPeloSatComExtratoNoEmulador()
        {
            BsVenda venda = VendeItem("pdv_sat");
            string pasta = Path.Combine(Path.GetTempPath(), "pdv_sat_cfe");
            bsPdv.dbLocal.ExecuteNonQuery("insert into param_local (srv_ativo, venda_emitiu_cupom_fiscal) values (0, 1)");
            bsPdv.Pdv.UsaSat = true;
            bsPdv.Pdv.ItSAT = "Emulador";
            bsPdv.Pdv.CodAtivacaoSat = bsSeguranca.Encriptar("12345678");
            bsPdv.Pdv.UsaDual = true;
            bsPdv.Pdv.ItDual = "EMULADOR";
            bsPdv.Parametros.DirArqCfeLocal = pasta;
            bsPdv.Parametros.TipoImpressaoExtratoCFe = 'C';
            bsPdv.Parametros.NumDigitoVlr = 2;
            bsPdv.Parametros.MsgCabecalhoNf = "MERCADO TESTE";
            bsPdv.Parametros.MsgRodapeNf = "";
            bsPdv.REFERENCIA_ExibirTelaPergunta = (titulo, msg, sim) => true;
            bsPdv.REFERENCIA_ExibirTelaMsg1 = (titulo, msgs) => mensagens.AddRange(msgs);
            bsPdv.REFERENCIA_ExibirTelaMsg7 = (titulo, erros) => mensagens.AddRange(erros.Select(e => e.Mensagem));
            bsPdv.TECBLO = new BsTeclado(new CadTeclado());
            bsPdv.DUALBLO = new BsDual();
            bsPdv.DUALBLO.CarregarDriver(bsPdv.Pdv.ItDual);
            Assert.Equal(1, FNC.ComunicaSat().Retorno.Codigo);

            venda.FormasList.Add(new _FormaPGTO { CodForma = 1, Descricao = "DINHEIRO", ValorPago = 20m, ValorForma = 10.5m, DataHoraEmissao = DateTime.Now, CondPagto = new MdCondicaoPgto() });
            venda.Valores.Pagar = 10.5m;
            Assert.True(venda.GravaVendaCf());
            foreach (Produto prod in venda.listaProd)
            {
                venda.AtualizaItemVenda(prod);
                venda.AtualizaItemTributacaoVenda(prod);
            }
            venda.GravaPgtoVenda(venda.FormasList, false);
            Assert.Equal(1, bsPdv.SATBLO.VendaSat(venda, bsPdv.Empresa, new List<string>(), true).Retorno.Codigo);

            Assert.True(venda.coo > 0);
            Assert.Equal(44, bsPdv.dbLocal.GetDataSet("select chave_acesso from pdv_venda_cf where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<string>(0).Length);
            string papel = Application.OpenForms["FrmEmulador"].Controls["papel"].Text;
            Assert.Contains("ARROZ 1KG", papel);
            Assert.Contains("CFE EMITIDO COM EMULADOR", papel);
            Directory.Delete(pasta, true);
        }

        /// <summary>
        /// Weighed item (FrmVenda without the weighing screen → FNC.AnalisaProduto → realizaPesagem)
        /// on the driver the splash loads for cad_pdv.it_balanca TLEXE: the test plays the Toledo
        /// reader on its pipe with 1.25 kg on the plate; the item enters the sale with the weight,
        /// less the 0.50 the till takes off every generic-model reading, as its quantity.
        /// </summary>
        [Fact]
        public void ItemPesadoNaBalanca()
        {
            LigaTelaVenda("pdv_balanca");
            CadastraProduto("7891000100103", 10m);
            bsPdv.dbLocal.ExecuteNonQuery("update cad_produto set pega_peso = 1, pesavel = 1, und_venda = 'KG'");
            bsPdv.Pdv.UsaBalanca = true;
            bsPdv.Pdv.ItBalanca = "TLEXE";
            bsPdv.Pdv.PortaBalanca = "COM3";
            bsPdv.Parametros.VlrMaxPesoBalanca = 15m;
            FNC.SetaFrmVendaDisplayTL_UI = texto => { };
            Assert.Equal(1, FNC.ComunicaBalanca().Retorno.Codigo);

            // TLEXE starts the reader from the working directory, then reads the weight from its pipe.
            string anterior = Directory.GetCurrentDirectory();
            string pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pdv_balanca")).FullName;
            string leitor = Path.Combine(pasta, "Draberix.Automacao.Balanca.ToledoExe.exe");
            if (!File.Exists(leitor))
                System.Diagnostics.Process.Start("ln", "-s /bin/true " + leitor).WaitForExit();
            using (var pipe = new System.IO.Pipes.NamedPipeServerStream("Draberix.Automacao.Toledo.Exe", System.IO.Pipes.PipeDirection.Out))
            {
                var balanca = System.Threading.Tasks.Task.Run(() =>
                {
                    pipe.WaitForConnection();
                    using (StreamWriter sw = new StreamWriter(pipe))
                        sw.WriteLine(1.25m);
                });
                Directory.SetCurrentDirectory(pasta);
                try
                {
                    BsVenda venda = new BsVenda { CodBarra = "7891000100103" };
                    bsPdv.VendaPdv = venda;
                    Assert.True(venda.VendeProdutoPDV(false, false, false), string.Join("|", mensagens));
                    Assert.True(balanca.Wait(1000));
                    Assert.Equal(0.75m, venda.listaProd[0].produto.QtdeVenda);
                    Assert.Equal(7.5m, venda.listaProd[0].produto.VlrBruto);
                    Assert.Equal(0.75m, bsPdv.dbLocal.GetDataSet("select qtde from pdv_venda_cf_item where id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<decimal>(0));
                }
                finally
                {
                    Directory.SetCurrentDirectory(anterior);
                    FNC.SetaFrmVendaDisplayTL_UI = null;
                    bsPdv.BALANCABLO = null;
                }
            }
        }

        /// <summary>FrmMenuComanda's static helpers (a WPF window class, so reached by name from here).</summary>
        private static object Menu(string metodo, params object[] args)
        {
            return typeof(PDV.GBL).Assembly.GetType("PDV.UI.Forms.FrmMenuComanda").GetMethod(metodo).Invoke(null, args);
        }

        /// <summary>
        /// Tables/tabs (FrmMenuComanda, FrmComanda, FrmTransfItemComanda, FrmPgtoParcialMesa) on the ERP
        /// database the till finds through param_integrador of the server database: tab 20 opened with an
        /// item that moves whole to tab 21 (the origin ends), a partial payment taken on 21, then 21 closed
        /// by the sale: its items, the partial payment and the tab leave the open status.
        /// </summary>
        [Fact]
        public void ComandaTransferidaPagaEmParteEFechada()
        {
            LigaTelaVenda("pdv_comanda");
            bool mostraErros = Draberix.Database.DataBaseLog.ShowErros;
            string solus = Enterprise.Tests.Touch.TouchTests.NovaBase("database/dbsolus.sql", "190_Touch/touch.sql");
            string servidor = Enterprise.Tests.Touch.TouchTests.NovaBase("database/supervisor_pdv.sql");
            Draberix.Database.DataBaseLog.ShowErros = mostraErros;
            bsPdv.dbServer = new DatabaseConnection("SQLSERVER", "127.0.0.1", servidor, "sa", "sa");
            bsPdv.dbServer.ExecuteNonQuery("insert into param_integrador (id_empresa, tipo_bd_externo, nome_bd_externo, usuario_bd_externo, senha_bd_externo) values (1, 'SQLSERVER', '" + solus + "', 'sa', '" + bsSeguranca.Encriptar("sa") + "')");
            bsPdv.ArqConfigPdv.ServerDbHostName = "127.0.0.1";
            Assert.True(FNC.TentarConectarDbLegacy(true));
            bsPdv.Pdv.AlteraStatusMesa = true;
            bsPdv.REFERENCIA_ExibirTelaMsg1 = (titulo, msgs) => mensagens.AddRange(msgs);
            bsPdv.REFERENCIA_GravarErroExibirTela2 = ex => mensagens.Add(ex.ToString());
            foreach (int cod in new[] { 20, 21 })
                bsPdv.dbLegacy.ExecuteNonQuery("INSERT INTO CMTCOMANDAS (CODCOMANDA, HABILITADO, STATUS) VALUES (" + cod + ", 'S', 0)");

            Menu("SetStatusComanda", 20, 1);
            Menu("SetStatusComanda", 21, 1);
            object[] item20 = { 0, 20, "7891000100103", 7, 0, 5.25m, 2m, 10.5m, 0, 0, "", 0, false, "" };
            object[] item21 = { 0, 21, "7891000100103", 7, 0, 5.25m, 1m, 5.25m, 0, 0, "", 0, false, "" };
            Assert.True((bool)Menu("GravarComanda", item20), string.Join("|", mensagens));
            Assert.True((bool)Menu("GravarComanda", item21));
            Assert.Equal((int)item20[0] + 1, item21[0]);

            // FrmTransfItemComanda moves the selected rows, opens the destination and ends the emptied origin.
            bsPdv.VendaPdv = new BsVenda();
            bsPdv.dbLegacy.ExecuteNonQuery("UPDATE CMTCOMANDAVDA SET CODCOMANDA = 21, STATUS = '1' WHERE ID = " + item20[0]);
            Menu("SetStatusComanda", 21, 1);
            Menu("EncerrarComanda", 20, "2", true, 0);
            Assert.True(mensagens.Count == 0, string.Join("\n", mensagens));
            Assert.Equal(2, Menu("GetStatusComanda", 20));
            Assert.Equal(2, ((System.Data.DataTable)Menu("GetItensComanda", 21, false)).Rows.Count);

            Assert.True((bool)Menu("GravaPagamentoParcial", new PDV.BL.Classes.FormaPgtoParcialMesa { CodComanda = 21, CodPdv = 1, CodFormaPgto = 1, Descricao = "DINHEIRO", VlrFormapgto = 5m, Status = 1, Data = DateTime.Now, Hora = DateTime.Now }));
            Assert.Equal(5m, ((System.Data.DataTable)Menu("GetPgtoParcialComanda", 21)).GetRowCell<decimal>(0, "VLRFORMAPGTO"));

            bsPdv.VendaPdv.ExistePagamentoParcial = true;
            bsPdv.VendaPdv.IdPdvVendaCf = 99;
            Menu("EncerrarComanda", 21, "2", false, 2);
            Assert.Equal(2, Menu("GetStatusComanda", 21));
            Assert.Empty(((System.Data.DataTable)Menu("GetPgtoParcialComanda", 21)).Rows);
            Assert.Equal(2, bsPdv.dbLegacy.GetDataSet("select count(*) from CMTCOMANDAVDA where STATUS = 2 and IDPDV = 99 and CODCOMANDA = 21").GetCell<int>(0));
        }

        /// <summary>
        /// The offline queue: each closed sale's record (FrmPagamento.FinalizaVenda → GravaArquivoVenda) is
        /// queued as Arquivo100 and pdv.arq, started as the till starts it after each sale, uploads it to
        /// ServiceSynoza in the SRV host (178): the host writes it into supervisor_pdv and the till's queue is
        /// emptied. Three sales of one cashier within one minute, two items each, the first with change: without
        /// a fiscal serial the service tells them apart by the emission time, to the second.
        /// </summary>
        [Fact]
        public void VendaNaFilaEnviadaPeloPdvArq()
        {
            string run = Guid.NewGuid().ToString("N").Substring(0, 8), db = "supervisor_pdv_fila_" + run, url = "net.tcp://127.0.0.1:18474/Synoza";
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pdvfila_" + run)).FullName + "/";
            var host = IniciaHost(db, dir, url);
            try
            {
                var minutos = new HashSet<string>();
                for (int n = 1; n <= 3; n++)
                {
                    if (n == 1)
                    {
                        LigaTelaVenda("pdv_fila");
                        CadastraProduto("7891000100103", 5.25m);
                        System.Reactive.Linq.Observable.Wait(Akavache.BlobCache.UserAccount.InvalidateAll()); // the till's queue starts empty
                        while (DateTime.Now.Second > 15)
                            System.Threading.Thread.Sleep(1000);
                    }
                    BsVenda venda = VendeEFechaDuasLinhas(n);
                    minutos.Add(venda.datahora_emissao_cupom.ToString("HH:mm"));
                    Assert.Contains("pdv001-arquivo100-", File.ReadAllText(Fila()));
                    EnviaPeloPdvArq(dir, "arquivo100");
                }
                Assert.Single(minutos);

                // Each sale with its two items, its payment and its total (the first with 9,50 change).
                Func<string, string, int> vendas = (total, troco) => Convert.ToInt32(Enterprise.Tests.PdvServer.ConcentradorTests.Scalar(db, "SELECT COUNT(*) FROM exp_pdv_venda_cf v WHERE cod_pdv = 1 AND vlr_total = " + total
                    + " AND (SELECT COUNT(*) FROM exp_pdv_venda_cf_item i WHERE i.id_pdv_venda_cf = v.id_pdv_venda_cf) = 2 AND (SELECT SUM(vlr_troco) FROM exp_pdv_venda_cf_pgto p WHERE p.id_pdv_venda_cf = v.id_pdv_venda_cf) = " + troco));
                for (int i = 0; i < 90 && vendas("10.5", "9.5") + vendas("15.75", "0") + vendas("21", "0") < 3; i++)
                    System.Threading.Thread.Sleep(1000);
                Assert.Equal(new[] { 1, 1, 1 }, new[] { vendas("10.5", "9.5"), vendas("15.75", "0"), vendas("21", "0") });
            }
            finally
            {
                ParaHost(host);
            }
        }

        /// <summary>
        /// Cancelling a sent sale on a till without a fiscal printer (GBL, key CodCancCupom → BsVenda.CancelaCupom on the
        /// number it offers, the last sale; the till then starts pdv.arq send): ServiceSynoza finds the sale by its number
        /// and the serial it was stored with and flags its header and items, the sale before it stays as it was; cancelling
        /// it again answers "Venda já cancelada" and sends nothing.
        /// </summary>
        [Fact]
        public void VendaCanceladaNoPdvChegaCanceladaAoServidor()
        {
            string run = Guid.NewGuid().ToString("N").Substring(0, 8), db = "supervisor_pdv_canc_" + run, url = "net.tcp://127.0.0.1:18475/Synoza";
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pdvcanc_" + run)).FullName + "/";
            var host = IniciaHost(db, dir, url);
            var envios = new List<string>();
            try
            {
                LigaTelaVenda("pdv_canc_envio");
                CadastraProduto("7891000100103", 5.25m);
                System.Reactive.Linq.Observable.Wait(Akavache.BlobCache.UserAccount.InvalidateAll());
                for (int n = 1; n <= 2; n++)
                {
                    VendeEFechaDuasLinhas(n);
                    EnviaPeloPdvArq(dir, "arquivo100");
                }
                Func<string, string, object> servidor = (total, sql) => Enterprise.Tests.PdvServer.ConcentradorTests.Scalar(db, sql + " FROM exp_pdv_venda_cf v WHERE cod_pdv = 1 AND vlr_total = " + total);
                for (int i = 0; i < 90 && Convert.ToInt32(servidor("15.75", "SELECT (SELECT COUNT(*) FROM exp_pdv_venda_cf_pgto p WHERE p.id_pdv_venda_cf = v.id_pdv_venda_cf)")) == 0; i++)
                    System.Threading.Thread.Sleep(1000);

                FNC.ExecutaPdvArq = argumento => envios.Add(argumento);
                bsPdv.REFERENCIA_ExibirTelaPermissaoOperador = (titulo, acesso, esc, transp) => true;
                bsPdv.REFERENCIA_PedeValor5 = (titulo, sub, texto, msg, transp, valor, minimo) => valor;
                Assert.True(bsPdv.VendaPdv.CancelaCupom());
                Assert.Equal(new[] { "send" }, envios);
                EnviaPeloPdvArq(dir, "arquivo107");

                // The header is flagged first, then its items.
                const string itensCancelados = "SELECT (SELECT SUM(i.cancelado) FROM exp_pdv_venda_cf_item i WHERE i.id_pdv_venda_cf = v.id_pdv_venda_cf)";
                for (int i = 0; i < 90 && Convert.ToInt32(servidor("15.75", itensCancelados)) < 2; i++)
                    System.Threading.Thread.Sleep(1000);
                Assert.Equal(2, Convert.ToInt32(servidor("15.75", itensCancelados)));
                Assert.Equal(1, Convert.ToInt32(servidor("15.75", "SELECT cancelado")));
                Assert.Equal(0, Convert.ToInt32(servidor("10.5", itensCancelados)));
                Assert.Equal(0, Convert.ToInt32(servidor("10.5", "SELECT cancelado")));

                Assert.True(bsPdv.VendaPdv.CancelaCupom());
                Assert.Contains("Venda já cancelada", mensagens);
                Assert.Equal(new[] { "send" }, envios);
                Assert.DoesNotContain("arquivo107", File.ReadAllText(Fila()));
            }
            finally
            {
                FNC.ExecutaPdvArq = null;
                ParaHost(host);
            }
        }

        /// <summary>
        /// The SRV host (178) as the PdvServer tests start it, on its own port and a fresh supervisor_pdv, with the
        /// pdvconfig.xml pdv.arq reads from its working directory (till 1 of company 1). Till and host run in pt-BR, as
        /// the README starts the host: the till writes its records' dates as text, the host reads them back and gives
        /// some to supervisor_pdv (day-first) as literals.
        /// </summary>
        private System.Diagnostics.Process IniciaHost(string db, string dir, string url)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
            Enterprise.Tests.PdvServer.ConcentradorTests.Exec(db, SqlServer.TSqlFormsTests.Schema("supervisor_pdv.sql"));
            Enterprise.Tests.PdvServer.ConcentradorTests.Exec(db, "INSERT INTO param_srv (id_empresa, ativo) VALUES (1, 1); "
                + "INSERT INTO param_synoza (id_empresa, ativo, url_srv_synoza, tempo_maximo_processo, tempo_espera_processo, envia_carga_dado, envia_carga_parametro, envia_carga_produto, refazer_carga_dados, refazer_carga_parametros, dir_arq_servidor, integra_pdv_solus, integra_pdv_frg) "
                + "VALUES (1, 1, '" + url + "', 60, 5, 0, 0, 0, 0, 0, '" + dir + "', 1, 0); INSERT INTO imp_cad_empresa (id_empresa, fantasia) VALUES (1, 'MERCADO'); INSERT INTO imp_cad_pdv (id_empresa, cod_pdv) VALUES (1, 1)");
            File.WriteAllText(dir + "soluswinservice.xml", "<ConfigSrv><IdEmpresa>1</IdEmpresa><OnStartSleepTime>100</OnStartSleepTime><ServerDbName>" + db
                + "</ServerDbName><ServerDbUserName>sa</ServerDbUserName><ServerDbHostName>127.0.0.1</ServerDbHostName><ServerDbProviderName>SqlServer</ServerDbProviderName><ServerDbPassword>"
                + bsSeguranca.Encriptar("sa") + "</ServerDbPassword></ConfigSrv>");
            string bin = Path.GetDirectoryName(typeof(PdvTests).Assembly.Location);
            var info = new System.Diagnostics.ProcessStartInfo("mono", "\"" + Path.Combine(Path.GetDirectoryName(Schema()), "../178_DraberixSolusSRVHost/bin/Debug/Draberix.Solus.SRV.Host.exe") + "\"")
            { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            info.EnvironmentVariables["HOME"] = dir;
            info.EnvironmentVariables["XDG_DATA_HOME"] = dir + ".local/share";
            info.EnvironmentVariables["MONO_PATH"] = bin;
            info.EnvironmentVariables["LANG"] = "pt_BR.UTF-8";
            var host = System.Diagnostics.Process.Start(info);
            try
            {
                // Without the pt_BR locale on the machine Mono writes its console in ASCII ("iniciado com ?xito").
                var iniciado = System.Threading.Tasks.Task.Run(() => { string l; while ((l = host.StandardOutput.ReadLine()) != null) if (l.Contains("iniciado com")) return true; return false; });
                Assert.True(iniciado.Wait(60000) && iniciado.Result);
                for (int i = 0; i < 60 && !Directory.Exists(dir + ".local/share/DraberixConcentrador"); i++) System.Threading.Thread.Sleep(500);
                Draberix.Framework.IO.XmlFileHelper.Serialize(dir + "pdvconfig.xml", new ArquivoConfigPdv { CodigoPdv = "1", IdEmpresa = 1, UrlSrvSynoza = url, LocalDbProviderName = "Nenhum" });
            }
            catch
            {
                ParaHost(host);
                throw;
            }
            return host;
        }

        /// <summary>The host stops on the code it names; the till's culture is given back.</summary>
        private void ParaHost(System.Diagnostics.Process host)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = cultura;
            host.StandardInput.WriteLine("15995");
            host.StandardInput.WriteLine();
            if (!host.WaitForExit(20000)) host.Kill();
        }

        /// <summary>The till's movement queue (Akavache stand-in) that pdv.arq reads.</summary>
        private static string Fila()
        {
            return Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "DraberixPdv8", "BlobCache", "userAccount.json");
        }

        /// <summary>
        /// pdv.arq send as the till starts it after each movement; the service refuses records while its processing
        /// pass runs, so it is started again while a record of that kind waits in the queue.
        /// </summary>
        private static void EnviaPeloPdvArq(string dir, string tipo)
        {
            var arq = new System.Diagnostics.ProcessStartInfo("mono", "\"" + typeof(PDV.Arq.Program).Assembly.Location + "\"") { WorkingDirectory = dir, UseShellExecute = false };
            arq.Arguments += " send";
            arq.EnvironmentVariables["MONO_IOMAP"] = "all";
            arq.EnvironmentVariables["MONO_THREADS_SUSPEND"] = "coop";
            for (int i = 0; i < 5 && File.ReadAllText(Fila()).Contains(tipo); i++)
                using (var processo = System.Diagnostics.Process.Start(arq))
                    Assert.True(processo.WaitForExit(120000));
            Assert.DoesNotContain(tipo, File.ReadAllText(Fila()));
        }

        /// <summary>
        /// FrmVenda then FrmPagamento (FecharCupom, FinalizaVenda → GravaArquivoVenda) for the n-th sale of the queue
        /// tests: n and then 1 of the product, paid in cash (the first with 20,00); its record is queued.
        /// </summary>
        private BsVenda VendeEFechaDuasLinhas(int n)
        {
            BsVenda venda = new BsVenda { CodBarra = "7891000100103", Qtde = n };
            bsPdv.VendaPdv = venda;
            Assert.True(venda.VendeProdutoPDV(false, false, false), string.Join("|", mensagens));
            venda.CodBarra = "7891000100103";
            venda.Qtde = 1;
            Assert.True(venda.VendeProdutoPDV(false, false, false), string.Join("|", mensagens));
            venda.FormasList.Add(new _FormaPGTO { CodForma = 1, Descricao = "DINHEIRO", ValorPago = n == 1 ? 20m : 5.25m * (n + 1), ValorForma = 5.25m * (n + 1), DataHoraEmissao = DateTime.Now, CondPagto = new MdCondicaoPgto() });
            Assert.True(venda.GravaVendaCf());
            foreach (Produto prod in venda.listaProd)
                venda.AtualizaItemVenda(prod);
            venda.GravaPgtoVenda(venda.FormasList, false);
            Assert.True(venda.GravaArquivoVenda());
            FNC.CupomAberto(false); // FrmPagamento.FinalizaVenda
            return venda;
        }

        /// <summary>
        /// Return (vale-troca) used as payment: the voucher is looked up and closed by the WPF screens
        /// (frmOutrosServicos, GBL.FecharDevolucao); through 183 the sale that uses only part of it
        /// prints the exchange voucher with the credit left (FrmPagamento.FecharCupom).
        /// </summary>
        [Fact]
        public void ValeTrocaComSaldoImpresso()
        {
            BsVenda venda = VendeItem("pdv_vale_troca");
            bsPdv.Pdv.UsaDual = true;
            bsPdv.Pdv.ItDual = "EMULADOR";
            bsPdv.DUALBLO = new BsDual();
            bsPdv.DUALBLO.CarregarDriver(bsPdv.Pdv.ItDual);
            venda.cadClienteVenda.Nome = "CLIENTE";
            venda.Devolucao = new PDV.BL.Classes.DadosDevolucao { Codigo = 5, ValorRestanteOperacao = 30m, ValorNecessarioOperacao = venda.vlr_subtotal };

            List<string> comprovante = FNC.ComprovanteValeTroca();
            bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, comprovante, false, false, false, true);
            Assert.Equal(1, FNC.Imprimir(bsPdv.ListImpDual, true).Retorno.Codigo);
            string papel = Application.OpenForms["FrmEmulador"].Controls["papel"].Text;
            Assert.Contains("Numero......: 5", papel);
            Assert.Contains("Valor......: " + 19.5m.ToString("#,##0.00"), papel);
        }

        /// <summary>
        /// Paying with a loaded exchange voucher: the splash's payment tables (forms, conditions and the
        /// simulation table), the voucher's VALE TROCA form and A VISTA condition as frmOutrosServicos picks
        /// them, then FrmPagamento's condition for the part the voucher covers (BsLancFinanceiro
        /// .preencherCondicoes) paid on the sale, the rest in cash.
        /// </summary>
        [Fact]
        public void ValeTrocaCarregadoPagaParteDaVenda()
        {
            BsVenda venda = VendeItem("pdv_vale_pgto");
            bsPdv.dbLocal.ExecuteNonQuery("insert into cad_forma_pgto (id_empresa, id_forma_pgto, descricao, vlr_taxa_pgto, permite_troco, permite_no_pdv) values (1, 9, 'VALE TROCA', 0, 0, 1)");
            bsPdv.dbLocal.ExecuteNonQuery("insert into cad_cond_pgto (id_empresa, id_cond_pgto, descricao) values (1, 1, 'A VISTA')");
            bsPdv.dbLocal.ExecuteNonQuery("insert into cad_forma_cond_pgto (id_empresa, id_forma_pgto, id_cond_pgto, perc_acrescimo, perc_desconto) values (1, 9, 1, 0, 0)");
            bsPdv.dbLocal.ExecuteNonQuery("insert into cad_cond_pgto_parcela (id_empresa, id_cond_pgto, num_parcela, dia_vcto) values (1, 1, 1, 0)");
            bsPdv.FormasPagto = bsPdv.PDVDAO.CarregaCadFormaPgto();
            bsPdv.CondPagto = bsPdv.PDVDAO.CarregaCadCondPgto();
            bsPdv.ObjSimulacaoPgto = FNC.CarregaDtSimulacaoPgto();
            try
            {
                venda.Devolucao = new PDV.BL.Classes.DadosDevolucao { Codigo = 5, Status = "AB", ValorRestanteOperacao = 6m };
                venda.Devolucao.CodFormaOperacao = bsPdv.FormasPagto.First(f => f.descricao.ToUpper().Replace(" ", "") == "VALETROCA").id_forma_pgto;
                venda.Devolucao.CodCondOperacao = bsPdv.CondPagto.First(c => c.descricao.ToUpper().Replace(" ", "") == "AVISTA").id_cond_pgto;

                venda.Devolucao.ValorNecessarioOperacao = Math.Min(venda.vlr_subtotal, venda.Devolucao.ValorRestanteOperacao);
                MdCondicaoPgto condicao = new BsLancFinanceiro(bsPdv.dbLocal, bsPdv.TrataErro, -1, -1).preencherCondicoes(bsPdv.ObjSimulacaoPgto, 9, venda.Devolucao.ValorNecessarioOperacao, false).Find(c => c.CodCondPagto == venda.Devolucao.CodCondOperacao);
                Assert.Equal(6m, condicao.VlrLiquido);
                venda.FormasList.Add(new _FormaPGTO { CodForma = 9, Descricao = "VALE TROCA", ValorPago = 6m, ValorForma = 6m, DataHoraEmissao = DateTime.Now, CondPagto = condicao });
                venda.FormasList.Add(new _FormaPGTO { CodForma = 1, Descricao = "DINHEIRO", ValorPago = 5m, ValorForma = 4.5m, DataHoraEmissao = DateTime.Now, CondPagto = new MdCondicaoPgto() });
                Assert.True(venda.GravaVendaCf());
                venda.GravaPgtoVenda(venda.FormasList, false);
                Assert.Equal(6m, bsPdv.dbLocal.GetDataSet("select vlr_pago from pdv_venda_cf_pgto where id_forma_pgto = 9 and id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<decimal>(0));
                Assert.Equal(1, bsPdv.dbLocal.GetDataSet("select id_cond_pgto from pdv_venda_cf_pgto where id_forma_pgto = 9 and id_pdv_venda_cf = " + venda.IdPdvVendaCf).GetCell<int>(0));
            }
            finally
            {
                bsPdv.FormasPagto = null;
                bsPdv.CondPagto = null;
                bsPdv.ObjSimulacaoPgto = null;
            }
        }

        /// <summary>
        /// A sale paid with a return voucher (frmOutrosServicos loads it into VendaPdv.Devolucao,
        /// FrmPagamento pays with its form): on closing, GBL.FecharDevolucao records the transaction
        /// and closes the voucher, BT when used up and PC when a remainder is left.
        /// </summary>
        [Fact]
        public void ValeTrocaBaixadoNaVenda()
        {
            BsVenda venda = VendeItem("pdv_vale_baixa");
            bool mostraErros = Draberix.Database.DataBaseLog.ShowErros;
            string nome = Enterprise.Tests.Touch.TouchTests.NovaBase("database/dbsolus.sql");
            Draberix.Database.DataBaseLog.ShowErros = mostraErros;
            bsPdv.dbLegacy = new DatabaseConnection("SQLSERVER", "127.0.0.1", nome, "sa", "sa");
            foreach (var (codigo, restante, status) in new[] { (5, 10.5m, "BT"), (6, 30m, "PC") })
            {
                bsPdv.dbLegacy.ExecuteNonQuery("INSERT INTO CDDEVOLUCAO (CODDEVOLUCAO, STATUS) VALUES (" + codigo + ", 'AB')");
                venda.Devolucao = new PDV.BL.Classes.DadosDevolucao { Codigo = codigo, Status = "AB", ValorRestanteOperacao = restante, CodFormaOperacao = 9, ValorNecessarioOperacao = Math.Min(venda.vlr_subtotal, restante) };
                venda.FormasList.Clear();
                venda.FormasList.Add(new _FormaPGTO { CodForma = 9, Descricao = "VALE TROCA", ValorPago = venda.Devolucao.ValorNecessarioOperacao, ValorForma = venda.Devolucao.ValorNecessarioOperacao, DataHoraEmissao = DateTime.Now, CondPagto = new MdCondicaoPgto() });

                PDV.GBL.FecharDevolucao();

                Assert.Equal(status, bsPdv.dbLegacy.GetDataSet("select STATUS from CDDEVOLUCAO where CODDEVOLUCAO = " + codigo).GetCell<string>(0));
                Assert.Equal(10.5m, bsPdv.dbLegacy.GetDataSet("select VALOR from CDDEVOLUCAO_TRANSACAO where CODDEVOLUCAO = " + codigo).GetCell<decimal>(0));
            }
        }

        /// <summary>
        /// The splash's upgrade of the local database from bdscript.xml in the working directory: a
        /// script that fails keeps the stored version before it, so the next start runs it again.
        /// </summary>
        [Fact]
        public void ScriptComErroMantemVersaoAnterior()
        {
            AbrePdv("pdv_script");
            bsPdv.dbLocal.ExecuteNonQuery("insert into param_local (srv_ativo, num_vrs_db) values (0, 1)");
            string anterior = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pdv_script")).FullName);
            try
            {
                File.Delete("bdscript.xml");
                Assert.True(Draberix.Framework.IO.XmlFileHelper.Serialize("bdscript.xml", new ArqBdScript { Scripts = new List<Script>
                {
                    new Script { Numero = 2, SQL = "update param_local set srv_ativo = 2" },
                    new Script { Numero = 3, SQL = "update tabela_inexistente set x = 3" },
                    new Script { Numero = 4, SQL = "update param_local set srv_ativo = 4" }
                } }));
                string erro;
                Assert.False(FNC.TentarExecutarScriptDbLocal(out erro));
                Assert.Equal("Erros em script: 3", erro);
                Assert.Equal(2, bsPdv.dbLocal.GetDataSet("select num_vrs_db from param_local").GetCell<int>(0));
            }
            finally
            {
                Directory.SetCurrentDirectory(anterior);
            }
        }

        /// <summary>The keyboard map the till loads from cad_teclado: each payment key opens its own form.</summary>
        [Fact]
        public void TecladoMantemTeclaDeCadaForma()
        {
            CadTeclado teclado = FNC.Converte(new cad_teclado { cod_forma_pgto_1 = 112, cod_forma_pgto_2 = 113, cod_forma_pgto_3 = 114, cod_forma_pgto_4 = 115 });
            Assert.Equal(new int?[] { 112, 113, 114, 115 }, new[] { teclado.CodFormaPgto1, teclado.CodFormaPgto2, teclado.CodFormaPgto3, teclado.CodFormaPgto4 });
        }

        /// <summary>The payment lists' order (FrmListaFormaPgto, FrmSimulaPgto): names of letters only first, then the others.</summary>
        [Fact]
        public void FormasOrdenadasLetrasAntesDeNumeros()
        {
            List<string> formas = new List<string> { "CARTAO 2X", "DINHEIRO", "BOLETO", "30 DIAS" };
            formas.Sort(new LetterBeforeNumberComparer());
            Assert.Equal(new[] { "BOLETO", "DINHEIRO", "30 DIAS", "CARTAO 2X" }, formas);
        }
    }

    /// <summary>
    /// The till's tests share the BL's statics and the weighing test changes the working directory and holds
    /// the Toledo reader's pipe: they run alone, after the others.
    /// </summary>
    [CollectionDefinition("Pdv serial", DisableParallelization = true)]
    public class PdvSerialCollection { }
}
