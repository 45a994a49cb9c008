using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Draberix.Framework.Windows;
using PDV.DL.Tabelas;
using PDV.BL.Classes;
using Draberix.Framework.Core;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using PDV.DL;
using Draberix.Automacao.ECF;
using Draberix.Automacao.SAT;
using Draberix.Automacao.Dual;
using Draberix.ElsaVo.Business;

namespace PDV.BL
{
    public partial class BsVenda
    {
        public List<Pedido> Pedidos = null;
        public List<_FormaPGTO> FormasList = null;
        public bool FormasPedidoRenegociada = false;
        public bool CupomFAberto = false;
        /// <summary>
        /// Static, so it is shared by every sale in the process, as are digitado, verificouEmb,
        /// valorDesc and valorDescPer.
        /// </summary>
        public static string docClienteCPFCNPJ;
        public bool RecuperacaoFalha;

        //variaveis da aba venda
        public string CodBarra = "";
        public string CodObs = "";
        public decimal Qtde = 0;
        public int IdVdaComb = 0;
        public decimal VlrProduto = 0;
        public bool VendePeloTotal = false, ProdImportado = false, ProdMontado = false;
        public int CodPedidoItem = 0;
        public int CodPedido = 0;
        public bool QtdeInfo = false; // Indica se a quantidade foi informada no passo anterior.
        public string NrSerie = "";
        public string Receita = "";
        public bool Vender = false;
        public string CodBarraEmbalagem = "";
        public int idMontagem = 0;
        public decimal vlrSubTotMontagem = 0;
        public DateTime DtHrEmissao_item;
        public int idEmbalagem = 0;
        public int Pontos = 0;
        public bool SeparaUnidade = false;
        public int codVendedorItem = 0;
        public bool importouPedido = false;

        // Este array contém os códigos de barras das comandas associadas a venda atual.
        // O objetivo por hora é usa-la para atualizar o campo id_situacao
        //_ext_synoza_comandas. Pq eh necessario atualiza-la so depois de finaalizar o
        // cupom. Setado via REFLECTION
        public List<int> CodComanda = new List<int>();
        public int CodcomandaAtual = 0;
        public List<DescontosComandas> ListaDescontoComandas = new List<DescontosComandas>();
        public decimal DescontoComandas = 0;
        public int IdEmpresa { get; set; }
        public int IdPdvVendaCf { get; set; }
        public int IdPdvVendaCnf { get; set; }
        public string CodPdv { get; set; } // pdv logado
        public DateTime datahora_emissao_cupom { get; set; }
        public DateTime DataMovto { get; set; }
        public int coo { get; set; }
        public string num_serie_ecf { get; set; }
        public int ccf { get; set; }
        public int gnf { get; set; }
        public short cancelado { get; set; }
        public decimal vlr_subtotal { get; set; }
        public decimal vlr_icms { get; set; }
        public decimal vlr_ipi { get; set; }
        public decimal vlr_pis { get; set; }
        public decimal vlr_cofins { get; set; }
        public decimal vlr_total_tributos { get; set; }
        public decimal vlr_total_tributos_fed { get; set; }
        public decimal vlr_total_tributos_est { get; set; }
        public decimal vlr_total_tributos_mun { get; set; }
        public decimal perc_total_tributos { get; set; }
        public string ObservacaoCupom { get; set; }
        public string ObservacaoPromocao { get; set; }
        public List<string> ObservacaoCupomVendedores { get; set; }
        public string ObservacaoItem { get; set; }
        public bool ImprimeContraVale { get; set; }
        public _NotaPromissoria NotaPromissoria = null;
        public DadosDevolucao Devolucao = new DadosDevolucao();

        public int IdDbPdv { get; set; }

        public CadVendedor Vendedor { get; set; }
        public static bool digitado = false;
        public long transacaoTefSatNFCe { get; set; }
        public bool PdvAbertoOperadorPermissaoTreinamento { get; set; }
        public bool ExibiuAvisoLimiteCliente = false;

        public List<Produto> listaProd = new List<Produto>();

        public Valores Valores { get; set; }

        public string NumeroVenda { get; set; }
        public string MultObservacaoItem = "";
        public string idsMultObsItem = "";

        public bool formaPermiteTroco = false;

        public CadCliente cadClienteVenda { get; set; }

        public bool fezRecup = false;

        public int idEmbPai = 0;

        public bool existeProdTxServico = false;

        public int idCFItem = 0;

        // Vai verificar se o cliente tem autorização pra vender com o limite dele expirado
        public bool clienteSemSaldoLiberado = true;

        public int IndiceProdutoSetaUpDown { get; set; }

        public InfoRetornoCuponsSAT infoRetornoCuponsSat;
        public bool Usa_comissao = true;

        public decimal vlrProdTx = 0;
        public string codigoOperadora;
        public clsOperadoras operadoraRecarga;
        public clsProdutos produtoRecarga;
        public string codigoProduto;
        public string dddRecarga;
        public string telefoneRecarga;
        public decimal valorRecarga;
        public int codCompraRV = 0;
        public string nsu;
        public string RvMensgPromo; //Mensagem de promoções enviada pelo serviço da recarga
        public string RvNomeLoja;    //Obtém o nome da loja que fez o pedido da recarga
        public int RvCodOnline;       //Obtém o identificador que foi gerado no fechamento do pedido da recarga
        public string RVPin; //Obtém o pin de recarga do pedido
        public int RVSerie;  //Obtém o número de série do pedido
        public clsProdutoTransacao produtoTransacao;

        public bool cartaoPromocaoAtivo = false;
        public List<string> mensagemOlhoNoImposto = new List<string>();
        public List<_VendedorGorjeta> listVendedoresGorjeta = new List<_VendedorGorjeta>();

        public ConsumidorIF Consumidor { get; set; }  
        public bool descontoClienteAplicado = false;
        public pdv_venda_cf vendaCf = null;
        private pdv_venda_cnf vendaCnf = new pdv_venda_cnf();
        private pdv_venda_cnf_item itensCnf = new pdv_venda_cnf_item();
        //Retorno nfce

        public bool ExistePagamentoParcial = false;

        public DRABERIX.NFe40.Classes.PacoteEnvio pacoteEnvioNFCe = new DRABERIX.NFe40.Classes.PacoteEnvio();
        public string nfceVerAplicSefaz = "";
        public DRABERIX.NFe40.Classes.RetornoInformacoes retornoInformacoesNFCe = new DRABERIX.NFe40.Classes.RetornoInformacoes();
        public string senhaNFCe = "";

        public ProdutoCNF produtoCNF = new ProdutoCNF();

        /// <summary>
        /// Creates the client, consumer, values, payment and promissory note objects.
        /// IdentificacaoCliente and AbreVenda use these without null checks.
        /// </summary>
        public BsVenda()
        {
            Valores = new Valores();
            FormasList = new List<_FormaPGTO>();
            NotaPromissoria = new _NotaPromissoria();
            cadClienteVenda = new CadCliente();
            Consumidor = new ConsumidorIF();
        }

        /// <summary>
        /// Prints serial and prescription sections in a management report on the fiscal printer or
        /// the dual device. With no device or an empty list, nothing prints. Both section headers
        /// print whenever the list has items, even if no item asks for either detail.
        /// </summary>
        public static void imprimeNrSerieReceita(List<Produto> osItensDoCupom)
        {
            // Width in characters used for the ruler and title lines.
            int tamLinha = 40;
            try
            {
                if ((bsPdv.Pdv.UsaEcf || bsPdv.Pdv.UsaDual) )
                {
                    List<string> oLinhas = new List<string>();

                    if (osItensDoCupom.Count > 0)
                    {
                        //Numero de Serie
                        oLinhas.Add(" ");
                        oLinhas.Add("".FillRL('-', tamLinha));
                        oLinhas.Add("NUMERO DE SERIE DO(S) ITEM(NS)".FillRL(' ', tamLinha));
                        oLinhas.Add("".FillRL('_', tamLinha));
                        oLinhas.Add("CodBarras          Descricao");
                        oLinhas.Add("Nr.Serie");
                        oLinhas.Add("".FillRL('_', tamLinha));
                        for (int i = 0; i < osItensDoCupom.Count; i++)
                        {
                            if (osItensDoCupom[i].produto.PedeNrSerie)
                            {
                                oLinhas.Add(osItensDoCupom[i].produto.CodBarra.FillRL(' ', 13) + "   " + osItensDoCupom[i].produto.Descricao);
                                oLinhas.Add("Nr.Serie: " + osItensDoCupom[i].NrSerie.FillRL(' ', 30));
                            }
                        }
                        oLinhas.Add(" ");
                        oLinhas.Add("".FillRL('-', tamLinha));
                        oLinhas.Add(" ");
                        oLinhas.Add("".FillRL('-', tamLinha));
                        oLinhas.Add("INFORMACAO(OES) DA(S) RECEITA(S)".FillRL(' ', tamLinha));
                        oLinhas.Add("".FillRL('-', tamLinha));
                        oLinhas.Add("CodBarras          Descricao");
                        oLinhas.Add("Info. Receita");
                        oLinhas.Add("".FillRL('-', tamLinha));
                        for (int i = 0; i < osItensDoCupom.Count; i++)
                        {
                            if (osItensDoCupom[i].produto.PedeReceita)
                            {
                                oLinhas.Add(osItensDoCupom[i].produto.CodBarra.FillRL(' ', 13) + "   " + osItensDoCupom[i].produto.Descricao);
                                oLinhas.Add("Info. Receita: " + osItensDoCupom[i].NrReceita.FillRL(' ', 30));
                            }
                        }
                        oLinhas.Add(" ");
                        oLinhas.Add("".FillRL('-', tamLinha));

                        if (bsPdv.Pdv.UsaEcf)
                        {
                            RetornoIF objRetorno = new RetornoIF();
                            objRetorno = bsPdv.ImprimeRG(oLinhas.ToArray(), true, false);
                        }
                        else if (bsPdv.Pdv.UsaDual)
                        {
                            RetornoDual oRetorno = new RetornoDual();
                            List<TextoDual> oTextos = new List<TextoDual>();

                            for (int i = 0; i < oLinhas.Count; i++)
                            {
                                oTextos.Add(new TextoDual());
                                oTextos[i].Tamanho = Draberix.Automacao.Dual.Enumerados.TamanhoTextoDual.Normal;
                            }

                            oRetorno = bsPdv.DUALBLO.It_ecnf.ImprimeTexto(oTextos);
                            // As on the fiscal printer path, return code 0 is the error case and
                            // is only logged.
                            if (oRetorno.Retorno.Codigo == 0)
                                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.DUALBLO.It_ecnf.ImprimeTexto",oRetorno.Erros);
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                // A print failure is only logged, so it never interrupts the sale.
                FNC.GravaLogInfo("Falha ao imprimir Nr. Série ou receita no relatório gerencial!" + Environment.NewLine + erro);
            }
        }

        /// <summary>
        /// Este método verifica se o valor de venda informado pelo usuário ultrapassou o valor
        /// do desconto máximo permitido
        /// </summary>
        /// <param name="oCodBarra">Código de barras do produto informado</param>
        /// <param name="valorVenda">Valor de venda informado</param>
        /// <returns></returns>
        public bool UltrapassouDescontoPermitido(string oCodBarra, decimal valorVenda)
        {
            try
            {
                //Select que busca o valor de venda e o desconto máximo permitido para o produto informado
                string sPrecoVenda_PerDescMax = "select vlr_preco_venda, perc_desconto_max "+
                    "from cad_produto "+
                    "where id_produto = (select id_produto from cad_produto_codbarra where cod_barra = " + oCodBarra.ToQuoted() + ")";

                DataSet ds = bsPdv.dbLocal.GetDataSet(sPrecoVenda_PerDescMax);
                decimal vlrVenda = ds.GetCell<decimal>("vlr_preco_venda");    
                decimal perDescMax = ds.GetCell<decimal>("perc_desconto_max");
                
                // Turns the maximum discount into the lowest price allowed, as a percent of the
                // list price. A 10% maximum discount gives 90.
                perDescMax = 100-perDescMax;

                //OBS: Aqui pega o valor de venda, onde se o valor for negativo
                //o sub total ficara negativo (devolução) e fica maior que o preço máximo permitido 
                //chatilhando o sistema. E dando sub-total incorreto
                if (vlrVenda > 0 && valorVenda > 0)
                {
                    valorVenda = valorVenda * 100 / vlrVenda;
                }

                //Compara se o valor de venda é menor que o mínimo permitido pelo desconto máximo
                if (valorVenda < perDescMax)
                {
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
            catch (Exception erro)
            {
                FNC.GravaLogInfo("Erro ao verificar se o valor de venda informado pelo usuário ultrapassou o valor do desconto máximo permitido!" +
                            "\n" + erro.ToString());
                // A failed query or conversion is logged and reported as not over the limit, so
                // the sale is not blocked.
                return (false);
            }
        }

        /// <summary>
        /// Verifica id do ultimo registro que foi inserido na tabela pdv_venda_cf
        /// O método e usado para retornar o id_pdv_venda e uma venda  que ficou aberta
        /// porem não chegou a ser reservada e finalizada pelo pdv.
        /// </summary>
        /// <returns></returns>
        private int UltimoIdVenda()
        {
            int idPdvVendaCf = 0;
            string sSql = "select first 1 id_pdv_venda_cf from pdv_venda_cf order by id_pdv_venda_cf desc";
            DataSet ds = bsPdv.dbLocal.GetDataSet(sSql);
            if(!ds.IsNull())
            {
                if (ds.Tables[0].Rows.Count > 0)
                    idPdvVendaCf = ds.GetCell<int>("id_pdv_venda_cf");
            }
            return idPdvVendaCf;
        }

        
        /// <summary>
        /// Counts the sales inserted since the cash register was opened and pads the count to four
        /// digits. For example, 7 becomes "0007" and 123 becomes "0123", while 12345 is kept as it
        /// is. Returns "" on any error.
        /// </summary>
        public string NumeroVendaDia()
        {
            try
            {
                DateTime dthrAbertura = bsPdv.AberturaCx.DatahoraEmissao;
                // The date text comes from the current culture's ToString, with '/' swapped for
                // '.', so the query depends on that format.
                string data = dthrAbertura.ToString().Replace("/", ".");
                string sSql = "select id_pdv_venda_cf from pdv_venda_cf where datahora_insercao >= '" + data + "'";
                DataSet dsnumvenda = bsPdv.dbLocal.GetDataSet(sSql);

                string numvenda = dsnumvenda.Tables[0].Rows.Count.ToString();

                string num = numvenda.Length == 1 ? ("000" + numvenda) : numvenda.Length == 2 ? ("00" + numvenda) : numvenda.Length == 3 ? ("0" + numvenda) : numvenda;
                return num;
            }
            catch (Exception erro)
            {
                FNC.TratarErro(erro);
                return "";
            }
        }

        /// <summary>
        /// Only '.', '-' and '/' are removed, and outer blanks are trimmed. Inner spaces stay. For
        /// example, "123.456.789-01" becomes "12345678901". Null or empty input is returned
        /// unchanged.
        /// </summary>
        public string LimpaCPFCNPJ(string cpfCnpj)
        {
            //Remove caracteres especiais para deixar somente números no CPF CNPJ
            string cpfcnpjFormatado = cpfCnpj;
            if (!string.IsNullOrEmpty(cpfcnpjFormatado))
            {
                cpfcnpjFormatado = cpfcnpjFormatado.Trim().Replace(".", "");
                cpfcnpjFormatado = cpfcnpjFormatado.Trim().Replace("-", "");
                cpfcnpjFormatado = cpfcnpjFormatado.Trim().Replace("/", "");
            }
            return cpfcnpjFormatado;
        }

        /// <summary>
        /// True only when at least one payment form and at least one loaded promotion both have
        /// cartao_promocao set to 1. Errors are logged and give false.
        /// </summary>
        public static bool ExistePromocaoCartao()
        {
            try
            {
                //verificando se há promoção com cartao_promocao ativo= 1
                List<PDV.DL.Tabelas.promocao> lsPromo = bsPdv.PDVDAO.CarregaPromocao();
                lsPromo = lsPromo.FindAll(x => x.cartao_promocao == 1);
                if (bsPdv.FormasPagto.FindIndex(x => x.cartao_promocao == 1) > -1 && lsPromo.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro ao verificar utilização do cartao_promocao, tabela de promoção, exceção: " + e.Message);
            }

            return false;
        }
        /// <summary>
        /// Writes the answer to bsPdv.VendaPdv, not to any instance passed in. When no promotional
        /// card applies, the flag keeps its previous value.
        /// </summary>
        public static void UtilizaCartaoPromocao()
        {
            try
            {
                
                if (ExistePromocaoCartao())
                {
                    //Se a promoção cartao promocao for sim e usa tecaldo reduzido é necessario confirmar mensagem
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgConfirmacao();
                    }

                    //pergunto se vai ultilizar
                    bsPdv.VendaPdv.cartaoPromocaoAtivo = bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Pagamento com Cartão Promocional?", false);

                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro ao verificar utilização do cartao_promocao, tabela de promoção, exceção: " + e.Message);
            }
        }

        public static bool verificouEmb = false;
        /// <summary>
        /// Retorna o total do Desconto do ITEM que esta vindo para ser 
        /// imprimido no cupom do cliente
        /// </summary>
        public static decimal valorDesc = 0;
        public static decimal valorDescPer = 0;


        /// <summary>
        /// Verifica CPF/CNPJ do Consumidor nos campos: CPF, CNPJ e RazaoSocial e se for válido
        /// coloca no Objeto consumidor para Imprimir a identificação do cliente
        /// </summary>
        /// <param name="cpf">cpf do cliente</param>
        /// <param name="cnpj">cnpj do cliente</param>
        private void IdentificacaoCliente(string cpf, string cnpj)
        {
            bool Identificado = false;

            if (!Status.ModoTreinamentoAtivo)
            {
                // With no client name and no consumer document, identification is asked with both
                // flags false. An existing consumer document asks with both true.
                if (bsPdv.VendaPdv.cadClienteVenda.Nome.IsNullOrEmpty() && bsPdv.VendaPdv.Consumidor.CpfCnpj.IsNullOrEmpty())
                {
                    //Ajusta variável identificado para quando identificar o cliente pesquisando o Cpf ou Cpnj 
                    Identificado = bsPdv.IdentificaConsumidor(false, false);
                }
                else if (bsPdv.VendaPdv.Consumidor.CpfCnpj.IsNotNullOrEmpty())
                {
                    Identificado = bsPdv.IdentificaConsumidor(true, true);
                }
                else if (bsPdv.VendaPdv.cadClienteVenda.Nome != null && bsPdv.VendaPdv.cadClienteVenda.Nome.Length > 0)
                {
                    // A client CPF is checked only when it is 14 characters or fewer after
                    // trimming and a cpf was passed in. A CNPJ is checked only at exactly 18
                    // characters, which is the masked length. An invalid one forces the
                    // identification screen again.
                    if (bsPdv.VendaPdv.cadClienteVenda.Cpf != null && bsPdv.VendaPdv.cadClienteVenda.Cpf != "" && bsPdv.VendaPdv.cadClienteVenda.Cpf.Trim().Length <= 14 && cpf.IsNotNullOrEmpty()
                        && !BsValidacao.ValidaCPF(bsPdv.VendaPdv.cadClienteVenda.Cpf))
                    {
                        //Exibi mensagem de erro que o CPF está inválido como exibido no antigo(solus 2010 pdv cupom não fiscal) e forca a tela de identificação do cliente
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.ExibirTexto("CPF/CNPJ invalido", FNC.ReduzTexto("Pressione <ESC> para continuar", true));
                        }
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "CPF/CNPJ inválido" });
                        Identificado = bsPdv.IdentificaConsumidor(false, true);
                    }
                    else if (bsPdv.VendaPdv.cadClienteVenda.Cnpj != null && bsPdv.VendaPdv.cadClienteVenda.Cnpj != "" && bsPdv.VendaPdv.cadClienteVenda.Cnpj.Trim().Length == 18
                        && !BsValidacao.ValidaCNPJ(bsPdv.VendaPdv.cadClienteVenda.Cnpj))
                    {
                        //Exibi mensagem de erro que o CPF está inválido como exibido no antigo(solus 2010 pdv cupom não fiscal) e forca a tela de identificação do cliente
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.ExibirTexto("CPF/CNPJ invalido", FNC.ReduzTexto("Pressione <ESC> para continuar", true));
                        }
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "CPF/CNPJ inválido" });
                        Identificado = bsPdv.IdentificaConsumidor(false, true);
                    }
                    else if (cnpj == "" && cpf == "" && bsPdv.VendaPdv.Consumidor.CpfCnpj.IsNullOrEmpty())
                    {
                        Identificado = bsPdv.IdentificaConsumidor(false, false);
                    }
                    else if (cnpj != "" || cpf != "" || bsPdv.VendaPdv.Consumidor.CpfCnpj.IsNotNullOrEmpty())
                    {
                        Identificado = bsPdv.IdentificaConsumidor(true, true);
                    }
                }


                // After a successful identification, the arguments are replaced by the client's
                // unmasked documents, so the choice below uses them and not the values passed in.
                if (Identificado)
                {
                    //Mostra o nome do cliente se ele tiver sido identificado 
                    if (bsPdv.VendaPdv.cadClienteVenda.IdCliente > 0)
                        bsPdv.SetaCliente_UI(bsPdv.VendaPdv.cadClienteVenda.Nome);
                    else if (bsPdv.VendaPdv.Consumidor.CpfCnpj.IsNotNullOrEmpty())
                        bsPdv.SetaCliente_UI(bsPdv.VendaPdv.Consumidor.RazaoSocial);

                    //verifica o CPF e o CNPJ caso esteja com a mascara
                    cnpj = LimpaCPFCNPJ (bsPdv.VendaPdv.cadClienteVenda.Cnpj);
                    cpf = LimpaCPFCNPJ(bsPdv.VendaPdv.cadClienteVenda.Cpf);
                }
                else
                {
                    //Soluçao temporaria, provavelmente esta faltando verificar o fluxo de venda quando se cancela a tela. 
                    bsPdv.VendaPdv.cadClienteVenda.Cpf = "";
                    bsPdv.VendaPdv.cadClienteVenda.Cnpj = "";
                    bsPdv.VendaPdv.Consumidor.RazaoSocial = "";
                    bsPdv.VendaPdv.Consumidor.CpfCnpj = "";
                }
                if (bsPdv.VendaPdv.cadClienteVenda != null)
                {
                    if ((bsPdv.VendaPdv.cadClienteVenda.Nome.IsNotNullOrEmpty() || bsPdv.VendaPdv.cadClienteVenda.Cpf.IsNotNullOrEmpty()) || bsPdv.VendaPdv.cadClienteVenda.Cnpj.IsNotNullOrEmpty())
                    {
                        // CNPJ takes precedence over CPF. A consumer document already set is kept.
                        // When it differs from the client's document as stored, possibly masked,
                        // the name becomes "CONSUMIDOR".
                        if (cnpj != null && cnpj != "")
                        {
                            Consumidor.CpfCnpj = Consumidor.CpfCnpj.IsNullOrEmpty() ? bsPdv.VendaPdv.cadClienteVenda.Cnpj : Consumidor.CpfCnpj;
                            if (Consumidor.CpfCnpj != cadClienteVenda.Cnpj) Consumidor.RazaoSocial = "CONSUMIDOR";
                        }
                        else if (cpf != null && cpf != "")
                        {
                            Consumidor.CpfCnpj = Consumidor.CpfCnpj.IsNullOrEmpty() ? bsPdv.VendaPdv.cadClienteVenda.Cpf : Consumidor.CpfCnpj;
                            if (Consumidor.CpfCnpj != cadClienteVenda.Cpf) Consumidor.RazaoSocial = "CONSUMIDOR";
                        }

                        Consumidor.Endereco = "";
                        // The address is filled only when the consumer name matches the registered
                        // client's name. Otherwise it stays blank.
                        if (Consumidor.RazaoSocial == bsPdv.VendaPdv.cadClienteVenda.Nome)
                        {
                            Consumidor.Endereco = bsPdv.VendaPdv.cadClienteVenda.Logradouro + " " +
                                bsPdv.VendaPdv.cadClienteVenda.NumeroEndereco;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the sale on the fiscal printer, on the dual device with SAT or NFC-e, or with a
        /// local coupon number. It then writes the sale row and updates the screen. Returns true
        /// only when the device step and GravaVendaCf both succeed.
        /// </summary>
        private bool AbreVenda()
        {
            bool AbreVendaConf = false; //variavel de apoio para retorno da funcao
            try
            {
                datahora_emissao_cupom = FNC.RetornaDataHoraSistema();
                // The consumer document is sorted by length. A masked CPF has 14 characters and a
                // masked CNPJ has 18. More than 15 counts as CNPJ and fewer than 15 as CPF, so a
                // value of exactly 15 fills neither. A document on the registered client always
                // wins over the consumer one.
                string cpfcnpj = LimpaCPFCNPJ(bsPdv.VendaPdv.cadClienteVenda.Cnpj).AsString().IsNotNullOrEmpty() ? bsPdv.VendaPdv.cadClienteVenda.Cnpj.AsString() : bsPdv.VendaPdv.Consumidor.CpfCnpj.AsString().Length > 15 ? bsPdv.VendaPdv.Consumidor.CpfCnpj.AsString() : "";
                
                string cpf = LimpaCPFCNPJ(bsPdv.VendaPdv.cadClienteVenda.Cpf).AsString().IsNotNullOrEmpty() ? bsPdv.VendaPdv.cadClienteVenda.Cpf.AsString() : bsPdv.VendaPdv.Consumidor.CpfCnpj.AsString().Length < 15 ? bsPdv.VendaPdv.Consumidor.CpfCnpj.AsString() : "";
                if (bsPdv.Pdv.UsaEcf)
                {
                    RetornoIF oRetIf = new RetornoIF();
                    if (bsPdv.Pdv.UsaGaveta)
                    {
                        oRetIf = bsPdv.ECFBLO.It_ecf.RetornaStatus((int)eStatusECF.GAVETA_ABERTA);
                        // The sale goes on only when the status call returns 306. Any other code
                        // is converted to the standard return, logged when it is 0, shown to the
                        // operator, and the sale is not opened.
                        if (oRetIf.Retorno.Codigo != 306)//Codigo 306 - GAVETA ABERTA
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.MsgECF();
                            }

                            oRetIf = Draberix.Automacao.ECF.ECF.ConverteRetornoStatusEmRetornoPadrao(oRetIf);
                            if (oRetIf.Retorno.Codigo == 0)//Retorno de erro
                                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(14)",oRetIf.Erros); 
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, oRetIf.Erros);
                            return (false);
                        }
                    }

                    //Usado para impressora que se lança o cpf no momento da abertura do cupom. 
                    IdentificacaoCliente(cpf, cpfcnpj);

                    int coo;
                    int ccf;


                    if (bsPdv.Pdv.UsaLeitor)
                    {
                        string sRetornoLeitor = "";
                        bsPdv.LEITORBLO.It_leitor.LePorta(out sRetornoLeitor);
                    }

                    //Abre o cupom comparando se o retorno é igual a 1-executado com sucesso / 118-cupom ja foi aberto
                    //caso o retorno naum seja igual exibe mensagem de erro
                    coo = 0;
                    ccf = 0;
                    // Anything still open on the printer is cancelled first, so the open below
                    // starts with no pending document.
                    FNC.CancelaDocAberto(true, true, false);
                    // Taken again after the cancel, so the emission time is when the coupon really
                    // opens and not when the checks above ran.
                    datahora_emissao_cupom = FNC.RetornaDataHoraSistema();

                    //Chama método do ECF que abre Cupom Fiscal
                    oRetIf = bsPdv.ECFBLO.It_ecf.AbreCupomFiscal(Consumidor, out ccf, out coo);

                    //Tratativa de 'tid' -> usado no swedna e no dimep
                    if (oRetIf.Retorno.Codigo == (int)Enumerados.eRetornosECF.TID_INEXISTENTE)
                        oRetIf = bsPdv.ECFBLO.It_ecf.RetornaStatus((int)eStatusECF.CUPOM_ABERTO);

                    // Code 0 is the error return. Erros[0] is read without a count check, so an
                    // error return must carry at least one message.
                    if (oRetIf.Retorno.Codigo == 0)
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, "Erro ao tentar abrir cupom fiscal", oRetIf.Erros[0].Mensagem);
                        return false;
                    }
                    else
                    {
                        //Seta propriedades da venda
                        DataMovto = bsPdv.AberturaCx.DataMovto;
                        this.ccf = ccf;
                        this.coo = coo;
                        // A non-positive COO or CCF is only logged as a warning. The sale still
                        // goes on if the return code is accepted below.
                        if (ccf <= 0 || coo <= 0)
                        {
                            FNC.GravaLogAviso("coo=" + coo + ", ccf=" + ccf);
                        }
                    }
                    // Accepted returns are 1 (done) and 118 (coupon already open). The simulator
                    // is always accepted, whatever code it returns.
                    if (oRetIf.Retorno.Codigo == 1 || oRetIf.Retorno.Codigo == 118 || bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Simulador.SIMUECF)
                    { //Retorno sem erro pode continuar
                        AbreVendaConf = true;
                    }
                    else if (oRetIf.Retorno.Codigo == 322 && bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Bematech.BemaECF)
                    { 
                        //Tratamento para 'Gateway já inicializado' da bematech
                        //Acontecia a seguinte situação: usuário abria/fechava/cancelava várias 
                        //vezes a venda e apartir da segunda vez aparecia a tela de erro
                        //"Ocorreu erro ao tentar abrir cupom fiscal!"
                        AbreVendaConf = true;
                    }
                    else
                    { //Retorno com erro exibe critica
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.AbreCupomFiscal", oRetIf.Erros);

                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.MsgECF(); 
                        }
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, "Erro ao tentar abrir cupom fiscal", oRetIf.Erros[0].Mensagem);
                        
                        //Seta false informa que o cupom não foi aberto com suesso no ECF 
                        FNC.CupomAberto(false);

                        bsPdv.VendaPdv.Vendedor = null;
                        bsPdv.VendaPdv.codVendedorItem = 0;
                        bsPdv.SetaVendedor_UI(null); //Limpa label de vendedor

                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {//Limpo o DISPLAY e deixo pronto para inicar nova venda
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                        }
                        return (false);//Erro encerra leitura desse processo
                    }

                }
                else if (bsPdv.Pdv.UsaDual && (bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE))
                {
                    //dual
                    if (bsPdv.Pdv.UsaNFCE)
                    {
                        //Faço a verificação da conexão
                        try
                        {
                         // The first check's result is overwritten by the second check after
                         // reconnecting. If the reconnect throws, the first result stands. If both
                         // throw, the value is left as it was before the check.
                         AbreVendaConf =   bsPdv.ServicoNFCe.VerificaConexao();
                        }
                        catch (Exception ee)
                        {}
                        try
                        {
                            //Faço nova conexão para verificar no caso do ip do servidor ter sido alterado
                            Exception oErro = null;
                            // Reconnects with the configured URL so that a changed server address
                            // is picked up before the second check.
                            FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out bsPdv.ServicoNFCe, out oErro);
                            AbreVendaConf = bsPdv.ServicoNFCe.VerificaConexao();
                        }
                        catch (Exception ee)
                        {}

                        if (AbreVendaConf == false)//conexão falhou exibe uma mensagem e decida se continua ou abre outra janela
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.ExibirTexto("Erro de conexão com o serviço de NFCe", "Pressione <esc> para continuar");
                            }
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string>() { "Erro de conexão com o serviço de NFCe" });

                            return (false);//Erro encerra leitura desse processo
                        }

                    }
                    // The SAT device is not queried in training mode.
                    if (bsPdv.Pdv.UsaSat && !Status.ModoTreinamentoAtivo)
                    {
                        RetornoSAT oRetorno = new RetornoSAT();
                        oRetorno =  bsPdv.SATBLO.It_sat.ConsultarSAT();
                        if (oRetorno.Retorno.Codigo != (int)Enumerados.eRetornosECF.EXECUTADO_COM_SUCESSO)
                        {
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_SAT,oRetorno.Erros);
                            bsPdv.REFERENCIA_AtualizaVendaUI();
                            return (false);
                        }
                    }
                    if (bsPdv.Pdv.UsaGaveta)
                    {
                        RetornoDual oRetDual = new RetornoDual();
                        oRetDual = bsPdv.DUALBLO.It_ecnf.RetornaStatus(9); 
                        // On this path the sale is refused when the drawer reports open. This is
                        // the reverse of the 306 test on the fiscal printer path.
                        if (oRetDual.Retorno.Codigo == (int)Enumerados.RetornosMsgDUAL.GAVETA_ABERTA)
                        {
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_DUAL, new List<MensagemDual> { oRetDual.Retorno });
                            return false;
                        }
                    }
                    IdentificacaoCliente(cpf, cpfcnpj);
                    if (bsPdv.Pdv.UsaLeitor)
                    {
                        string sRetornoLeitor = "";
                        bsPdv.LEITORBLO.It_leitor.LePorta(out sRetornoLeitor);
                    }
                }
                else
                {
                   //Se não esta usando impressora fiscal gera numero do pdv mais novo
                    int Nreg = 0;
                    // With no fiscal printer or electronic receipt device, the coupon number comes
                    // from a local counter and is stored in coo.
                    FNC.AddNrCupom(ref Nreg);
                    bsPdv.VendaPdv.coo = Nreg;
                 }
                AbreVendaConf = true;
                // The coupon is marked open before the sale row is written. If GravaVendaCf
                // returns false, control falls to the cleanup below, which marks it closed again.
                FNC.CupomAberto(true);
                bool gravaVendaCf = GravaVendaCf(true);
                if (gravaVendaCf)
                {
                    // Runs after GravaVendaCf, so the daily count already includes the row just
                    // inserted for this sale.
                    NumeroVenda = NumeroVendaDia();

                    string nrCupomECF;

                    // coo here is the property set in the fiscal printer branch or the local
                    // counter branch, because the local variable ends with that block. Only the
                    // fiscal printer shows it on the grid.
                    if (bsPdv.Pdv.UsaEcf) nrCupomECF = coo.ToString(); else nrCupomECF = "";

                    bsPdv.SetaGridHoraOperVenda(datahora_emissao_cupom.ToShortTimeString(), nrCupomECF, NumeroVenda);
                    // The sale is flagged as in progress only on full success. Every other exit
                    // leaves it unset.
                    Status.EmProcessoVenda = true;
                    return AbreVendaConf;
                }
            }
            catch
            {bsPdv.ExibirTelaMsg(new List<string>() { "Erro ao abrir venda." });}

            //Seta false informa que o cupom não foi aberto com suesso no ECF 
            FNC.CupomAberto(false);

            bsPdv.VendaPdv.Vendedor = null;
            bsPdv.VendaPdv.codVendedorItem = 0;
            bsPdv.SetaVendedor_UI(null); //Limpa label de vendedor

            if (bsPdv.Pdv.UsaTecladoReduzido)
            {//Limpo o DISPLAY e deixo pronto para inicar nova venda
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
            }
            return false;//Erro encerra leitura desse processo
        }//FIM ABREVENDA

    }
}
