using System.Runtime.InteropServices;

namespace PDV
{
    /// <summary>
    /// Reseta o ponto flutuante em caso de erro de ponto flutuante na entrada.
    /// </summary>
    public static class FloatingPointReset
    {
        /// <summary>Reseta as palavras de controle e de estado do ponto flutuante para seus padrões.</summary>
        [DllImport("msvcr110.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int _fpreset();

        /// <summary>
        /// Faz a execução do _fpreset de c++.
        /// </summary>
        public static void Action()
        {
            // Restores the default floating-point control and status words. msvcr110.dll must be
            // loadable, or the call throws DllNotFoundException.
            _fpreset();
        }
    }
}
