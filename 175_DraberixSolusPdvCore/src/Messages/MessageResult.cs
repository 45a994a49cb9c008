/*
 * Maps numeric result codes to Portuguese status texts. The validators start from ReturnMessage(1)
 * and replace it with a failure code when a check fails. Callers therefore read Code to decide the
 * outcome and Message to show it. Every call builds a new MessageModel, so a caller can change its
 * copy without affecting any other caller.
 */
namespace Draberix.Solus.Pdv.Core.Messages
{
    public class MessageResult
    {
        public static MessageModel ReturnMessage(int code)
        {
            // The default text covers any code that has no case below. The Code set here is always
            // overwritten further down.
            var message = new MessageModel
            {
                Code = 1,
                Message = "Retorno não identificado."
            };

            // The switch only chooses the text. An unlisted code keeps the default text and still
            // gets its own number as Code.
            switch (code)
            {
                // Codes 0 to 2 are generic outcomes. The validators' catch blocks return 0
                // (NcmCfopCestValidator returns 2 instead), and every validator starts from 1.
                case 0:
                    message.Message = "Erro durante a execução.";
                    break;
                case 1:
                    message.Message = "Operação realizada com sucesso.";
                    break;
                case 2:
                    message.Message = "Erro do método";
                    break;
                // Codes 43 to 45 come from BarcodeDescriptionUnitValidator for an empty or bad
                // barcode, description or unit.
                case 43:
                    message.Message = "Código do produto inválido.";
                    break;
                case 44:
                    message.Message = "Descrição do produto inválida.";
                    break;
                case 45:
                    message.Message = "Unidade do produto inválida.";
                    break;
                // NcmCfopCestValidator returns 46 when the CFOP is empty, is not 4 characters long
                // or does not start with 5.
                case 46:
                    message.Message = "CFOP inválido.";
                    break;
                // ValueValidator returns 47 for a unit value that is not positive or is above
                // 9999999999.
                case 47:
                    message.Message = "Valor unitário inválido.";
                    break;
                case 48:
                    message.Message = "Valor do desconto ou acréscimo inválido.";
                    break;
                case 49:
                    message.Message = "Valor da forma de pagamento inválido.";
                    break;
                case 50:
                    message.Message = "Código da credenciadora inválido.";
                    break;
                case 51:
                    message.Message = "CNPJ do emitente inválido.";
                    break;
                case 53:
                    message.Message = "SignAC inválida";
                    break;
                case 54:
                    message.Message = "Encontrada Tag inválida.";
                    break;
                case 55:
                    message.Message = "Nome consumidor inválido";
                    break;
                // QuantityValidator returns 56 for a quantity outside the range (0, 9999999999].
                case 56:
                    message.Message = "Quantidade inválida.";
                    break;
                case 59:
                    message.Message = "Número do caixa inválido.";
                    break;
                case 60:
                    message.Message = "IE do emitente inválida.";
                    break;
                // Codes 63 to 65 come from the ICMS, PIS and COFINS validators when the CST code
                // is blank or not in their accepted list.
                case 63:
                    message.Message = "Código de ICMS inválido.";
                    break;
                case 64:
                    message.Message = "Código de PIS inválido.";
                    break;
                case 65:
                    message.Message = "Código de COFINS inválido.";
                    break;
                case 66:
                    message.Message = "Natureza da Operação de ISSQN inválida.";
                    break;
                case 68:
                    message.Message = "CPF do destinatário inválido.";
                    break;
                case 69:
                    message.Message = "DLL de dependência não foi encontrada.";
                    break;
                case 70:
                    message.Message = "Dll do fabricante não foi encontrada.";
                    break;
                case 72:
                    message.Message = "Configuração não inicializada.";
                    break;
                case 74:
                    message.Message = "Erro no preenchimento da estrutura.";
                    break;
                case 75:
                    message.Message = "Regime tributario do Emitente incorreto.";
                    break;
                // NcmCfopCestValidator returns 76 for an NCM that is not 2 or 8 digits long or
                // that is negative.
                case 76:
                    message.Message = "NCM inválido.";
                    break;
                case 77:
                    message.Message = "GTIN inválido.";
                    break;
                // IcmsValidator returns 78 when the origin digit is outside 0 to 9, and 79 when a
                // positive rate is given for a CST that must carry none.
                case 78:
                    message.Message = "Origem do ICMS inválido.";
                    break;
                case 79:
                    message.Message = "Percentual de alíquota do ICMS inválido.";
                    break;
                case 80:
                    message.Message = "Percentual de alíquota do PIS inválido.";
                    break;
                // PisValidator returns 82 when the formatted base value falls outside 3 to 15
                // characters.
                case 82:
                    message.Message = "Valor Base de Cálculo do PIS inválido.";
                    break;
                case 83:
                    message.Message = "Percentual de alíquota do COFINS inválido.";
                    break;
                // ConfinsValidator returns 84 when the formatted tax value falls outside 5 to 15
                // characters, and 85 when the formatted base value falls outside 3 to 15.
                case 84:
                    message.Message = "Valor de alíquota do COFINS inválido.";
                    break;
                case 85:
                    message.Message = "Valor Base de Cálculo do COFINS inválido.";
                    break;
                case 88:
                    message.Message = "SAT não permite mais de dez formas de pagamento.";
                    break;
                case 90:
                    message.Message = "Preenchimento do total inválido.";
                    break;
                // IcmsValidator returns 91 when the CST is not in the list for the chosen tax
                // regime.
                case 91:
                    message.Message = "CST de ICMS inválido";
                    break;
                // NcmCfopCestValidator returns 92 for an NFC-e item with an icmsStCodes CST and no
                // CEST.
                case 92:
                    message.Message = "Sem informação do CEST";
                    break;
                case 93:
                    message.Message = "CST do Pis diferente do CST Cofins";
                    break;
                case 999:
                    message.Message = "Sem informação de tributação";
                    break;
            }

            // The code always echoes the argument, even when the default text was kept.
            message.Code = code;

            return message;
        }
    }
}
