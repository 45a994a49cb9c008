/*
 * Routes a function key pressed on the sales screen to the matching point-of-sale action: closing
 * the terminal, the management menu, receipt cancellation, payments, identifying the customer or
 * seller, importing orders, item changes, the cash drawer, reconnecting to servers and training
 * mode. The single method walks an if/else-if chain, and only the first matching branch runs. Most
 * branches compare `tecla` with the key codes configured in `bsPdv.Teclado`. A few compare `e.Key`
 * with `ConverteTeclas` of a configured code instead. Branches read and change the shared `Status`
 * flags and the current sale in `bsPdv.VendaPdv`, and the usual pattern clears `TelaVendaFoco`
 * while a dialog is open, then points `TelaOwner` back to `FrmVendaREF` and sets `TelaVendaFoco`
 * true again. The boolean result tells the caller whether the key was taken as a menu action.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PDV.BL;
using PDV.UI.Forms;
using Draberix.Framework.Windows;
using Draberix.Framework.Windows.Management;
using PDV.BL.Enumerados;
using Draberix.Framework.IO;
using Draberix.Framework.Data;
using Draberix.Database;
using Draberix.Framework.Handling;
using Draberix.Security;
using Draberix.Framework.Core;
using Draberix.Srv.Imp;
using Draberix.Solus.GB;
using Draberix.Solus.Param;

namespace PDV
{
    public static partial class GBL
    {
        /// <summary>
        /// Returns true when a branch claims the key, so the caller can skip its normal handling.
        /// Branch order matters: because the codes come from configuration, a code matched by an
        /// earlier branch never reaches a later one. `sender` is used as the `FrmVenda` that raised
        /// the event. `FrmVendaREF` is the sales form used to restore focus and ownership
        /// afterwards.
        /// </summary>
        public static bool ExibirMenu(object sender, KeyEventArgs e, long tecla)
        {
            // Stays false unless a branch sets it, so a blocked or refused action normally lets
            // the key fall through to the caller.
            bool Retorno = false;

            if (e.Key == Key.Tab) //Garantir que o foco permanecerá no display e não mudará
            {
                ((FrmVenda)sender).ucDisplayOperador.DInputMode = UI.Helpers.Enumerates.DisplayInputMode.Text;
            }
            else if (tecla == 0)
            {
                // A zero key code is consumed here with no action: it is marked handled and
                // reported as taken.
                e.Handled = true;
                Retorno = true;
            }
            else if (tecla == bsPdv.Teclado.CodFechPdv)
            {
                // When the menu is blocked, nothing happens, `e.Handled` is not set and false is
                // returned.
                if (!Status.MenuBloqueado)
                {
                    Retorno = true;
                    e.Handled = true;
                    // The terminal may only be closed when no sale is in progress. Otherwise the
                    // "Cupom aberto!" warning below is shown.
                    if (!Status.EmProcessoVenda)
                    { 
                    if (bsPdv.Pdv.UsaNFCE)
                    {
                        // When the pending NFC-e check returns false, the method returns at once
                        // and the exit confirmation never runs.
                        if(!bsPdv.NFCEBLO.VerificaEnviaNFCesPendentes(false))
                            return true;
                    }
                    // Input stays blocked while the peripherals shut down and the "finished" text
                    // is written to the small display. It is released just before the application
                    // closes.
                    if (Sair())
                    {
                        FNC.BlockInput(true);
                        FNC.FinalizaPerifericos();
                        bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.PdvFinalizado);
                        FNC.BlockInput(false);
                        FNC.FecharAplicacao();
                    }
                    else
                    {
                        // When the exit is declined on a reduced keyboard, the small display goes
                        // back to its ready-for-sale prompt.
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                    }
                }
                else
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        // On the reduced keyboard the small display shows the warning first. After
                        // the on-screen message is dismissed, it is cleared and reset to the sale
                        // prompt.
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto("Cupom aberto!", "PRESSIONE <ESC> PARA CONTINUAR");
                        ExibirTelaMsg(new List<string>() { "Cupom aberto!" });
                        
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                    }
                    else
                    {
                        ExibirTelaMsg(new List<string>() { "Cupom aberto!" });
                    }
                }
                    
                }
            }
            else if (tecla == bsPdv.Teclado.CodGerencia)
            {
                // Focus is taken off the sales screen before any check. The lines at the end of
                // this branch give it back in every case except an exception from the menu.
                TelaVendaFoco = false;

                if (!Status.EmProcessoVenda && !Status.MenuBloqueado)
                {
                    // The management menu opens only when no fiscal receipt is open. An open
                    // receipt gives an error on both displays instead.
                    if (!bsPdv.CupomAberto())
                    {
                        Retorno = true;
                        FrmMenu frmMenu = new FrmMenu();

                        try
                        {
                            // The menu opens as a modal child of the current owner window when
                            // there is one. `ShowDialog` blocks until the menu closes.
                            var ownerWindow = GetOwnerWindow();
                            if (ownerWindow != null)
                                frmMenu.Owner = ownerWindow;

                            frmMenu.ShowDialog();

                            // After the menu closes, keyboard focus goes back to the operator
                            // display of the sales form.
                            FrmVendaREF.ucDisplayOperador.Focus();

                            TelaOwner = FrmVendaREF;
                            TelaVendaFoco = true;
                        }
                        catch (Exception ex)
                        {
                            // On an exception the menu window is closed and the error is reported,
                            // then the exception is rethrown. The caller receives it, and the
                            // focus reset at the end of this branch does not run.
                            frmMenu.Close();

                            FNC.TratarErro(ex);

                            throw;
                        }
                    }
                    else
                    {
                        Retorno = true;
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto("ERRO AO ABRIR O MENU.", "EXISTE UM CUPOM ABERTO NO ECF.");
                        }
                        // This message is shown whether or not a reduced keyboard is in use. The
                        // small display text above is extra.
                        ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao abrir o menu. \n Existe um cupom aberto no ECF." });

                        if (bsPdv.Pdv.UsaTecladoReduzido)
                            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv.Trim());
                    }
                }

                // Runs even when a sale is in progress or the menu is blocked. In those cases
                // `Retorno` stays false but focus is still handed back to the sales form.
                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;
            }
            else if(tecla == bsPdv.Teclado.CodCancCupomFiscal)
            {
                // Receipt cancellation works only while the menu is free. With a blocked menu the
                // key falls through with false, and focus is left unchanged.
                if (!Status.MenuBloqueado)
                {
                    TelaVendaFoco = false;
                    Retorno = true;

                    // A closed cash register only shows a message, and no sale prompt is restarted
                    // on the small display.
                    if (!Status.CaixaFechado)
                    {
                        if (!Status.EmProcessoVenda)
                        {
                            // `CancelaCupom` reports success as a bool. Only on success is the
                            // in-progress flag cleared and `ExecutaPdvArq` run. Focus returns to
                            // the operator display either way.
                            if (bsPdv.VendaPdv.CancelaCupom())
                            {
                                Status.EmProcessoVenda = false;

                                FrmVendaREF.ucDisplayOperador.Focus();

                            ExecutaPdvArq();

                                TelaOwner = FrmVendaREF;
                            }
                            else
                            {
                                FrmVendaREF.ucDisplayOperador.Focus();
                                TelaOwner = FrmVendaREF;
                            }
                        }
                        else
                        {
                            // The receipt cannot be cancelled while a sale is still being entered.
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.ExibirTexto("Existe uma venda aberta.", FNC.ReduzTexto("Pressione <ESC> para continuar.", false));
                            }
                            ExibirTelaMsg(new List<string>() { "Existe uma venda aberta." });
                        }

                        // Reached from both the cancel path and the "sale open" path while the
                        // register is open, so the small display always ends on the sale prompt.
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv.Trim());
                        }
                    }
                    else
                    {
                        ExibirTelaMsg(new List<string>() { "O Caixa está fechado" });
                    }

                    TelaOwner = FrmVendaREF;
                    TelaVendaFoco = true;
                }
            }
            else if (tecla == bsPdv.Teclado.CodFormaPgto1 || tecla == bsPdv.Teclado.CodFormaPgto2 || tecla == bsPdv.Teclado.CodFormaPgto3 || tecla == bsPdv.Teclado.CodFormaPgto4 || tecla == bsPdv.Teclado.CodFormaPgto5 || tecla == bsPdv.Teclado.CodFormaPgto6
                     || tecla == bsPdv.Teclado.CodOutros || tecla == bsPdv.Teclado.CodDesconto) //Teclas de Pagamento
            {
                // Eight keys lead here: the six payment-method keys, the "other" key and the
                // discount key. The pressed code is stored in `bsPdv.TeclaForma` before
                // `ExecutarPagamento` runs, and the value that call returns becomes the method's
                // result.
                if (!Status.MenuBloqueado)
                {
                    bsPdv.TeclaForma = tecla;
                    TelaVendaFoco = false;

                    Retorno = ExecutarPagamento(tecla,Retorno);
                    
                    TelaOwner = FrmVendaREF;
                    TelaVendaFoco = true;

                    // When tables are in use and `_fechComanda` is set, the flag is cleared before
                    // `AbrirTelaMesa`, so the table screen opens once for each time the flag is
                    // set.
                    if (bsPdv.Pdv.UsaMesa && _fechComanda)
                    {
                        _fechComanda = false;
                        AbrirTelaMesa();
                    }
                }
            }
            else if (tecla == bsPdv.Teclado.CodAdicionaCliente)
            {
                // Customer identification has two paths. With the full keyboard a search dialog is
                // used. With the reduced keyboard `PedeCli` is used. Either way `MudaCli` decides
                // whether a new customer may be chosen.
                TelaVendaFoco = false;

                if (!Status.MenuBloqueado)
                {
                
                Retorno = true;
                // `ExecutaPdvSrv` runs before any customer lookup.
                ExecutaPdvSrv();

                if (!bsPdv.Pdv.UsaTecladoReduzido)
                {
                    // The current sale must allow consumer identification. Otherwise the "cannot
                    // change the sale" message is shown.
                    if (PermiteEditarVenda(TipoAcaoOperador.Identifica_Consumidor))
                    {
                        FrmPesquisaCliente frmCliente;
                        if (!Status.MenuBloqueado)
                        {
                            // Confirmation prompts appear only while a sale is in progress.
                            // Outside a sale the dialog opens when `MudaCli` is true, and the end
                            // of this branch sets it true after every pass.
                            if (Status.EmProcessoVenda)
                            {
                                TelaVendaFoco = false;
                                    // A customer document counts as present only when the CPF or
                                    // CNPJ is non-empty and differs from its blank mask, meaning
                                    // the string that has only the mask punctuation. A blank mask
                                    // is treated like an empty value.
                                    if ((bsPdv.VendaPdv.cadClienteVenda.IdCliente != 0 || !(bsPdv.VendaPdv.cadClienteVenda.IdCliente == -1)) && ((!string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.Cpf) && bsPdv.VendaPdv.cadClienteVenda.Cpf != "   .   .   -") || (bsPdv.VendaPdv.cadClienteVenda.Cnpj != "  .   .   /    -" && !string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.Cnpj))))
                                    {
                                        if (Status.EmProcessoVenda)
                                        {
                                            // Changing a customer in an open sale needs the
                                            // `permite_libera_cliente` permission. When it is
                                            // refused, `MudaCli` becomes false and the dialog does
                                            // not open.
                                            if (ExibeTelaPermissaoOperador(bsPdv.VendaPdv.cadClienteVenda.IdCliente,"Liberar Cliente", TipoAcessoOperador.permite_libera_cliente, true, "", false))
                                            {
                                                string cpfNoCupom = "";

                                                // `cpfNoCupom` first takes the consumer's document
                                                // when it is filled and is not a blank CPF or CNPJ
                                                // mask. Otherwise it becomes a single space.
                                                if (bsPdv.VendaPdv.Consumidor != null)
                                                {
                                                    if (!string.IsNullOrEmpty(bsPdv.VendaPdv.Consumidor.CpfCnpj))
                                                    {
                                                        cpfNoCupom = (!string.IsNullOrEmpty(bsPdv.VendaPdv.Consumidor.CpfCnpj) && bsPdv.VendaPdv.Consumidor.CpfCnpj != "   .   .   -" && bsPdv.VendaPdv.Consumidor.CpfCnpj != "  .   .   /    -") ? bsPdv.VendaPdv.Consumidor.CpfCnpj : " ";
                                                    }
                                                }

                                                // When the consumer has no document, the sale's
                                                // customer is tried instead: its CPF first, then its
                                                // CNPJ, and a single space when both are empty or
                                                // blank masks. Example: an empty consumer document,
                                                // a blank CPF mask and a filled CNPJ give the CNPJ.
                                                if(bsPdv.VendaPdv.Consumidor.CpfCnpj.IsNullOrEmpty())
                                                    cpfNoCupom = (!string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.Cpf) && bsPdv.VendaPdv.cadClienteVenda.Cpf != "   .   .   -") ? bsPdv.VendaPdv.cadClienteVenda.Cpf : (!string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.Cnpj) && bsPdv.VendaPdv.cadClienteVenda.Cnpj != "  .   .   /    -") ? bsPdv.VendaPdv.cadClienteVenda.Cnpj : " ";

                                                // The note that the receipt document will not change
                                                // is added only with an ECF and a consumer document.
                                                // Without them the question starts directly with the
                                                // financial warning.
                                                var textoCupom = bsPdv.Pdv.UsaEcf && !string.IsNullOrEmpty(bsPdv.VendaPdv.Consumidor.CpfCnpj) ? "O documento identificado no cupom fiscal é: " + cpfNoCupom + " e não será alterado. \n" : "";

                                                MudaCli = ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, textoCupom + "Ao identificar outro cliente, o mesmo será utilizado para o financeiro de todos os pagamentos.\n Deseja continuar?");
                                            }
                                            else
                                            {
                                                MudaCli = false;
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.Nome))
                                    {
                                        if (ExibeTelaPermissaoOperador(bsPdv.VendaPdv.cadClienteVenda.IdCliente, "Liberar Cliente", TipoAcessoOperador.permite_libera_cliente, true, "", false))
                                        {
                                            var textoCupom = bsPdv.Pdv.UsaEcf ? "Não será identificado documento no cupom fiscal pois o mesmo já foi aberto.\n" : "";

                                            MudaCli = ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, textoCupom + "Ao identificar outro cliente, o mesmo será utilizado para  o financeiro de todos os pagamentos.\n Deseja continuar?");
                                        }
                                        else
                                        {
                                            MudaCli = false;
                                        }
                                    }
                                    else if (Status.EmProcessoVenda && bsPdv.Pdv.UsaEcf)
                                    {
                                        if (ExibeTelaPermissaoOperador(bsPdv.VendaPdv.cadClienteVenda.IdCliente, "Liberar Cliente", TipoAcessoOperador.permite_libera_cliente, true, "", false))
                                        {
                                            MudaCli = ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, "Não foi identificado documento no cupom fiscal antes de sua abertura.\nAo identificar o cliente, o mesmo será utilizado apenas para o financeiro de todos os pagamentos.\n Deseja continuar?");
                                        }
                                        else
                                        {
                                            MudaCli = false;
                                        }
                                    }
                                }
                                if (MudaCli)
                            {
                                frmCliente = new FrmPesquisaCliente();

                                var ownerWindow = GetOwnerWindow();
                                if (ownerWindow != null)
                                    frmCliente.Owner = ownerWindow;

                                // When the dialog is confirmed, a sale tied to an order ticket
                                // (`ComandaVinculada`) refuses the change. Otherwise the chosen
                                // customer is looked up again by its id, formatted with the
                                // invariant culture. If the lookup returns an empty string, the
                                // sale's customer is reset to a new empty `CadCliente`.
                                if (frmCliente.ShowDialog() == true)
                                {
                                        if (!ComandaVinculada)
                                        {
                                            if (PedeCliBanco(FrmPedeCliente.TipoBuscaCli.Codigo, frmCliente.Cliente.IdCliente.ToString(System.Globalization.CultureInfo.InvariantCulture)) != "")
                                            {
                                                bsPdv.VendaPdv.cadClienteVenda = frmCliente.Cliente;
                                                PreencherConsumidor(frmCliente.Cliente);
                                            }
                                            else
                                            {
                                                bsPdv.VendaPdv.cadClienteVenda = new CadCliente();
                                                PreencherConsumidor(bsPdv.VendaPdv.cadClienteVenda);
                                            }
                                        }
                                        else
                                        {
                                            ExibirTelaMsg(new List<string>() { "Não é possível alterar a venda." });
                                        }

                                }
                                else if (!Status.EmProcessoVenda && !Status.MenuBloqueado)
                                {
                                    bsPdv.VendaPdv.cadClienteVenda = frmCliente.Cliente;
                                    PreencherConsumidor(frmCliente.Cliente);
                                }
                            }
                        }
                        else
                        {
                            ExibirTelaMsg(99, -1);
                        }
                    }
                    else
                    {
                        ExibirTelaMsg(new List<string>() { "Não é possível alterar a venda." });
                    }
                }
                else
                {
                    // The reduced-keyboard path runs the same checks as the full-keyboard path. It
                    // also drives the small display, and every refusal or "no" answer puts the
                    // display back on the sale prompt.
                    if (PermiteEditarVenda(TipoAcaoOperador.Identifica_Consumidor))
                    {
                        if (!Status.MenuBloqueado)
                        {
                            if (Status.EmProcessoVenda)
                            {
                                // Same document test as on the full-keyboard path: a CPF or CNPJ
                                // counts only when it is non-empty and not its blank mask.
                                if ((bsPdv.VendaPdv.cadClienteVenda.IdCliente != 0 || !(bsPdv.VendaPdv.cadClienteVenda.IdCliente == -1)) && ((!string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.Cpf) && bsPdv.VendaPdv.cadClienteVenda.Cpf != "   .   .   -") || (bsPdv.VendaPdv.cadClienteVenda.Cnpj != "  .   .   /    -" && !string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.Cnpj))))
                                {
                                    if (ExibeTelaPermissaoOperador(bsPdv.VendaPdv.cadClienteVenda.IdCliente, "Liberar Cliente", TipoAcessoOperador.permite_libera_cliente, true, "", false))
                                    {
                                        string cpfNoCupom = "";

                                        if (bsPdv.VendaPdv.Consumidor != null)
                                        {
                                            if (!string.IsNullOrEmpty(bsPdv.VendaPdv.Consumidor.CpfCnpj))
                                            {
                                                // A consumer document wins over the sale customer's
                                                // CPF or CNPJ. A single space stands for "none".
                                                cpfNoCupom = (!string.IsNullOrEmpty(bsPdv.VendaPdv.Consumidor.CpfCnpj) && bsPdv.VendaPdv.Consumidor.CpfCnpj != "   .   .   -" && bsPdv.VendaPdv.Consumidor.CpfCnpj != "  .   .   /    -") ? bsPdv.VendaPdv.Consumidor.CpfCnpj : " ";
                                            }
                                        }

                                        if (bsPdv.VendaPdv.Consumidor.CpfCnpj.IsNullOrEmpty())
                                            cpfNoCupom = (!string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.Cpf) && bsPdv.VendaPdv.cadClienteVenda.Cpf != "   .   .   -") ? bsPdv.VendaPdv.cadClienteVenda.Cpf : (!string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.Cnpj) && bsPdv.VendaPdv.cadClienteVenda.Cnpj != "  .   .   /    -") ? bsPdv.VendaPdv.cadClienteVenda.Cnpj : " ";

                                        // The small display is cleared and switched to its
                                        // confirmation prompt before the on-screen question, so
                                        // the operator can answer from the reduced keyboard.
                                        bsPdv.TECBLO.LimpaDisplay();
                                        bsPdv.TECBLO.MsgConfirmacao();
                                        // Unlike the full-keyboard path, the ECF note here does
                                        // not also require the consumer to have a document.
                                        var textoCupom = bsPdv.Pdv.UsaEcf ? "O documento identificado no cupom fiscal é: " + cpfNoCupom + " e não será alterado. \n" : "";

                                        MudaCli = ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, textoCupom + "Ao identificar outro cliente, o mesmo será utilizado para o financeiro de todos os pagamentos.\n Deseja continuar?");

                                        // When the operator answers no, the small display returns
                                        // to the sale prompt, because no customer prompt will
                                        // follow.
                                        if (!MudaCli)
                                        {
                                            bsPdv.TECBLO.LimpaDisplay();
                                            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                                        }
                                    }
                                    else
                                    {
                                        MudaCli = false;
                                        bsPdv.TECBLO.LimpaDisplay();
                                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.Nome))
                                {
                                    if (ExibeTelaPermissaoOperador(bsPdv.VendaPdv.cadClienteVenda.IdCliente, "Liberar Cliente", TipoAcessoOperador.permite_libera_cliente, true, "", false))
                                    {
                                        bsPdv.TECBLO.LimpaDisplay();
                                        bsPdv.TECBLO.MsgConfirmacao();
                                        var textoCupom = bsPdv.Pdv.UsaEcf ? "Não será identificado documento no cupom fiscal pois o mesmo já foi aberto.\n" : "";

                                        MudaCli = ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, textoCupom + "Ao identificar outro cliente, o mesmo será utilizado para  o financeiro de todos os pagamentos.\n Deseja continuar?");
                                    }
                                    else
                                    {
                                        MudaCli = false;
                                        bsPdv.TECBLO.LimpaDisplay();
                                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                                    }
                                }
                                else if (Status.EmProcessoVenda && bsPdv.Pdv.UsaEcf)
                                {
                                    if (ExibeTelaPermissaoOperador(bsPdv.VendaPdv.cadClienteVenda.IdCliente, "Liberar Cliente", TipoAcessoOperador.permite_libera_cliente, true, "", false))
                                    {
                                        bsPdv.TECBLO.LimpaDisplay();
                                        bsPdv.TECBLO.MsgConfirmacao();
                                        MudaCli = ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, "Não foi identificado documento no cupom fiscal antes de sua abertura.\nAo identificar outro cliente, o mesmo será utilizado apenas para o financeiro de todos os pagamentos.\n Deseja continuar?");
                                    }
                                    else
                                    {
                                        MudaCli = false;
                                        bsPdv.TECBLO.LimpaDisplay();
                                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);

                                    }
                                }
                            }

                            // `PedeCli` runs only after the operator agreed or when no sale was in
                            // progress. Outside a sale, `MudaCli` holds the value from the last
                            // pass.
                            if (MudaCli)
                                PedeCli();
                        }
                        else
                        {
                            // This path shows on the small display that the customer must be
                            // identified before the receipt opens, then shows the same text on
                            // screen.
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto("O cliente deve ser identificado ");
                            bsPdv.TECBLO.ExibirTexto("antes da abertura do cupom.", 2, 0);

                            ExibirTelaMsg(99, -1);

                            // After the message, the small display shows the last sold item again,
                            // with its line total and the sale subtotal.
                            if (bsPdv.VendaPdv.listaProd.Count > 0)
                            {
                                var ultimoItem = bsPdv.VendaPdv.listaProd.Count - 1;
                                // The line total is quantity times gross price, reduced to 2
                                // decimals. It is rounded away from zero when the rule is
                                // `Arredonda` and truncated otherwise. Example: 3 × 1.255 = 3.765
                                // gives 3.77 when rounded and 3.76 when truncated.
                                decimal total = (bsPdv.VendaPdv.listaProd[(bsPdv.VendaPdv.listaProd.Count - 1)].produto.QtdeVenda * (bsPdv.VendaPdv.listaProd[(bsPdv.VendaPdv.listaProd.Count - 1)].produto.VlrBruto)).ToDecimal(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda ? RoundingRule.AwayFromZero : RoundingRule.Truncate);

                                bsPdv.TECBLO.ExibirProduto(bsPdv.VendaPdv.listaProd[ultimoItem].produto.Descricao, bsPdv.VendaPdv.vlr_subtotal, total);
                                // The operator's pending input is written back to the small
                                // display.
                                bsPdv.TECBLO.ExibirTexto(FrmVendaREF.ucDisplayOperador.DisplayInput);
                            }
                        }
                    }
                    else
                    {
                        ExibirTelaMsg(new List<string>() { "Não é possível alterar a venda." });
                        // The reduced keyboard only points the operator to the main screen,
                        // because the full text is shown there.
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE MENSAGEM NA TELA");
                        }
                    }
                }

                }

                    // Runs after every pass of this key, even when the menu was blocked, so the
                    // next press starts with `MudaCli` true.
                    MudaCli = true;

                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;
            }
            else if (tecla == bsPdv.Teclado.CodIdentificaConsumidor)
            {

                TelaVendaFoco = false;
                // Consumer identification needs a fiscal device (ECF, SAT or NFC-e), a free menu
                // and training mode turned off. When these are not met, false is returned, but
                // focus is still reset.
                if ((bsPdv.Pdv.UsaEcf || bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE) && (!Status.MenuBloqueado && !Status.ModoTreinamentoAtivo))
                {
                    Retorno = true;
                    if (PermiteEditarVenda(TipoAcaoOperador.Identifica_Consumidor))
                    {
                        // The first argument is true when `CpfCnpj` is anything other than the
                        // empty string, which includes null.
                        if (bsPdv.VendaPdv.Consumidor.CpfCnpj != "")
                        {
                            bsPdv.IdentificaConsumidor(true, false);
                        }
                        else
                        {
                            bsPdv.IdentificaConsumidor(false, false);
                        }
                    }
                    else
                    {
                        ExibirTelaMsg(new List<string>() { "Não é possível alterar a venda." });
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE MENSAGEM NA TELA");
                        }
                    }

                    // The small display is reset after both the allowed and the refused case.
                    if(bsPdv.Pdv.UsaTecladoReduzido)
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                }

                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;
            }
            else if (tecla == bsPdv.Teclado.CodSolicitaVendedor)
            {
                // With a blocked menu the key falls through with false and focus is left
                // unchanged.
                if (!Status.MenuBloqueado)
                {
                    Retorno = true;

                    if (PermiteEditarVenda(TipoAcaoOperador.Pesquisa_Vendedor))
                    {
                        TelaVendaFoco = false;
                        PedeVendedor();

                        // Focus is handed back only on the allowed path. After a refusal,
                        // `TelaOwner` and `TelaVendaFoco` are left as they were.
                        TelaOwner = FrmVendaREF;
                        TelaVendaFoco = true;
                    }
                    else
                    {
                        ExibirTelaMsg(new List<string>() { "Não é possível alterar a venda." });
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE MENSAGEM NA TELA");
                        }
                    }
                }
            }
            else if (tecla == bsPdv.Teclado.CodImportaPedido)
            {
                // Focus is taken away before the blocked-menu check, and the end of this branch
                // restores it unless an early return skips it.
                TelaVendaFoco = false;

                if (!Status.MenuBloqueado)
                {
                    Retorno = true;
                    e.Handled = true;

                    bool TelaPedidoAberta = false;

                    // `TelaPedidoAberta` is true when no order with a positive `CodPedido` is tied
                    // to the sale, including when there is no order list. Example: a list holding
                    // only code 0 gives true, and a list with code 12 gives false.
                    if (bsPdv.VendaPdv.Pedidos != null)
                       TelaPedidoAberta = bsPdv.VendaPdv.Pedidos.Find(p => p.CodPedido > 0) == null;
                    else
                        TelaPedidoAberta = true;
                    // The early return reports false although the key was marked handled, and it
                    // skips the focus reset at the end of this branch, so `TelaVendaFoco` stays
                    // false.
                    if (Status.CaixaFechado)
                    {
                        ExibirTelaMsg(new List<string>() { "Caixa fechado." });
                        return false;
                    }
                    else if((bsPdv.VendaPdv.listaProd.Count > 0 || Status.EmProcessoVenda) & TelaPedidoAberta)
                    {
                        ExibirTelaMsg(new List<string>() { "Não é possível importar pedido(s) com um cupom em aberto." });
                        return false;
                    }
                    else if (TelaPedidoAberta)
                    {
                        ExecutaPdvSrv();
                        // The consulted order id is cleared before the code prompt, so the
                        // `ValidarPedido` callback starts from zero.
                        bsPdv.IdConsultaPedido = 0;

                        PedeString("Importar Pedido", "Código do Pedido:", "", ValidarPedido, BloquearTexto, AtalhoPedeClientePedido, null, false);
                        // `Topmost` is reset through the sales form's `Dispatcher`, so the
                        // property change runs on that form's UI thread.
                        FrmVendaREF.Dispatcher.Invoke(() =>
                        {
                            FrmVendaREF.Topmost = false;
                        });
                    }
                    else
                    {
                        // When an order is already tied to the sale, the key opens the payment
                        // methods for the imported orders instead of a new import.
                        ExibirFormasPagtoPedidos(false);
                    }
                }

                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;
            }
            else if (tecla == bsPdv.Teclado.CodCancEspecial)
            {
                TelaVendaFoco = false;

                // Special closing applies only to a sale in progress with a free menu.
                if (Status.EmProcessoVenda && !Status.MenuBloqueado)
                {
                    Retorno = true;

                    // When `FechamentoEspecial` succeeds, the sales form is restarted and every
                    // visible sale field is blanked. The seller and customer labels are cleared,
                    // the imported payment data is dropped and the ticket link is removed, so the
                    // next sale starts empty.
                    if (BsVenda.FechamentoEspecial(true))
                    {
                        FrmVendaREF.Iniciar();
                        Status.EmProcessoVenda = false;

                        FrmVendaREF.lstVenda.ItemsSource = null;
                        FrmVendaREF.txbSubTotal.Text = "";
                        FrmVendaREF.txbVolume.Text = "";
                        FrmVendaREF.ucDisplayOperador.txtDisplayTop.Text = "";
                        FrmVendaREF.ucDisplayOperador.txtNumberInput.Text = "";
                        FrmVendaREF.ucDisplayOperador.txtDisplayBottomRight.Text = "";
                        FrmVendaREF.ucDisplayOperador.Focus();
                        TelaOwner = FrmVendaREF;
                        FrmVendaREF.SetaVendedor_UI("");
                        FrmVendaREF.SetaCliente_UI("");

                        bsPdv.listaDadosFormaImp = null;
                        ComandaVinculada = false;
                    }

                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                    }
                }

                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;

            }
            else if (e.Key == ConverteTeclas((short)bsPdv.Teclado.CodCancProduto.Value))
            {
                TelaVendaFoco = false;

                // Item cancellation cannot start while a discount or an observation is being
                // entered, so only one item-level mode is active at a time.
                if (Status.EmProcessoVenda && !Status.EmProcessoDesconto && !Status.EmProcessoObs)
                {
                    Retorno = true;
                    if (PermiteEditarVenda(TipoAcaoOperador.Cancelamento_item))
                    {
                        // The flag is set before the same key event is passed to the list handler,
                        // which reads the flag to know which action to perform.
                        Status.EmProcessoCancelamento = true;
                        FrmVendaREF.lstVenda_KeyDown(sender, e);
                    }
                    else
                    {
                        ExibirTelaMsg(new List<string>() { "Não é possível alterar a venda." });
                    }
                }

                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;
            }
            else if (e.Key == ConverteTeclas(bsPdv.Teclado.CodDescontoItem.Value))
            {
                TelaVendaFoco = false;

                // Discount is mutually exclusive with cancellation and observation in the same
                // way. `EmProcessoDesconto` is set before forwarding the key.
                if (Status.EmProcessoVenda && !Status.EmProcessoCancelamento && !Status.EmProcessoObs)
                {
                    Retorno = true;
                    if (PermiteEditarVenda(TipoAcaoOperador.Aplicacao_desconto))
                    {
                        Status.EmProcessoDesconto = true;
                        FrmVendaREF.lstVenda_KeyDown(sender, e);
                    }
                    else
                    {
                        ExibirTelaMsg(new List<string>() { "Não é possível alterar a venda." });
                    }
                }

                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;
            }
            else if (tecla == bsPdv.Teclado.CodConsultaPreco)
            {
                TelaVendaFoco = false;

                if (!Status.MenuBloqueado)
                {
                    // `contador` is incremented on every allowed price lookup.
                    contador++;
                    Retorno = true;
                    ExecutaPdvSrv();

                    // The small display shows the price-lookup screen while the dialog is open.
                    // The dialog is kept in the `FrmPesquisaPreco` field and opened without an
                    // owner.
                    bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.ConsPreco);
                    FrmPesquisaPreco = new FrmPesquisaPreco();
                    FrmPesquisaPreco.ShowDialog();
                    // The sale prompt is restarted only when the sale allows product searches, and
                    // here it is restarted whether or not a reduced keyboard is in use.
                    if (PermiteEditarVenda(TipoAcaoOperador.Pesquisa_Produto))
                    {
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                    }
                }

                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;
            }
            else if (tecla == bsPdv.Teclado.CodAdicionaProduto)
            {
                TelaVendaFoco = false;

                if (!Status.MenuBloqueado)
                {
                    Retorno = true;
                    if (PermiteEditarVenda(TipoAcaoOperador.Vende_Item))
                    {
                        ExecutaPdvSrv();
                        FrmPesquisaProduto frmPesquisa = new FrmPesquisaProduto(0);

                        var ownerWindow = GetOwnerWindow();
                        if (ownerWindow != null)
                            frmPesquisa.Owner = ownerWindow;

                        frmPesquisa.ShowDialog();

                        // A product id of 0 means nothing was chosen, and then nothing is sold.
                        ProdutoPesquisa = frmPesquisa.ProdutoPesquisa;

                        if (ProdutoPesquisa.IdProduto != 0)
                        {

                            // The barcode comes from the product that was found. Only a quantity
                            // typed before `*` is taken from the operator input. Example: input
                            // "3*" gives quantity "3" with `QtdeInfo` true, and input with no `*`
                            // gives an empty quantity with `QtdeInfo` false.
                            string vendaUI = FrmVendaREF.ucDisplayOperador.DisplayInput;

                            string codBarraUI = ProdutoPesquisa.CodBarra;
                            string qtdeUI = "";
                            var indexOfMulti = vendaUI.IndexOf("*") != -1;

                            if (indexOfMulti == true)
                            {
                                qtdeUI = vendaUI.Substring(0, (vendaUI.IndexOf("*")));
                            }

                            // These fields must be set on the sale before `VendeProdutoPDV`, which
                            // sells using them. `AtualizaVendaUI` then refreshes the screen.
                            bsPdv.VendaPdv.CodBarra = codBarraUI;
                            bsPdv.VendaPdv.Qtde = qtdeUI.ToDecimal();
                            bsPdv.VendaPdv.QtdeInfo = indexOfMulti;
                            bsPdv.VendaPdv.ProdImportado = false;
                            bsPdv.VendaPdv.ProdMontado = false;
                            bsPdv.VendaPdv.VendeProdutoPDV(false, false, false);
                            bsPdv.AtualizaVendaUI();
                        }
                    }
                    else
                    {
                        ExibirTelaMsg(new List<string>() { "Não é possível alterar a venda." });
                    }
                }

                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;
            }
            else if (tecla == bsPdv.Teclado.CodGaveta)
            {
                if (!Status.MenuBloqueado)
                {
                    TelaVendaFoco = false;
                    Retorno = true;
                    try
                    {
                        // The drawer opens unless the fiscal brand is "SIMULADOR", but training
                        // mode always allows it. The operator must still have the drawer
                        // permission.
                        if (bsPdv.Pdv.MarcaEcf != "SIMULADOR" || Status.ModoTreinamentoAtivo)
                        {
                            if (bsPdv.ExibirTelaPermissaoOperador("Abertura de gaveta", TipoAcessoOperador.permite_abertura_gaveta, true, true))
                            {
                                bsPdv.AbreGaveta(false);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are reported and swallowed here, so the method goes on to restore
                        // focus and return true.
                        FNC.TratarErro(ex);
                    }

                    TelaOwner = FrmVendaREF;
                    TelaVendaFoco = true;
                }
            }
            else if (tecla == bsPdv.Teclado.CodComanda && bsPdv.Pdv.UsaMesa)
            {
                if (!Status.MenuBloqueado)
                {
                    Retorno = true;
                    FNC.ExecutaPdvSrv();

                    TelaVendaFoco = false;

                    AbrirTelaMesa();

                    TelaOwner = FrmVendaREF;
                    TelaVendaFoco = true;
                }
            }
            else if (tecla == bsPdv.Teclado.CodAdicionaObs)
            {
                if (!Status.MenuBloqueado)
                {

                    TelaVendaFoco = false;
                    Retorno = true;

                    // The observation dialog is pre-filled with the current receipt note, fully
                    // selected so that typing replaces it.
                    FrmObservacao frmObsCupom = new FrmObservacao(null);

                    frmObsCupom.txtObservacao.Text = bsPdv.VendaPdv.ObservacaoCupom;
                    frmObsCupom.txtObservacao.SelectAll();
                    frmObsCupom.txtObs.Text = "Observação do cupom";

                    var ownerWindow = GetOwnerWindow();
                    if (ownerWindow != null)
                        frmObsCupom.Owner = ownerWindow;

                    // OK stores the edited note. On cancel, an empty or null note is normalized to
                    // an empty string, and any existing note is kept.
                    if (frmObsCupom.ShowDialog() == true)
                    {
                        bsPdv.VendaPdv.ObservacaoCupom = frmObsCupom.Observacao;
                    }
                    else if (string.IsNullOrEmpty(bsPdv.VendaPdv.ObservacaoCupom))
                    {
                        bsPdv.VendaPdv.ObservacaoCupom = "";
                    }
                }

                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;
            }
            else if (e.Key == ConverteTeclas((short)bsPdv.Teclado.CodAdicionaObsProduto.Value))
            {
                TelaVendaFoco = false;

                // Item observation needs an active sale and a free menu. There is no
                // edit-permission check on this path. The flag is set before the key is forwarded
                // to the list handler.
                if (Status.EmProcessoVenda && !Status.MenuBloqueado)
                {
                    Retorno = true;
                    Status.EmProcessoObs = true;

                    FrmVendaREF.lstVenda_KeyDown(sender, e);

                }

                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;
            }
            else if (tecla == bsPdv.Teclado.CodMontagem)
            {
                if (!Status.MenuBloqueado)
                {
                    Retorno = true;

                    if (PermiteEditarVenda(TipoAcaoOperador.Montagem_Item))
                    {
                        TelaVendaFoco = false;

                        FrmMontagemItem ucMontagemItem = new FrmMontagemItem(false);

                        var ownerWindow = GetOwnerWindow();
                        if (ownerWindow != null)
                            ucMontagemItem.Owner = ownerWindow;

                        if (ucMontagemItem.ShowDialog() == true)
                        {
                            // The confirmed dialog yields the items of one assembled product, and
                            // each item is sold as a separate line.
                            listaModeloProdMontagem = ucMontagemItem.ListaModeloProdutoVenda;

                            // `IdMontagem()` is read once, and every item of this assembly gets
                            // that value plus one as its `idMontagem`. Example: 4 gives 5 to all
                            // items.
                            for (int __idMontagem = IdMontagem(), __idx = 0; __idx < listaModeloProdMontagem.Count; __idx++)
                            {
                                if (listaModeloProdMontagem != null && listaModeloProdMontagem.Count != 0)
                                {
                                    bsPdv.VendaPdv.idMontagem = __idMontagem + 1;
                                    bsPdv.VendaPdv.CodBarra = listaModeloProdMontagem[__idx].CodBarra;
                                    bsPdv.VendaPdv.QtdeInfo = true;
                                    bsPdv.VendaPdv.Qtde = listaModeloProdMontagem[__idx].Quantidade.ToDecimal();
                                    bsPdv.VendaPdv.ProdImportado = false;
                                    bsPdv.VendaPdv.ProdMontado = true;
                                    bsPdv.VendaPdv.ObservacaoItem = listaModeloProdMontagem[__idx].Observacao;
                                    bsPdv.VendaPdv.vlrSubTotMontagem = listaModeloProdMontagem[__idx].ValorSubTotal;
                                    // The item's subtotal is used both as the assembly subtotal
                                    // and as the product value passed to the sale.
                                    bsPdv.VendaPdv.VlrProduto = listaModeloProdMontagem[__idx].ValorSubTotal;

                                    // When an item fails to sell, the loop stops. If earlier items
                                    // of the same assembly were already sold, they are cancelled
                                    // so that no partial assembly remains. A failure on the first
                                    // item leaves nothing to cancel.
                                    if (!bsPdv.VendaPdv.VendeProdutoPDV(false, false, false))
                                    {
                                        if (__idx > 0)
                                        {
                                            var __listaItensMontagem = bsPdv.VendaPdv.listaProd.Where(Produto => Produto.IdMontagem == bsPdv.VendaPdv.idMontagem);

                                            if (!__listaItensMontagem.IsNullOrEmpty())
                                            {
                                                // Items are cancelled from the last one back, with
                                                // sequence numbers counting down from the list count
                                                // minus one. Example: with 7 lines and the last two
                                                // in the assembly, they get sequences 6 and 5.
                                                // `Reverse` buffers the filtered items before the
                                                // first cancellation.
                                                int sequenciaCancelamento = bsPdv.VendaPdv.listaProd.Count;

                                                foreach (var prodCancelar in __listaItensMontagem.Reverse())
                                                {
                                                    sequenciaCancelamento--;

                                                    BsVenda.CancelarItemSistema(prodCancelar.idCfItem, sequenciaCancelamento, false, false);
                                                }
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        ExibirTelaMsg(new List<string>() { "Não é possível alterar a venda." });
                    }

                    TelaOwner = FrmVendaREF;
                    TelaVendaFoco = true;
                }
            }
            else if (tecla == bsPdv.Teclado.CodReconectaBancoServidor)
            {
                if (!Status.MenuBloqueado)
                {
                    TelaVendaFoco = false;
                    Retorno = true;

                    // Up to three attempts are made. The loop stops as soon as the service
                    // connection succeeds, whatever the database result.
                    int tentativas = 1;
                    var sucessoConectado = false;
                    var sucessoDB = false;

                    while (!sucessoConectado && tentativas <= 3)
                    {
                        // The database reconnect runs first. The progress screen then shows the
                        // attempt number out of 3.
                        sucessoDB = ReconectarServidores(false);

                        ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<string>() { $"Reconectando banco de dados... \n Tentativa {tentativas}/3" }, 3);
                        
                        // The success of this service connection is what ends the loop. The proxy
                        // it returns is not kept.
                        sucessoConectado = FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out IServiceSynoza objSar, out Exception ex);

                        if (sucessoDB)
                        {
                            // With NFC-e, a fresh service proxy is stored in `bsPdv.ServicoNFCe`
                            // and checked. Any exception only shows a message, and the reconnect
                            // continues.
                            if (bsPdv.Pdv.UsaNFCE)
                            {
                                try
                                {
                                    Exception exceptionstv;
                                    FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out bsPdv.ServicoNFCe, out exceptionstv); 
                                    var conectado = bsPdv.ServicoNFCe.VerificaConexao();
                                }
                                catch
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.ExibirTexto("Não foi possível conectar-se com o serviço de NFCe.");
                                    }
                                    ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Não foi possível conectar-se com o serviço de NFCe." });
                                }
                            }

                            // After a successful database reconnect, the file and server routines
                            // are rerun, the progress screen closes, and after a 1.2-second pause
                            // the connection indicator shows the service result.
                            ExecutaPdvArq();
                            ExecutaPdvSrv();
                            FechaTelaProcesso();
                            Thread.Sleep(1200);
                            FrmVendaREF.ucConexaoServidor.Atualizar(sucessoConectado);
                        }
                        else
                        {
                            // A failed database reconnect marks the indicator offline for this
                            // attempt.
                            FrmVendaREF.ucConexaoServidor.Atualizar(false);
                        }

                        tentativas++;
                    }

                    // The final state comes from the indicator. If it is still offline after the
                    // attempts, the message names the key to press again.
                    if (!FrmVendaREF.ucConexaoServidor.OnLine)
                    {
                        ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "Não foi possível conectar-se com banco de dados servidor.", "Pressione a tecla '" + ConverteTeclas(bsPdv.Teclado.CodReconectaBancoServidor.Value) + "' para tentar novamente!");
                        FechaTelaProcesso();
                    }

                    TelaOwner = FrmVendaREF;
                    TelaVendaFoco = true;
                }
            }
            else if (tecla == bsPdv.Teclado.CodOutrosServicos)
            {
                // This key is always reported as taken, even when the menu is blocked or a sale is
                // in progress, and then nothing happens.
                Retorno = true;

                if (!Status.EmProcessoVenda && !Status.MenuBloqueado)
                {
                    try
                    {
                        TelaVendaFoco = false;
                        // Opening other services requires the `permite_outros_servicos`
                        // permission. When it is refused on a reduced keyboard, the small display
                        // returns to the sale prompt.
                        if (bsPdv.ExibirTelaPermissaoOperador("Outros Serviços", TipoAcessoOperador.permite_outros_servicos, true, "", true))
                        {
                            FrmOutrosServicos ucFunc = new FrmOutrosServicos();
                            var ownerWindow = GetOwnerWindow();
                            if (ownerWindow != null)
                                ucFunc.Owner = ownerWindow;

                            ucFunc.ShowDialog();
                        }
                        else
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                        }
                        TelaOwner = FrmVendaREF;
                        TelaVendaFoco = true;
                    }
                    catch (Exception ex)
                    {
                        // Errors are reported and swallowed. In that case focus is not handed back
                        // to the sales screen.
                        FNC.TratarErro(ex);
                    }
                }
            }
            else if (e.Key == Key.F1)
            {
                // F1 is compared directly with `e.Key` and does not depend on the blocked-menu
                // flag. Memory is flushed before the key-map window opens.
                TelaVendaFoco = false;
                MemoryManagement.FlushMemory();
                Retorno = true;

                FrmMapaTeclas MapaTeclado = new FrmMapaTeclas();
                var ownerWindow = GetOwnerWindow();
                if (ownerWindow != null)
                    MapaTeclado.Owner = ownerWindow;

                MapaTeclado.ShowDialog();

                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;
            }
            else if (tecla == bsPdv.Teclado.CodAlterPDV)
            {
                TelaVendaFoco = false;

                // With the menu blocked, focus is restored and true is returned at once, so none
                // of the training-mode logic runs.
                if (Status.MenuBloqueado)
                {
                    TelaOwner = FrmVendaREF;
                    TelaVendaFoco = true;
                    return true; // para sair do procedimento se o menut não estiver liberado
                }

                // Training mode cannot be switched while a sale is open. The input bar is cleared
                // and a warning is shown.
                if (Status.EmProcessoVenda)
                {
                    FrmVendaREF.ucDisplayOperador.txtDisplayInputBarra.Text = ""; // limpando barra de input

                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto("Venda aberta", "Pressione <esc> para continuar");
                    }
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Venda aberta" });
                }
                else
                {

                    //Se o PDV estiver em modo treinamento e o texto digitado no campo de input começar com '*', exibe a consulta de vendas para reemissão da última venda
                    if (Status.ModoTreinamentoAtivo)
                    {
                        // In training mode, input starting with "*" repeats a past sale. Any other
                        // input asks whether to return to production mode.
                        if (!string.IsNullOrEmpty(FrmVendaREF.ucDisplayOperador.txtDisplayInputBarra.Text) && FrmVendaREF.ucDisplayOperador.txtDisplayInputBarra.Text.GetLeft(1) == "*")
                        {
                            FrmVendaREF.ucDisplayOperador.txtDisplayInputBarra.Text = ""; // limpando barra de input
                            // A positive value is the sale picked from the recent-sales screen.
                            // Zero or a negative value leaves the mode unchanged.
                            int retorno = TelaUltimasVendas(ModoFrmUltimasVendas.RepetirVenda);

                            if (retorno > 0)
                            {

                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.MsgConfirmacao();
                                }
                                if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Confirma o prosseguimento da venda?", true))
                                {
                                    if (bsPdv.VendaPdv.Consumidor.CpfCnpj != "")
                                    {
                                        bsPdv.IdentificaConsumidor(true, false);
                                    }
                                    else
                                    {
                                        bsPdv.IdentificaConsumidor(false, false);
                                    }

                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.ExibirTexto("Aguarde o termino da venda", "");
                                    }
                                    bsPdv.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<string>() { "Concluindo Venda" });

                                    string mensagemErro = "";

                                    DataSet Dados = new DataSet();

                                    int idPdvVendaCf = 0;

                                    // The picked sale's data is loaded into `Dados`, together with
                                    // its `idPdvVendaCf`. On failure, `mensagemErro` is shown
                                    // instead.
                                    if (ModoTreinamentoRecuperaDadosUltimaVenda(retorno, out Dados, out mensagemErro,out idPdvVendaCf))
                                    {
                                        int codPdvOriginal = bsPdv.Pdv.CodPdv.ToInt32();
                                        // Terminal codes above 100 are shifted down by 100, and
                                        // others keep their value. Example: 105 becomes "5" and 42
                                        // stays "42".
                                        bsPdv.Pdv.CodPdv = codPdvOriginal > 100 ? (codPdvOriginal - 100).ToString() : codPdvOriginal.ToString();
                                        bsPdv.VendaPdv.IdPdvVendaCf = idPdvVendaCf;

                                        // The sale is replayed from the loaded data. When that
                                        // succeeds on an ECF terminal, the "Emulador" driver is
                                        // loaded.
                                        if (ModoTreinamentoVenda(Dados, out mensagemErro))
                                        {
                                            if (bsPdv.Pdv.UsaEcf)
                                            {
                                                bsPdv.ECFBLO.CarregarDriver("Emulador");
                                            }
                                        }

                                    }
                                    else
                                    {
                                        if (bsPdv.Pdv.UsaTecladoReduzido)
                                        {
                                            bsPdv.TECBLO.MsgVerifiqueTela();
                                        }
                                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { mensagemErro });
                                    }

                                    // The progress screen opened above is closed whether the
                                    // replay succeeded or failed.
                                    bsPdv.FechaTelaProcesso();
                                }
                            }
                        }
                        else
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.MsgConfirmacao();
                            }
                            if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Confirma retorno para modo produção?", true))
                            {
                                ModoTreinamentoSair();
                            }
                        }
                    }
                    else
                    {
                        FrmVendaREF.ucDisplayOperador.txtDisplayInputBarra.Text = ""; // limpando barra de input
                        // Entering training mode needs management permission, and the permission
                        // screen shows a warning that this mode is only for training or
                        // demonstrations.
                        if (bsPdv.ExibirTelaPermissaoOperador("Modo treinamento", TipoAcessoOperador.permite_acesso_gerencia, true,
                            "PDV em MODO TREINAMENTO" + Environment.NewLine +
                            "deve ser utilizado somente em treinamentos ou demonstrações." + Environment.NewLine +
                            "Não é permitida venda direta ao consumidor sob pena de se enquadrar em crime de sonegação de impostos.", false))
                        {
                            ModoTreinamentoEntrar();
                        }
                    }


                }

                // Every path past the blocked-menu check ends with the small display on the sale
                // prompt, and the key is reported as taken.
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                }

                Retorno = true;

                TelaOwner = FrmVendaREF;
                TelaVendaFoco = true;
            }

            // Returns the flag built up by the branch that matched. Branches that return early
            // have already left with their own value.
            return Retorno;
        }
    }
}
