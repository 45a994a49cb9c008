/*
 * Opens the point-of-sale modal dialogs for cheque entry, cheque due dates, customer search, the
 * customer password and TEF operations, and also handles error display, database reconnection and
 * exiting the program. Each dialog is built and shown inside AtualizarTela and given
 * GetOwnerWindow's window as owner when there is one. Its result is read only when DialogResult is
 * true; otherwise the method returns a default value. Customer search writes the chosen customer
 * into the shared Cliente, bsPdv.VendaPdv and the sale screen. Sair reads and then resets the
 * shared SairPdv flag.
 */
using Draberix.Automacao.TEF.Classes;
using Draberix.Framework.Core;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using PDV.BL;
using PDV.UI.Forms;
using PDV.UI.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;

namespace PDV
{
    public static partial class GBL
    {
        #region BsCheque
        /// <summary>
        /// Returns the cheque data typed for installment parcela. That index is zero-based, since
        /// the last installment is the one where parcela + 1 equals NumParcelas.
        /// </summary>
        public static BsCheque ExibeTelaCheque(MdCondicaoPgto condicao, int parcela, decimal valor, decimal vlrTotal, decimal pago)
        {
            BsCheque bsCheque = new BsCheque();

            // cálculo para o valor máximo da parcelasendo informado na tela, para ser usado na tela e não ultrapassar o valor a minima de 1 centavo na ultima
            decimal vlrMax = (vlrTotal - pago) - (condicao.NumParcelas - (parcela + 1)) * Convert.ToDecimal(0.01);

            // vlrMax leaves one cent for each installment still to come. For example, with total
            // 100, paid 40, 3 installments and parcela 0, it is 60 − 2 × 0.01 = 59.98. The dialog
            // runs inside the lambda, so results come out through captured locals.
            AtualizarTela(() =>
            {
                // VlrInicialParcela uses the rounding rule set by SYS_REGRA_IAT: AwayFromZero when
                // it is Arredonda, otherwise Truncate.
                FrmCheque frm = new FrmCheque()
                {
                    Condicao = condicao, QtdTotalParcelas = condicao.NumParcelas, NumParcela = parcela, Valor = valor, VlrTotal = vlrTotal, Pago = pago,
                    VlrInicialParcela = valor.ToDecimal(2, (bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda) ? RoundingRule.AwayFromZero : RoundingRule.Truncate),
                    PermiteEsc = true, VlrMaxParcela = vlrMax
                };

                Window owner = GetOwnerWindow();
                if (owner != null)
                    frm.Owner = owner;

                // The last installment's value cannot be edited in the input box.
                if (condicao.NumParcelas == parcela + 1)
                    frm.ucDisplayOperador.txtNumberInput.IsReadOnly = true;

                frm.TelaTransparente = true;
                frm.SetTransparentBackground();
                Thread.Sleep(200);

                frm.ShowDialog();
                
                // DialogResult is nullable, so only an explicit true counts as confirmed.
                if (frm.DialogResult.HasValue && frm.DialogResult.Value)
                {
                    bsCheque = frm.DadosCheque;
                }
            });

            // On cancel this is the empty BsCheque created at the start, not null, so callers
            // cannot detect a cancel with a null check.
            return bsCheque;
        }

        /// <summary>
        /// Shows the cheques gathered for the payment and returns true only if the user confirms
        /// the list.
        /// </summary>
        public static bool ExibeListaCheque(List<BsCheque> lista, MdCondicaoPgto condicao, decimal vlrTotal)
        {
            bool retorno = false;
            AtualizarTela(() =>
            {
                FrmListaDadosCheque frm = new FrmListaDadosCheque() { Cheques = lista, Condicao = condicao, VlrTotalPagar = vlrTotal };
                // AdicionaChequeGrid runs after Cheques, Condicao and VlrTotalPagar have been set,
                // so the grid is filled from the list that was passed in.
                frm.AdicionaChequeGrid();

                Window owner = GetOwnerWindow();
                if (owner != null)
                    frm.Owner = owner;

                frm.ShowDialog();
                if (frm.DialogResult.HasValue && frm.DialogResult.Value)
                {
                    retorno = true;
                }
            });

            return retorno;
        }

        /// <summary>
        /// Lets the user pick the next cheque due date from a list built from the current date and
        /// varDiasDtVenc. On cancel it returns default(DateTime), which is DateTime.MinValue, so
        /// callers must test for that value.
        /// </summary>
        public static DateTime ExibeDataVencimento(string msg, DateTime atual, int varDiasDtVenc)
        {
            DateTime dataVencimento = new DateTime();
            AtualizarTela(() =>
            {
                FrmListaDataCheque frm = new FrmListaDataCheque() { txtTitulo = { Text = msg }, DataVencAtual = atual, VarDiasDtVenc = varDiasDtVenc, Dt = true };        // serve para a proxima Dt. de vencimento do cheque
                frm.dtGrdDataCheque.Columns[0].Header = "DATAS";

                Window owner = GetOwnerWindow();
                if (owner != null)
                    frm.Owner = owner;

                // AddValores is called after DataVencAtual and VarDiasDtVenc have been assigned,
                // so it builds the list from those values.
                frm.AddValores();
                frm.ShowDialog();
                if (frm.DialogResult.HasValue && frm.DialogResult.Value)
                {
                    dataVencimento = frm.DataVencSelec;
                }
            });
            return dataVencimento;
        }
        #endregion

        #region CadCliente
        /// <summary>
        /// Opens the customer search. On confirmation it reloads the customer by code and links it
        /// to the current sale and to the screen, returning true only when that lookup finds it.
        /// </summary>
        public static bool PesquisaCliente()
        {
            bool identificou = false;
            AtualizarTela(() =>
            {
                FrmPesquisaCliente frm = new FrmPesquisaCliente();
                Window owner = GetOwnerWindow();
                if (owner != null)
                    frm.Owner = owner;

                frm.ShowDialog();
                if (frm.DialogResult.HasValue && frm.DialogResult.Value)
                {
                    // Cliente is replaced as soon as the dialog is confirmed, even if the checks
                    // below then fail.
                    Cliente = frm.Cliente;
                    // An IdCliente of zero stops here, so identificou stays false.
                    if (Cliente.IdCliente != 0)
                    {
                        // A non-empty return from PedeCliBanco means the code was found. Only then
                        // are the sale, the sale screen and the consumer data updated.
                        if (PedeCliBanco(FrmPedeCliente.TipoBuscaCli.Codigo, Cliente.IdCliente.ToString()) != "")
                        {
                            bsPdv.VendaPdv.cadClienteVenda = Cliente;
                            FrmVendaREF.SetaCliente_UI(Cliente.Nome);
                            FrmVendaREF.txbNomeCliente.Text = Cliente.Nome;
                            PreencherConsumidor(Cliente);
                            identificou = true;
                        }
                    }
                }
            });
            return identificou;
        }

        /// <summary>
        /// Copies the customer into the sale's consumer data; a null customer blanks all three
        /// fields.
        /// </summary>
        private static void PreencherConsumidor(CadCliente cliente)
        {
            if (cliente == null)
            {
                bsPdv.VendaPdv.Consumidor.CpfCnpj = "";
                bsPdv.VendaPdv.Consumidor.RazaoSocial = "";
                bsPdv.VendaPdv.Consumidor.Endereco = "";
                return;
            }
            // CPF takes priority; the CNPJ is used only when the CPF is null, empty or whitespace.
            bsPdv.VendaPdv.Consumidor.CpfCnpj = string.IsNullOrWhiteSpace(cliente.Cpf) ? cliente.Cnpj : cliente.Cpf;
            bsPdv.VendaPdv.Consumidor.RazaoSocial = cliente.Nome;
            // For example, Logradouro "Rua A" and NumeroEndereco "10" give "Rua A 10".
            bsPdv.VendaPdv.Consumidor.Endereco = cliente.Logradouro + " " + cliente.NumeroEndereco;
        }
        #endregion

        /// <summary>
        /// Asks for the customer's password, passing the expected value to the form. This method
        /// itself only checks that something was typed.
        /// </summary>
        public static bool PedeSenha(string senhaCliente)
        {
            bool retorno = false;
            AtualizarTela(() =>
            {
                Window owner = GetOwnerWindow();

                FrmPermOperador frm = new FrmPermOperador();
                frm.Titulo = "Informe a senha do Cliente.";
                frm.ucDisplayOperador.txtDisplayTop.Text = "Senha:";
                frm.SenhaCliente = senhaCliente;

                frm.PermiteEsc = true;
                frm.txtMensagem.Text = "";
                frm.ucDisplayOperador.DInputMode = UI.Helpers.Enumerates.DisplayInputMode.Password;
                frm.ucDisplayOperador.pwdDisplayPassword.Focus();
                frm.PedeSenha = true;

                if (owner != null)
                    frm.Owner = owner;

                // ShowDialog returns bool?, so comparing with true also treats null as not
                // confirmed.
                if (frm.ShowDialog() == true)
                {
                    retorno = (frm.ucDisplayOperador.pwdDisplayPassword.Password != "");
                }
            });
            return retorno;
        }

        /// <summary>
        /// The exception is logged first. Then either its own message or standard message 60 is
        /// shown. A failure while showing the message is logged and not rethrown.
        /// </summary>
        public static void GravarErroExibirTela(Exception ex, bool mostrarErroInterno)
        {
            FNC.TratarErro(ex);
            try
            {
                if (mostrarErroInterno)
                {
                    ExibirTelaMsg("ERRO", ex.Message);
                }
                else
                {
                    string msg = BsMsg.RetornaMensagem(60);
                    ExibirTelaMsg("ERRO", msg);
                }
            }
            catch (Exception erro)
            {
                FNC.TratarErro(erro);
            }
        }

        /// <summary>
        /// Shortcut that always shows the exception's own message.
        /// </summary>
        public static void GravarErroExibirTela(Exception ex)
        {
            GravarErroExibirTela(ex, true);
        }

        /// <summary>
        /// Exibe a tela de Operações "TEF";
        /// </summary>
        /// <param name="codigoOperacao">Código de operação do TEF.</param>
        /// <returns>Retorna a transação do TEF se a operação foi concluída ou "null" se não foi concluída.</returns>
        public static TransacaoTEF ExibeTelaTef(int codigoOperacao, MdCondicaoPgto condicao, bool realizouSaque)
        {
            TransacaoTEF objTef = null;

            // A null condition is replaced by a zero-valued one, so VlrLiquido and NumParcelas can
            // be read below.
            if (condicao == null)
                condicao = new MdCondicaoPgto(0m);

            AtualizarTela(() =>
            {
                FrmTef frmTef = new FrmTef() { CodFuncao = codigoOperacao, ValorLiquido = condicao.VlrLiquido, RealizouSaque = realizouSaque, NumParcelas = condicao.NumParcelas };
                Window owner = GetOwnerWindow();
                if (owner != null)
                    frmTef.Owner = owner;

                frmTef.ShowDialog();
                if (frmTef.DialogResult.HasValue && frmTef.DialogResult.Value)
                {
                    objTef = frmTef.TransacaoTEF;
                }
            });
            return objTef;
        }


        /// <summary>
        /// Verifica se o servidor ATIVO, pelo nome do processo
        /// </summary>
        public static bool SRVAtivo()
        {
            // Takes a snapshot of all running processes.
            Process[] processes = Process.GetProcesses();

            // The match is case-insensitive, because names are uppercased before the check. It is
            // also a substring match, so any process whose name contains PDV.SRV counts.
            Process processById = processes.FirstOrDefault(p => p.ProcessName.ToUpper().Contains("PDV.SRV"));
            return (processById != null);
        }


        /// <summary>
        /// Tenta reconectar os servidores(banco, serviço ECF).
        /// </summary>
        /// <param name="exibeMensagemErro"></param>
        public static bool ReconectarServidores(bool exibeMensagemErro)
        {
            // Reconnects only the main server database, leaving the legacy one alone.
            return ReconectarServidores(false, exibeMensagemErro);
        }

        /// <summary>
        /// Tenta reconectar os servidores(banco, serviço ECF).
        /// </summary>
        /// <param name="conectaLegacy">Flag - Indica se deve tentar reconectar no banco legacy se estiver enabled no PDV.</param>
        /// <param name="exibeMensagemErro">Flag - Ao ocorrer algum erro, indica se deve ser apresentado um dialog mostrando o erro.</param>
        public static bool ReconectarServidores(bool conectaLegacy, bool exibeMensagemErro)
        {
            bool sucesso = false;
            // The legacy database is tried only when the main connection succeeded, and its result
            // then decides the return value.
            sucesso = FNC.TentarConectarDbServidor(bsPdv.ArqConfigPdv);

            if (sucesso && conectaLegacy)
            {
                sucesso = FNC.TentarConectarDbLegacy(false);
            }

            return sucesso;
        }
        
        /// <summary>
        /// Returns true only when an operator with the close permission authorises leaving. SairPdv
        /// acts as a shared flag between the running-service check and the permission step.
        /// </summary>
        public static bool Sair()
        {
            bool retorno = false;
            try
            {
                if (SRVAtivo())
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.MsgConfirmacao();      //Verifica se realmente deseja sair(2: Sim, 3: Não)
                    }

                    // This question appears only when the service process is still running.
                    bool sairTomado = ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, "O serviço do PDV ainda não está encerrado, tem certeza que deseja sair?", true);
                    if (!sairTomado)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);

                        }
                        // Declining here skips the permission step below, so the method returns
                        // false.
                        SairPdv = false;
                    }
                }

                if (SairPdv)
                {
                    if (ExibeTelaPermissaoOperador("Sair do PDV", TipoAcessoOperador.permite_fech_pdv, true, true))
                    {
                        // exit.lnk is looked for in the current working directory. Shutdown is
                        // offered only if that file exists.
                        string auxExit = Directory.GetCurrentDirectory() + "\\exit.lnk";

                        if (File.Exists(auxExit))
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimpaDisplay();
                                bsPdv.TECBLO.MsgConfirmacao();      //Verifica se realmente deseja sair(2: Sim, 3: Não)
                            }

                            bool desejaDesligar = ExibeTelaPergunta("Sair", "Deseja desligar o computador?", false);
                            if (desejaDesligar)
                            {
                                Process.Start(auxExit);
                            }
                        }
                        // The result is true whether or not the user chose to shut down.
                        retorno = true;
                    }
                }
                // The flag is reset so that the next call starts with exiting allowed.
                SairPdv = true;
            }
            catch (Exception ex)
            {
                // Any error is logged and shown to the user, and the method returns false.
                FNC.TratarErro(ex);
                ExibirTelaMsg(new List<string>() { "Erro ao finalizar o PDV." });
                retorno = false;
            }

            return retorno;
        }

       
    }
}
