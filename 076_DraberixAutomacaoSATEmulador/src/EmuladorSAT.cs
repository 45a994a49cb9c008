/*
 * Implements the SAT operations for the emulator by forwarding almost every call unchanged to the
 * matching DriverSAT import, so each result is the native library's own pointer. Constructing an
 * instance records the manufacturer in the shared SAT.Fabricante value. The file checks go through
 * helpers of the SAT base class, using the file name held in dll. Network configuration and
 * certificate submission never reach native code and answer with IntPtr.Zero. The session number
 * and activation code are neither checked nor stored here; they only travel on to the library.
 */
namespace Draberix.Automacao.SAT.Emulador
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;

    public class EmuladorSAT : SAT, ISAT
    {
        /// <summary>
        /// Both the DllImport attributes in DriverSAT and the existence and version checks below
        /// use this value, so it decides which file is loaded and which file is inspected.
        /// </summary>
        public const string dll = "SAT.dll";

        // Para verificar a existência destas dlls, caso contrário falha a operação
        private List<string> dlls_dependencias = new List<string>();
        
        /// <summary>
        /// Fabricante is reached through the type name SAT, so it is shared by all instances, and
        /// the value visible is the one set by the latest constructor that ran.
        /// </summary>
        public EmuladorSAT()
        {
            SAT.Fabricante = "Emulador";
        }

        public override RetornoSAT VerificaDllFabricante()
       {            
            // No entries are ever added to dlls_dependencias in this class, so the check receives
            // an empty list of extra files alongside the main library name.
            RetornoSAT retornoSAT = this.VerificarDlls(EmuladorSAT.dll, this.dlls_dependencias);            
            return retornoSAT;
        }

        public override RetornoSAT LeVersaoDLL(out string versaoDll)
        {
            // Both the status and the out value come from the base helper reading the file named
            // by dll.
            RetornoSAT retornoSAT = this.LerVersaoDLL(EmuladorSAT.dll, out versaoDll);
            
            return retornoSAT;
        }

        public override IntPtr ConsultarSAT(int numeroSessao)
        {
            // A plain pass-through with no session bookkeeping or error translation, so a failure
            // inside the library reaches the caller only as whatever pointer it returns.
            IntPtr retorno = DriverSAT.ConsultarSAT(numeroSessao);
            
            return retorno;
        }

        public override IntPtr ConsultarStatusOperacional(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            IntPtr retorno = DriverSAT.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao);

            return retorno;
        }

        public override IntPtr AtivarSAT(
            int numeroSessao, 
            int subComando, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, 
            int cUF)
        {
            IntPtr retorno = DriverSAT.AtivarSAT(numeroSessao, subComando, codigoDeAtivacao, CNPJ, cUF);
            
            return retorno;
        }
        
        public override IntPtr TesteFimAFim(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda)
        {
            IntPtr retorno = DriverSAT.TesteFimAFim(numeroSessao, codigoDeAtivacao, dadosVenda);

            return retorno;
        }
        
        /// <summary>
        /// This override carries no MarshalAs attributes, unlike its neighbours. That makes no
        /// difference, because marshaling is set by the DriverSAT declaration it calls.
        /// </summary>
        public override IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda)
        {
            IntPtr retorno = DriverSAT.EnviarDadosVenda(numeroSessao, codigoDeAtivacao, dadosVenda);
            
            return retorno;
        }

        public override IntPtr CancelarUltimaVenda(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string chave, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento)
        {
            IntPtr retorno = DriverSAT.CancelarUltimaVenda(numeroSessao, codigoDeAtivacao, chave, dadosCancelamento);

            return retorno;
        }

        public override IntPtr AssociarAssinatura(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ,
            [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCNPJ)
        {
            IntPtr retorno = DriverSAT.AssociarAssinatura(numeroSessao, codigoDeAtivacao, CNPJ, assinaturaCNPJ);

            return retorno;
        }

        public override IntPtr ConfigurarInterfaceDeRede(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao)
        {
            // Returns a null pointer without calling the library, so callers must expect
            // IntPtr.Zero here and must not read through it.
            IntPtr retorno = IntPtr.Zero;
            return retorno;
        }

        public override IntPtr ComunicarCertificadoICPBRASIL(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string certificado)
        {
            // Like the network configuration call, nothing is sent to the library, and the result
            // is always IntPtr.Zero.
            IntPtr retorno = IntPtr.Zero;
            return retorno;
        }

        public override IntPtr BloquearSAT(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            IntPtr retorno = DriverSAT.BloquearSAT(numeroSessao, codigoDeAtivacao);

            return retorno;
        }

        public override IntPtr DesbloquearSAT(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            IntPtr retorno = DriverSAT.DesbloquearSAT(numeroSessao, codigoDeAtivacao);

            return retorno;
        }
        
        public override IntPtr ExtrairLogs(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            IntPtr retorno = DriverSAT.ExtrairLogs(numeroSessao, codigoDeAtivacao);

            return retorno;
        }
        public override IntPtr AtualizarSoftwareSAT(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            // Forwarded like the other commands, with the session number and activation code
            // passed through unchanged.
            IntPtr retorno = DriverSAT.AtualizarSoftwareSAT(numeroSessao, codigoDeAtivacao);

            return retorno;
        }
    }
}
