/*
 * Static helpers on GBL that build modal WPF dialogs, configure them, attach an owner window and
 * turn the result into a bool, an int, an enum, a decimal or a selected record. Most of them
 * create and show the form inside a lambda passed to AtualizarTela, write the outcome into a
 * captured local, and read that local only after AtualizarTela returns. GetOwnerWindow picks the
 * owner by scanning Application.Current.Windows, and it logs once when too many windows are open.
 * The discount helpers go from VlrDesconto, which asks for the number, to CriaFuncValidarDesconto,
 * which validates each entry, and on to ValidarDescontoPromo and ValidarDescontoCartaoPromo, which
 * derive a matching value and percentage pair. These methods share static state with the rest of
 * GBL and bsPdv: VendaPdv, ValorDesconto, FrmVendaREF, FrmPagamentoREF, FrmPedeValorREF and
 * AvisoLimiteTelasAbertas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using PDV.BL;
using PDV.DL.Tabelas;
using PDV.UI.Forms;
using System.Windows.Input;
using Draberix.Solus.GB;
using static PDV.BL.bsPdv;
using Draberix.Framework.Windows.Enumerates;
using PDV.UI.Helpers.Enumerates;
using Draberix.Automacao.Balanca;
using Draberix.Framework.Windows;
using Draberix.Solus.GF;
using System.Threading;
using System.Data;
using Application = System.Windows.Application;
using Draberix.Framework.Core;

namespace PDV
{
    public static partial class GBL
    {
        #region Telas

        /// <summary>
        /// Forwards to the list-capable overload with Esc always allowed and keeps only the
        /// confirmation flag, so the typed text is discarded.
        /// </summary>
        public static bool PedeString(string titulo, string textoSolicitacao, string mensagem, Func<string, bool> funcao, TextCompositionEventHandler bloquearTeclas, KeyEventHandler atalhos, List<LegendaAtalhos> legendas, bool lista)
        {
            RetornoPedeObjeto retorno = PedeStringR(titulo, textoSolicitacao, true, mensagem, funcao, bloquearTeclas, atalhos, legendas, lista);
            return retorno.DialogResult;
        }

        /// <summary>
        /// Same as the next overload, but with no validation function.
        /// </summary>
        public static RetornoPedeObjeto PedeStringR(string titulo, string textoSolicitacao, bool permiteEsc, string mensagem, bool transparente)
        {
            return PedeStringR(titulo, textoSolicitacao, permiteEsc, mensagem, transparente, null);
        }
        /// <summary>
        /// ValorRetorno stays an empty string unless the dialog is confirmed, so callers must check
        /// DialogResult before they trust the value.
        /// </summary>
        public static RetornoPedeObjeto PedeStringR(string titulo, string textoSolicitacao, bool permiteEsc, string mensagem, bool transparente, Func<string, bool> funcao)
        {
            RetornoPedeObjeto ret = new RetornoPedeObjeto();
            string valor = "";

            // The second constructor argument is the list mode, which is off here; the
            // nine-argument overload passes its lista flag in this position.
            FrmPedeString frm = new FrmPedeString(textoSolicitacao, false);
            frm.PermiteEsc = permiteEsc;
            frm.txtTitulo.Text = titulo;
            frm.txtMensagem.Text = mensagem;
            frm.funcao = funcao;
            frm.TelaTransparente = transparente;
            // TelaTransparente is assigned before this call, the same order used for every form
            // set up in this file.
            frm.SetTransparentBackground();

            Window owner = GetOwnerWindow();
            if (owner != null)
                frm.Owner = owner;

            // Comparing with true maps both false and a null dialog result to false.
            ret.DialogResult = frm.ShowDialog() == true;
            if (ret.DialogResult) valor = frm.Valor;

            ret.ValorRetorno = valor;

            return ret;
        }
        /// <summary>
        /// Phone-entry variant that turns on BloqueiaTraco, attaches the caller's key filter and
        /// passes the phone text to the form; unlike the overload above, it never touches
        /// transparency.
        /// </summary>
        public static RetornoPedeObjeto PedeStringR(string titulo, string textoSolicitacao, bool permiteEsc, string mensagem, string telefone, Func<string, bool> funcao, TextCompositionEventHandler bloquearTexto)
        {
            RetornoPedeObjeto ret = new RetornoPedeObjeto();
            string valor = "";

            FrmPedeString frm = new FrmPedeString(textoSolicitacao, false);
            frm.PermiteEsc = permiteEsc;
            frm.BloqueiaTraco = true;
            frm.txtTitulo.Text = titulo;
            frm.txtMensagem.Text = mensagem;
            frm.funcao = funcao;
            // The handler is added to a form created on this call, so it does not build up across
            // calls.
            frm.BloquearTexto += bloquearTexto;
            frm.telefone = telefone;


            Window owner = GetOwnerWindow();
            if (owner != null)
                frm.Owner = owner;

            ret.DialogResult = frm.ShowDialog() == true;
            if (ret.DialogResult) valor = frm.Valor;

            ret.ValorRetorno = valor;

            return ret;
        }
        /// <summary>
        /// Most complete text prompt: it passes list mode to the constructor, attaches both a key
        /// filter and a shortcut handler, and loads the shortcut legend before showing.
        /// </summary>
        public static RetornoPedeObjeto PedeStringR(string titulo, string textoSolicitacao, bool permiteEsc, string mensagem, Func<string, bool> funcao, TextCompositionEventHandler bloquearTexto, KeyEventHandler atalhos, List<LegendaAtalhos> legendas, bool lista)
        {
            RetornoPedeObjeto ret = new RetornoPedeObjeto();
            string valor = "";

            FrmPedeString frm = new FrmPedeString(textoSolicitacao, lista);
            frm.PermiteEsc = permiteEsc;
            frm.txtTitulo.Text = titulo;
            frm.txtMensagem.Text = mensagem;
            frm.funcao = funcao;
            frm.BloquearTexto += bloquearTexto;
            frm.Atalhos += atalhos;

            frm.CarregarLegendas(legendas);

            Window owner = GetOwnerWindow();
            if (owner != null)
                frm.Owner = owner;

            ret.DialogResult = frm.ShowDialog() == true;
            if (ret.DialogResult) valor = frm.Valor;

            ret.ValorRetorno = valor;

            return ret;
        }

        /// <summary>
        /// Defaults to focusing the confirm button.
        /// </summary>
        public static bool ExibeTelaPergunta(string titulo, string msg)
        {
            return ExibeTelaPergunta(titulo, msg, true);
        }

        public static bool ExibeTelaPergunta(string titulo, string msg, bool btnSimFocus)
        {
            return ExibeTelaPergunta(titulo, msg, btnSimFocus, 0);
        }

        /// <summary>
        /// Default labels are null and forceChooseOption is false; all question overloads end in
        /// the seven-argument version.
        /// </summary>
        public static bool ExibeTelaPergunta(string titulo, string msg, bool btnSimFocus, double height)
        {
            return ExibeTelaPergunta(titulo, msg, btnSimFocus, height, null, null, false);
        }

        public static bool ExibeTelaPergunta(string titulo, string msg, bool btnSimFocus, string trueString, string falseString)
        {
            return ExibeTelaPergunta(titulo, msg, btnSimFocus, 0, trueString, falseString, false);
        }

        public static bool ExibeTelaPergunta(string titulo, string msg, bool btnSimFocus, string trueString, string falseString, bool forceChooseOption)
        {
            return ExibeTelaPergunta(titulo, msg, btnSimFocus, 0, trueString, falseString, forceChooseOption);
        }

        /// <summary>
        /// The dialog is built and shown inside the AtualizarTela action, and its result is copied
        /// to showDialog; if that action has not run when AtualizarTela returns, the method returns
        /// false.
        /// </summary>
        public static bool ExibeTelaPergunta(string titulo, string msg, bool btnSimFocus, double height, string trueString, string falseString, bool forceChooseOption)
        {

            bool showDialog = false;
            FrmPergunta dialog = null;

            AtualizarTela(() =>
            {
                Window owner = GetOwnerWindow();

                dialog = new FrmPergunta(titulo, msg, trueString, falseString, forceChooseOption);
                dialog.txtTitulo.Text = titulo;
                // Extra height is added equally to the window and to three inner elements; for
                // example, height 40 makes each of the four 40 units taller, so the message area
                // grows with the window.
                if (height > 0)
                {
                    dialog.Height += height;
                    dialog.grdMsg.Height += height;
                    dialog.grdBorda.Height += height;
                    dialog.brdBorda.Height += height;
                }
                if (owner != null)
                    dialog.Owner = owner;

                // Focus is set before ShowDialog, so Enter acts on the chosen button from the
                // start.
                if (btnSimFocus)
                    dialog.btnEnter.Focus();
                else
                    dialog.btnEsc.Focus();
                showDialog = dialog.ShowDialog() == true;
            });
            return showDialog;
        }




        /// <summary>
        /// Maps the outcome to a code: 1 means confirmed, 3 means confirmed with Reimpressao set,
        /// and 2 means any other close; 0 is returned only if the AtualizarTela action never ran.
        /// </summary>
        public static int ExibeTelaPergunta3Btn(string titulo, string msg, bool btnSimFocus, bool exibeBtnEsc)
        {
            int retorno = 0;
            FrmPergunta3Btn dialog = null;
            AtualizarTela(() =>
            {
                Window owner = GetOwnerWindow();
                dialog = new FrmPergunta3Btn(titulo, msg, exibeBtnEsc);
                dialog.txtTitulo.Text = titulo;
                if (owner != null)
                    dialog.Owner = owner;

                if (btnSimFocus)
                    dialog.btnEnter.Focus();
                else
                    dialog.btnEsc.Focus();

                if (dialog.ShowDialog() == true)
                {
                    if (dialog.Reimpressao)
                    {
                        retorno = 3;
                    }
                    else
                    {
                        retorno = 1;
                    }
                }
                else
                {
                    retorno = 2;
                }
            });
            return retorno;
        }

        public static bool ExibeTelaPermissaoOperador(string titulo, TipoAcessoOperador tipoAcesso, bool permiteEsc, bool transparente)
        {
            return ExibeTelaPermissaoOperador(titulo, tipoAcesso, permiteEsc, "", transparente);
        }
        /// <summary>
        /// Builds the permission form through ExibirTelaPermissaoOperador with idxItem -1 and shows
        /// it here.
        /// </summary>
        public static bool ExibeTelaPermissaoOperador(string titulo, TipoAcessoOperador tipoAcesso, bool permiteEsc, string mensagem, bool transparente)
        {

            FrmPermOperador frm = null;

            bool retorno = false;
            ExibirTelaPermissaoOperador(-1, out frm, titulo, tipoAcesso, permiteEsc, mensagem, transparente);


            // The bool? from ShowDialog is cast straight to bool.
            retorno = ((bool)frm.ShowDialog());

            return retorno;

        }
       

        /// <summary>
        /// Returns the prepared form through the out parameter without showing it, so the caller
        /// controls when ShowDialog runs.
        /// </summary>
        public static void ExibirTelaPermissaoOperador(int idxItem, out FrmPermOperador frm, string titulo, TipoAcessoOperador tipoAcesso, bool permiteEsc, bool transparente)
        {
            ExibirTelaPermissaoOperador(idxItem, out frm, titulo, tipoAcesso, permiteEsc, "", transparente);
        }
        public static bool ExibeTelaPermissaoOperador(int idxItem, string titulo, TipoAcessoOperador tipoAcesso, bool permiteEsc)
        {
            return ExibeTelaPermissaoOperador(idxItem, titulo, tipoAcesso, permiteEsc, "", false);
        }
        /// <summary>
        /// Same flow as the overload without an item index, but the given idxItem is copied onto
        /// the form.
        /// </summary>
        public static bool ExibeTelaPermissaoOperador(int idxItem, string titulo, TipoAcessoOperador tipoAcesso, bool permiteEsc, string mensagem, bool transparente)
        {
            bool retorno = false;

            FrmPermOperador frm = null;

            ExibirTelaPermissaoOperador(idxItem, out frm, titulo, tipoAcesso, permiteEsc, mensagem, transparente);


            retorno = ((bool)frm.ShowDialog());

            return retorno;
        }

        /// <summary>
        /// Builds and configures an operator permission form but never shows it; frm is assigned
        /// only after every setting has been applied.
        /// </summary>
        public static void ExibirTelaPermissaoOperador(int idxItem, out FrmPermOperador frm, string titulo, TipoAcessoOperador tipoAcesso, bool permiteEsc, string mensagem, bool transparente)
        {
            frm = null;
            FrmPermOperador frmPermOperador = null;
            // The owner is resolved before the new form is constructed.
            Window owner = GetOwnerWindow();

              frmPermOperador = new PDV.UI.Forms.FrmPermOperador();
            frmPermOperador.Titulo = titulo;
            frmPermOperador.Acesso = tipoAcesso;
            frmPermOperador.idxItem = idxItem;

            frmPermOperador.TelaTransparente = transparente;
            frmPermOperador.SetTransparentBackground();
            frmPermOperador.SetaGridInfoVenda();

            // Every access type listed below calls Colorir; any value not listed leaves the form
            // uncolored.
            switch (tipoAcesso)
            {
                case TipoAcessoOperador.CancelarVenda:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.CancelarItemAcrescimo:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.LeituraX:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.ReducaoZ:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.SuprimentoSangire:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.Finalizar:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.Pesagem:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.ReceberCrediarioCarne:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.Reimpressao:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.PreVenda:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.CancelamentoPreVenda:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.ClienteFidelidade:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.SuprimentoSangirePersonalizado:
                    frmPermOperador.Colorir();
                    break;
                case TipoAcessoOperador.SangriaSuprimentoAutomatico:
                    frmPermOperador.Colorir();
                    break;
            }

            // Esc permission and message are applied after coloring; an empty message leaves the
            // message text blank.
            frmPermOperador.PermiteEsc = permiteEsc;
            frmPermOperador.txtMensagem.Text = mensagem;

            if (owner != null)
                frmPermOperador.Owner = owner;

            frm = frmPermOperador;
               

        }

        /// <summary>
        /// Shows the NFC-e series control dialog and returns true only when it closes with a true
        /// result.
        /// </summary>
        public static bool ExibirTelaControleSerieNfce()
        {
            bool retorno = false;
            FrmControleSerieNfce dialog = null;

            AtualizarTela(() =>
            {

                Window owner = GetOwnerWindow();

                dialog = new FrmControleSerieNfce();
                if (owner != null)
                    dialog.Owner = owner;

                retorno = ((bool)dialog.ShowDialog());
            });
            return retorno;
        }

        /// <summary>
        /// Exibe a tela para seleção do vendedor, associando com a venda corrente
        /// </summary>
        public static void PedeVendedor()
        {
            FrmVendedor frm = new FrmVendedor();
            frm.TelaTransparente = true;
            frm.SetTransparentBackground();
            Window owner = GetOwnerWindow();
            if (owner != null)
                frm.Owner = owner;
            frm.ShowDialog();
            // With no seller chosen, the sale gets an empty CadVendedor, so cancelling clears any
            // earlier seller; both branches refresh the seller name on the sale screen.
            if (frm.Vendedor != null)
            {
                VendaPdv.Vendedor = FNC.Converte(frm.Vendedor);
                FrmVendaREF.txbNomeVendedor.Text = PDV.BL.bsPdv.VendaPdv.Vendedor.Nome;

                FrmVendaREF.SetaVendedor_UI(PDV.BL.bsPdv.VendaPdv.Vendedor.Nome);
            }
            else
            {
                VendaPdv.Vendedor = new CadVendedor();
                FrmVendaREF.txbNomeVendedor.Text = PDV.BL.bsPdv.VendaPdv.Vendedor.Nome;

                FrmVendaREF.SetaVendedor_UI(PDV.BL.bsPdv.VendaPdv.Vendedor.Nome);

            }

        }



        /// <summary>
        /// Variant that also skips windows whose Name equals thisw.Name; unlike the parameterless
        /// version, it returns null on no match or on any exception instead of falling back to
        /// FrmMainREF.
        /// </summary>
        public static Window GetOwnerWindow(Window thisw)
        {

            Window owner = null;
            try
            {

                List<Window> windows = Application.Current.Windows.ConvertTo<List<Window>>();
                // LastOrDefault takes the last qualifying window in the collection. Message,
                // question and info forms, adorner windows and windows whose Top is still NaN
                // (never positioned) are excluded; the type check compares names only.
                owner = windows.LastOrDefault(p => p.Name != thisw.Name && p.GetType().Name != typeof(FrmMensagem).Name
                    && p.GetType().Name != typeof(FrmPergunta).Name
                    && p.GetType().Name != typeof(FrmInfo).Name
                    && !p.GetType().Name.Contains("AdornerLayerWindow")
                    && !Double.IsNaN(p.Top));

                SalavaLogAvisoTelasAbertas(windows);

            }
            catch (Exception)
            {

            }

            return owner;
        }


        /// <summary>
        /// Owner lookup used by nearly every dialog here. It uses the same filters as the overload
        /// above, and falls back to FrmMainREF when nothing qualifies or the scan throws.
        /// </summary>
        public static Window GetOwnerWindow()
        {
            Window owner = null;
            try
            {

                List<Window> windows = Application.Current.Windows.ConvertTo<List<Window>>();
                owner = windows.LastOrDefault(p =>  p.GetType().Name != typeof(FrmMensagem).Name
                    && p.GetType().Name != typeof(FrmPergunta).Name
                    && p.GetType().Name != typeof(FrmInfo).Name
                    && !p.GetType().Name.Contains("AdornerLayerWindow")
                    && !Double.IsNaN(p.Top));

                // Logging happens after the owner has been picked, and its own try/catch keeps it
                // from affecting the result.
                SalavaLogAvisoTelasAbertas(windows);

            }
            catch (Exception)
            {
                owner = FrmMainREF;
            }

            if (owner == null)
                owner = FrmMainREF;


            return owner;
        }

        /// <summary>
        /// Writes a warning once when 50 or more windows are open. The flag AvisoLimiteTelasAbertas
        /// is set before logging and is not cleared anywhere in this file, so later scans stay
        /// silent; for 52 windows the log text is "count=52" followed by 52 window names, one per
        /// line.
        /// </summary>
        private static  void SalavaLogAvisoTelasAbertas(List<Window> windows)
        {
            try
            {
                if ((!AvisoLimiteTelasAbertas) && (windows.Count >= 50))
                {
                    AvisoLimiteTelasAbertas = true;

                    StringBuilder sb = new StringBuilder();
                    sb.Append("count=" + windows.Count.ToString() + Environment.NewLine);
                    for (int i = 0; i < windows.Count; i++)
                    {
                        sb.Append(windows[i].Name + Environment.NewLine);   

                    }

                    FNC.GravaLogAviso("telas= " + sb.ToString());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the scale port before showing the weighing form; a Retorno.Codigo of 0 is treated
        /// as failure here, logged with the returned errors, and an empty result is returned
        /// without any dialog.
        /// </summary>
        public static RetornoPedeObjeto ExibeTelaPesagem(MdBuscaProd prod)
        {
            IBP balanca = bsPdv.BALANCABLO.It_balanca;
            RetornoBP ret1 = balanca.AbreComunicacao(Pdv.PortaBalanca);

            if (ret1.Retorno.Codigo == 0)
            {
                PDV.BL.FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.BALANCABLO.It_balanca.AbreComunicacao", ret1.Erros);
                return new RetornoPedeObjeto();
            }

            RetornoPedeObjeto ret = new RetornoPedeObjeto();

            FrmPesagem frm = null;

            AtualizarTela(() =>
            {
                frm = new FrmPesagem(prod);
                frm.TelaTransparente = true;
                frm.SetTransparentBackground();

                frm.ExibePreco(Pdv.UsaPrecoTelaPesagem);

                frm.PermiteEsc = true;
                Window owner = GetOwnerWindow();
                if (owner != null)
                    frm.Owner = owner;
                // DialogResult is true only on confirmation; the weight below is copied from the
                // form whether or not the operator confirmed.
                ret.DialogResult = frm.ShowDialog() == true;
            });
          ret.ValorRetorno = frm.Peso;

            return ret;
        }

        /// <summary>
        /// The payment form is stored in the shared FrmPagamentoREF while it is open and is owned
        /// directly by the sale screen, not by GetOwnerWindow. After it closes, the reference is
        /// cleared, focus returns to the operator display and TelaOwner is set back to the sale
        /// screen. Any exception goes to FNC.TratarErro.
        /// </summary>
        public static void ExibeTelaPagamento(int idForma)
        {
            try
            {
                FrmPagamentoREF = new FrmPagamento(idForma);
                FrmPagamentoREF.Owner = FrmVendaREF;
                FrmPagamentoREF.ShowDialog();
                FrmPagamentoREF.Close();
                FrmPagamentoREF = null;

                FrmVendaREF.ucDisplayOperador.Focus();
                TelaOwner = FrmVendaREF;
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }
        /// <summary>
        /// Returns the discount mode chosen in FrmPerguntaDesconto.Exibir; Pre is returned if the
        /// action never assigns a value.
        /// </summary>
        public static TipoAplicacao ExibeTelaPerguntaDesconto()
        {
            TipoAplicacao retorno = TipoAplicacao.Pre;


            AtualizarTela(() =>
            {
                FrmPerguntaDesconto dialog = new FrmPerguntaDesconto();
                Window owner = GetOwnerWindow();
                if (owner != null)
                    dialog.Owner = owner;
                retorno = dialog.Exibir();

            });



            return retorno;
        }

        /// <summary>
        /// Three-button variant; pre and possuiDesc go to the form's constructor, which decides
        /// what is offered.
        /// </summary>
        public static TipoAplicacao ExibeTelaPerguntaDesconto3Btn(bool pre,bool possuiDesc)
        {
            TipoAplicacao retorno = TipoAplicacao.Pre;

            AtualizarTela(() =>
            {

                FrmPerguntaDesconto3Btn dialog = new FrmPerguntaDesconto3Btn(pre, possuiDesc);
                Window owner = GetOwnerWindow() ;
                if (owner != null)
                    dialog.Owner = owner;
                retorno = dialog.Exibir();


            });

            return retorno;
        }


        /// <summary>
        /// Asks for a discount and returns it through the shared ValorDesconto field: param.valor
        /// on confirmation, 0 on cancel. If the AtualizarTela action does not run, the value left
        /// by an earlier call is returned.
        /// </summary>
        public static decimal VlrDesconto(ParamPedeDesconto paramPedeDesconto)
        {
            AtualizarTela(() =>
            {
                ParamPedeValor param = new ParamPedeValor();
                Func<ParamPedeDesconto, decimal, bool> funcao;
                Func<string, bool> funcValidaString;

                // FNC.ValidarDesconto is wrapped into a string validator that is checked against
                // each entered value before it is accepted.
                funcao = (a, b) => FNC.ValidarDesconto(a, b);
                funcValidaString = CriaFuncValidarDesconto(funcao, paramPedeDesconto);

                FrmPedeValor frm = new FrmPedeValor(null);
                Window owner = GetOwnerWindow();
                if (owner != null)
                    frm.Owner = owner;
                param.permiteEsc = true;
                // Without a message, the prompt gets a transparent background; with one, the
                // message is shown and transparency stays at its default.
                if (paramPedeDesconto.mensagem.IsNullOrEmpty())
                    param.Transparente = true;
                else
                    param.mensagem = paramPedeDesconto.mensagem;
                param.funcao = funcValidaString;
                param.qtdCasaDecimal = paramPedeDesconto.qtdeCasasDecimais;
                param.nType = NumberType.Decimal;
                param.valor = paramPedeDesconto.valor;

                // Only TipoAplicacao.Valor asks for a currency amount; Percentual, and every other
                // mode, which is treated as pre-discount, asks for a percentage.
                if (paramPedeDesconto.tipoAplicacao == TipoAplicacao.Valor)
                {
                    param.titulo = "Valor do desconto:";
                    param.textoSolicitacao = "Valor (R$):";
                }
                else if (paramPedeDesconto.tipoAplicacao == TipoAplicacao.Percentual)
                {
                    param.titulo = "Percentual de desconto:";
                    param.textoSolicitacao = "Percentual (%):";
                }
                else
                {//PRÉ
                    param.titulo = "Percentual de pré-desconto:";
                    param.textoSolicitacao = "Percentual (%):";
                }

                // On confirmation, param.valor is read as PedeValor left it.
                if (PedeValor(param, "valor:", 2))
                {
                    ValorDesconto = param.valor;

                }
                else
                {
                    ValorDesconto = 0;
                }


            });
            return ValorDesconto;
        }
        /// <summary>
        /// Builds the validator for the discount prompt. The entered text is parsed with the
        /// discount's decimal places and rounding rule, and then funcaoExecutar is called. On
        /// rejection, the display is reset to zero and the text in whichever input box matches the
        /// current input mode is selected, so the operator can type over it. Any exception is
        /// logged with the raw input and the mode, the operator is told to check the error log, and
        /// false is returned.
        /// </summary>
        public static Func<string, bool> CriaFuncValidarDesconto(Func<ParamPedeDesconto, decimal, bool> funcaoExecutar, ParamPedeDesconto param)
        {
            Func<string, bool> funcao = strValor =>
            {
                //Converte o valor lido na tela, se exceção, avisa que deu errado.
                try
                {




                    decimal vlrDesconto = strValor.ToDecimal(param.qtdeCasasDecimais, param.rule);
                    if (!funcaoExecutar(param, vlrDesconto))
                    {

                        // This relies on FrmPedeValorREF pointing at the value prompt that is open
                        // when the validator runs; the zero is formatted with the same number of
                        // decimal places as the parse.
                        FrmPedeValorREF.ucDisplayPedeValor.DisplayInput = 0M.ToDecimalFormat(param.qtdeCasasDecimais);

                        switch (FrmPedeValorREF.ucDisplayPedeValor.DInputMode)
                        {
                            case DisplayInputMode.Number:
                                FrmPedeValorREF.ucDisplayPedeValor.txtNumberInput.SelectAll();
                                break;
                            case DisplayInputMode.Password:
                                FrmPedeValorREF.ucDisplayPedeValor.txtDisplayInput.SelectAll();
                                break;
                            case DisplayInputMode.Date:
                                FrmPedeValorREF.ucDisplayPedeValor.txtDisplayData.SelectAll();
                                break;
                            default:
                                break;
                        }


                        return false;
                    }
                    else return true;
                }
                catch (Exception ex)
                {

                    // The application type is logged in lower case next to the exact string that
                    // failed to parse or validate.
                    var mensagemErro = string.Format("Exceção ao validar o desconto! String de entrada = '{0}'. Tipo de Aplicação = {1}",
                                                        strValor, param.tipoAplicacao.ToString().ToLower());
                    TrataErro.Handle(ex, "base", mensagemErro);
                    ExibirTelaMsg(MSG_TITULO_PDV, "Exceção ao validar o desconto!", "Consulte o log de erros gerado.");

                    return false;
                }
            };

            return funcao;
        }



        /// <summary>
        /// Given a discount amount, stores the amount and its percentage in param. The base is
        /// param.vlrTotal for item discounts; otherwise it is the sale subtotal if positive, else
        /// param.vlrTotal. For example, 5.00 on an item totalling 20.00 gives 500 / 20 = 25. A zero
        /// base makes the decimal division throw, while an amount of 0 skips the division and
        /// zeroes both fields.
        /// </summary>
        public static decimal ValidarDescontoPromo(ParamPedeDesconto param, decimal vlrAplicado)
        {
            if (vlrAplicado != 0)
            {
                decimal vlrDesc = 0;
                decimal percDesc = 0;
                vlrDesc = vlrAplicado;
                percDesc = ((vlrAplicado * 100) / ((param.localAplicacao == LocalAplicacao.Item) ? param.vlrTotal : (VendaPdv.vlr_subtotal > 0) ? VendaPdv.vlr_subtotal : param.vlrTotal));
                // The percentage is rounded to the discount's decimal places and rule, but the
                // amount is kept as entered.
                percDesc = percDesc.ToDecimal(param.qtdeCasasDecimais, param.rule);
                param.vlrDescontoAplicado = vlrDesc;
                param.percDescontoAplicado = percDesc;

                return param.vlrDescontoAplicado;
            }
            else
            {
                param.vlrDescontoAplicado = 0;
                param.percDescontoAplicado = 0;

                return 0;
            }
        }

        /// <summary>
        /// Given a percentage, derives the amount from param.vlrTotal and rounds it to two places
        /// away from zero; for example, 12.5 percent of 19.99 gives 2.49875, which becomes 2.50.
        /// The percentage is stored unrounded, and 0 zeroes both fields.
        /// </summary>
        public static decimal ValidarDescontoCartaoPromo(ParamPedeDesconto param, decimal percDescAplicado)
        {
            if (percDescAplicado != 0)
            {
                decimal vlrDesc = 0;
                decimal percDesc = 0;
                percDesc = percDescAplicado;
                vlrDesc =( (percDescAplicado / 100) * param.vlrTotal);
                
                vlrDesc = vlrDesc.ToDecimal(2, RoundingRule.AwayFromZero);
                
                param.vlrDescontoAplicado = vlrDesc;
                param.percDescontoAplicado = percDesc;

                return param.vlrDescontoAplicado;
            }
            else
            {
                param.vlrDescontoAplicado = 0;
                param.percDescontoAplicado = 0;

                return 0;
            }
        }

        /// <summary>
        /// Returns the highest cod_montagem recorded for the current sale's items in the local
        /// database. It returns 0 when the product list is empty, when the query returns no table
        /// or rows, or when anything throws, since the catch swallows every error.
        /// </summary>
        public static int IdMontagem()
        {
            // Verifica quantidade de itens na venda
            int montagem = 0;
            string cmd = "";
            try
            {
                if (VendaPdv.listaProd.Count > 0)
                {
                    // Verifica se já existe montagem na venda, pra não duplicar
                    cmd = "select max(cod_montagem) from pdv_venda_cf_item where id_pdv_venda_cf = " + VendaPdv.IdPdvVendaCf;
                    DataTable tbMontagem = dbLocal.GetDataTable(cmd);
                    if (tbMontagem.IsNotNull())
                    {
                        if (tbMontagem.Rows.Count > 0)
                            montagem = tbMontagem.GetRowCell(0, "MAX").ToString().ToInt32();
                    }
                }
            }
            catch
            {
                ;
            }

            return montagem;
        }

        /// <summary>
        /// The owner is supplied by the caller instead of GetOwnerWindow, and the background is
        /// made transparent only when requested. Load runs before ShowDialog, and CondPgto is read
        /// after the dialog closes. If any step throws, the error is handled and MdCondicaoPgto(0)
        /// is returned.
        /// </summary>
        public static MdCondicaoPgto ExibeTelaSimulacaoPpgto(cad_forma_pgto formaPgto, decimal vrlSubtotal, bool semCond, bool transparente, Window owner)
        {
            MdCondicaoPgto condPgto = new MdCondicaoPgto(0);


            try
            {
                FrmSimulaPgto frm = new FrmSimulaPgto();
                frm.CadFormaPgto = formaPgto;
                frm.VlrSubTotal = vrlSubtotal;
                frm.VendaSemCondicao = semCond;
                frm.TelaTransparente = transparente;

                if (transparente)
                    frm.SetTransparentBackground();

                frm.Owner = owner;

                frm.Load();
               
                frm.ShowDialog();
               
                condPgto = frm.CondPgto;
                frm.Close();
                frm = null;
            }
            catch (Exception ex)
            {
                PDV.BL.FNC.TratarErro(ex);
            }

            return condPgto;
        }
        /// <summary>
        /// Shows the payment form list in payment mode; the grid is filled with false here and with
        /// true for administrators below. An empty cad_forma_pgto is returned only if the action
        /// never runs; otherwise whatever FormaPgto holds after closing is returned, even on
        /// cancel.
        /// </summary>
        public static cad_forma_pgto ExibeListaFormaPgto(List<cad_forma_pgto> formas)
        {
            cad_forma_pgto retorno = new cad_forma_pgto();

            AtualizarTela(() =>
            {
                FrmListaFormaPgto frm = new FrmListaFormaPgto { FormasPgto = formas, Pgto = true };
                frm.Inicia("Forma de Pagamento");
                frm.PreencherGrid(false);
                Window owner = GetOwnerWindow();
                if (owner != null)
                    frm.Owner = owner;
                frm.ShowDialog();
                retorno = frm.FormaPgto;
            });

            return retorno;
        }

        /// <summary>
        /// Reuses the same list form to choose a card administrator; unlike the payment form list,
        /// it runs directly, not inside AtualizarTela.
        /// </summary>
        public static cad_administradora ExibeListaAdministradoras(List<cad_administradora> adm)
        {
            cad_administradora retorno = new cad_administradora();
            FrmListaFormaPgto frm = new FrmListaFormaPgto();
            frm.ListaAdm = adm;
            frm.txtTitulo.Text = "Selecione a administradora";
            frm.Inicia("Administradoras");
            frm.PreencherGrid(true);
            Window owner = GetOwnerWindow();
            if (owner != null)
                frm.Owner = owner;
            frm.ShowDialog();
            retorno = frm.Adm;

            return retorno;
        }

        /// <summary>
        /// A ref parameter cannot be used inside a lambda, so the list is copied to a local,
        /// updated inside the action, and then written back to lista.
        /// </summary>
        public static bool ExibeParcelas(ref List<MdParcela> lista, BsLancFinanceiro financeiro, decimal vlrTotal)
        {
            List<MdParcela> listaParcelas = lista;
            bool retorno = false;
            AtualizarTela(() =>
            {
                FrmListaDadosParcelas frm = new FrmListaDadosParcelas { VlrTotalPagar = vlrTotal, Financeiro = financeiro, Parcelas = listaParcelas };
                frm.AdicionaParcelaGrid();
                Window owner = GetOwnerWindow();
                if (owner != null)
                    frm.Owner = owner;
                frm.ShowDialog();
                listaParcelas = frm.Parcelas;
                bool? ret = frm.DialogResult;
                // True only when the form's DialogResult is true; a false or null result gives
                // false.
                retorno = ret.GetValueOrDefault() && ret.HasValue;
            });
            lista = listaParcelas;
            return retorno;
        }

        /// <summary>
        /// Uses the same local-copy pattern as ExibeParcelas, because bsCheque is a ref parameter
        /// that the lambda cannot capture.
        /// </summary>
        public static void ExibeTelaCheque(ref BsCheque bsCheque, MdCondicaoPgto condicao)
        {
            BsCheque bs = bsCheque;
            AtualizarTela(() =>
            {
                FrmCheque frm = new FrmCheque
                {
                    Condicao = condicao,
                    QtdTotalParcelas = bs.QtdTotalParcelas,
                    NumParcela = bs.NumParcela,
                    VlrTotal = bs.VlrTotal,
                    Pago = bs.Pago,
                    PermiteEsc = true,
                    CodBanco = bs.MdCheque.Conta.CodBanco.ToInt32(),
                    Agencia = bs.MdCheque.Conta.CodAgencia,
                    ContaCorrente = bs.MdCheque.Conta.CodConta,
                    NrCheque = bs.MdCheque.NumCheque
                };
                Window owner = GetOwnerWindow();
                if (owner != null)
                    frm.Owner = owner;


                // If the sale is fully paid, the cheque may be at most its current value.
                // Otherwise the unpaid remainder is added; for example, a total of 300, 200 paid
                // and a 50 cheque give a remainder of 100, so the maximum and initial parcel are
                // 150 while Valor stays 50.
                if (bs.Pago == bs.VlrTotal)
                {
                    frm.VlrMaxParcela = bs.MdCheque.Valor;
                    frm.Valor = bs.MdCheque.Valor;
                    frm.VlrInicialParcela = bs.MdCheque.Valor;
                }
                else
                {
                    decimal resto = bs.VlrTotal - bs.Pago;
                    frm.VlrMaxParcela = resto + bs.MdCheque.Valor;
                    frm.Valor = bs.MdCheque.Valor;
                    frm.VlrInicialParcela = resto + bs.MdCheque.Valor;
                }

                // Blocks the thread running the action for 200 ms before the dialog opens.
                Thread.Sleep(200);

                frm.ShowDialog();

                // The cheque data is replaced only on confirmation; otherwise the caller gets back
                // the BsCheque it passed in.
                if (frm.DialogResult.HasValue && frm.DialogResult.Value)
                {
                    bs = frm.DadosCheque;
                }

            });
            bsCheque = bs;
        }



        #endregion

    }



}
