/*
 * Splits an access key string into fixed-width fields by character position, converting only the
 * note number to an integer.
 */
using Draberix.Class;

namespace Draberix.Solus
{
    public class ChaveAcessoUtil
    {
        public static EstruturaChaveAcesso ConverteEstruturaChaveAcesso(string chaveAcesso)
        {
            // The offsets run without gaps from 0 to 43, so the key needs at least 44 characters.
            // A shorter string makes Substring throw, and a null one throws before any field is
            // set.
            EstruturaChaveAcesso dados = new EstruturaChaveAcesso();
            dados.UF = chaveAcesso.Substring(0, 2);
            dados.AAMM = chaveAcesso.Substring(2, 4);
            dados.CNPJ = chaveAcesso.Substring(6, 14);
            dados.Modelo = chaveAcesso.Substring(20, 2);
            dados.Serie = chaveAcesso.Substring(22, 3);
            dados.NrNota = ConvertValue.ToInt(chaveAcesso.Substring(25, 9));
            dados.TipoEmissao = chaveAcesso.Substring(34, 1);
            dados.CodigoChave = chaveAcesso.Substring(35, 8);
            dados.DigitoVerificador = chaveAcesso.Substring(43, 1);
            return dados;
        }
    }
}
