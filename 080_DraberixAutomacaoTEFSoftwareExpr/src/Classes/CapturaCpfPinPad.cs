using Draberix.Automacao.TEF.SoftwareExpress;
using Draberix.Automacao.TEF.SoftwareExpress.Drivers;

namespace Draberix.Automacao.TEF.Classes
{
    /// <summary>
    /// Asks the customer for the CPF on the PIN pad. Executar runs on its own thread; the caller
    /// polls continua and then reads retorno and cpf.
    /// </summary>
    public class CapturaCpfPinPad
    {
        public bool retorno;
        public bool continua;
        public string cpf;

        public void Executar()
        {
            try
            {
                byte[] saida = new byte[64];
                int r = CliSiTef32I.ObtemDadoPinPadDiretoEx("".ToArrayByte(), "".ToArrayByte(), "1111CPF".ToArrayByte(), saida);
                retorno = r == 0;
                if (retorno)
                    cpf = saida.ByteToString();
            }
            finally
            {
                continua = false;
            }
        }
    }
}
