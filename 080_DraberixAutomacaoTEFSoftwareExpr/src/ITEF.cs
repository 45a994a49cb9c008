using System;
using Draberix.Automacao.TEF.Classes;

namespace Draberix.Automacao.TEF
{
    /// <summary>
    /// Card payment operations (TEF). Every method returns RetornoTEF and hands back any extra data
    /// through out or ref parameters.
    /// </summary>
    public interface ITEF
    {
        RetornoTEF ConfiguraTef(string enderecoIp, string codigoLoja, string numeroTerminal, ConfiguracaoTEF configuracao);
        RetornoTEF VerificaPresencaPinPad();
        RetornoTEF VerificaConexaoSitef();
        RetornoTEF EscreveMensagemPinPad(string mensagem);
        RetornoTEF SolicitaValorUsuario(string mensagem, string mensagemConfirmacao, int tamanhoMinimo, int tamanhoMaximo, ref string valor);
        RetornoTEF IniciaFuncaoTef(int codFuncao, decimal valor, long cupomFiscal, DateTime dataHoraFiscal, string operador, string parametrosAdicionais);
        RetornoTEF IniciaTransacaoSiTef(int continua, ref TransacaoTEF transacao);
        RetornoTEF CancelaTransacao();
        RetornoTEF FinalizaTransacaoTef(short confirma, long cupomFiscal, DateTime dataHoraFiscal);
        RetornoTEF RetornaTransacoesPendentes(DateTime dataFiscal, long cupomFiscal, out int quantidade);
    }

    /// <summary>
    /// Base of the TEF drivers: the constants the callers share.
    /// </summary>
    public class TEF
    {
        public enum CONST_TEF_ENUM
        {
            /// <summary>FinalizaTransacaoTef with this value undoes the transaction.</summary>
            TIPO_FECH_ERRO_CONFIRMADA = 0,
            /// <summary>Pending count left once an undone transaction is no longer pending.</summary>
            TEF_ERR_NAO_CONFIRMADA = 0
        }
    }
}
