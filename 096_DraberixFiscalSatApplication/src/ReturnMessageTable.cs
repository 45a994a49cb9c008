/*
 * Turns an integer return code into a Portuguese message and a result code for reporting the
 * outcome of an operation. Each known code is matched against a TipoRetorno member, which covers
 * general outcomes, SAT communication, item, payment and issuer validation, and tax fields. A code
 * with no match becomes a generic "not identified" message with code -1. Optional extra text is
 * added to the end of whatever message was chosen.
 */
using System;
using Draberix.Fiscal.Sat.Application.Model;

namespace Draberix.Fiscal.Sat.Application
{
    /// <summary>
    /// Holds no state; its only member is a static lookup, so it can be called from anywhere
    /// without setup.
    /// </summary>
    public class ReturnMessageTable
    {
        public static MessageResult ReturnMessage(int code, string additionalInformation = "")
        {
            // Starts with a null message and code -1 so that a code matching no case falls into
            // the unidentified branch below.
            var result = new MessageResult { Message = null, Code = -1 };

            // Each case compares the code with a TipoRetorno member cast to int, so the enum's
            // numbering decides which message is chosen. The members used here must have distinct
            // values, or the switch will not compile.
            switch (code)
            {
                case (int)TipoRetorno.Erro:
                    result.Message = "Erro durante a execução.";
                    break;
                case ((int)TipoRetorno.Sucesso):
                    result.Message = "Operação realizada com sucesso.";
                    break;
                case ((int)TipoRetorno.Metodo):
                    result.Message = "Erro do método";
                    break;
                case ((int)TipoRetorno.TimeOut):
                    result.Message = "TimeOut, erro de comunicação com o SAT.";
                    break;
                // Item-level validation failures: product code, description, unit, CFOP, unit
                // value and discount or surcharge value.
                case ((int)TipoRetorno.CodigoProdutoInvalido):
                    result.Message = "Código do produto inválido.";
                    break;
                case ((int)TipoRetorno.DescricaoProdInvalida):
                    result.Message = "Descrição do produto inválida.";
                    break;
                case ((int)TipoRetorno.UnidadeProdInvalida):
                    result.Message = "Unidade do produto inválida.";
                    break;
                case ((int)TipoRetorno.CFOPInvalido):
                    result.Message = "CFOP inválido.";
                    break;
                case ((int)TipoRetorno.ValorProdInvalido):
                    result.Message = "Valor unitário inválido.";
                    break;
                case ((int)TipoRetorno.ValorDescAcresInvalido):
                    result.Message = "Valor do desconto ou acréscimo inválido.";
                    break;

                // Validation of payment value, card acquirer code, issuer CNPJ, SignAC, XML tag,
                // consumer name, quantity and register number.
                case ((int)TipoRetorno.ValorFormaPagtoInvalido):
                    result.Message = "Valor da forma de pagamento inválido.";
                    break;
                case ((int)TipoRetorno.CodCredenciadoraInvalido):
                    result.Message = "Código da credenciadora inválido.";
                    break;
                case ((int)TipoRetorno.CNPJEmitenteInvalido):
                    result.Message = "CNPJ do emitente inválido.";
                    break;
                case ((int)TipoRetorno.SignACInvalida):
                    result.Message = "SignAC inválida";
                    break;
                case ((int)TipoRetorno.TagInvalida):
                    result.Message = "Encontrada Tag inválida.";
                    break;
                case ((int)TipoRetorno.NomeConsumidorInvalido):
                    result.Message = "Nome consumidor inválido";
                    break;
                case ((int)TipoRetorno.QtdProdInvalido):
                    result.Message = "Quantidade inválida.";
                    break;
                case ((int)TipoRetorno.NumCaixaInvalido):
                    result.Message = "Número do caixa inválido.";
                    break;
                // Issuer state registration and ICMS code checks.
                case ((int)TipoRetorno.IEEmitenteInvalida):
                    result.Message = "IE do emitente inválida.";
                    break;
                case ((int)TipoRetorno.CodigoICMSInvalido):
                    result.Message = "Código de ICMS inválido.";
                    break;

                // PIS, COFINS, ISSQN operation nature and recipient CPF codes.
                case ((int)TipoRetorno.PisInvalido):
                    result.Message = "Código de PIS inválido.";
                    break;
                case ((int)TipoRetorno.CofinsInvalido):
                    result.Message = "Código de COFINS inválido.";
                    break;
                case ((int)TipoRetorno.NatOperacaoInvalida):
                    result.Message = "Natureza da Operação de ISSQN inválida.";
                    break;
                case ((int)TipoRetorno.CPFDestinatarioInvalido):
                    result.Message = "CPF do destinatário inválido.";
                    break;
                // Setup failures rather than data errors: a missing dependency or manufacturer
                // library, uninitialised configuration, or a badly filled structure.
                case ((int)TipoRetorno.DLLInvalida):
                    result.Message = "DLL de dependência não foi encontrada.";
                    break;
                case ((int)TipoRetorno.DLLInicializacaoInvalida):
                    result.Message = "Dll do fabricante não foi encontrada.";
                    break;
                case ((int)TipoRetorno.ConfigInvalida):
                    result.Message = "Configuração não inicializada.";
                    break;
                case ((int)TipoRetorno.EstruturaIncorreta):
                    result.Message = "Erro no preenchimento da estrutura.";
                    break;
                // Issuer tax regime, NCM, GTIN and ICMS origin and rate checks.
                case ((int)TipoRetorno.RegimeTributarioIncorreto):
                    result.Message = "Regime tributario do Emitente incorreto.";
                    break;
                case ((int)TipoRetorno.NCMInvalido):
                    result.Message = "NCM inválido.";
                    break;
                case ((int)TipoRetorno.GTINInvalido):
                    result.Message = "GTIN inválido.";
                    break;
                case ((int)TipoRetorno.OrigemIcmsInvalida):
                    result.Message = "Origem do ICMS inválido.";
                    break;
                case ((int)TipoRetorno.AliquotaICMSInvalida):
                    result.Message = "Percentual de alíquota do ICMS inválido.";
                    break;

                // PIS and COFINS rates and calculation bases.
                case ((int)TipoRetorno.PercAliqPisInvalida):
                    result.Message = "Percentual de alíquota do PIS inválido.";
                    break;
                case ((int)TipoRetorno.BCPisInvalida):
                    result.Message = "Valor Base de Cálculo do PIS inválido.";
                    break;
                case ((int)TipoRetorno.PercAliqCofinsInvalida):
                    result.Message = "Percentual de alíquota do COFINS inválido.";
                    break;
                case ((int)TipoRetorno.VlrAliqCofinsInvalida):
                    result.Message = "Valor de alíquota do COFINS inválido.";
                    break;
                case ((int)TipoRetorno.BCCofinsInvalida):
                    result.Message = "Valor Base de Cálculo do COFINS inválido.";
                    break;

                // This message states that SAT allows at most ten payment methods, followed by the
                // total and ICMS CST checks.
                case ((int)TipoRetorno.MosFormPagtoInvalida):
                    result.Message = "SAT não permite mais de dez formas de pagamento.";
                    break;
                case ((int)TipoRetorno.TotalInvalido):
                    result.Message = "Preenchimento do total inválido.";
                    break;
                case ((int)TipoRetorno.CstIcmsInvalido):
                    result.Message = "CST de ICMS inválido";
                    break;

            }

            // Any code left without a message, including negative or out-of-range values, ends up
            // here with code -1.
            if (string.IsNullOrEmpty(result.Message))
            {
                result.Message = "Retorno não identificado.";
                result.Code = -1;
            }
            else
            {
                // A matched code is echoed back unchanged; for example, the value of
                // TipoRetorno.Sucesso returns the success text with that same value.
                result.Code = code;
            }

            // Extra text is joined with no separator, so passing " (item 3)" with the quantity
            // code gives "Quantidade inválida. (item 3)". It is also added to the unidentified
            // message.
            if (!String.IsNullOrEmpty(additionalInformation))
            {
                result.Message += additionalInformation;
            }

            return result;
        }
    }
}
