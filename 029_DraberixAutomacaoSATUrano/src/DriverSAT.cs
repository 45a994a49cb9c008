/*
 * Declares the native entry points of sat.dll for the Urano driver as static P/Invoke methods, and
 * UranoSAT forwards each of its overrides to one of them. Each takes the session number first, and
 * most take the activation code next. All return an IntPtr straight from the native call without
 * reading it. The library is loaded on the first call, so a missing sat.dll shows up then as a
 * DllNotFoundException, not at startup.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.SAT.Urano
{
    /// <summary>
    /// Internal, so callers outside the assembly go through UranoSAT rather than these raw imports.
    /// </summary>
    internal sealed class DriverSAT
    {
        /// <summary>
        /// No EntryPoint is given, so each import binds to the native export whose name equals the
        /// method name; renaming a method here changes which export is looked up.
        /// </summary>
        [DllImport(@"sat.dll")]
        public static extern IntPtr ConsultarSAT(Int32 numeroSessao);

        /// <summary>
        /// AnsiBStr passes the string as a length-prefixed BSTR of single-byte characters, as for
        /// every string parameter in this class except those of EnviarDadosVenda.
        /// </summary>
        [DllImport(@"sat.dll")]
        public static extern IntPtr ConsultarStatusOperacional(Int32 numeroSessao,
        [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao);

        /// <summary>
        /// subComando and cUF go across as plain 32-bit integers, with no validation on this side.
        /// </summary>
        [DllImport("sat.dll")]
        public static extern IntPtr AtivarSAT(Int32 numeroSessao,
                                      Int32 subComando,
                                      [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao,
                                      [MarshalAs(UnmanagedType.AnsiBStr)] String CNPJ,
                                      Int32 cUF);

        [DllImport("sat.dll")]
        public static extern IntPtr TesteFimAFim(Int32 numeroSessao,
                                         [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao,
                                         [MarshalAs(UnmanagedType.AnsiBStr)] String dadosVenda);

        /// <summary>
        /// These two strings carry no MarshalAs, so they use the default for DllImport without a
        /// CharSet: a null-terminated ANSI string, not the AnsiBStr the other imports use.
        /// </summary>
        [DllImport("sat.dll")]
        public static extern IntPtr EnviarDadosVenda(Int32 numeroSessao,
                                             String codigoDeAtivacao,
                                             String dadosVenda);

        [DllImport("sat.dll")]
        public static extern IntPtr CancelarUltimaVenda(Int32 numeroSessao,
                                                [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao,
                                                [MarshalAs(UnmanagedType.AnsiBStr)] String chave,
                                                [MarshalAs(UnmanagedType.AnsiBStr)] String dadosCancelamento);

        [DllImport("sat.dll")]
        public static extern IntPtr AssociarAssinatura(Int32 numeroSessao,
                                               [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao,
                                               [MarshalAs(UnmanagedType.AnsiBStr)] String CNPJ,
                                               [MarshalAs(UnmanagedType.AnsiBStr)] String assinaturaCNPJ);

        /// <summary>
        /// Configurar a Rede
        /// </summary>
        /// <param name="numeroSessao">numeroSessao</param>
        /// <param name="codigoDeAtivacao">codigoDeAtivacao</param>
        /// <param name="dadosConfiguracao">dadosConfiguracao</param>
        [DllImport("sat.dll")]
        public static extern IntPtr ConfigurarInterfaceDeRede(Int32 numeroSessao,
                                                      [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao,
                                                      [MarshalAs(UnmanagedType.AnsiBStr)] String dadosConfiguracao);

        [DllImport("sat.dll")]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(Int32 numeroSessao,
                                                          [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao,
                                                          [MarshalAs(UnmanagedType.AnsiBStr)] String certificado);

        /// <summary>
        /// Blocking and unblocking are separate exports that take the same two arguments.
        /// </summary>
        [DllImport("sat.dll")]
        public static extern IntPtr BloquearSAT(Int32 numeroSessao,
                                        [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao);

        [DllImport("sat.dll")]
        public static extern IntPtr DesbloquearSAT(Int32 numeroSessao,
                                           [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao);

        [DllImport("sat.dll")]
        public static extern IntPtr ExtrairLogs(Int32 numeroSessao,
                                        [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao);

        [DllImport("sat.dll")]
        public static extern IntPtr AtualizarSoftwareSAT(Int32 numeroSessao,
                                                 [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao);

        [DllImport("sat.dll")]
        public static extern IntPtr ConsultarUltimaSessaoFiscal(Int32 numeroSessao,
                                                        [MarshalAs(UnmanagedType.AnsiBStr)] String codigoDeAtivacao);
    }
}
