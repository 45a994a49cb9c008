using System;
using Draberix.Automacao.SAT;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.SAT.SwedaII
{
    /// <summary>
    /// Platform Invoke declarations for the native SATDLL.dll driver. Windows looks the library up
    /// the first time any of these methods is called, not when the class loads. A missing file
    /// therefore shows up at that call as DllNotFoundException, and a missing export as
    /// EntryPointNotFoundException. Each EntryPoint names its export explicitly, so a C# method can
    /// be renamed freely, but the string must keep matching the export. Parameters marked AnsiBStr
    /// are passed as ANSI BSTRs built for the call. The strings of EnviarDadosVenda carry no
    /// attribute, so they use the default DllImport marshalling, a null-terminated ANSI buffer.
    /// Every method returns a raw IntPtr rather than a string, and the marshaller neither copies
    /// nor frees the text it points to, so the caller has to read it. numeroSessao is passed
    /// through as given, and nothing here generates or checks it. The first region holds the
    /// commands listed as depending on the tax authority, and the second those listed as
    /// independent of it.
    /// </summary>
    public class DriverSAT
    {
        #region Comandos Dependentes do Fisco

        /// <summary>
        /// Retorna informações de status do equipamento SAT.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "ConsultarSAT")]
        public static extern IntPtr ConsultarSAT(int numeroSessao);
        /// <summary>
        /// Consulta o status do equipamento SAT.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "ConsultarStatusOperacional")]
        public static extern IntPtr ConsultarStatusOperacional(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao
            );

        /// <summary>
        /// Método responsável para o ajuste de data e demais configurações necessárias para o pleno funcionamento do equipamento SAT.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "AtivarSAT")]
        public static extern IntPtr AtivarSAT(
            int numeroSessao,
            int subComando,
            [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string CNPJ,
            int cUF
            );

        /// <summary>
        /// Com esta funcionalidade podemos testar tanto a comunicação com o equipamento SAT, validando o certificado de segurança, quanto a transmissão dos dados (XML) até a SEFAZ Autorizadora.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "TesteFimAFim")]
        public static extern IntPtr TesteFimAFim(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string dadosVenda
            );

        /// <summary>
        /// Esta funcionalidade realiza o envio dos dados do cupom fiscal eletrônico (CFe), que passará pelas validações.
        /// O equipamento SAT envia os dados para a SEFAZ autorizadora, retornando o número de sessão (mesmo número retornado na função), o código de retorno (cStat) e a mensagem de retorno (xMotivo).
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "EnviarDadosVenda")]
        public static extern IntPtr EnviarDadosVenda(
            int numeroSessao,
            string codigoDeAtivacao,
            string dadosVenda);

        /// <summary>
        /// Cancela a ultima venda no SAT.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "CancelarUltimaVenda")]
        public static extern IntPtr CancelarUltimaVenda(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string chave,
            [MarshalAs(UnmanagedType.AnsiBStr)]string dadosCancelamento
            );

        /// <summary>
        /// Método responsável pela associar a assinatura do AC ao equipamento SAT.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "AssociarAssinatura")]
        public static extern IntPtr AssociarAssinatura(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string CNPJ,
            [MarshalAs(UnmanagedType.AnsiBStr)]string assinaturaCNPJ);

        /// <summary>
        /// Método responsável pela configurar a interface de comunicação do equipamento SAT-CFe.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "ConfigurarInterfaceDeRede")]
        public static extern IntPtr ConfigurarInterfaceDeRede(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string dadosConfiguracao);

        /// <summary>
        /// Método responsável por enviar o certificado ICP-Brasil ao equipamento SAT-CFe.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "ComunicarCertificadoICPBRASIL")]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string certificado);

        #endregion

        #region Comandos Independentes do Fisco

        /// <summary>
        /// Método que bloqueia equipamento SAT-CFe, o que faz com que o equipamento permita somente a execução a inutilização de papel e a extração de logs de operação e de auditoria em modos* de emergência. Este comando pode ser desbloqueado.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "BloquearSAT")]
        public static extern IntPtr BloquearSAT(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);

        /// <summary>
        /// Método que reverte o estado operacional do SAT compartilhado para ativo.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "DesbloquearSAT")]
        public static extern IntPtr DesbloquearSAT(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);


        /// <summary>
        /// Comando responsável por extrair os arquivos de logs gerados pelo SAT (AUX, CMD e tabela AUX).
        /// Estes logs servem para identificar falhas e problemas de comunicação com o SAT, facilitando assim a identificação e correção de falhas de local e falhas comunicação com o SAT.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "ExtrairLogs")]
        public static extern IntPtr ExtrairLogs(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);

        /// <summary>
        /// Busca atualizações de software (e, eventualmente, de outros componentes do SAT-CF-e) no servidor da Contribuinte e as instala no SAT-CF-e.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "AtualizarSoftwareSAT")]
        public static extern IntPtr AtualizarSoftwareSAT(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);

        /// <summary>
        /// É uma forma de consultar os dados de SAT-CF-e de sessões anteriores emitidas nos últimos 30 dias, caso os dados não tenham sido recebidos pelo ACT da Fazenda dentro do prazo de até 5 minutos.
        /// </summary>
        [DllImport("SATDLL.dll", EntryPoint = "ConsultarUltimaSessaoFiscal")]
        public static extern IntPtr ConsultarUltimaSessaoFiscal(
            int numeroSessao,
           [MarshalAs(UnmanagedType.AnsiBStr)]string codigoDeAtivacao);


        #endregion
    }
}
