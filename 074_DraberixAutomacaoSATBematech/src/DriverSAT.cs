/*
 * Declares BemaSAT32.dll's entry points as static P/Invoke methods that BematechSAT forwards to.
 * Each one takes a session number and returns the library's raw pointer. The runtime loads the
 * library on the first call to any of them and binds each entry point by method name when that
 * method is first used.
 */
using System;
using System.Runtime.InteropServices;

// Esta classe importa todas as funcoes disponiveis na Dll do fabricante (BemaSAT32.dll)
// Caso seja disponibilizadas novas funcionalidades na Dll, em nova versao,
// estas devem ter seu "import" aqui.

namespace Draberix.Automacao.SAT.Bematech
{
    internal sealed class DriverSAT
    {
        #region Funções Basicas

        /// <summary>
        /// No CharSet or calling convention is given, so the defaults apply. The runtime looks up
        /// the export by the method name, also trying an A-suffixed form under the ANSI default. A
        /// missing export throws EntryPointNotFoundException on first call.
        /// </summary>
        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr ConsultarSAT(Int32 numeroSessao);

        /// <summary>
        /// For each call, AnsiBStr makes the marshaller allocate a length-prefixed ANSI BSTR from
        /// the managed string and release it afterwards.
        /// </summary>
        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr ConsultarStatusOperacional(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao);

        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr AtivarSAT(Int32 numeroSessao, Int32 subComando, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String CNPJ, Int32 cUF);

        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr TesteFimAFim(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String dadosVenda);

        /// <summary>
        /// Unlike its neighbours, this declaration has no MarshalAs, so both strings are sent as
        /// null-terminated ANSI character pointers.
        /// </summary>
        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr EnviarDadosVenda(Int32 numeroSessao, String codigoDeAtivacao, String dadosVenda);

        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr CancelarUltimaVenda(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String chave, [MarshalAs(UnmanagedType.AnsiBStr)] String dadosCancelamento);

        #endregion

        #region Funções Opcionais

        /// <summary>
        /// These are bound lazily like the basic ones. If the library lacks one of them, only calls
        /// to that method fail.
        /// </summary>
        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr AssociarAssinatura(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)] String assinaturaCNPJ);

        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr ConfigurarInterfaceDeRede(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String dadosConfiguracao);

        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] String certificado);

        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr BloquearSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao);

        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr DesbloquearSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao);

        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr ExtrairLogs(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao);

        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr AtualizarSoftwareSAT(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao);

        /// <summary>
        /// The IntPtr result is handed back without copying or freeing the memory it points to.
        /// </summary>
        [DllImport("BemaSAT32.dll")]
        public static extern IntPtr ConsultarUltimaSessaoFiscal(Int32 numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao);

        #endregion
    }
}
