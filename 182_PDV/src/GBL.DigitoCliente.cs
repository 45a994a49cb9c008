/*
 * Turns key presses into text on a UcDisplay and looks up the customer of the current sale.
 * ExibirDigito edits DisplayInput one key at a time, enforcing length, decimal-place and separator
 * rules, and when ecoaBarra is set it repeats each change on bsPdv.TECBLO. PedeCliBanco and
 * PesquisaConsumidor query cad_cliente by code, card number, CPF or CNPJ and pass the matching row
 * to PreencheConsumidorVenda for the shared bsPdv.VendaPdv.cadClienteVenda. PedeCli and
 * PedeFrmCliente show dialogs and then clear or replace that shared customer depending on the
 * result, and PreencheClienterVazioVenda resets it. PesquisaConsumidor also identifies the
 * consumer on the ECF when bsPdv.Pdv.UsaEcf is set and a coupon is open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Draberix.Automacao.ECF;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Windows;
using Draberix.Solus;
using Draberix.Solus.GB;
using PDV.BL;
using WinFormsKey = Draberix.Framework.Windows.Enumerates.WinFormsKey;
using PDV.UI.Forms;

namespace PDV
{
    public static partial class GBL
    {        
        /// <summary>
        /// Applies one key press to dsp.DisplayInput. Selected text is removed first, backspace
        /// drops one character, and digits and the separators comma, asterisk and colon are
        /// appended when their rules allow. Each change is echoed to bsPdv.TECBLO only when
        /// ecoaBarra is true, with senha passed through to ExibirTextoImput, and digitos is the
        /// number of decimal places allowed after the comma. Most paths end by moving the caret to
        /// the end and setting e.Handled, but several early returns do not set it.
        /// </summary>
        public static void ExibirDigito(UcDisplay dsp,KeyEventArgs e, bool ecoaBarra, int digitos, bool senha)
        {
            Int64 keyShort = ConvertKeyShort(e);
            WinFormsKey key = (WinFormsKey)keyShort;
            // keyTeclado is compared with the configured codes of bsPdv.Teclado, while key is
            // compared with WinFormsKey members. The length check below counts DisplayInput
            // without commas, so with a MaxLength of 6 the text "1234,56" is already full and only
            // backspace gets through; that return does not set e.Handled.
            Int64 keyTeclado = (Int64)key;

            //Se exceder o tamanho máximo so campo, não exibe o Digito 
            if (dsp.txtDisplayInput.MaxLength == dsp.DisplayInput.Replace(",", "").Length && keyTeclado != bsPdv.Teclado.CodBackspace.GetValueOrDefault())
                return;

            //Se tiver caracteres selecionados no display, deleta eles
            if (dsp.SelectionLength > 0)
            {

                // TECBLO receives one Apaga for each character that is about to be removed from
                // DisplayInput, so both lose the same count.
                if (bsPdv.TECBLO != null)
                {
                    int i = dsp.SelectionLength;
                    while (i > 0)
                    {
                        bsPdv.TECBLO.Apaga();
                        i = i - 1;
                    }
                }
                dsp.DisplayInput = dsp.DisplayInput.Remove(dsp.SelectionStart, dsp.SelectionLength);
                // With a selection, backspace deletes only the selected text: the caret goes to
                // the end and the key is consumed, so no further character is removed.
                if (keyTeclado == bsPdv.Teclado.CodBackspace.GetValueOrDefault())
                {
                    dsp.SelectionStart = dsp.DisplayInput.Length;
                    e.Handled = true;
                    return;
                }
            }
            

            // Limits decimals in numeric fields. It runs only when at least two decimals are
            // allowed, the field's MaxLength is between 9 and 15, nothing is selected, and the key
            // is not backspace, comma or the multiply key, so those keys stay free to edit. Dots
            // are stripped first so that they are not counted as digits.
            if (digitos >= 2 && dsp.MaxLength >= 9 && dsp.MaxLength <= 15 && dsp.SelectionLength == 0 && keyTeclado != bsPdv.Teclado.CodBackspace.GetValueOrDefault() && keyTeclado != bsPdv.Teclado.CodVirgula.GetValueOrDefault() && keyTeclado != bsPdv.Teclado.CodVezes)
            {                
                int tam = dsp.MaxLength;
                string tipoNum = dsp.DisplayInput.Replace(".", "");
                bool tipoNumFormat = tipoNum.IndexOf(',') > -1;

                if (tipoNumFormat)
                {
                    // The characters after the first comma are the typed decimals, and once they
                    // equal digitos the key is swallowed. Example: with digitos 2, "12,34" has 2
                    // decimals and a further digit is ignored, while "12,3" lets it through.
                    int qtdDigitosDec = tipoNum.Split(',')[1].Length;

                    if (qtdDigitosDec == digitos)
                    {
                        e.Handled = true;
                        return;
                    }
                }
                else
                {
                    int qtdDigitos = tipoNum.Length;

                    // With no comma yet, the integer part is full at MaxLength minus 3. Example:
                    // with a MaxLength of 10, "1234567" has 7 digits, so a currency number field
                    // gets a comma instead of this key's character. In any input mode the method
                    // then returns without appending the key and without setting e.Handled.
                    if (qtdDigitos == (tam - 3))
                    {
                        if (dsp.DInputMode == UI.Helpers.Enumerates.DisplayInputMode.Number && dsp.txtNumberInput.NumberType == Draberix.Framework.Windows.Enumerates.NumberType.Currency)
                        {
                            if (ecoaBarra)
                            {
                                bsPdv.TECBLO.ExibirTextoImput(",", dsp.txtDisplayInput, senha);
                            }

                            dsp.DisplayInput += ",";
                        }
                                                
                        return;
                    }
                }
            }

            // All character editing depends on bsPdv.TECBLO being set. When it is null, the method
            // skips to the end, marks the key handled, and the text stays as it was.
            if (bsPdv.TECBLO != null)
            {
                //apaga 1 digito
                if (keyTeclado == bsPdv.Teclado.CodBackspace.GetValueOrDefault())
                {
                    // Backspace on empty or blank text changes nothing, but the key is still
                    // consumed at the end.
                    if (dsp.DisplayInput.Trim() != "")
                    {

                        // For a GT55TEC keyboard, the echo erase is sent only when the text is
                        // shorter than 33 or at least 40 characters. DisplayInput itself still
                        // loses its last character.
                        if (bsPdv.TECBLO.It_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC && (dsp.DisplayInput.Length < 33 || dsp.DisplayInput.Length >= 40))
                        {
                            if (ecoaBarra)
                                bsPdv.TECBLO.Apaga();
                        }
                        


                        dsp.DisplayInput = dsp.DisplayInput.Substring(0, (dsp.DisplayInput.Length - 1));
                    }
                }
                else if (dsp.DisplayInput.Replace(",", "").Length < dsp.MaxLength) //SE O TAMANHO DA TAG DISPLAYINPUT FOR MENOR QUE O TAMANHO MAXIMO DO INPUT
                {
                    //0
                    if (keyTeclado == bsPdv.Teclado.CodZero || key == WinFormsKey.D0 || key == WinFormsKey.NumPad0)
                    {
                        // Each digit branch accepts the configured code from bsPdv.Teclado or the
                        // top-row or numeric-pad WinFormsKey, echoes the digit and then appends
                        // it. These branches are reached only while the text without commas is
                        // shorter than dsp.MaxLength; otherwise the key falls to the end and is
                        // consumed with the text unchanged.
                        if (ecoaBarra)
                            bsPdv.TECBLO.ExibirTextoImput("0", dsp.txtDisplayInput, senha);

                        dsp.DisplayInput += "0";
                    }//1
                    else if (keyTeclado == bsPdv.Teclado.CodUm || key == WinFormsKey.D1 || key == WinFormsKey.NumPad1)
                    {
                        if (ecoaBarra)
                            bsPdv.TECBLO.ExibirTextoImput("1", dsp.txtDisplayInput, senha);

                        dsp.DisplayInput += "1";
                    }//2
                    else if (keyTeclado == bsPdv.Teclado.CodDois || key == WinFormsKey.D2 || key == WinFormsKey.NumPad2)
                    {
                        if (ecoaBarra)
                            bsPdv.TECBLO.ExibirTextoImput("2", dsp.txtDisplayInput, senha);

                        dsp.DisplayInput += "2";
                    }//3
                    else if (keyTeclado == bsPdv.Teclado.CodTres || key == WinFormsKey.D3 || key == WinFormsKey.NumPad3)
                    {
                        if (ecoaBarra)
                            bsPdv.TECBLO.ExibirTextoImput("3", dsp.txtDisplayInput, senha);

                        dsp.DisplayInput += "3";
                    }//4
                    else if (keyTeclado == bsPdv.Teclado.CodQuatro || key == WinFormsKey.D4 || key == WinFormsKey.NumPad4)
                    {
                        if (ecoaBarra)
                            bsPdv.TECBLO.ExibirTextoImput("4", dsp.txtDisplayInput, senha);

                        dsp.DisplayInput += "4";
                    }//5
                    else if (keyTeclado == bsPdv.Teclado.CodCinco || key == WinFormsKey.D5 || key == WinFormsKey.NumPad5)
                    {
                        if (ecoaBarra)
                            bsPdv.TECBLO.ExibirTextoImput("5", dsp.txtDisplayInput, senha);

                        dsp.DisplayInput += "5";
                    }//6
                    else if (keyTeclado == bsPdv.Teclado.CodSeis || key == WinFormsKey.D6 || key == WinFormsKey.NumPad6)
                    {
                        if (ecoaBarra)
                            bsPdv.TECBLO.ExibirTextoImput("6", dsp.txtDisplayInput, senha);

                        dsp.DisplayInput += "6";
                    }//7
                    else if (keyTeclado == bsPdv.Teclado.CodSete || key == WinFormsKey.D7 || key == WinFormsKey.NumPad7)
                    {
                        if (ecoaBarra)
                            bsPdv.TECBLO.ExibirTextoImput("7", dsp.txtDisplayInput, senha);

                        dsp.DisplayInput += "7";
                    }//8
                    else if (keyTeclado == bsPdv.Teclado.CodOito || key == WinFormsKey.D8 || key == WinFormsKey.NumPad8)
                    {
                        if (ecoaBarra)
                            bsPdv.TECBLO.ExibirTextoImput("8", dsp.txtDisplayInput, senha);

                        dsp.DisplayInput += "8";
                    }//9
                    else if (keyTeclado == bsPdv.Teclado.CodNove || key == WinFormsKey.D9 || key == WinFormsKey.NumPad9)
                    {
                        if (ecoaBarra)
                            bsPdv.TECBLO.ExibirTextoImput("9", dsp.txtDisplayInput, senha);

                        dsp.DisplayInput += "9";
                    }
                    else if (keyTeclado == bsPdv.Teclado.CodVirgula)
                    {
                        // addVirgula is true when a comma is already present. After that first
                        // comma is removed, testValue is true only if a second comma remains,
                        // because with no comma left IndexOf returns -1 and cannot exceed
                        // IndexOf(':').
                        var dspInput = dsp.DisplayInput;
                        var addVirgula = dspInput.IndexOf(',') >= 0;
                        if (addVirgula)
                        {
                            // Removendo a vírgula para testar apenas ':' ou algum carácter que não seja o ':'
                            dspInput = dspInput.Remove(dspInput.IndexOf(','), 1);
                        }
                        var testValue = dspInput.IndexOf(',') >= 0 || dspInput.IndexOf(',') > dspInput.IndexOf(':');
                        dspInput = dsp.DisplayInput;

                        // A comma is allowed when none exists yet, or when a colon is present and
                        // exactly one comma exists, and never once the text contains a dot. It is
                        // then appended only in a currency number field. Example: "12" takes a
                        // comma, "12,5" does not, and "3:12,5" does.
                        if ((!addVirgula || dspInput.IndexOf(':') != -1 && !testValue) && !dsp.DisplayInput.Contains('.'))
                        {
                            if (dsp.DInputMode == UI.Helpers.Enumerates.DisplayInputMode.Number && dsp.txtNumberInput.NumberType == Draberix.Framework.Windows.Enumerates.NumberType.Currency)
                            {
                                if (ecoaBarra)
                                {
                                    bsPdv.TECBLO.ExibirTextoImput(",", dsp.txtDisplayInput, senha);
                                }

                                dsp.DisplayInput += ",";
                            }
                         }
                    }
                    else if (keyTeclado == bsPdv.Teclado.CodVezes) //*
                    {
                        // A single asterisk is kept: a second one is ignored, as is any asterisk
                        // in the None or Number input modes.
                        if (dsp.DisplayInput.IndexOf("*") == -1)
                        {
                            //Não é possível colocar asteriscos em um campo de data
                            if (dsp.txtDisplayInput.TextType != Draberix.Framework.Windows.Enumerates.TextType.Date && dsp.DInputMode != UI.Helpers.Enumerates.DisplayInputMode.None
                                && dsp.DInputMode != UI.Helpers.Enumerates.DisplayInputMode.Number)
                            {
                                if (ecoaBarra)
                                    bsPdv.TECBLO.ExibirTextoImput("*", dsp.txtDisplayInput, senha);

                                dsp.DisplayInput += "*";
                            }
                        }
                    }
                    else if (keyTeclado == bsPdv.Teclado.CodDoisPontos)
                    {
                        // A colon is appended only once and never after an asterisk, so "12:3*"
                        // can be typed but "12*3:" cannot.
                        if (dsp.DisplayInput.IndexOf(":") == -1 && dsp.DisplayInput.IndexOf("*") == -1)
                        {
                            if (ecoaBarra)
                                bsPdv.TECBLO.ExibirTextoImput(":", dsp.txtDisplayInput, senha);

                            dsp.DisplayInput += ":";
                        }
                        
                    }
                    else if ((dsp.DInputMode == UI.Helpers.Enumerates.DisplayInputMode.None ||
                        dsp.DInputMode == UI.Helpers.Enumerates.DisplayInputMode.Password) && bsPdv.Teclado != null)
                    {
                        // Any other key in None or Password mode leaves here unhandled, so the
                        // control can still process it. In other modes such a key reaches the end
                        // and is consumed without changing the text.
                        return;
                    }                    
                }
            }
            // The caret is kept at the end because all editing above appends or removes at the
            // end. Setting e.Handled stops further routing of the key.
            dsp.SelectionStart = dsp.DisplayInput.Length;
            e.Handled = true;
        }

        /// <summary>
        /// Looks up a customer for the sale and returns its name, cut to 29 characters when it is
        /// longer than 30. It returns an empty string when the value is blank, nothing matches, the
        /// customer is blocked or the query throws. The sale customer is reset to an empty record
        /// before anything else, so a failed lookup leaves the sale without a customer.
        /// </summary>
        public static string PedeCliBanco(FrmPedeCliente.TipoBuscaCli tipoBuscaCli, string valorCli)
        {
            string nomeCliConsumidor = "";
            string tipoBusca = "";

            PreencheClienterVazioVenda();

            // tipoBusca is the label passed to PreencheConsumidorVenda, and it chooses the query
            // below. For CPF and CNPJ, the enum name itself is used as the column name.
            if (tipoBuscaCli == FrmPedeCliente.TipoBuscaCli.CNPJ)
                tipoBusca = "CNPJ";

            if (tipoBuscaCli == FrmPedeCliente.TipoBuscaCli.Codigo)
                tipoBusca = "CÓDIGO";

            if (tipoBuscaCli == FrmPedeCliente.TipoBuscaCli.CPF)
                tipoBusca = "CPF";
            if(tipoBuscaCli == FrmPedeCliente.TipoBuscaCli.CARTAO)
                tipoBusca = "NR. CARTÃO";

            if (valorCli.Trim() != "")
            {
                string str = "";

                if (tipoBusca == "CÓDIGO")
                {
                    str = "select * from cad_cliente where ID_CLIENTE = " + valorCli.ToQuoted();
                }
                else if (tipoBusca == "NR. CARTÃO")
                {
                    str = "select * from cad_cliente where NUM_CARTAO = " + valorCli.ToQuoted();
                }
                else
                {
                    // Dots, dashes and slashes are stripped from both the column and the typed
                    // value, so a typed "1.234-5" matches a stored "12345". The stripping runs
                    // after ToQuoted, on the already quoted value.
                    str = "select * from cad_cliente where replace(replace(replace(" + tipoBuscaCli.ToString() + ",'/',''),'-',''),'.','') = " + valorCli.ToQuoted().Replace(".", "").Replace("-", "").Replace("/", "");
                }
               
                try
                {
                    DataSet ds = bsPdv.dbLocal.GetDataSet(str);


                    // Only the first returned row is used.
                    if (ds.Tables[0].Rows.Count != 0)
                    {

                        String dataValCartao = ds.GetRowCell<string>(0, "DATA_VAL_CARTAO").Trim();
                        bool dataValVencido = false;
                        Int32 bloqueado = ds.GetRowCell<Int32>(0, "CLIENTE_BLOQUEADO");

                        // A blocked customer shows the code 02 message and gets no name.
                        // Cadastrado is set to true on the empty record left by
                        // PreencheClienterVazioVenda.
                        if (bloqueado == 1)
                        {
                            ExibirTelaMsg(new List<string>(new string[] { "Consulte a gerência!\n Código - 02" }));
                            bsPdv.VendaPdv.cadClienteVenda.Cadastrado = true;
                        }
                        else  
                        {
                            // An empty DATA_VAL_CARTAO skips the expiry check. Otherwise the card
                            // counts as expired when its date is before today's system date, and
                            // that flag goes to PreencheConsumidorVenda.
                            if (dataValCartao != "")
                            {
                                //Valida se data de vencimento do cliente é menor do que o dia da compra

                                dataValVencido = dataValCartao.ToDateTime() < FNC.RetornaDataHoraSistema().Date;
                            }
                            PreencheConsumidorVenda(ds, valorCli, tipoBusca, dataValVencido);
                            // Example: a 35-character name is cut to its first 29 characters,
                            // while a name of exactly 30 characters is returned whole.
                            nomeCliConsumidor = ds.GetRowCell<string>(0, "NOME").Length > 30 ? ds.GetRowCell<string>(0, "NOME").Substring(0, 29) : ds.GetRowCell<string>(0, "NOME");
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure, including the query itself, shows the full exception text, and
                    // the method returns the empty name.
                    ExibirTelaMsg(new List<string>(new string[] { e.ToString() }));
                }
            }
            return nomeCliConsumidor;
        }

        /// <summary>
        /// Shows the FrmPedeCliente dialog with a card-number header and returns true only when the
        /// dialog closes with a true result. If it is cancelled while no sale is in progress, the
        /// sale customer and its name on the sale screen are cleared. After the dialog closes, the
        /// operator display gets focus back and RetonarVendaDisplay runs.
        /// </summary>
        public static bool PedeCli()
        {
            bool retorno = false;
            try
            {
                FrmPedeCliente frmCliConsumidor = new FrmPedeCliente(false, true) { PermiteEsc = true, txtTitulo = { Text = "Informe o cliente" }, Cabecalho = "NR. CARTÃO", ConsultaCli = true };

                Window win = GetOwnerWindow();

                if (win != null) frmCliConsumidor.Owner = win;

                retorno = frmCliConsumidor.ShowDialog() == true;

                if (!retorno)
                {
                    if (!Status.EmProcessoVenda)
                    {
                        bsPdv.VendaPdv.cadClienteVenda = new CadCliente();
                        FrmVendaREF.SetaCliente_UI("");
                        FrmVendaREF.txbNomeCliente.Text = "";
                    }
                }
                FrmVendaREF.ucDisplayOperador.Focus();
                RetonarVendaDisplay();
            }
            catch { ExibirTelaMsg(new List<string>(new string[] { "Erro ao localizar o cliente." })); }
            // After an exception, the generic message has been shown and retorno keeps its last
            // value, which is false unless ShowDialog had already returned true.
            return retorno;
        }

        /// <summary>
        /// Opens the customer search. If the search is confirmed, the sale may still be edited and
        /// ComandaVinculada is false, the chosen customer becomes the sale customer and its
        /// consumer data is filled. A confirmed search on a sale that cannot be edited shows a
        /// message and returns false, as does a cancelled search.
        /// </summary>
        public static bool PedeFrmCliente()
        {
            FrmPesquisaCliente frmPesquisaCliente = new FrmPesquisaCliente();

            Window win = GetOwnerWindow();
            if (win != null) frmPesquisaCliente.Owner = win;
            

            if (frmPesquisaCliente.ShowDialog() == true)
            {
                if (PermiteEditarVenda(TipoAcaoOperador.Pesquisa_Cliente) && !ComandaVinculada)
                {
                    bsPdv.VendaPdv.cadClienteVenda = frmPesquisaCliente.Cliente;
                    PreencherConsumidor(frmPesquisaCliente.Cliente);
                    return true;
                }
                else
                {
                    ExibirTelaMsg(new List<string>(new string[] { "Não é possível alterar a venda." }));
                    return false;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Looks up a customer like PedeCliBanco but does not reset the sale customer first, and it
        /// also identifies the consumer on the ECF. It returns false only when a CPF or CNPJ search
        /// fails digit validation; every other path, including a blocked customer, returns true.
        /// </summary>
        public static bool PesquisaConsumidor(FrmPedeCliente.TipoBuscaCli tipoBuscaCli, string valorCli)
        {
            string tipoBusca = "";
            
            if (tipoBuscaCli == FrmPedeCliente.TipoBuscaCli.CNPJ)
                tipoBusca = "CNPJ";

            if (tipoBuscaCli == FrmPedeCliente.TipoBuscaCli.Codigo)
                tipoBusca = "CÓDIGO";

            if (tipoBuscaCli == FrmPedeCliente.TipoBuscaCli.CPF)
                tipoBusca = "CPF";
            if (tipoBuscaCli == FrmPedeCliente.TipoBuscaCli.CARTAO)
                tipoBusca = "NR. CARTÃO";

            // Validation runs before any query, so an invalid CPF or CNPJ never reaches the
            // database. Code and card searches are not validated.
            if ((tipoBuscaCli == FrmPedeCliente.TipoBuscaCli.CPF && !BsValidacao.ValidaCPF(valorCli)) || (tipoBuscaCli == FrmPedeCliente.TipoBuscaCli.CNPJ && !BsValidacao.ValidaCNPJ(valorCli)))
            {
                ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>(new string[] { "CPF ou CNPJ inválidos" }));
                return false;
            }

            string str = "";

            // Uses the same query shapes as PedeCliBanco, with separators stripped on both sides
            // for CPF and CNPJ searches.
            if (tipoBusca == "NR. CARTÃO")
            {
                str = "select * from cad_cliente where NUM_CARTAO = " + valorCli.ToQuoted();
            }
            else if (tipoBusca == "CÓDIGO")
            {
                str = "select * from cad_cliente where ID_CLIENTE = " + valorCli.ToQuoted();
            }
            else 
            {
                str = "select * from cad_cliente where replace(replace(replace("+tipoBuscaCli.ToString()+",'/',''),'-',''),'.','') = " + valorCli.ToQuoted().Replace(".", "").Replace("-", "").Replace("/", "");
            }
            DataSet ds = bsPdv.dbLocal.GetDataSet(str);

            // The table count is checked before any row is read.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                String dataValCartao = ds.GetRowCell<string>(0, "DATA_VAL_CARTAO").Trim();
                bool dataValVencido = false;

                Int32 bloqueado = ds.GetRowCell<Int32>(0, "CLIENTE_BLOQUEADO");

                // A blocked customer gets only the message and Cadastrado set to true on the
                // current sale customer. The screen name is not updated and no ECF call is made.
                if (bloqueado == 1)
                {
                    ExibirTelaMsg(new List<string>(new string[] { "Consulte a gerência!\nCódigo - 02" }));
                    bsPdv.VendaPdv.cadClienteVenda.Cadastrado = true;
                }
                else                
                {
                    if (dataValCartao != "")
                    {
                        //Valida se data de vencimento do cliente é menor do que o dia da compra

                        dataValVencido = dataValCartao.ToDateTime() < FNC.RetornaDataHoraSistema().Date;
                    }
                    PreencheConsumidorVenda(ds, valorCli, tipoBusca, dataValVencido);




                    // The ECF gets the stored CPF when it passes validation, otherwise the stored
                    // CNPJ if that passes; with neither valid, nothing is sent. Each call happens
                    // only with an open coupon, and a return code other than 1 is logged and shown
                    // with the printer's error list.
                    if (bsPdv.Pdv.UsaEcf)
                    {
                        if (BsValidacao.ValidaCPF(ds.GetRowCell<string>(0, "CPF")))
                        {
                            if (bsPdv.CupomAberto(false))
                            {
                                ConsumidorIF c = new ConsumidorIF()
                                {
                                    CpfCnpj = ds.GetRowCell<string>(0, "CPF"),
                                    RazaoSocial = ds.GetRowCell<string>(0, "NOME")
                                };

                                RetornoIF ret = bsPdv.ECFBLO.It_ecf.IdentificaConsumidor(c);

                                if (ret.Retorno.Codigo != 1)
                                {
                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.IdentificaConsumidor", ret.Erros);

                                    ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, ret.Erros);
                                }
                            }
                        }
                        else if (BsValidacao.ValidaCNPJ(ds.GetRowCell<string>(0, "CNPJ")))
                        {
                            if (bsPdv.CupomAberto(false))
                            {
                                ConsumidorIF c = new ConsumidorIF()
                                {
                                    CpfCnpj = ds.GetRowCell<string>(0, "CNPJ"),
                                    RazaoSocial = ds.GetRowCell<string>(0, "NOME")
                                };

                                RetornoIF ret = bsPdv.ECFBLO.It_ecf.IdentificaConsumidor(c);

                                if (ret.Retorno.Codigo != 1)
                                {
                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.IdentificaConsumidor", ret.Erros);

                                    ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, ret.Erros);
                                }
                            }
                        }
                    }
                    // The sale screen shows the name held in cadClienteVenda after
                    // PreencheConsumidorVenda.
                    FrmVendaREF.SetaCliente_UI(bsPdv.VendaPdv.cadClienteVenda.Nome);
                }
            }
            else
            {
                // With no registered customer, the typed value still becomes the sale's consumer.
                // A typed CPF or CNPJ is sent to the printer under the name "CONSUMIDOR".
                PreencheConsumidorVenda(ds, valorCli, tipoBusca, false);                

                // Only CPF and CNPJ searches reach the ECF here; code and card values are not sent
                // to the printer.
                if (bsPdv.Pdv.UsaEcf && (tipoBuscaCli == FrmPedeCliente.TipoBuscaCli.CPF || tipoBuscaCli == FrmPedeCliente.TipoBuscaCli.CNPJ))
                {
                    if (bsPdv.CupomAberto(false))
                    {
                        ConsumidorIF c = new ConsumidorIF()
                        {
                            CpfCnpj = valorCli,
                            RazaoSocial = "CONSUMIDOR"
                        };

                        RetornoIF ret = bsPdv.ECFBLO.It_ecf.IdentificaConsumidor(c);

                        if (ret.Retorno.Codigo != 1)
                        {
                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.IdentificaConsumidor", ret.Erros);

                            ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, ret.Erros);
                        }
                    }
                }
            }

            return true;
        }

        
        /// <summary>
        /// Replaces the sale customer with a new CadCliente whose strings are empty and numbers
        /// zero, and leaves it marked as not registered: Cadastrado is true in the initializer and
        /// set to false right after. PedeCliBanco calls this before each lookup, so any earlier
        /// customer is dropped.
        /// </summary>
        public static void PreencheClienterVazioVenda()
        {
            bsPdv.VendaPdv.cadClienteVenda = new CadCliente()
            {
                IdEmpresa = 0,
                IdCliente = 0,
                Sexo = "",
                Nome = "",
                Cnpj = "",
                IE = "",
                IM = "",
                Cpf = "",
                RG = "",
                Fantasia = "",
                NumeroContato = "",
                EmailContato = "",
                CodBacen = "",
                UF = "",
                CodIbge = "",
                Municipio = "",
                Cep = "",
                Bairro = "",
                Logradouro = "",
                NumeroEndereco = "",
                FichaCredCartaoBloqueado = 0,
                FichaCredClienteBloqueado = 0,
                FichaCredNumCartao = "",
                FichaCredVlrSaldoOnline = 0m,
                FichaCredDataValCartao = "",
                FichaCredSenha = "",
                Cadastrado = true,
                CartaoVencido = false,
                DiaVctoFatCard = 0
            };
            bsPdv.VendaPdv.cadClienteVenda.Cadastrado = false;
        }
    }
}
