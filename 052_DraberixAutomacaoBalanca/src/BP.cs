/*
 * Static helpers for serial scale drivers. They check that a COM port exists, map an integer to
 * PortaCOM, and move the process working directory into and out of a per-brand driver folder.
 * VerificaPortaCOM reports its result through RetornoBP message codes 1, 0 and 10. EstruturaPastas
 * changes process-wide state. A call with inicio false strips the folder that a call with inicio
 * true appended.
 */
using System.IO;
using System.IO.Ports;
using System.Linq;
using Draberix.Automacao.Balanca.Enumerados;

namespace Draberix.Automacao.Balanca
{
    public class BP
    {
        public static RetornoBP VerificaPortaCOM(PortaCOM porta)
        {
            var retorno = new RetornoBP();

            var portaSerial = SerialPort.GetPortNames();

            // Ports are matched by the enum member's name, so PortaCOM.COM3 is compared as "COM3"
            // with an exact, case-sensitive string comparison.
            if (portaSerial.Any(x => x.Equals(porta.ToString())))
                retorno.Retorno = RetornoBP.RetornaMensagem(1);
            else
            {
                // On a missing port the main result is code 0 and code 10 is added to Erros.
                retorno.Retorno = RetornoBP.RetornaMensagem(0);
                retorno.Erros.Add(RetornoBP.RetornaMensagem(10));
            }

            return retorno;
        }

        public static PortaCOM ConvertePortaCom(int porta)
        {
            var retorno = default(PortaCOM);

            // Integers outside 1 to 15 match no case and return default(PortaCOM), which is 0 and
            // not a named member.
            switch (porta)
            {
                case 1:
                    retorno = PortaCOM.COM1;
                    break;
                case 2:
                    retorno = PortaCOM.COM2;
                    break;
                case 3:
                    retorno = PortaCOM.COM3;
                    break;
                case 4:
                    retorno = PortaCOM.COM4;
                    break;
                case 5:
                    retorno = PortaCOM.COM5;
                    break;
                case 6:
                    retorno = PortaCOM.COM6;
                    break;
                case 7:
                    retorno = PortaCOM.COM7;
                    break;
                case 8:
                    retorno = PortaCOM.COM8;
                    break;
                case 9:
                    retorno = PortaCOM.COM9;
                    break;
                case 10:
                    retorno = PortaCOM.COM10;
                    break;
                case 11:
                    retorno = PortaCOM.COM11;
                    break;
                case 12:
                    retorno = PortaCOM.COM12;
                    break;
                case 13:
                    retorno = PortaCOM.COM13;
                    break;
                case 14:
                    retorno = PortaCOM.COM14;
                    break;
                case 15:
                    retorno = PortaCOM.COM15;
                    break;
            }

            return retorno;
        }

        public static void EstruturaPastas(bool inicio, string marca)
        {
            var dir = Directory.GetCurrentDirectory();
            // For marca "X" this gives "\Drivers\Balanca\X", which is appended to the current
            // directory.
            var dirEstrutura = "\\Drivers\\Balanca\\" + marca;
            try
            {
                // When inicio is false, Replace removes every occurrence of the brand suffix from
                // the path.
                if (inicio)
                {
                    // If the path already contains "\Drivers" it is left as is, so repeated start
                    // calls do not nest the folder.
                    if (!dir.Contains("\\Drivers"))
                    {
                        //Seta o diretorio para inicializa opendiver.
                        Directory.SetCurrentDirectory(dir + dirEstrutura);
                    }
                }
                else
                    Directory.SetCurrentDirectory(dir.Replace(dirEstrutura, ""));
            }
            catch
            {
                // Any exception is swallowed here. If the directory still contains the brand
                // folder, the suffix is stripped to fall back to the base directory.
                if (Directory.GetCurrentDirectory().Contains(dirEstrutura))
                {
                    dir = Directory.GetCurrentDirectory().Replace(dirEstrutura, "");
                    Directory.SetCurrentDirectory(dir);
                }
            }
        }
    }
}
