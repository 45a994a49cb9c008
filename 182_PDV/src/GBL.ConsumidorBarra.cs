/*
 * Static helpers of the point-of-sale GBL class. They fill the sale's customer from a query row,
 * ask the operator for a customer, and check operator passwords and access columns against the
 * local cad_operador_caixa table. They also build the bottom-bar labels and run worker threads
 * that tick the clock, open the screensaver window and poll a serial barcode reader. Item numbers
 * typed by the operator become actions on the sale list. Shared state lives in static fields of
 * GBL and bsPdv, such as thread handles, form references, realizouLimpezaPorta and
 * errosLeituraCodBarra. The reader threads hand each code to the sale form through
 * FrmMainREF.Dispatcher.Invoke, so all UI work runs on the UI thread.
 */
namespace PDV
{
    using Draberix.Automacao.Leitor.Classes;
    using Draberix.Automacao.TEF.Classes;
    using PDV.BL;
    using PDV.UI.Forms;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    public static partial class GBL
    {
        #region Utilitários
        /// <summary>
        /// Fills bsPdv.VendaPdv.cadClienteVenda from row 0 of the first table of dsCliente. When
        /// there is no row, it leaves an unregistered consumer that holds only the document typed
        /// by the operator.
        /// </summary>
        public static void PreencheConsumidorVenda(System.Data.DataSet dsCliente, string docCliente, string tipoBusca, bool cartaoVencido)
        {
            // A fresh CadCliente is created on every call, so no field of a previous customer
            // survives. Both branches below write into this new object.
            bsPdv.VendaPdv.cadClienteVenda = new CadCliente();

            // Only Tables[0] is tested. A null DataSet or an empty first table goes to the else
            // branch, and rows after the first are ignored.
            if (dsCliente != null && dsCliente.Tables[0].Rows.Count > 0)
            {
                bsPdv.VendaPdv.cadClienteVenda.IdEmpresa = dsCliente.GetRowCell<int>(0, "ID_EMPRESA");
                bsPdv.VendaPdv.cadClienteVenda.IdCliente = dsCliente.GetRowCell<int>(0, "ID_CLIENTE");
                bsPdv.VendaPdv.cadClienteVenda.Sexo = dsCliente.GetRowCell<string>(0, "SEXO");
                bsPdv.VendaPdv.cadClienteVenda.Nome = dsCliente.GetRowCell<string>(0, "NOME");
                bsPdv.VendaPdv.cadClienteVenda.Cnpj = dsCliente.GetRowCell<string>(0, "CNPJ");
                bsPdv.VendaPdv.cadClienteVenda.IE = dsCliente.GetRowCell<string>(0, "IE");
                bsPdv.VendaPdv.cadClienteVenda.IM = dsCliente.GetRowCell<string>(0, "IM");
                bsPdv.VendaPdv.cadClienteVenda.Cpf = dsCliente.GetRowCell<string>(0, "CPF");
                bsPdv.VendaPdv.cadClienteVenda.RG = dsCliente.GetRowCell<string>(0, "RG");
                bsPdv.VendaPdv.cadClienteVenda.Fantasia = dsCliente.GetRowCell<string>(0, "FANTASIA");
                bsPdv.VendaPdv.cadClienteVenda.NumeroContato = dsCliente.GetRowCell<string>(0, "NUMERO_CONTATO");
                bsPdv.VendaPdv.cadClienteVenda.EmailContato = dsCliente.GetRowCell<string>(0, "EMAIL");
                bsPdv.VendaPdv.cadClienteVenda.CodBacen = dsCliente.GetRowCell<string>(0, "COD_BACEN");
                bsPdv.VendaPdv.cadClienteVenda.UF = dsCliente.GetRowCell<string>(0, "UF");
                bsPdv.VendaPdv.cadClienteVenda.CodIbge = dsCliente.GetRowCell<string>(0, "COD_IBGE");
                bsPdv.VendaPdv.cadClienteVenda.Municipio = dsCliente.GetRowCell<string>(0, "MUNICIPIO");
                bsPdv.VendaPdv.cadClienteVenda.Cep = dsCliente.GetRowCell<string>(0, "CEP");
                bsPdv.VendaPdv.cadClienteVenda.Bairro = dsCliente.GetRowCell<string>(0, "BAIRRO");
                bsPdv.VendaPdv.cadClienteVenda.Logradouro = dsCliente.GetRowCell<string>(0, "LOGRADOURO");
                bsPdv.VendaPdv.cadClienteVenda.NumeroEndereco = dsCliente.GetRowCell<string>(0, "NUMERO_ENDERECO");
                // The two blocked flags are read as short values, and the card, balance and limit
                // fields come from the same row as the personal data.
                bsPdv.VendaPdv.cadClienteVenda.FichaCredCartaoBloqueado = dsCliente.GetRowCell<short>(0, "CARTAO_BLOQUEADO");
                bsPdv.VendaPdv.cadClienteVenda.FichaCredClienteBloqueado = dsCliente.GetRowCell<short>(0, "CLIENTE_BLOQUEADO");
                bsPdv.VendaPdv.cadClienteVenda.FichaCredNumCartao = dsCliente.GetRowCell<string>(0, "NUM_CARTAO");
                bsPdv.VendaPdv.cadClienteVenda.FichaCredVlrSaldoOnline = dsCliente.GetRowCell<decimal>(0, "VLR_SALDO");
                bsPdv.VendaPdv.cadClienteVenda.FichaCredVlrLimiteOnline = dsCliente.GetRowCell<decimal>(0, "VLR_CREDITO_LIMITE");
                bsPdv.VendaPdv.cadClienteVenda.FichaCredDataValCartao = dsCliente.GetRowCell<string>(0, "DATA_VAL_CARTAO");
                bsPdv.VendaPdv.cadClienteVenda.FichaCredSenha = dsCliente.GetRowCell<string>(0, "SENHA_CARTAO");
                // Cadastrado marks a customer loaded from the database. The else branch leaves it
                // at the CadCliente default.
                bsPdv.VendaPdv.cadClienteVenda.Cadastrado = true;
                // cartaoVencido is stored exactly as the caller decided it. Nothing here compares
                // DataValCartao with the current date.
                bsPdv.VendaPdv.cadClienteVenda.CartaoVencido = cartaoVencido;
                bsPdv.VendaPdv.cadClienteVenda.Complemento = dsCliente.GetRowCell<string>(0, "COMPLEMENTO");
                bsPdv.VendaPdv.cadClienteVenda.DiaVctoFatCard = dsCliente.GetRowCell<int>(0, "DIA_VCTO_FAT_CARD");
                bsPdv.VendaPdv.cadClienteVenda.Perc_desc = dsCliente.GetRowCell<decimal>(0, "PERC_DESC");

                // With NFC-e active, the loaded customer must pass bsNfce.ValidaDestinatário. On
                // failure the operator sees the returned reason, and the sale continues with an
                // empty CadCliente, so neither the registered data nor the typed document is kept.
                if (bsPdv.Pdv.UsaNFCE)
                {
                    var c = bsPdv.VendaPdv.cadClienteVenda;
                    var strErro = "";
                    if (!bsNfce.ValidaDestinatário(c, out strErro))
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,new List<string>() { "Cliente invalido ",  strErro });
                        bsPdv.VendaPdv.cadClienteVenda = new CadCliente();
                    }
                }
            }
            else
            {
                // Only the exact string "CPF" stores the document as CPF. Any other tipoBusca,
                // including null or "cpf" in lowercase, stores it as CNPJ.
                if (tipoBusca == "CPF")
                {
                    bsPdv.VendaPdv.cadClienteVenda.Cpf = docCliente;
                }
                else
                {
                    bsPdv.VendaPdv.cadClienteVenda.Cnpj = docCliente;
                }

                // An unknown customer always gets the fixed name "CONSUMIDOR" beside the typed
                // document.
                bsPdv.VendaPdv.cadClienteVenda.Nome = "CONSUMIDOR";
            }
        }

        #region IdentificaConsumidor

        /// <summary>
        /// Returns true only when the FrmPedeCliente dialog closes with a true dialog result. It
        /// returns false when the dialog is cancelled or never shown.
        /// </summary>
        public static bool IdentificaConsumidor(bool exibeCpfCnpj, bool escRemoveCpf)
        {
            bool Retorno = false;

            // Once a sale is in progress on a register with neither SAT nor NFC-e, the customer
            // can no longer be identified. The message is shown, also on the reduced keyboard
            // display when one is used, and false is returned without opening the dialog.
            if (Status.EmProcessoVenda && !bsPdv.Pdv.UsaSat && !bsPdv.Pdv.UsaNFCE)
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("CPF ou CNPJ deve ser informado antes da abertura do cupom", false), FNC.ReduzTexto("Pressione <ESC> para continuar", false));
                }

                ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,new List<string>() { "CPF ou CNPJ deve ser informado antes da abertura do cupom." });
            }
            else
            {
                // The dialog is configured before ShowDialog: ESC allowed, title and "CPF" header
                // set, and transparent background applied after TelaTransparente is set. The two
                // flags received are passed through unchanged.
                FrmPedeCliente frmPedeCliente = new FrmPedeCliente(true);
                frmPedeCliente.PermiteEsc = true;
                frmPedeCliente.txtTitulo.Text = "Informe o cliente";
                frmPedeCliente.Cabecalho = "CPF";
                frmPedeCliente.ExibeCpfCnpj = exibeCpfCnpj;
                frmPedeCliente.EscRemoveCpf = escRemoveCpf;
                frmPedeCliente.TelaTransparente = true;
                frmPedeCliente.SetTransparentBackground();
                // Owner is set only when GetOwnerWindow finds a window, so the modal dialog is
                // tied to the current window when one exists.
                var ownerWindow = GetOwnerWindow();
                if (ownerWindow != null)
                    frmPedeCliente.Owner = ownerWindow;

                if (frmPedeCliente.ShowDialog() == true)
                {
                    Retorno = true;
                }
                else
                {
                    Retorno = false;
                }
            }

            return Retorno;
        }
        #endregion

        #region Verificar Autorizações
        /// <summary>
        /// Verificar autorizações de acesso a menu ou ações diversas no PDV
        /// </summary>
        /// <param name="Senha">Valor da Senha</param>
        /// <param name="TipoAcessoPDV">Coluna (campo) no DataBase Local/Vendas no Server</param>
        /// <param name="Permissao">S/N</param>
        /// <returns></returns>

        public static bool Autorizado(string CodOperador, string Senha)
        {
            // Checks operator code and password for every access type with Permissao false. The
            // in-memory shortcut of the four-argument overload therefore never applies, and the
            // answer always comes from cad_operador_caixa.
            return Autorizado(CodOperador, Senha, TipoAcessoOperador.Todos, false);
        }

        /// <summary>
        /// Password-only check. The typed password is encrypted and compared with the logged
        /// operator's password when Permissao is true. Otherwise it is compared with each row of
        /// cad_operador_caixa, and the first row with an equal password decides through the column
        /// named by TipoAcessoPDV.
        /// </summary>
        public static bool Autorizado(string Senha, TipoAcessoOperador TipoAcessoPDV, bool Permissao)
        {
            string retSenhaDB = "";
            bool autorizado = false;

            #region Tratamento da string da Senha Informada para o Desktop
            // The typed password is encrypted before any comparison, so a match needs the stored
            // value to be in the same encrypted form, both in bsPdv.OperadorCaixa.Senha and in the
            // senha column.
            Senha = Draberix.Solus.GB.bsSeguranca.Encriptar(Senha);
            #endregion

            try
            {
                #region Apenas no Desktop - Painel de Controle de Acesso da Retaguarda (Equivalente a Solus > TelaO.exe)
                // When Permissao is true and the password belongs to the logged operator, the
                // table is never queried.
                autorizado = Permissao && (Senha == bsPdv.OperadorCaixa.Senha);
                #endregion

                // Válido somente onde exista PDV/ECF
                if (!autorizado)
                {
                    // The enum member's name is placed in the select as a column name, so each
                    // TipoAcessoOperador member used here must match a column of
                    // cad_operador_caixa.
                    string strTabelaOperCaixa = "select senha, " + TipoAcessoPDV + " from cad_operador_caixa";

                    #region Busca por: campoAcesso = 's' ex: Cliente = 's'
                    // Query errors are swallowed by the empty catch below. That leaves retSenhaDB
                    // empty, so the check is denied unless the shortcut above already succeeded.
                    try
                    {
                        // todos os casos, obter primeiro da tabela CAD_OPERADOR_CAIXA, campo referente (ex: Cliente = 's')
                        var dsOperadores = bsPdv.dbLocal.GetDataSet(strTabelaOperCaixa);
                        if (dsOperadores != null && dsOperadores.Tables.Count > 0)
                        {
                            // row[0] is senha and row[1] is the access column, in the order of the
                            // select. The loop stops at the first equal password, so when two
                            // operators share a password the earlier row decides.
                            foreach (System.Data.DataRow row in dsOperadores.Tables[0].Rows)
                            {
                                if (Convert.ToString(row[0]) == Senha)
                                {
                                    retSenhaDB = Convert.ToString(row[1]);
                                    break;
                                }
                            }
                        }
                    }
                    catch 
                    { 

                    }

                    #endregion
                }
            }
            catch (Exception ex)
            {
                ExibirTelaMsg(new List<string>() { "Erro ao verificar a autorização do operador: Acesso = " + TipoAcessoPDV.ToString() });
                FNC.TratarErro(ex);
            }


            // The table grants access only when the column text is exactly "S" in uppercase.
            // Values such as "s", "N", "1" or an empty cell deny.
            return autorizado || (retSenhaDB == "S");
        }

        public static bool Autorizado(string CodOperador, string Senha, TipoAcessoOperador TipoAcessoPDV, bool Permissao)
        {
            string retSenhaDB = "";
            bool autorizado = false;

            try
            {
                #region Apenas no Desktop - Painel de Controle de Acesso da Retaguarda (Equivalente a Solus > TelaO.exe)

                // The shortcut needs all three conditions: a logged operator whose IdOperador
                // equals the converted code, Permissao true, and an equal password. With no logged
                // operator it is skipped.
                if (bsPdv.OperadorCaixa != null)
                {
                    autorizado = bsPdv.OperadorCaixa.IdOperador == CodOperador.ToInt32() && Permissao && (Senha == bsPdv.OperadorCaixa.Senha);
                }


                #endregion

                // Válido somente onde exista PDV/ECF
                if (!autorizado)
                {
                    // The where clause uses the same ToInt32 conversion of CodOperador as the
                    // shortcut, so both tests look for the same operator.
                    string strTabelaOperCaixa = "select senha from cad_operador_caixa where id_operador  = " + CodOperador.ToInt32();
                    // For a specific access type, the row is returned only when that column equals
                    // 1. An operator without that right produces no row, just like an unknown
                    // operator.
                    if (TipoAcessoPDV != TipoAcessoOperador.Todos)
                    {
                        strTabelaOperCaixa += " and " + TipoAcessoPDV + " = 1 ";
                    }
                    #region Busca por: campoAcesso = 's' ex: Cliente = 's'
                    try
                    {
                      
                        var ret = bsPdv.dbLocal.GetDataSet(strTabelaOperCaixa);
                        if (ret != null && ret.Tables != null)
                        {
                            // When a row is found, its senha becomes the value compared with the
                            // typed password in the return statement.
                            if (ret.Tables[0].Rows.Count>0)
                            {
                                retSenhaDB = ret.GetCell<string>("senha");
                            }
                            else
                            {           // #71029 // 69558 tratavauma ocorrência em que não foi realizado o tratamento do operador normal acessando sem as devidas permissões
                                // No row means the operator is unknown or lacks the right.
                                // Clearing Senha makes the final comparison fail even when the
                                // stored password is empty.
                                autorizado = false;
                                Senha = "";
                                retSenhaDB = "";
                            }
                        }
                      
                    }
                    catch
                    {

                    }


                    #endregion
                }
            }
            catch (Exception ex)
            {
                ExibirTelaMsg(new List<string>() { "Erro ao verificar a autorização do operador: Acesso = " + TipoAcessoPDV.ToString() });
                FNC.TratarErro(ex);
            }


            // Access is granted by the shortcut, or by a typed password equal to the stored one
            // and not empty. The empty test stops an empty input from matching an empty
            // retSenhaDB, which is the value left after a failed query or the no-row branch.
            return (autorizado || (Senha == retSenhaDB && Senha !=""));
        }
        #endregion

        #region Métodos FrmMain - Barra Inferior / Cod.Barra / Descanso Tela
        /// <summary>
        /// Builds the four labels of the main window's bottom bar. Each label is set to empty,
        /// filled only from the objects that exist, then prefixed. A label that stays empty gets no
        /// prefix. When bsPdv.ArqConfigPdv is null nothing is set, and after an error the partly
        /// filled object is still returned.
        /// </summary>
        public static ModeloBarraInfo CriaDadosBarra()
        {
            ModeloBarraInfo BarraInfo = new ModeloBarraInfo();

            try
            {
                if (bsPdv.ArqConfigPdv != null)
                {
                    string cTempPDV = "PDV: ";
                    string cTempOPERADOR = "OPERADOR: ";
                    string cTempECF = "ECF: ";
                    string cTempLOJA = "LOJA: ";

                    BarraInfo.CodPdv = "";
                    BarraInfo.NomeOperador = "";
                    BarraInfo.NumeroEcf = "";
                    BarraInfo.IdEmpresa = "";

                    if (bsPdv.Pdv != null)
                        BarraInfo.CodPdv = bsPdv.Pdv.CodPdv;

                    if (bsPdv.OperadorCaixa != null)
                        BarraInfo.NomeOperador = bsPdv.OperadorCaixa.Nome;

                    // The ECF number is shown only when an ECF with loaded info exists. The value
                    // itself is taken from bsPdv.Pdv.Num_Ecf.
                    if (bsPdv.ECFBLO != null && bsPdv.ECFBLO.InfoEcf != null)
                        BarraInfo.NumeroEcf = bsPdv.Pdv.Num_Ecf.AsString();

                    if (bsPdv.Empresa != null)
                        BarraInfo.IdEmpresa = bsPdv.Empresa.IdEmpresa.ToString();

                    if (BarraInfo != null)
                    {
                        // PDV, ECF and store values are trimmed and passed through FillToLeft('0',
                        // 3) before the prefix is added. The operator name gets only its prefix,
                        // untrimmed and unpadded.
                        if (!string.IsNullOrEmpty(BarraInfo.CodPdv))
                            BarraInfo.CodPdv = cTempPDV + BarraInfo.CodPdv.Trim().FillToLeft('0', 3);

                        if (!string.IsNullOrEmpty(BarraInfo.NomeOperador))
                            BarraInfo.NomeOperador = cTempOPERADOR + BarraInfo.NomeOperador;

                        if (!string.IsNullOrEmpty(BarraInfo.NumeroEcf))
                            BarraInfo.NumeroEcf = cTempECF + BarraInfo.NumeroEcf.Trim().FillToLeft('0', 3);

                        if (!string.IsNullOrEmpty(BarraInfo.IdEmpresa))
                            BarraInfo.IdEmpresa = cTempLOJA + BarraInfo.IdEmpresa.Trim().FillToLeft('0', 3);
                    }
                }
            }
            catch (Exception Erro)
            {
                FNC.TratarErro(Erro);
            }

            return BarraInfo;
        }
        #endregion

        #region THREAD Data - Hora - Barra Inferior
        /// <summary>
        /// Inicia as Threads de Data - Hora - Leitor Código de Barra - Tela de Descanso.
        /// </summary>
        public static void IniciaThread()
        {
            // Starts thrdBarra at the lowest priority running AtualizaDataHoraBarra. The thread is
            // left as a foreground thread, and any failure to create or start it is swallowed, so
            // clock, screensaver and reader polling simply never run.
            try
            {
                thrdBarra = new Thread(AtualizaDataHoraBarra);
                thrdBarra.Priority = ThreadPriority.Lowest;
                thrdBarra.Start();
            }
            catch { }
        }

        public static void IniciaThreadBarra2()
        {
            // Starts thrdBarra2 running AtualizaLeitorBarra, whose loop has no pause besides the
            // 100 ms sleeps inside LeCodBarra2. Start errors are swallowed.
            try
            {
                thrdBarra2 = new Thread(AtualizaLeitorBarra);
                thrdBarra2.Priority = ThreadPriority.Normal;
                thrdBarra2.Start();
            }
            catch { }
        }

        /// <summary>
        /// Atualiza as variáveis de Data - Hora na frame.
        /// </summary>
        static private void AtualizaDataHoraBarra()
        {
            // Runs an endless loop about every 450 ms. Each pass refreshes SimpleCls.DataHora,
            // calls TelaDescanso when the second has changed, and polls the reader while
            // IniciaThreadLeituraCodBarras is set.
            try
            {
                while (true)
                {
                    // Pegar a hora atual antes da atualização da Data e Hora
                    // para poder verificar se mudou o segundo
                    string Compara = SimpleCls.DataHora.ToLongTimeString();
                    // Comparing the long time text before and after the refresh detects a new
                    // second. Because the loop runs about twice per second, this keeps the idle
                    // counter in TelaDescanso advancing about once per second instead of twice.
                    SimpleCls.DataHora = DateTime.Now;
                    // MudouSeg == true indica que o segundo foi atualizado e
                    // que a variavel Descanso foi incrementada (TelaDescanso())
                    FrmMainREF.DescansoTela.MudouSeg = Compara != SimpleCls.DataHora.ToLongTimeString();
                    // Somente executa esta verificação a cada segundo
                    if (FrmMainREF.DescansoTela.MudouSeg)
                    {
                        TelaDescanso();
                    }
                    if (GBL.IniciaThreadLeituraCodBarras)
                    {
                        LeCodBarra();
                        // DataHora is refreshed again after a read, because LeCodBarra can wait up
                        // to nine times 100 ms before returning.
                        SimpleCls.DataHora = DateTime.Now;
                    }
                    // Join on the thread's own handle cannot complete, so it acts as a 450 ms
                    // pause between passes.
                    thrdBarra.Join(450);
                }
            }
            catch (Exception Erro)
            {
                // Any exception ends the loop: it is logged and the thread aborts itself. Clock,
                // screensaver and reader polling then stop until IniciaThread is called again.
                FNC.TratarErro(Erro);
                try
                {
                    if (thrdBarra != null)
                        thrdBarra.Abort();
                }
                catch { }
            }
        }

        static private void AtualizaLeitorBarra()
        {
            try
            {
                while (true)
                {
                    // Each call contains its own waits and a full read attempt, so the loop keeps
                    // the reader polled continuously.
                    LeCodBarra2();
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels the abort, so the method returns normally instead of the
                // exception being raised again at the end of the catch.
                Thread.ResetAbort();
            }
            catch (Exception Erro)
            {
                // Exceptions whose message contains the Portuguese abort text are ignored. Others
                // are logged, and the thread aborts itself. That abort is caught and reset just
                // below, and the method then ends.
                if (!Erro.Message.Contains("O thread estava sendo anulado"))
                {
                    FNC.TratarErro(Erro);
                    try
                    {
                        if (thrdBarra2 != null)
                            thrdBarra2.Abort();
                    }
                    catch (ThreadAbortException)
                    {
                        Thread.ResetAbort();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Runs on its own STA thread. It creates and shows FrmDescanso, keeps it in
        /// FrmDesacansoREF, and then Dispatcher.Run processes that window's messages on this thread
        /// until its dispatcher is shut down.
        /// </summary>
        static void ThreadStartingPoint()
        {
            FrmDesacansoREF = new FrmDescanso();
            FrmDesacansoREF.Show();
            // Iniciando tarefas de segundo-plano do WPF
            System.Windows.Threading.Dispatcher.Run();
        }

        /// <summary>
        /// Verifica se o tempo do Descanso Tela foi alcançado e exibe
        /// se necessário.
        /// </summary>
        private static void TelaDescanso()
        {
            // Called once per changed second from AtualizaDataHoraBarra to count idle seconds and
            // decide whether the screensaver opens.
            try
            {
                // Somente incrementa se o tempo acessa a mais de 1            
                if (FrmMainREF.DescansoTela.Descanso > -1) 
                    FrmMainREF.DescansoTela.Descanso++;

                try
                {
                    // The screensaver is requested only when TempoEspera is set and above zero,
                    // the idle count has reached it, the sale form exists and PDVIniciado is true.
                    // Every other case clears ExibeDescanso. Example: with TempoEspera 60, on the
                    // 60th idle second Descanso returns to 0 and the window opens. If the PDV is
                    // not started, Descanso keeps growing past 60.
                    if (!bsPdv.Pdv.TempoEspera.IsNull() && bsPdv.Pdv.TempoEspera > 0)
                    {
                        if (FrmMainREF.DescansoTela.Descanso >= bsPdv.Pdv.TempoEspera && !FrmVendaREF.IsNull())
                        {
                            if (FrmVendaREF.PDVIniciado)
                            {
                                FrmMainREF.DescansoTela.Descanso = 0;
                                FrmMainREF.DescansoTela.ExibeDescanso = true;
                            }
                            else
                            {
                                FrmMainREF.DescansoTela.ExibeDescanso = false;
                            }
                        }
                        else
                        {
                            FrmMainREF.DescansoTela.ExibeDescanso = false;
                        }
                    }
                    else
                    {
                        FrmMainREF.DescansoTela.ExibeDescanso = false;
                    }

                    if (FrmMainREF.DescansoTela.ExibeDescanso)
                    {
                       
                       

                        // A new screensaver thread is created only when none exists or the
                        // previous one has ended, so an open window is not duplicated. WPF windows
                        // need the STA apartment, and IsBackground lets the process exit without
                        // waiting for this thread.
                        if (newWindowThread.IsNull() || !newWindowThread.IsAlive)
                        {
                            newWindowThread = new Thread(ThreadStartingPoint);
                            newWindowThread.SetApartmentState(ApartmentState.STA);
                            newWindowThread.IsBackground = true;
                            newWindowThread.Start();
                        }

                        // The request is cleared right after being handled, so the next tick does
                        // not start the window again.
                        FrmMainREF.DescansoTela.ExibeDescanso = false;
                    }
                }
                catch
                {
                    // Only a fixed text is logged here; the exception details are not kept.
                    FNC.GravaLogInfo("Erro ao acessar o descanso de Tela");
                }


            }
            catch (Exception) { }
        }
        #endregion

        #region Venda através do cod. item com *
        /// <summary>
        /// Retorna uma função a ser executada para ser usada na venda por item.
        /// Também pode ser usada para uma função a ser executada no grid do Consumo Comanda
        /// </summary>
        /// <param name="funcaoExecutar">Função a ser executada, parâmetro da função é o tipo de acesso necessário como texto</param>
        /// <param name="comanda">Indica se essa função será executada no Consumo Comanda, indica se dever fazer mais tratativas</param>
        /// <returns></returns>
        public static Func<String, bool> CriaFuncaoNumItem(Func<String, String, bool> funcaoExecutar, bool comanda)
        {
            // The returned delegate receives the item number typed by the operator as text,
            // 1-based as displayed. Valid numbers are turned into the 0-based index passed to
            // funcaoExecutar as text. The upper bound is the comanda list or the sale's products,
            // depending on comanda.
            Func<String, Boolean> CriarFuncao = delegate (String idItemString)
            {
                var retorno = false;
                String acesso = "";

                var idItem = idItemString.ToInt32();

                var cntItens = comanda ? FrmMenuComanda.ListaComanda.Count : bsPdv.VendaPdv.listaProd.Count;

                // A number above the item count shows an error and clears the value input display.
                // A zero returns false with no message.
                if (idItem > cntItens)
                {
                    bsPdv.ExibirTelaMsg(new List<string>() { "N° do item inválido" });
                    FrmPedeValorREF.ucDisplayPedeValor.DisplayInput = "";
                }
                else if (idItem == 0)
                {
                    retorno = false;
                }
                else
                {
                    // Converts to the 0-based index used by the lists. Example: typing "3" with
                    // five items passes "2" to funcaoExecutar.
                    idItem--;
                    if (comanda)
                    {
                        // For comanda, FormataProdutoTelaPermissao fills acesso before the call.
                        // For the sale, acesso stays empty, and the row is selected and scrolled
                        // into view so the action works on the visible item. The selection is
                        // cleared afterwards.
                        FrmVendaREF.FormataProdutoTelaPermissao(ref acesso, idItem, comanda);
                        funcaoExecutar(idItem.ToString(), acesso);
                    }
                    else
                    {
                        FrmVendaREF.lstVenda.SelectedItem = FrmVendaREF.lstVenda.Items.GetItemAt(idItem);
                        var item = FrmVendaREF.lstVenda.SelectedItem;
                        FrmVendaREF.lstVenda.ScrollIntoView(item);
                        funcaoExecutar(idItem.ToString(), acesso);
                        FrmVendaREF.lstVenda.SelectedIndex = -1;
                    }

                    // true means the action was run. The value returned by funcaoExecutar is not
                    // used.
                    retorno = true;
                }

                return retorno;
            };

            return CriarFuncao;
        }

        /// <summary>
        /// Retorna uma função a ser executada para ser usada na venda por item.
        /// Também pode ser usada para uma função a ser executada no grid do Consumo Comanda
        /// </summary>
        /// <param name="funcaoExecutar">Função a ser executada, parâmetro da função é o tipo de acesso necessário como texto</param>
        /// <param name="comanda">Indica se essa função será executada no Consumo Comanda, indica se dever fazer mais tratativas</param>
        /// <returns></returns>
        public static Func<String, bool> CriaFuncaoNumItemObs(Func<String, bool> funcaoExecutar, bool comanda)
        {
            // Uses the same number rules as CriaFuncaoNumItem. The action receives only the
            // 0-based index, and the row of lstVenda is selected by index and left selected. The
            // bound comes from ListaComanda when comanda is true.
            Func<String, Boolean> CriarFuncao = delegate (String idItemString)
            {
                var retorno = false;
                var idItem = idItemString.ToInt32();

                var cntItens = comanda ? FrmMenuComanda.ListaComanda.Count : bsPdv.VendaPdv.listaProd.Count;

                if (idItem > cntItens)
                {
                    bsPdv.ExibirTelaMsg(new List<string>() { "N° do item inválido" });
                    FrmPedeValorREF.ucDisplayPedeValor.DisplayInput = "";
                }
                else if (idItem == 0)
                {
                    retorno = false;
                }
                else
                {
                    idItem--;
                    FrmVendaREF.lstVenda.SelectedIndex = idItem;
                    funcaoExecutar(idItem.ToString());
                    retorno = true;
                }
                return retorno;
            };

            return CriarFuncao;
        }

        /// <summary>
        /// idItem is the 0-based index into listaProd, and the number shown in the prompt is idItem
        /// + 1. The dialog opens with the current observation selected, so typing replaces it. Only
        /// an OK result stores the new text and refreshes that grid row, and the method then
        /// returns true.
        /// </summary>
        public static bool PedeObservacaoItem(int idItem)
        {
            String mensagem = null;

            bsPdv.VendaPdv.FormataObsProdutoPedeString(ref mensagem, bsPdv.VendaPdv.listaProd[idItem].produto, idItem + 1);
            var telaObsItem = new FrmObservacaoItem(mensagem, bsPdv.VendaPdv.listaProd[idItem].produto.IdGrupo, bsPdv.VendaPdv.listaProd[idItem].produto.IdGenero);
            telaObsItem.txtObservacaoItem.Text = bsPdv.VendaPdv.listaProd[idItem].ObsItemVenda;
            telaObsItem.txtObservacaoItem.SelectAll();
            telaObsItem.txtObsItem.Text = "Observação do item";
            var ownerWindow = GetOwnerWindow();
            if (ownerWindow != null)
                telaObsItem.Owner = ownerWindow;
            if (telaObsItem.ShowDialog() == true)
            {
                bsPdv.VendaPdv.listaProd[idItem].ObsItemVenda = telaObsItem.ObservacaoItem;
                FrmVendaREF.AtualizaGridVolumeSubtotal(idItem, false, false, observacao: true);
                return true;
            }
            return false;
        }
        #endregion

        internal static string PedeCliBanco(String tipoBuscaCli, String valorCli)
        {
            // Converts the text search type to the FrmPedeCliente.TipoBuscaCli enum and forwards
            // to the overload that takes the enum.
            var tipoBusca = tipoBuscaCli.ConvertTo<FrmPedeCliente.TipoBuscaCli>();
            return PedeCliBanco(tipoBusca, valorCli);
        }


        #region TEF
        public static void ExibeRetornoTefDisplay(Draberix.Automacao.TEF.Classes.RetornoTEF retorno)
        {
            StringBuilder msgErro = new StringBuilder();
            // Acts only when the reduced keyboard is used; otherwise nothing is shown. The
            // messages of all TEF errors are joined with no separator, shortened by
            // FNC.ReduzTexto, and shown with an ESC prompt on a cleared display.
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                foreach (MensagemTEF msg in retorno.Erros)
                    msgErro.Append(msg.Mensagem);

                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto(msgErro.ToString(), true));
                bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("PRESSIONE <ESC> PARA CONTINUAR", true), 2, 0);
            }
        }
        #endregion

        #region Leitor
        public static void CapturarCodBarra()
        {
            // Sets the flag polled by AtualizaDataHoraBarra. Reading happens only when the reader
            // is enabled, its object exists and it has a serial port.
            IniciaThreadLeituraCodBarras = bsPdv.Pdv.UsaLeitor && bsPdv.LEITORBLO.It_leitor != null && bsPdv.LEITORBLO.It_leitor.PortaSerial != null;
        }

        public static void LeCodBarra()
        {
            // Polled from AtualizaDataHoraBarra on thrdBarra, which is why thrdBarra.Join is used
            // below as a pause.
            if (bsPdv.LEITORBLO.It_leitor != null)
            {

                string codBarra = null;
                // The first read after startup only discards what is already in the port.
                // realizouLimpezaPorta is shared with LeCodBarra2, so only the first of the two
                // readers to run does it.
                if (!realizouLimpezaPorta)
                {
                    bsPdv.LEITORBLO.It_leitor.LePorta(out codBarra);
                    realizouLimpezaPorta = true;
                }
                // Once two failures have been counted, this method stops reading entirely while
                // errosLeituraCodBarra stays at 2 or more. The counter is also raised by
                // LeCodBarra2.
                if (errosLeituraCodBarra < 2)
                {


                    try
                    {
                        codBarra = "";
                        RetornoLTR retornoLetor = null;
                        string barraParcial = null;
                        bool encontrouEnter = false;
                        int controleLoop = 9;
                        int cntEventos = 0;
                        // A code arrives in pieces. The loop makes up to nine reads 100 ms apart,
                        // appending each piece until one contains CR or LF, and an empty piece
                        // ends it early. Example: "789" then "123\r" gives "789123\r" after two
                        // reads. The terminator stays in the text passed on.
                        while (controleLoop > 0 && !encontrouEnter)
                        {
                            thrdBarra.Join(100);
                            barraParcial = "";
                            cntEventos++;
                            controleLoop--;
                            retornoLetor = bsPdv.LEITORBLO.It_leitor.LePorta(out barraParcial);
                            if (!string.IsNullOrWhiteSpace(barraParcial))
                            {
                                codBarra += barraParcial;
                                if (barraParcial.Contains('\r') || barraParcial.Contains('\n'))
                                {
                                    encontrouEnter = true;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }

                        // Only the status of the last read is checked. Any code other than 1
                        // counts as a failure and is shown to the operator with the running count.
                        if (retornoLetor.Retorno.Codigo != 1)
                        {
                            errosLeituraCodBarra++;
                            bsPdv.ExibirTelaMsg("Atenção Mensagem do Leitor ", retornoLetor.Retorno.Mensagem + Environment.NewLine + "Tentativas x" + errosLeituraCodBarra.ToString(), "");
                        }
                        if (!string.IsNullOrWhiteSpace(codBarra))
                        {
                            // The UI work is marshalled through FrmMainREF.Dispatcher.Invoke
                            // because this runs on a worker thread. Invoke blocks the reader until
                            // EnterBarra finishes.
                            FrmMainREF.Dispatcher.Invoke(delegate
                            {
                                if (codBarra != null)
                                {
                                    // A "NoGridC:n" code points at the product with 0-based index
                                    // n of the sale. It is replaced by that product's own barcode,
                                    // or by an empty string when it has none, while recharge
                                    // products always pass their barcode. When n is outside the
                                    // list the text is kept as read.
                                    var isNoGrid = codBarra.StartsWith("NoGridC:");
                                    var isNumeroOk = isNoGrid ? codBarra.Split(':')[1].IsNumber() : false;
                                    if (isNoGrid && isNumeroOk)
                                    {
                                        var numItem = codBarra.Split(':')[1].ToInt32();
                                        if (bsPdv.VendaPdv.listaProd.Count > numItem && numItem >= 0)
                                        {
                                            if (bsPdv.VendaPdv.listaProd[numItem].produto.bRecarga)
                                            {
                                                codBarra = bsPdv.VendaPdv.listaProd[numItem].produto.CodBarra;
                                            }
                                            else
                                            {
                                                if (bsPdv.VendaPdv.listaProd[numItem].produto.CodBarra.IsNotNullOrEmpty())
                                                {
                                                    codBarra = bsPdv.VendaPdv.listaProd[numItem].produto.CodBarra;
                                                }
                                                else
                                                {
                                                    codBarra = "";
                                                }
                                            }
                                        }
                                    }
                                }
                                //Try do finally deve envolver somente a parte em que a variavel é manipulada, caso estoure um erro atribui um campo do pagamento, a venda será aberta e o pagamento será cancelado
                                try
                                {
                                    // The finally returns focus to the operator display even when
                                    // EnterBarra throws.
                                    FrmVendaREF.EnterBarra(codBarra);
                                }
                                finally
                                {
                                    FrmVendaREF.ucDisplayOperador.Focus();
                                }
                            });
                        }
                    }
                    catch (Exception Erro)
                    {
                        // An exception counts toward the two-failure limit and also returns focus
                        // to the operator display.
                        errosLeituraCodBarra++;
                        FrmVendaREF.ucDisplayOperador.Focus();
                        FNC.TratarErro(Erro);
                    }
                }

            }
        }
        /// <summary>
        /// Runs on thrdBarra2 with the same reading, NoGridC handling and dispatch as LeCodBarra,
        /// but uses Thread.Sleep for the 100 ms pauses. It has no two-failure limit, and read
        /// failures are only logged, so the dedicated loop never stops on its own.
        /// </summary>
        public static void LeCodBarra2()
        {
            if (bsPdv.LEITORBLO.It_leitor != null)
            {
                string codBarra = null;

                if (!realizouLimpezaPorta)
                {
                    bsPdv.LEITORBLO.It_leitor.LePorta(out codBarra);
                    realizouLimpezaPorta = true;
                }
                try
                {
                    codBarra = "";
                    RetornoLTR retornoLetor = null;
                    string barraParcial = null;
                    bool encontrouEnter = false;
                    int controleLoop = 9;
                    int cntEventos = 0;
                    while (controleLoop > 0 && !encontrouEnter)
                    {
                        System.Threading.Thread.Sleep(100);
                        barraParcial = "";
                        cntEventos++;
                        controleLoop--;
                        retornoLetor = bsPdv.LEITORBLO.It_leitor.LePorta(out barraParcial);
                        if (!string.IsNullOrWhiteSpace(barraParcial))
                        {
                            codBarra += barraParcial;
                            if (barraParcial.Contains('\r') || barraParcial.Contains('\n'))
                            {
                                encontrouEnter = true;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }

                    // A status other than 1 from the last read raises the shared counter and is
                    // written to the log with the message followed by the count.
                    if (retornoLetor.Retorno.Codigo != 1)
                    {
                        errosLeituraCodBarra++;
                        FNC.GravaLogInfo("Atenção Mensagem do Leitor : " + retornoLetor.Retorno.Mensagem + errosLeituraCodBarra.ToString());
                    }
                    if (!string.IsNullOrWhiteSpace(codBarra))
                    {
                        FrmMainREF.Dispatcher.Invoke(delegate
                        {
                            if (codBarra != null)
                            {
                                var isNoGrid = codBarra.StartsWith("NoGridC:");
                                var isNumeroOk = isNoGrid ? codBarra.Split(':')[1].IsNumber() : false;
                                if (isNoGrid && isNumeroOk)
                                {
                                    var numItem = codBarra.Split(':')[1].ToInt32();
                                    if (bsPdv.VendaPdv.listaProd.Count > numItem && numItem >= 0)
                                    {
                                        if (bsPdv.VendaPdv.listaProd[numItem].produto.bRecarga)
                                        {
                                            codBarra = bsPdv.VendaPdv.listaProd[numItem].produto.CodBarra;
                                        }
                                        else
                                        {
                                            if (bsPdv.VendaPdv.listaProd[numItem].produto.CodBarra.IsNotNullOrEmpty())
                                            {
                                                codBarra = bsPdv.VendaPdv.listaProd[numItem].produto.CodBarra;
                                            }
                                            else
                                            {
                                                codBarra = "";
                                            }
                                        }
                                    }
                                }
                            }
                            //Try do finally deve envolver somente a parte em que a variavel é manipulada, caso estoure um erro atribui um campo do pagamento, a venda será aberta e o pagamento será cancelado
                            try
                            {
                                FrmVendaREF.EnterBarra(codBarra);
                            }
                            finally
                            {
                                FrmVendaREF.ucDisplayOperador.Focus();
                            }
                        });
                    }
                }
                catch (ThreadAbortException)
                {

                }
                catch (Exception Erro)
                {
                    // Exceptions whose message contains the Portuguese abort text are neither
                    // counted nor logged. Any other exception raises the shared counter and is
                    // handled by FNC.TratarErro.
                    if (!Erro.Message.Contains("O thread estava sendo anulado"))
                    {
                        errosLeituraCodBarra++;
                        FNC.TratarErro(Erro);
                    }

                }
            }
        }
        #endregion
        #region TecladoBematech

        public static void AbrirTelaMesa()
        {
            // Opens the comanda menu modally over the sale form. It refuses when the cash register
            // is closed or the current sale came from an imported order.
            try
            {
                if (Status.CaixaFechado)
                {
                    bsPdv.ExibirTelaMsg(new List<string>() { "Caixa fechado!" });
                    return;
                }

                if (bsPdv.VendaPdv.importouPedido)
                {
                    bsPdv.ExibirTelaMsg(new List<string>() { "Não é possível fechar comanda com venda de pedido importado." });
                    return;
                }

                // The static field is recreated on every opening, so it always refers to the last
                // menu shown. CriaFuncaoNumItem reads ListaComanda through it.
                FrmMenuComanda = null;
                FrmMenuComanda = new FrmMenuComanda();
                FrmMenuComanda.Owner = FrmVendaREF;
                FrmMenuComanda.ShowDialog();
                FrmMenuComanda.Close();
            }
            catch (Exception e)
            {
                // Any error while opening the menu is recorded and shown through
                // GravarErroExibirTela.
                GravarErroExibirTela(e);
            }

        }
        #endregion

        #region Validações Importação Pedidos
        /// <summary>
        /// Checks that every payment form of every order with CodPedido above zero exists in the
        /// local cad_forma_pgto list. The first unknown form stops the check, stores its code in
        /// codforma and returns false. The result is true when all forms are known, when pedidos is
        /// null, or when no order has a positive code.
        /// </summary>
        private static bool ValidaFormasPagtoPedidos(List<Pedido> pedidos, ref int codforma)
        {

            try
            {
                // codforma starts at 0, so a caller that gets false with codforma 0 is seeing the
                // exception branch rather than an unknown form.
                codforma = 0;
                bool validaFormaPgto = true;
                if (pedidos != null && pedidos.FindIndex(p => p.CodPedido > 0) >= 0)
                {
                    // bsPdv.listaDadosFormaImp is replaced with an empty list whenever at least
                    // one order has a code. Nothing in this method fills it.
                    bsPdv.listaDadosFormaImp = new List<_ralmefenDadosFormaImportacao>();
                    foreach (Pedido ped in pedidos)
                    {
                        if (ped.CodPedido > 0)
                        {
                            // Reads the order's payment lines from the legacy database, joined to
                            // form and condition descriptions. Only CODFORMA is used in this
                            // method.
                            string sql = "SELECT F.CODFORMA AS CODFORMA, P.CODADMINISTRADORA AS CODADM, F.DESCRICAO AS DESCRFORMA, C.DESCRICAO AS DESCRCOND, P.* FROM PEDIDOFORMAPGTO P LEFT OUTER JOIN CDFORMAPGTO F ON P.CODFORMA = F.CODFORMA LEFT OUTER JOIN CDCONDPGTO C ON P.CODCOND = C.CODCOND WHERE P.CODPEDIDO = " + ped.CodPedido;
                            var dt = bsPdv.dbLegacy.GetDataTable(sql);
                            var cadFormaPgto = new List<PDV.DL.Tabelas.cad_forma_pgto>();
                            // The local payment forms are loaded again for each order checked.
                            cadFormaPgto = bsPdv.PDVDAO.CarregaCadFormaPgto();
                            if (dt != null)
                            {
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    // Each row overwrites validaFormaPgto, and the loop breaks on
                                    // the first false, so the flag ends false exactly when an
                                    // unknown form was found. Example: rows with forms 1 and 5,
                                    // with only form 1 known locally, end with codforma 5 and
                                    // false.
                                    validaFormaPgto = cadFormaPgto.Exists(y => y.id_forma_pgto == dt.Rows[i]["CODFORMA"].ToString().ToInt32());
                                    if (!validaFormaPgto)
                                    {
                                        codforma = dt.Rows[i]["CODFORMA"].ToString().ToInt32();
                                        break;
                                    }                                        
                                }
                            }
                            // Stops checking the remaining orders after the first unknown form. An
                            // order whose query returns no rows leaves the flag unchanged.
                            if (!validaFormaPgto)
                            {
                                break;
                            }
                        }

                    }
                }

                return validaFormaPgto;
            }
            catch (Exception ex)
            {

                // Exceptions are logged as warnings and reported as a failed validation.
                FNC.GravaLogAviso(ex.Message);
                return false;
            }

        }
        #endregion
    }
    #endregion
}
