using System;
using System.IO;
using System.Text;

namespace Draberix.Automacao.Dual
{
    /// <summary>
    /// Envio direto (raw) de comandos à impressora: os bytes vão para a porta da impressora
    /// (PortaImpressora), aberta como arquivo (porta, dispositivo ou arquivo de saída).
    /// </summary>
    public static class ImpressaoDireta
    {
        public static string NomeImpressora { get; set; }
        public static string PortaImpressora { get; set; }

        // Cada caractere dos comandos montados com Convert.ToChar(n) é um byte (0 a 255).
        private static readonly Encoding Bytes = Encoding.GetEncoding(28591);

        public static bool EnviaStringImpressora(string texto)
        {
            return EnviaByteImpressora(Bytes.GetBytes(texto ?? ""));
        }

        public static bool EnviaByteImpressora(byte[] dados)
        {
            try
            {
                using (var porta = new FileStream(PortaImpressora, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    porta.Write(dados, 0, dados.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static int ToOneOrZero(this bool valor)
        {
            return valor ? 1 : 0;
        }
    }
}
