/*
 * Shared helpers for the touch sales screens. They choose an item's price, show a modal notice,
 * ask for and check a waiter's code and password, look up names and clients, work out the movement
 * date, and read numbers from an on-screen keypad. Most read their settings from Global and query
 * through Global.dB.Dados. Several catch exceptions, log them through Global.logEvt, and return a
 * default instead of rethrowing. SolicitarGarcon and SolicitarGarconInfo run the same loop in
 * SolicitaCredenciaisGarcon; one returns only the flag and the other the whole record.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Forms;
using Draberix.Models;
using Draberix.Security;
using Draberix.Serialization;
using LayoutImpressao;
using Draberix.Params;
using Draberix.Solus;
using Draberix.Solus.Comanda;
using Draberix.Solus.MapaMesa;
using Draberix.Controls;
using Draberix.Solus.Param;
using Draberix.Srv.Imp;

namespace Touch
{
    public static class FNC
    {
        /// <summary>
        /// Descide o de preço que será utilizado na venda do item, baseado-se em parâmetro "usaPrecoWeb"
        /// </summary>
        public static decimal GetPrecoVenda(Prod objProd)
        {
            try
            {
                // The web price is used only when the global setting and the product's own
                // PublicaWeb flag are both on. In every other case the normal sale price is used.
                if (Global.usaPrecoWeb && objProd.Flags.PublicaWeb)
                    return objProd.VlrWeb;
                else
                    return objProd.VlrVenda;
            }
            catch (Exception exc)
            {
                Global.logEvt.Save("Houve uma falha ao tentar recuperar o preço de venda do produto \""
                    + objProd.CodBarra + "\"!\nSrc: " + exc.Source, exc);

                // After logging, the caller receives a price of 0 rather than an exception.
                return 0;
            }
        }

        public static void ExibeNotificacao(IWin32Window owner, string mensagemNotificacao)
        {
            try
            {
                // ShowDialog blocks until the notice is closed. A failure to build or show it is
                // logged and not rethrown.
                frmMensagem mensagem = new frmMensagem();
                mensagem.lblInfo.Text = mensagemNotificacao;
                mensagem.TopMost = Global.TopMostForm;
                mensagem.ShowDialog(owner);
            }
            catch (Exception exc)
            {
                Global.logEvt.Save("Falha ao exibir notificação!", exc);
            }
        }


        public static bool SolicitarGarcon(IWin32Window owner)
        {
            // True only when the credential loop ended with a waiter who passed every check.
            bool tempReturn = SolicitaCredenciaisGarcon(owner).AUTENTICADO;
            return tempReturn;
        }


        public static CDVENDEDORES SolicitarGarconInfo(IWin32Window owner)
        {
            return SolicitaCredenciaisGarcon(owner);
        }


        /// <summary>
        /// Faz a validação das credenciais do garçon, em baso ao parâmetro BloqueiaTecladoVendedor.
        /// </summary>
        private static CDVENDEDORES SolicitaCredenciaisGarcon(IWin32Window owner)
        {
            CDVENDEDORES _DataVerdedor = new CDVENDEDORES();

            try
            {
                // Each pass asks for a waiter number. A number of zero or less returns at once
                // without authentication, which is the way out when no waiter is given. A failed
                // check shows a notice and repeats the loop, because continue jumps to the while
                // test and AUTENTICADO is still false.
                do
                {
                    frmPerguntaTeclado frmTeclado = new frmPerguntaTeclado(Global.BloqueiaTecladoVendedor);
                    frmTeclado.lblPergunta.Text = "Número do Garçon:";
                    frmTeclado.HabilitaBotaoDecimal = false;
                    frmTeclado.HabilitaBotaoVezes = false;
                    // Nine digits reach at most 999,999,999, which stays below int.MaxValue of
                    // 2,147,483,647.
                    frmTeclado._lblTeclado.MaxLength = 9;
                    frmTeclado.TopMost = Global.TopMostForm;

                    // Reset on every pass so the while test reflects only the current attempt.
                    _DataVerdedor.AUTENTICADO = false;
                    frmTeclado._lblTeclado.Clear();
                    frmTeclado.ShowDialog(owner);
                    _DataVerdedor.CODVENDEDOR = frmTeclado._lblTeclado.AsInt;

                    if (_DataVerdedor.CODVENDEDOR <= 0)
                        return _DataVerdedor;

                    DataSet dsU = Global.dB.Dados.AsDataset("SELECT CODVENDEDOR,INATIVO FROM CDVENDEDORES WHERE CODVENDEDOR = "
                        + _DataVerdedor.CODVENDEDOR.ToString());

                    if (dsU != null && dsU.Tables.Count > 0 && dsU.Tables[0].Rows.Count > 0)
                    {
                        // A true INATIVO value means the waiter is inactive. That waiter is
                        // refused and the number is asked for again.
                        bool vendedorAtivo = !ConvertValue.ToBool("INATIVO", dsU);
                        if (!vendedorAtivo)
                        {
                            ExibeNotificacao(owner, "Garçon inativo!");
                            continue;
                        }
                   
                        // Set before the password step so that, when no password is required, the
                        // waiter is returned as authenticated straight away.
                        _DataVerdedor.AUTENTICADO = true;

                        try
                        {
                            if (Global.dB.par.Vendas.PedidoPedeSenhaVendedor)
                            {
                                frmPerguntaTeclado frmTeclado2 = new frmPerguntaTeclado();
                                frmTeclado2.lblPergunta.Text = "Senha do Garcon:";
                                frmTeclado2.HabilitaBotaoDecimal = false;
                                frmTeclado2.HabilitaBotaoVezes = false;
                                frmTeclado2.TopMost = Global.TopMostForm;
                                frmTeclado2._lblTeclado.PasswordChar = Convert.ToChar("*");
                                frmTeclado2.ShowDialog(owner);
                                string _Senha = frmTeclado2._lblTeclado.Text;
                                // The typed password is run through Criptografy.Crypto and
                                // compared with the stored SENHA text by an exact, case-sensitive
                                // Equals.
                                string _Crypt = Criptografy.Crypto(_Senha);
                                string _SenhaTmp = Global.dB.Dados.SQL("SELECT SENHA FROM CDVENDEDORES WHERE CODVENDEDOR = "
                                    + _DataVerdedor.CODVENDEDOR.ToString()).ToString();
                                _DataVerdedor.AUTENTICADO = _SenhaTmp.Equals(_Crypt);

                                if (_DataVerdedor.AUTENTICADO) return _DataVerdedor;
                                else if (frmTeclado2.IsDisposed) continue;
                                else ExibeNotificacao(owner, "Senha inválida!");
                            }
                            else
                                return _DataVerdedor;
                        }
                        catch (Exception ex)
                        {
                            // A failure in the password step counts as not authenticated, so after
                            // logging the loop asks for the number again.
                            _DataVerdedor.AUTENTICADO = false;
                            Global.logEvt.Save(ex);
                        }
                    }
                    else ExibeNotificacao(owner, "Garçon inexistente!");
                }
                while (!_DataVerdedor.AUTENTICADO);
            }
            catch (Exception exc)
            {
                Global.logEvt.Save("Falha ao solicitar autenticação do garçon! Src: Global.PedeAutenticacaoVendedor(Form formulario)", exc);
            }
            // Reached on success, after an outer exception, or never from the number-zero path,
            // which returns earlier.
            return _DataVerdedor;
        }


        /// <summary>
        /// Retorna o nome do colaborador vinculado ao vendedor informado.
        /// </summary>
        public static String GetNomeVendedor(int codVendedor)
        {
            // The name comes from the collaborator linked to the waiter through IDCDCOLABORADORES.
            // The scalar result is turned into text by ToString.
            String sql = " SELECT C.NOME "
                + " FROM CDVENDEDORES V INNER JOIN CDCOLABORADORES C ON (V.IDCDCOLABORADORES = C.IDCDCOLABORADORES)"
                + " WHERE CODVENDEDOR = " + codVendedor.ToString();

            return Global.dB.Dados.SQL(sql).ToString();
        }

        public static MdCliente GetCliente(int codComanda)
        {
            try
            {
                // The comanda number is compared as a quoted text value against CODCOMANDA.
                DataSet ds = Global.dB.Dados.AsDataset(" SELECT CODCLI, RAZAOSOCIAL FROM CDCLIENTES "
                                                            + " WHERE CODCOMANDA = '" + codComanda.ToString() + "'");
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    MdCliente mdCliente = new MdCliente(codComanda);
                    mdCliente.codCliente = ConvertValue.ToInt("CODCLI", ds);
                    mdCliente.nomeCliente = ConvertValue.ToString("RAZAOSOCIAL", ds);
                    return mdCliente;
                }

                // When no row is found or any exception occurs, the client returned has codCliente
                // -1 and a null name. Callers can test for that to see that the comanda has no
                // client.
                return new MdCliente(codComanda);
            }
            catch
            {
                return new MdCliente(codComanda);
            }
        }

        #region FUNCTION pega

        //***************** PEGA DATA DO MOVIMENTO ***************** 
        public static DateTime verificaDataMovimento()
        {
            // Uses the database server's clock, not the local machine's, as the reference time.
            DateTime data = Global.dB.Dados.DateTimeServer();
            return verificaDataMovimento(data);
        }
        
        //***************** PEGA DATA DO MOVIMENTO ***************** 
        public static DateTime verificaDataMovimento(DateTime dataHora)
        {
            // Only the hour of HoraMovimento is used, and the time of day in the result is kept
            // while only the day shifts. For example, with an hour of 6, 03:30 on the 10th gives
            // 03:30 on the 9th, while 06:00 on the 10th stays on the 10th.
            var vHoraMovimento = Global.dB.par.Vendas.HoraMovimento.Hour;            
            return (dataHora.Hour >= vHoraMovimento) ? dataHora : dataHora.AddDays(-1);
        }

        //***************** PEGA O PARAMETRO SE DEVE CALCULAR VALOR LIQUIDO *****************
        public static void CarregaParametroTxCalcVlrLiquido()
        {
            DataSet ParamPDV = Global.dB.Dados.AsDataset("SELECT CMD_CALC_VLR_LIQUIDO_TX_SERVICO FROM PARAM_PDV_GERAL");
            // When the query returns no table, Global.calculaTxVlrLiquido keeps its current value.
            if (ParamPDV.Tables.Count != 0)
                Global.calculaTxVlrLiquido = ConvertValue.ToBool("CMD_CALC_VLR_LIQUIDO_TX_SERVICO", ParamPDV);
        }
        
        #endregion
        

        public static bool ExcedeuQtdeCasasDecimais(string valorParaValidar, int maxDigits)
        {
            bool Excedeu = false;

            try
            {
                // A comma is taken as the decimal separator. Without one, the result is false.
                if (valorParaValidar.Contains(","))
                {

                    int lengthValorParaValidar = valorParaValidar.Length;
                    int decimalQtdeDigits = valorParaValidar.IndexOf(",") + 1;
                    
                    // Counts the characters after the first comma. For example, "12,34" with
                    // maxDigits 2 has length 5 and a comma index of 2, so 5 - 3 = 2 >= 2 gives
                    // true: the limit is already reached before another digit is typed.
                    Excedeu = (lengthValorParaValidar - decimalQtdeDigits >= maxDigits);
                }
            }
            catch (Exception exc)
            {
                Global.logEvt.Save("Falha ao validar quantidade de casas decimais. Src: FNC.ExcedeuQtdeCasasDecimais()", exc);
            }
            return Excedeu;
        }


        public static DialogResult SolicitarValor(IWin32Window owner, string title, int decimalDigits, bool obrigaValor, out decimal valor)
        {
            // If building or showing the keypad throws, the caller gets 0 and DialogResult.None.
            valor = 0;
            DialogResult dialogResult = DialogResult.None;

            try
            {
                frmPerguntaTeclado frmOc = new frmPerguntaTeclado();
                frmOc.lblPergunta.Text = title;
                frmOc.HabilitaBotaoDecimal = true;
                frmOc.HabilitaBotaoVezes = false;
                frmOc.ValidarDecimalDigits = true;
                frmOc.ValidarDecimalLegth = true;
                frmOc.ObrigaValorDecimalMaiorQueZero = obrigaValor;
                frmOc.DecimalDigits = decimalDigits;
                frmOc.TopMost = Global.TopMostForm;
                dialogResult = frmOc.ShowDialog(owner);
                // The value is read whatever button closed the form, so the caller must check the
                // returned DialogResult before trusting it.
                valor = ConvertValue.ToDecimal(frmOc.Codigo);
            }
            catch (Exception ex)
            {
                string mensagemErro = "Houve um erro ao solicitar valor para o item.";
                Global.logEvt.Save(mensagemErro, ex);
            }
            return dialogResult;
        }

    }

    public class MdCliente
    {
        public string nomeCliente;
        public int codCliente;
        public int codComanda;

        /// <summary>
        /// A codCliente of -1 and a null name together mean that no client was found for this
        /// comanda.
        /// </summary>
        public MdCliente(int codComanda)
        {
            nomeCliente = null;
            codCliente = -1;
            this.codComanda = codComanda;
        }
    }

}
