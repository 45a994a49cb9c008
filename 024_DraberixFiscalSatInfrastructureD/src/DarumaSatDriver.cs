using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Daruma
{
    /// <summary>
    /// Classe de acesso ao controle do SAT via DLL da Daruma
    /// </summary>
    sealed class DarumaSatDriver
    {
        /// <summary>
        /// O método ConsultarSAT realiza a pesquisa do equipamento SAT para validar se o mesmo esta apto para receber os comandos.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "ConsultarSAT")]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        /// <summary>
        /// O método ConsultarStatusOperacional efetua a consulta do equipamento SAT para obter o seu estado operacional.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "ConsultarStatusOperacional")]
        public static extern IntPtr ConsultarStatusOperacional
            (int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// O método AtivarSAT realiza a ativação do equipamento SAT.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "AtivarSAT")]
        public static extern IntPtr AtivarSAT
            (int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao,
                [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf);

        /// <summary>
        /// O método TesteFimAFim realizar o teste de emissão de um cupom fiscal.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "TesteFimAFim")]
        public static extern IntPtr TesteFimAFim
            (int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao,
                [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        /// <summary>
        /// O método EnviarDadosVenda realiza a venda de produto/serviço.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "EnviarDadosVenda")]
        public static extern IntPtr EnviarDadosVenda
            (int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        /// <summary>
        /// O método CancelarUltimaVenda realiza o cancelamento da última venda de produtos/serviços realizada.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "CancelarUltimaVenda")]
        public static extern IntPtr CancelarUltimaVenda
            (int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao,
                [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);

        /// <summary>
        /// O método AssociarAssinatura realiza o associamento do software básico ao código de terceiros do fabricante do software básico.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "AssociarAssinatura")]
        public static extern IntPtr AssociarAssinatura
            (int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao,
                [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCnpj);

        /// <summary>
        /// O método ConfigurarInterfaceDeRede realiza o encode na string com os dados de configuração e realiza a configuração de rede do SAT.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "ConfigurarInterfaceDeRede")]
        public static extern IntPtr ConfigurarInterfaceDeRede
            (int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao,
                [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao);

        /// <summary>
        /// O método ComunicarCertificadoICPBRASIL realiza a função de comunicar o certificado digital ao equipamento SAT.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "ComunicarCertificadoICPBRASIL")]
        public static extern IntPtr ComunicarCertificadoICPBRASIL
            (int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao,
                [MarshalAs(UnmanagedType.AnsiBStr)] string certificado);

        /// <summary>
        /// O método BloquearSAT realiza o bloqueio do equipamento SAT.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "BloquearSAT")]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// O método DesbloquearSAT realiza o desbloqueio do equipamento SAT.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "DesbloquearSAT")]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// O método ExtrairLogs viabiliza a recuperação dos logs de operação e comunicação do SAT.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "ExtrairLogs")]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// O método AtualizarSoftwareSAT realiza a atualização da versão firmware do SAT.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\Daruma\\dllsat.dll", EntryPoint = "AtualizarSoftwareSAT")]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
