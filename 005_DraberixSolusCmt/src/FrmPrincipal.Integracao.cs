/*
 * Validates, prices and stores items that arrive in integration packets for the comanda system,
 * and turns remote-print packets into orders for a KDS. The main path runs processarIntegracao →
 * validarItens, which reloads each item from the product catalog, then splits items into assembly
 * and per-unit rows, then GravarIntegracao, which inserts every row in one SQL Server transaction.
 * GravarIntegracao takes its starting IDs from IDCONTROL through ObterIdComandaVda, and builds
 * each INSERT from MontaComandoInsertSql and MontaParametros. CarregaKDS must run before
 * GeraObjKDS, because GeraObjKDS reads businessKDS. verificaDataMovimento supplies the business
 * date to both paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MobComDataTransfer;
using Draberix.Class;
using Draberix.Sql_Assistant;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Class;
using Draberix.Srv.Imp;
using Draberix.Solus.Comanda;
using Draberix.Solus.Comanda.BLL;
using Draberix.KDS;
using LayoutImpressao;

namespace Draberix.Solus.Cmt
{
    public partial class frmPrincipal : Form
    {
        #region "Métodos"

        /// <summary>
        /// Loads the grouping and list print-style parameters, then turns
        /// EstiloImpressaoListaMobcom into Gbl.tipoImpListaMobcom. The stored text is matched
        /// case-insensitively, and any parse error falls back to Normal.
        /// </summary>
        private void iniciaParams()
        {
            Draberix.Cmt.ParamCmt.iniciaParamAgrupamento();
            Draberix.Cmt.ParamCmt.iniciaParamTipoImpListaMobcom();
            try
            {
                enmTipoImpressao? tipo = Enum.Parse(typeof(enmTipoImpressao), Draberix.Cmt.ParamCmt.EstiloImpressaoListaMobcom, true) as enmTipoImpressao?;
                if (tipo.HasValue)
                {
                    Gbl.tipoImpListaMobcom = tipo.Value;
                }
            }
            catch
            {
                Gbl.tipoImpListaMobcom = enmTipoImpressao.Normal;
            }

            // Writing the enum name back and saving stores the value in its canonical form. For
            // example, a stored "normal" is saved as "Normal", and an unreadable value is saved as
            // "Normal".
            Draberix.Cmt.ParamCmt.EstiloImpressaoListaMobcom = Gbl.tipoImpListaMobcom.ToString();

            Draberix.Cmt.ParamCmt.Save();
        }

        /// <summary>
        /// Returns false, after warning the user, when two or more enabled terminals with the
        /// queried driver share an address. With no duplicates the query returns no rows and the
        /// method returns true.
        /// </summary>
        private bool validaConfigTerminais()
        {
            bool valido = true;
            // GROUP BY with HAVING COUNT > 1 returns one row for each duplicated address, not one
            // row for each terminal.
            DataSet ds = Gbl.Dados.Db.AsDataset("SELECT ENDERECO FROM CMTMICROTERMINAIS WHERE HABILITADO = 'S' AND DRIVER = 'CMT_JAIA' GROUP BY ENDERECO HAVING COUNT(ENDERECO) > 1");
         
            if (ds.Tables.Count > 0)
            {
                string ends = null;
                // One duplicate is named inline. Several are listed one per line as "-> address";
                // ends starts as null, which concatenation treats as empty text.
                if (ds.Tables[0].Rows.Count == 1)
                {
                    ends = ConvertValue.ToString("ENDERECO", ds);
                    string msg = "Não é possível conectar pois o endereço " + ends + " está duplicado para os microterminais JAIA";

                    Draberix.Dialog.Msg.Warning(msg);
                    valido = false;
                }
                else if (ds.Tables[0].Rows.Count > 1)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        ends += "-> " + ConvertValue.ToString("ENDERECO", i, ds) + "\n";
                    }
                    string msg = "Não é possível conectar pois existem endereços duplicados para os microterminais JAIA:\n" + ends;

                    Draberix.Dialog.Msg.Warning(msg);
                    valido = false;
                }
            }

            return valido;
        }

        /// <summary>
        /// Returns true only when the operator whose stored SENHA matches the given password has
        /// CANCELAR_ITEM_COMANDA equal to "S". The password is encrypted with Criptografy.Crypto
        /// first, so the comparison is made in the stored form.
        /// </summary>
        private bool validaSenhaCancelItem(string Senha)
        {
            string valido = "";
            Senha = Draberix.Security.Criptografy.Crypto(Senha);
            try
            {
                string Sql = "SELECT CANCELAR_ITEM_COMANDA FROM CDOPERADORES WHERE SENHA = " + Gbl.Dados.Dbu.QuotedStr(Senha);
                valido = Gbl.Dados.Db.SQL(Sql).ToString();
            }
            catch (Exception ex)
            {
                // A failed lookup is logged and leaves valido as "", so the result is false and
                // cancelling is denied.
                Gbl.Log.Save("Erro ao verificar a senha para cancelamento de item de comanda", ex);
            }
            return valido == "S";
        }

        /// <summary>
        /// Gives the business date. Server time before the configured HoraMovimento hour counts as
        /// the previous day. For example, with a cut-off at 04:00, 02:30 on the 10th gives the 9th,
        /// and 05:00 gives the 10th.
        /// </summary>
        private DateTime verificaDataMovimento()
        {
            //------- Params
            int uHORAACT = Gbl.Dados.Par.Vendas.HoraMovimento.Hour;
            DateTime oDATATMP = Gbl.Dados.Db.DateTimeServer();

            // Only the hour of the cut-off is compared, so its minutes are ignored. The returned
            // value keeps the server's time of day; it is not truncated to midnight.
            if (oDATATMP.Hour < uHORAACT)
            {
                return oDATATMP.AddDays(-1);
            }
            else
            {
                return oDATATMP;
            }

        }

        /// <summary>
        /// Builds the exception handler used by the KDS business object. Errors always go to a text
        /// file, and they are shown in a window only when no debugger is attached, so debugging
        /// sessions are not interrupted by dialogs.
        /// </summary>
        private ExceptionHandler DefineTrataErro()
        {
            ExceptionHandler _trataErro = new ExceptionHandler();
            HandlerOutput _handlerOutput = new HandlerOutput();
            _handlerOutput.WriteInTextFile = true;
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                _handlerOutput.WriteInWindows = true;
            }
            _trataErro.AddDraberixHandlerPolicies(_handlerOutput, null);
            _trataErro.Settings.POLICY = "Base";

            return _trataErro;
        }

        /// <summary>
        /// Sets the trataErro and businessKDS fields. It must run before GeraObjKDS, which compares
        /// remote-print interpreters against businessKDS.str_KDS.
        /// </summary>
        private void CarregaKDS()
        {
            trataErro = DefineTrataErro();

            //CONVERSÃO DE TIPO
            DatabaseConnection conexao = new DatabaseConnection(Gbl.Dados.Db.BaseType, (System.Data.Common.DbConnection)Gbl.Dados.Db.Conn);

            businessKDS = new Draberix.KDS.bsKds(conexao, trataErro);
        }

        /// <summary>
        /// Maps a remote-print packet to a KDS order (mdPedido): a header built from the packet,
        /// one item for each KDS-routed print entry, and the packet observation.
        /// </summary>
        private mdPedido GeraObjKDS(PctImpressaoRemota pacote)
        {
            try
            {
                DateTime now_server = Gbl.Dados.Db.DateTimeServer();
                mdPedido oPedido = new mdPedido();
                oPedido.capa.codigo = pacote.Comanda;
                oPedido.capa.data_movimento = verificaDataMovimento();
                oPedido.capa.datahora_alterado = null;
                oPedido.capa.datahora_finalizado = null;
                oPedido.capa.datahora_inserido = now_server;
                oPedido.capa.id_referencia = null;
                oPedido.capa.senha = pacote.senha;
                // Origem is the point-of-sale name, plus its identifier when that is positive. For
                // example, "Balcao" with 3 gives "Balcao 3", and with 0 gives "Balcao", because
                // concatenating null adds nothing.
                oPedido.capa.origem = pacote.Origem.PontoVenda + ((pacote.Origem.IdentificadorPV > 0) ? " " + pacote.Origem.IdentificadorPV.ToString() : null);

                string vendedor = null;
                // The seller is shown as "code - name" only for a nonzero code that VendedorExiste
                // resolves. The text is cut to 50 characters.
                if (pacote.CodVendedor != 0 && this.VendedorExiste(pacote.CodVendedor, ref vendedor))
                {
                    oPedido.capa.vendedor = pacote.CodVendedor.ToString() + " - " + vendedor;
                    if (oPedido.capa.vendedor.Length > 50) oPedido.capa.vendedor = oPedido.capa.vendedor.Substring(0, 50);
                }
                else
                {
                    oPedido.capa.vendedor = null;
                }
                
                // When the observation starts with "Comanda :", its remainder is appended to the
                // order type and the observation is cleared on the packet itself. For example,
                // Titulo "Mesa", Comanda 12 and observation "Comanda : 45" give "Mesa 12 Comanda
                // 45" and an empty observation. Any other observation leaves the type as "Mesa
                // 12".
                if (pacote.Observacao.Length >= 9)
                {
                    oPedido.capa.tipo = pacote.Titulo.Trim() + " " + pacote.Comanda.ToString() + 
                                       (!string.IsNullOrEmpty(pacote.Observacao) && pacote.Observacao.Substring(0, 9) != "Comanda :" ? "" : 
                                             " Comanda " + pacote.Observacao.Substring(9).Trim());

                    if (pacote.Observacao.Substring(0, 9) == "Comanda :") pacote.Observacao = "";
                }
                else
                {
                    oPedido.capa.tipo = pacote.Titulo.Trim() + " " + pacote.Comanda.ToString();
                }

                // Only remote-print entries whose Interpretador equals str_KDS, ignoring case,
                // become items. A product with two such entries produces two items, and a product
                // with none is left off the KDS order.
                foreach (Prod prod in pacote.Items)
                {
                    foreach (mdImpRemota prodImp in prod.ImpRemota)
                    {
                        if (prodImp.Interpretador.ToUpper() == businessKDS.str_KDS.ToUpper())
                        {
                            KDS.mdItem oItem = new mdItem();
                            // Each item records the remote printer code, starts in status "AB",
                            // and takes its reference from prod.TAG. Its observation is marked
                            // "P", for product, while the order observation is marked "C".
                            oItem.itemMonitor = new mdItemMonitor(-1, prodImp.CodImpRemota);
                            oItem.codigo = prod.CodBarra;
                            oItem.datahora_alterado = null;
                            oItem.datahora_finalizado = null;
                            oItem.datahora_inserido = now_server;
                            oItem.descricao = prod.DescricaoPDV;
                            oItem.quantidade = prod.Qtde;
                            oItem.unidade = prod.Unidade;
                            oItem.id_referencia = prod.TAG.ToString();
                            oItem.status = "AB";
                            oItem.itemObservacao.obs = prod.Obs;
                            oItem.itemObservacao.tipo_referencia = "P";
                            oPedido.itens.Add(oItem);
                        }
                    }
                }
                oPedido.observacao.obs = pacote.Observacao;
                oPedido.observacao.tipo_referencia = "C";
                return oPedido;
            }
            catch (Exception ex)
            {
                Log.Save("Exceção ao gerar objeto para o KDS" + (string.IsNullOrEmpty(ex.Message) ? "." : ": " + ex.Message), ex);
                return new mdPedido();
            }
        }

        /// <summary>
        /// For each packet item, looks up the catalog product by barcode and copies it into the
        /// item with Assign. It then restores every field saved below, so the catalog only fills
        /// fields not on that list. The method returns false if any barcode is not found, but it
        /// still processes every item and adds the messages to msgErro.
        /// </summary>
        private bool validarItens(List<Prod> Itens, ref List<string> msgErro)
        {
            bool valido = true;
            foreach (Prod prod in Itens)
            {
                FindProd oFind = new FindProd(Gbl.Dados.Db, Gbl.Dados.Dbu, true);

                //preservo alguns campos, pois buscar no banco pode alterar os valores.. 
                bool pAtivo = prod.Ativo;
                string pCodBarra = prod.CodBarra;
                int pCodVendedor = prod.CodVendedor;
                DateTime pDtHrAtual = prod.DtHrAtual;
                decimal pPercent = prod.Comissao.Percent;
                decimal pQtde = prod.Qtde;
                decimal pVlrTotal = prod.VlrTotal;
                decimal pVlrVenda = prod.VlrVenda;
                bool pImportado = prod.Importado;
                string pCodBarraEmbalagem = prod.CodBarraEmbalagem;
                string pNrSerie = prod.NrSerie;
                string pReceita = prod.Receita;
                string pUnidade = prod.Unidade;
                int pIdMontagem = prod.IdMontagem;
                int pCODPROD = prod.CODPROD;
                int pCODTIPOPRODUTO = prod.CODTIPOPRODUTO;
                int pCSTPIS = prod.CSTPIS;
                int pCSTCOFINS = prod.CSTCOFINS;
                string pEX_IPI = prod.EX_IPI;
                decimal pPERCCOFINS = prod.PERCCOFINS;
                decimal pPERCPIS = prod.PERCPIS;
                int pIdNaturezaReceitaPIS = prod.IdNaturezaReceitaPIS;
                int pIdNaturezaReceitaCOFINS = prod.IdNaturezaReceitaCOFINS;
                string pDescricao = prod.Descricao;
                string pDescricaoPDV = prod.DescricaoPDV;
                int pIdRef = prod.idRef;
                decimal pALIQICMS = prod.ICMS.Percent;
                string pAliquota = prod.Aliquota;
                string pNCM = prod.Ncm;
                string pObs = prod.Obs;
                int pLugarNaMesa = prod.LugarNaMesa;
                int pIdCombo = prod.IdCombo;
                string pNomeCombo = prod.NomeCombo;
                string pObsCombo = prod.ObsCombo;
                decimal pQtdeCombo = prod.QtdeCombo;
                string pIdPedemais = prod.IdPedemais;

                //preciso fazer isso pra não perder a referencia do objeto..
                TotalImposto pIcms = new TotalImposto();
                pIcms.Assign(prod.TotalImposto);
                DecimalType pDesconto = new DecimalType();
                pDesconto.Assign(prod.Desconto);
                DecimalType pAcrescimo = new DecimalType();
                pAcrescimo.Assign(prod.Acrescimo);

                Prod procurado = new Prod();
                oFind.BuscaProduto(ref procurado, pCodBarra);

                // validado se busca não retornou produto  ..
                if (procurado.CodBarra.Trim() == "")
                {
                    msgErro.Add("Não foi possível sincronizar o produto : " + pCodBarra);
                    msgErro.Add("[ XML ] [ CÓD. BARRA INVÁLIDO --> " + pCodBarra +" ]");
                    valido = false;
                }
                else
                {
                    prod.Assign(procurado);
                    
                    //.. Devolvo os valores preservados .. 
                    prod.Ativo = pAtivo;
                    prod.Qtde = pQtde;
                    prod.VlrVenda = pVlrVenda;
                    prod.VlrTotal = pVlrTotal;
                    prod.CodVendedor = pCodVendedor;
                    prod.Comissao.Percent = pPercent;
                    prod.DtHrAtual = pDtHrAtual;
                    prod.NrSerie = pNrSerie;
                    prod.Receita = pReceita;
                    prod.Importado = pImportado;
                    prod.CodBarraEmbalagem = pCodBarraEmbalagem;
                    // The unit is restored only when the packet supplied one, so a blank unit
                    // takes the catalog's unit.
                    if (!string.IsNullOrEmpty(pUnidade)) prod.Unidade = pUnidade;
                    prod.IdMontagem = pIdMontagem;
                    prod.CODPROD = pCODPROD;
                    prod.CODTIPOPRODUTO = pCODTIPOPRODUTO;
                    prod.CSTPIS = pCSTPIS;
                    prod.CSTCOFINS = pCSTCOFINS;
                    prod.EX_IPI = pEX_IPI;
                    prod.PERCCOFINS = pPERCCOFINS;
                    prod.PERCPIS = pPERCPIS;
                    prod.IdNaturezaReceitaPIS = pIdNaturezaReceitaPIS;
                    prod.IdNaturezaReceitaCOFINS = pIdNaturezaReceitaCOFINS;
                    prod.Descricao = pDescricao;
                    prod.DescricaoPDV = pDescricaoPDV;
                    prod.idRef = pIdRef;
                    prod.Aliquota = pAliquota;
                    prod.ICMS.Percent = pALIQICMS;
                    prod.TotalImposto = pIcms;
                    prod.Ncm = pNCM;
                    prod.Desconto = pDesconto;
                    prod.Acrescimo = pAcrescimo;
                    prod.Obs = pObs;
                    prod.LugarNaMesa = pLugarNaMesa;
                    prod.IdCombo = pIdCombo;
                    prod.NomeCombo = pNomeCombo;
                    prod.ObsCombo = pObsCombo;
                    prod.QtdeCombo = pQtdeCombo;
                    prod.IdPedemais = pIdPedemais;
                }
            }

            return valido;
        }

        /// <summary>
        /// Runs the whole integration for one packet: validate items, set prices and quantities for
        /// assembled items, split unit-separated items into rows, then write everything through
        /// GravarIntegracao. Its result is GravarIntegracao's result; any exception is logged and
        /// gives false.
        /// </summary>
        private bool processarIntegracao(ref Draberix.Srv.Imp.PctImpressao Pacote)
        {
            bool processado = false;
            try
            {

                //=========================== VALIDAR ITENS DO PACOTE de Integração VIA XML ============================================
                List<string> msgErro = new List<string>();
                bool itensValidados = this.validarItens(Pacote.Items, ref msgErro);

                // Validation failures are only logged; processing continues with the items as they
                // are.
                if (!itensValidados)
                {
                    string erro = null;
                    msgErro.ForEach(e => { erro += e + "\n"; });
                    Gbl.Log.Save("Não foi possível validar todos os itens do pacote de integração:\n" + erro);
                }
                //=========================== FIM VALIDAR ITENS DO PACOTE de Integração VIA XML =========================================


                //=========================== MONTAR APARTAMENTOS E FORMAS DOS ITENS MONTADOS ===========================================

                ComandaBO blComanda = new ComandaBO(Gbl.Dados.Db, Gbl.Dados.Par);
                // Holds one Montagem per assembly ID with that assembly's highest and lowest item
                // price. It is filled before any getPrecoVenda call, so the ComandaBO already has
                // these limits when it prices the assembly's items.
                blComanda.lstMontagens = new List<Montagem>();

                // obtenho os itens distintos de montagem
                var itensDistintos = Pacote.Items.FindAll(i => i.IdMontagem > 0).Distinct((x, y) => x.IdMontagem == y.IdMontagem);

                foreach (Prod mont in itensDistintos)
                {
                    // todos os itens na montagem atual.
                    List<Prod> itensMontagemAtual = Pacote.Items.FindAll(i => i.IdMontagem == mont.IdMontagem);

                    Montagem montagem = new Montagem();
                    montagem.idxMontagem = mont.IdMontagem;
                    montagem.maiorPreco = itensMontagemAtual.Max(i => i.VlrVenda);
                    montagem.menorPreco = itensMontagemAtual.Min(i => i.VlrVenda);

                    blComanda.lstMontagens.Add(montagem);
                }

                // percorrendo todos os itens a partir do ultimo.
                int contador = 0; //conta quantas vezes um produto que possui o id montagem se repete, mostrando a posição dele na montagem.
                int MontagemAtual = -1; //controlar se a montagem atual é igual a anterior. 
                int contEmbal = 0;
            
                // Walking from the last index down lets the split branch remove and insert at the
                // current index without moving items that have not been visited yet, because only
                // indices at or above item shift.
                for (int item = Pacote.Items.Count - 1; item >= 0; item--)
                {
                    //=========================== MONTAGEM FRACIONADA ========================================================================
                    if (Pacote.Items[item].IdMontagem > 0)
                    {
                        //vai sendo incrementada caso o idmontagem do item atual seja o mesmo do item anterior, quando a montagem 
                        //mudar o valor volta a 0. 
                        if (Pacote.Items[item].IdMontagem == MontagemAtual && Pacote.Items[item].IdMontagem != 0)
                        {
                            contador++;
                        }
                        else
                        {
                            MontagemAtual = Pacote.Items[item].IdMontagem;
                            contador = 0;
                        }

                        PedidoItem oPedidoItem = new PedidoItem();
                        oPedidoItem.PrecoVenda = Pacote.Items[item].VlrVenda;
                        oPedidoItem.idMontagem = Pacote.Items[item].IdMontagem;

                        // Price, real quantity and total for an assembled item come from
                        // ComandaBO. They are driven by the PedidoTipoMontagemItem and
                        // Truncar_Vlr_Prod settings, the number of items in the assembly and the
                        // item's position in it.
                        decimal Preco = blComanda.getPrecoVenda(oPedidoItem, Gbl.Dados.Par.Vendas.PedidoTipoMontagemItem);

                        // This counts every packet item with the same assembly ID, wherever it
                        // sits in the list, not only the consecutive run.
                        int itemMontados = Pacote.Items.Count(p => p.IdMontagem == MontagemAtual);

                        decimal Qtde = blComanda.getQtdeReal(Pacote.Items[item].Qtde.ToString(), itemMontados, contador);

                        decimal VlrTotal = blComanda.getValorTotal(Preco, Qtde, Gbl.Dados.Par.Vendas.Truncar_Vlr_Prod);

                        Pacote.Items[item].VlrVenda = Preco;
                        Pacote.Items[item].Qtde = Qtde;
                        Pacote.Items[item].VlrTotal = VlrTotal;
                        Pacote.Items[item].Flags.Montado = true;
                    }
                    //=========================== MONTAGEM FRACIONADA - FIM =======================================================================
                    //=========================== SEPARA POR UNIDADE --  ==========================================================================
                    else if (ConvertValue.ToDecimal(Pacote.Items[item].Qtde) > 1 && Pacote.Items[item].Flags.SeparaUnidades && !Pacote.Items[item].Flags.Pesavel)
                    {
                        decimal qtde =  ConvertValue.ToDecimal(Pacote.Items[item].Qtde);
                        int qtdeInt =  ConvertValue.ToInt(qtde);
                        decimal resto = new decimal();
                        // resto is the quantity minus its ToInt conversion. Only a positive
                        // remainder produces an extra row.
                        resto = qtde - ConvertValue.ToDecimal(qtdeInt);

                        Prod prod = new Prod();
                        prod.Assign(Pacote.Items[item]);                        
                        // identifica que os produtos estão no mesmo grupo para separação de unidades.
                        prod.IdEmbalagem = contEmbal++;
                        //procedimento igual do objeto do PDV
                        Pacote.Items.RemoveAt(item);
                        //caso o resto seja maior que 0, singifica que é um número com fração... ex: qtde pedida 4.5, então devo dividir em 
                        //4 produtos com qtde 1 cada e um com qtde 0.5
                        if (resto > 0)
                        {
                            prod.Qtde = resto;
                            prod.VlrTotal = blComanda.getValorTotal(prod.VlrVenda, resto, Gbl.Dados.Par.Vendas.Truncar_Vlr_Prod);
                            Prod prodResto = new Prod();
                            // A new Prod receives prod's current values, so the later changes to
                            // prod (quantity 1) do not alter rows already inserted.
                            prod.CopyInstance(prodResto);
                            Pacote.Items.Insert(item, prodResto);
                        }

                        //Para cada qtde, vou inserir um objeto igual a prod, porém com a qtde "1".
                        for (int i = 0; i < qtdeInt; i++)
                        {
                            prod.Qtde = 1;
                            prod.VlrTotal = prod.VlrVenda;

                            Prod prodSep = new Prod();
                            prod.CopyInstance(prodSep);
                            Pacote.Items.Insert(item, prodSep);
                        }
                    }
                }
                //=========================== MONTAR APARTAMENTOS E FORMAS DOS ITENS MONTADOS ==================================================
                processado = GravarIntegracao(Pacote);

            }
            catch (Exception e)
            {
                Gbl.Log.Save("Erro método processarIntegracao : " + e.Message);
            }
            
            return processado;
        }

        /// <summary>
        /// Writes every packet item as one row in CMTCOMANDAVDA, or in CMTCOMANDAVDAAUX for
        /// auxiliary products, using one SQL Server transaction on a separate connection. It
        /// returns AtualizaStatusComanda's result after the commit, and false when an exception is
        /// raised.
        /// </summary>
        private bool GravarIntegracao(PctImpressao pacote)
        {
            bool gravado = false;

            // The connection string is built from Db.ConnectionParams entries 2, 1, 3 and 4, used
            // as server, catalog, user and password.
            string dados = string.Format(@"Data Source={0};
                                    Initial Catalog={1};
                                    Persist Security Info=True;User ID={2};
                                    password = {3};",
                                Gbl.Dados.Db.ConnectionParams[2],
                                Gbl.Dados.Db.ConnectionParams[1],
                                Gbl.Dados.Db.ConnectionParams[3],
                                Gbl.Dados.Db.ConnectionParams[4]);

            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(dados))
            {
                conn.Open();
                System.Data.SqlClient.SqlCommand command = conn.CreateCommand();
                System.Data.SqlClient.SqlTransaction transaction = conn.BeginTransaction("iniciar");

                // Must assign both transaction object and connection 
                // to Command object for a pending local transaction 
                command.Connection = conn;
                command.Transaction = transaction;

                try
                {
                    int idComandaVda;
                    int idComandaVdaAux;
                    SqlAssistant sqlHelper = new SqlAssistant(Gbl.Dados.Db);

                    // The starting IDs are read through sqlHelper on the main Db, not through this
                    // transaction. Each row then takes the next local value.
                    ObterIdComandaVda(sqlHelper, out idComandaVda, out idComandaVdaAux);

                    foreach(Prod produto in pacote.Items)
                    {
                        // Each table has its own counter. For example, with counters 100 and 20,
                        // the items [main, aux, main] get IDs 101, 21 and 102.
                        string tabela = produto.Flags.ProdAuxiliar ? "CMTCOMANDAVDAAUX" : "CMTCOMANDAVDA";

                        if (tabela.Equals("CMTCOMANDAVDA"))
                        {
                            idComandaVda++;
                        }
                        else
                        {
                            idComandaVdaAux++;
                        }

                        int idIns = tabela.Equals("CMTCOMANDAVDA") ? idComandaVda : idComandaVdaAux;
                        // An item that already has a positive TAG keeps it; otherwise TAG becomes
                        // the new row ID. Once the row is written, idRef holds that row ID.
                        produto.TAG = produto.TAG > 0 ? produto.TAG : idIns;

                        // The same command is reused for every row: the text and the parameters
                        // are rebuilt from scratch for each item.
                        command.CommandText = MontaComandoInsertSql(tabela, produto);
                        // ValidaCodigoComanda runs for each row and may overwrite pacote.Comanda
                        // with the number taken from the observation.
                        MontaParametros(ref command, pacote, idIns, ValidaCodigoComanda(pacote), produto, tabela);

                        bool gravou = command.ExecuteNonQuery() > 0;
                        // An insert that affects no rows rolls back the transaction and leaves the
                        // loop.
                        if (!gravou)
                        {
                            transaction.Rollback();
                            break;
                        }
                        produto.idRef = idIns;
                    }
                    transaction.Commit();
                    conn.Close();
                    // Only the status update decides the return value. It runs after the commit
                    // and the close of this connection.
                    gravado = AtualizaStatusComanda(sqlHelper, pacote);
                    // The packet's comanda is replaced by the origin code only after the rows are
                    // written, so the stored rows keep the earlier number.
                    if (pacote.Origem.Codigo > 0) pacote.Comanda = pacote.Origem.Codigo;
                }
                catch (Exception ex)
                {
                    // The error is logged, then a rollback is attempted. If that rollback fails,
                    // its error is logged separately and false is returned.
                    Gbl.Log.Save(ex.Message);
                    try
                    {
                        transaction.Rollback();
                        conn.Close();
                    }
                    catch (Exception exRoll)
                    {
                        Gbl.Log.Save("Rollback()" + exRoll.Message);
                    }
                }
            }

            return gravado;
        }

        /// <summary>
        /// Returns the comanda number to store. Normally this is pacote.Comanda. For packets whose
        /// point-of-sale name contains a fixed origin name and whose observation contains "COMANDA
        /// : ", the number is read from the observation instead and also written back to the
        /// packet.
        /// </summary>
        private int ValidaCodigoComanda(PctImpressao pacote)
        {
            int codComanda = pacote.Comanda;
            const string OBSERVACAO_COMANDA = "COMANDA : ";

            // ToUpper makes the search case-insensitive, but the spacing around the colon must
            // match exactly.
            int indObsComanda = pacote.Observacao.ToUpper().IndexOf(OBSERVACAO_COMANDA, StringComparison.Ordinal);
            if (indObsComanda != -1)
            {
                if (pacote.Origem.PontoVenda.Trim().ToLower().Contains("goomer"))
                {
                    try
                    {
                        // The marker and all spaces are removed before parsing. For example,
                        // "Comanda : 45" becomes "45", which gives 45.
                        var obs = pacote.Observacao.ToUpper().Replace(OBSERVACAO_COMANDA, "").Replace(" ", "");
                        if (int.TryParse(obs, out codComanda))
                        {
                            pacote.Comanda = codComanda;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Save("Exceção ao determinar o número da comanda do pacote de integração.", e);
                    }
                }
            }

            return codComanda;
        }

        /// <summary>
        /// Rebuilds the full parameter set for one row. Parameters are cleared first because the
        /// same command is reused for each item.
        /// </summary>
        private void MontaParametros(ref System.Data.SqlClient.SqlCommand command, 
            Draberix.Srv.Imp.PctImpressao pacote, int id, int codComanda, Prod produto, string tabela)
        {
            command.Parameters.Clear();

            command.Parameters.Add("@ID", System.Data.SqlDbType.Int);
            command.Parameters.Add("@CODCOMANDA", System.Data.SqlDbType.Int);
            command.Parameters.Add("@CODBARRA", System.Data.SqlDbType.VarChar);
            command.Parameters.Add("@LUGARMESA", System.Data.SqlDbType.Int);
            command.Parameters.Add("@CODVENDEDOR", System.Data.SqlDbType.Int);
            command.Parameters.Add("@DATA", System.Data.SqlDbType.Date);
            command.Parameters.Add("@TERMINAL", System.Data.SqlDbType.Int);
            command.Parameters.Add("@STATUS", System.Data.SqlDbType.Int);
            command.Parameters.Add("@PRECOVENDA", System.Data.SqlDbType.Decimal);
            command.Parameters.Add("@QTDE", System.Data.SqlDbType.Decimal);
            command.Parameters.Add("@VLRTOTAL", System.Data.SqlDbType.Decimal);
            command.Parameters.Add("@HORA", System.Data.SqlDbType.Time);
            command.Parameters.Add("@OBS", System.Data.SqlDbType.VarChar);

            command.Parameters["@ID"].Value = id;
            command.Parameters["@CODCOMANDA"].Value = codComanda;
            command.Parameters["@CODBARRA"].Value = produto.CodBarra;
            command.Parameters["@LUGARMESA"].Value = produto.LugarNaMesa;
            command.Parameters["@CODVENDEDOR"].Value = pacote.CodVendedor;
            command.Parameters["@DATA"].Value = produto.DtHrAtual.ToString("dd/MM/yyyy");
            command.Parameters["@TERMINAL"].Value = pacote.Origem.IdentificadorPV;
            command.Parameters["@STATUS"].Value = 1;
            // Price and total are cut to two decimals with Trunc rather than rounded. The quantity
            // is stored as is.
            command.Parameters["@PRECOVENDA"].Value = produto.VlrVenda.Trunc(2);
            command.Parameters["@QTDE"].Value = produto.Qtde;
            command.Parameters["@VLRTOTAL"].Value = produto.VlrTotal.Trunc(2);
            command.Parameters["@HORA"].Value = produto.DtHrAtual.TimeOfDay;
            command.Parameters["@OBS"].Value = produto.Obs;

            // IDSEPARAUND and IDMONTAGEM are added for either table, but only the CMTCOMANDAVDA
            // statement names them. The statement text decides which of the parameters it uses.
            if (produto.Flags.SeparaUnidades)
            {
                command.Parameters.Add("@IDSEPARAUND", System.Data.SqlDbType.Int);
                command.Parameters["@IDSEPARAUND"].Value = produto.IdEmbalagem;
            }

            if (produto.IdMontagem > 0)
            {
                command.Parameters.Add("@IDMONTAGEM", System.Data.SqlDbType.Int);
                command.Parameters["@IDMONTAGEM"].Value = produto.IdMontagem;

            }


            // The movement date, taken from verificaDataMovimento at the time of each row, and the
            // combo fields exist only in the main table's statement.
            if (tabela == "CMTCOMANDAVDA")
            {
                command.Parameters.Add("@DTMOVTO", System.Data.SqlDbType.Date);
                command.Parameters["@DTMOVTO"].Value = verificaDataMovimento().ToString("dd/MM/yyyy");

                command.Parameters.Add("@ID_COMBO", System.Data.SqlDbType.Int);
                command.Parameters["@ID_COMBO"].Value = produto.IdCombo;

                command.Parameters.Add("@NOME_COMBO", System.Data.SqlDbType.VarChar);
                command.Parameters["@NOME_COMBO"].Value = produto.NomeCombo;

                command.Parameters.Add("@OBS_COMBO", System.Data.SqlDbType.VarChar);
                command.Parameters["@OBS_COMBO"].Value = produto.ObsCombo;

                command.Parameters.Add("@QTDE_COMBO", System.Data.SqlDbType.Decimal);
                command.Parameters["@QTDE_COMBO"].Value = produto.QtdeCombo;
            }  
            
            // NRPESSOAS is always added, but MontaComandoInsertSql lists it only for tables other
            // than CMTCOMANDAVDAAUX.
            command.Parameters.Add("@ID_PEDEMAIS", System.Data.SqlDbType.VarChar);
            command.Parameters["@ID_PEDEMAIS"].Value = produto.IdPedemais;

            command.Parameters.Add("@NRPESSOAS", System.Data.SqlDbType.Int);
            command.Parameters["@NRPESSOAS"].Value = pacote.NrPessoas;

        }

        /// <summary>
        /// Builds the INSERT text for one row. Column names and @ placeholders are appended in the
        /// same order, so any conditional column must be added to both builders under the same
        /// condition. The last entry has no trailing comma.
        /// </summary>
        private static string MontaComandoInsertSql(string tabela, Prod produto)
        {
            StringBuilder campos = new StringBuilder();
            campos.Append("ID, ");
            campos.Append("CODCOMANDA, ");
            campos.Append("CODBARRA, ");
            campos.Append("LUGARMESA, ");
            campos.Append("CODVENDEDOR, ");
            campos.Append("DATA, ");

            // The main table adds DTMOVTO and the four combo columns, plus IDSEPARAUND and
            // IDMONTAGEM when the item calls for them. A main-table row with neither flag has 20
            // columns; an auxiliary row has 14.
            if (tabela.Equals("CMTCOMANDAVDA"))
            {
                campos.Append("DTMOVTO, ");
                if (produto.Flags.SeparaUnidades) campos.Append("IDSEPARAUND, ");
                if (produto.IdMontagem > 0) campos.Append("IDMONTAGEM, ");
                campos.Append("ID_COMBO, ");
                campos.Append("NOME_COMBO, ");
                campos.Append("OBS_COMBO, ");
                campos.Append("QTDE_COMBO, ");

            }

            // Any table other than CMTCOMANDAVDAAUX gets NRPESSOAS. With the two table names used
            // by GravarIntegracao, only the main table has it.
            if (tabela != "CMTCOMANDAVDAAUX")
            {
                campos.Append("NRPESSOAS, ");
            }
            campos.Append("ID_PEDEMAIS, ");
            campos.Append("TERMINAL, ");
            campos.Append("STATUS, ");
            campos.Append("PRECOVENDA, ");
            campos.Append("QTDE, ");
            campos.Append("VLRTOTAL, ");
            campos.Append("HORA, ");
            campos.Append("OBS ");


            StringBuilder valores = new StringBuilder();
            valores.Append("@ID, ");
            valores.Append("@CODCOMANDA, ");
            valores.Append("@CODBARRA, ");
            valores.Append("@LUGARMESA, ");
            valores.Append("@CODVENDEDOR, ");
            valores.Append("@DATA, ");

            if (tabela.Equals("CMTCOMANDAVDA"))
            {
                valores.Append("@DTMOVTO, ");
                if (produto.Flags.SeparaUnidades) valores.Append("@IDSEPARAUND, ");
                if (produto.IdMontagem > 0) valores.Append("@IDMONTAGEM, ");
                valores.Append("@ID_COMBO, ");
                valores.Append("@NOME_COMBO, ");
                valores.Append("@OBS_COMBO, ");
                valores.Append("@QTDE_COMBO, ");
            }

            if (tabela != "CMTCOMANDAVDAAUX")
            {
                valores.Append("@NRPESSOAS, ");
            }
            valores.Append("@ID_PEDEMAIS, ");
            valores.Append("@TERMINAL, ");
            valores.Append("@STATUS, ");
            valores.Append("@PRECOVENDA, ");
            valores.Append("@QTDE, ");
            valores.Append("@VLRTOTAL, ");
            valores.Append("@HORA, ");
            valores.Append("@OBS ");

            // The table name goes into the text directly, while every value is passed through a
            // parameter.
            var query = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", tabela, campos, valores);
            return query;
        }

        /// <summary>
        /// Reads the current VALORID for CMTCOMANDAVDA and for CMTCOMANDAVDAAUX from IDCONTROL. A
        /// table with no control row leaves its ID at 0, and an error is logged and keeps whatever
        /// values were read before it.
        /// </summary>
        private static void ObterIdComandaVda(SqlAssistant sqlHelper, out int idComandaVda, out int idComandaVdaAux)
        {
            idComandaVda = 0;
            idComandaVdaAux = 0;

            try
            {
                // Busca o último id da dtcomandavda
                sqlHelper.Table = "IDCONTROL";
                // Each select runs twice: once to check that a row exists, and once to read
                // VALORID from it.
                if (sqlHelper.Select("WHERE NOMETABELA = 'CMTCOMANDAVDA'").Tables["IDCONTROL"].Rows.Count > 0)
                {
                    idComandaVda = Convert.ToInt32(sqlHelper.Select("WHERE NOMETABELA = 'CMTCOMANDAVDA'").Tables["IDCONTROL"].Rows.GetCell<int>("VALORID"));
                }

                // Clear resets the helper between the two lookups before the table is set again.
                sqlHelper.Clear();

                sqlHelper.Table = "IDCONTROL";
                if (sqlHelper.Select("WHERE NOMETABELA = 'CMTCOMANDAVDAAUX'").Tables["IDCONTROL"].Rows.Count > 0)
                {
                    idComandaVdaAux = Convert.ToInt32(sqlHelper.Select("WHERE NOMETABELA = 'CMTCOMANDAVDAAUX'").Tables["IDCONTROL"].Rows.GetCell<int>("VALORID"));
                }
            }
            catch (Exception e)
            {
                Gbl.Log.Save("Método ObterIdComandaVda" + e.Message);
            }
        }

        #endregion

    }
}
