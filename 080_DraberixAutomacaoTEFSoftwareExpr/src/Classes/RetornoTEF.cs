/*
 * Defines the data types passed in and out of TEF calls. MensagemTEF pairs a numeric code with its
 * text, RetornoTEF groups an overall result with a list of errors, and RetornaMensagem turns any
 * code into a message. ConfiguracaoTEF carries setup options into the driver, and TransacaoTEF
 * carries the data of an approved transaction back out.
 */
using System.Collections.Generic;
using Draberix.Automacao.TEF.Enumerados;

namespace Draberix.Automacao.TEF.Classes
{
    public class MensagemTEF
    {
        public int Codigo { get; set; }
        public string Mensagem { get; set; }
    }

    /// <summary>
    /// Outcome of a TEF call: Retorno holds the overall result (1 is success), Erros the problems.
    /// </summary>
    public class RetornoTEF
    {
        public MensagemTEF Retorno { get; set; }
        public List<MensagemTEF> Erros { get; set; }

        /// <summary>
        /// Starts at -1 (module not initialised) so an untouched result never reads as success, and
        /// with an empty Erros list so callers can Add without a null check.
        /// </summary>
        public RetornoTEF()
        {
            Retorno = RetornaMensagem(-1);
            Erros = new List<MensagemTEF>();
        }

        /// <summary>
        /// 0 failure, 1 success, 2 method error, 25 operation cancelled, 26 PIN pad not found;
        /// negative codes are the SiTef client's own returns.
        /// </summary>
        public static MensagemTEF RetornaMensagem(int cod, string infoAdicional = "")
        {
            // Codes are mapped to fixed Portuguese texts; the code is always kept in Codigo, even
            // when the text is the generic default.
            string texto;
            switch (cod)
            {
                case 0: texto = "Erro durante a execução."; break;
                case 1: texto = "Operação realizada com sucesso."; break;
                case 2: texto = "Erro do método"; break;
                case 25: texto = "Operação cancelada."; break;
                case 26: texto = "PinPad não encontrado."; break;
                case -1: texto = "Módulo não inicializado."; break;
                case -2: texto = "Operação cancelada pelo operador."; break;
                case -3: texto = "Função/modalidade inexistente."; break;
                case -5: texto = "Sem comunicação com o SiTef."; break;
                case -6: texto = "Operação cancelada pelo usuário."; break;
                case -40: texto = "Transação negada pelo servidor SiTef."; break;
                case -43: texto = "Erro no PinPad."; break;
                // Any code not listed, such as 7, still yields a message carrying that code with
                // the text "Retorno não identificado.".
                default: texto = "Retorno não identificado."; break;
            }
            // Extra detail is appended after a space, so code 0 with "X retornou 5." gives "Erro
            // durante a execução. X retornou 5.".
            if (!string.IsNullOrEmpty(infoAdicional))
                texto += " " + infoAdicional;
            return new MensagemTEF { Codigo = cod, Mensagem = texto };
        }
    }

    public class ConfiguracaoTEF
    {
        /// <summary>
        /// Cast to int and written into the PinPad parameter string when the TEF is configured.
        /// </summary>
        public PortaPinPad Porta { get; set; }
        public string MensagemPinpad { get; set; }
        public bool CieloPremia { get; set; }
        public bool HabilitarRecargaCelular { get; set; }
        public bool HabilitarEcopag { get; set; }
    }

    /// <summary>
    /// Data of one approved card transaction, filled from the SiTef result fields.
    /// </summary>
    public class TransacaoTEF
    {
        public string TipoPagamento { get; set; }
        public string Administradora { get; set; }
        public string Rede { get; set; }
        public string NsuSitef { get; set; }
        public string NsuHost { get; set; }
        public string CodigoAutorizacao { get; set; }
        /// <summary>
        /// Set when the transaction starts and overwritten only if the SiTef date field parses.
        /// </summary>
        public System.DateTime Data { get; set; }
        /// <summary>
        /// Copied from the value passed when the function was started.
        /// </summary>
        public decimal ValorInformado { get; set; }
        public decimal ValorSaque { get; set; }
        public decimal TaxaServico { get; set; }
        public decimal TaxaEmbarque { get; set; }
        public decimal DescontoPremia { get; set; }
        public string TextoViaCliente { get; set; }
        public string TextoViaLoja { get; set; }
    }
}
