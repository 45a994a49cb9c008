/*
* Representa o Driver de acesso as funções do SAT.
*/

using System;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.SAT.Gertec
{
    /// <summary>
    /// Static P/Invoke bindings into GERSAT.dll; being internal, they are reached from outside the
    /// assembly only through the GertecSAT wrappers, which forward the arguments unchanged.
    /// </summary>
    internal sealed class DriverSAT
    {
        #region Declaração das assinaturas das funções em C++ do Driver do dispositivo SAT.

        /// <summary>
        /// Every binding returns the native IntPtr untouched; nothing here reads or frees the
        /// memory it points to, so converting the result to text is left to whoever consumes it.
        /// </summary>
        [DllImport("GERSAT.dll")]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        /// <summary>
        /// Unlike most bindings, this string and those of EnviarDadosVenda carry no MarshalAs
        /// attribute, so they use the runtime's default string marshaling for platform invoke
        /// instead of AnsiBStr.
        /// </summary>
        [DllImport("GERSAT.dll")]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoDeAtivacao);

        /// <summary>
        /// The AnsiBStr parameters are passed as length-prefixed single-byte strings; the integer
        /// arguments go by value, and the subcommand and UF code are not checked at this level.
        /// </summary>
        [DllImport("GERSAT.dll")]
        public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string CNPJ, int cUF);

        [DllImport("GERSAT.dll")]
        public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string dadosVenda);

        [DllImport("GERSAT.dll")]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        /// <summary>
        /// Argument order must match the native export exactly, since P/Invoke binds by position;
        /// swapping chave and dadosCancelamento would still compile but send each value in the
        /// other's slot.
        /// </summary>
        [DllImport("GERSAT.dll")]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string chave, [MarshalAs(UnmanagedType.AnsiBStr)]string dadosCancelamento);

        [DllImport("GERSAT.dll")]
        public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)]string assinaturaCNPJ);

        [DllImport("GERSAT.dll")]
        public static extern IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string dadosConfiguracao);

        [DllImport("GERSAT.dll")]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)]string certificado);

        [DllImport("GERSAT.dll")]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);

        [DllImport("GERSAT.dll")]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);

        [DllImport("GERSAT.dll")]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);

        [DllImport("GERSAT.dll")]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);

        [DllImport("GERSAT.dll")]
        public static extern IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);
        #endregion
    }
}
