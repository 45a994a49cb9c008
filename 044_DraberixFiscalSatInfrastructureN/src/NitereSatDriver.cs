using System;
using System.Runtime.InteropServices;
namespace Draberix.Fiscal.Sat.Infrastructure.Nitere
{
    public class NitereSatDriver
    {
        /// <summary>
        /// Função de Retorno simplificado do status operacional do equipamento SAT.
        /// </summary>
        /// <param name="numeroSessao">Número aleatório, gerado pelo aplicativo comercial, deve ser usado pelo equipamento como identificador da sessão.</param>
        /// <returns>Retorna uma sequencia de campos concatenados, separados pelo caracter pipe ("|"), conforme Especificação Técnica</returns>
        [DllImport(@"\Drivers\Sat\Nitere\dllsat.dll")]
        public static extern IntPtr  ConsultarSAT(
            int numeroSessao);


        /// <summary>
        /// Função para retornar os dados do Status Operacional do SAT
        /// </summary>
        /// <param name="numeroSessao">Número aleatório, gerado pelo aplicativo comercial, deve ser usado pelo equipamento como identificador da sessão.</param>
        /// <param name="codigoDeAtivacao">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        /// <returns>Retorna uma sequencia de campos concatenados, separados pelo caracter pipe ("|"), conforme Especificação Técnica</returns>
        [DllImport(@"\Drivers\Sat\Nitere\dllsat.dll")]
        public static extern IntPtr  ConsultarStatusOperacional(
            int   numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string codigoDeAtivacao);


        /// <summary>
        /// Comando de ativação do SAT. Deve ser executado uma vez no início da operação do SAT junto com a SEFAZ e para cada desbloqueio efetuado junto à SEFAZ. Com este comando o aplicativo comercial envia para ser armazenado dentro do SAT o Código de Ativação de 8 dígitos escolhido pelo contribuinte e cuja responsabilidade de guarda é do usuário, além do CNPJ do estabelecimento conforme associado na SEFAZ.
        ///
        /// Somente deve ser reexecutado esse comando na tentativa de associar o SAT ao aplicativo comercial novamente quando o SAT estiver bloqueado por falta de comunicação por tempo maior que o indicado na SEFAZ ou pelo comando de bloqueio.
        ///
        /// Somente é possível alterar o CNPJ de associação se a comunicação estiver bloqueada.
        /// </summary>
        /// <param name="numeroSessao">Número aleatório, gerado pelo aplicativo comercial, deve ser usado pelo equipamento como identificador da sessão.</param>
        /// <param name="codigoDeAtivacao">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        /// <param name="subComando">Valor fixado como 1 na NT SAT-002/2019.</param>
        /// <param name="cnpj">CNPJ do contribuinte usuário do SAT, conforme cadastrado junto à SEFAZ (somente números).</param>
        /// <param name="cUf">Código da Unidade Federada onde o SAT ficará instalado. Utilizado o código numérico do IBGE. Para o Distrito Federal deve ser utilizado o código 53. A lista de códigos válidos está no anexo I do documento atualizado da Especificação de Desenvolvimento do Equipamento SAT - SAT.ED.E.01.</param>
        [DllImport(@"\Drivers\Sat\Nitere\dllsat.dll")]
        public static extern IntPtr AtivarSAT(
            int numeroSessao,
            int subComando,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string cnpj,
            int cUf);



        /// <summary>
        /// Função para emissão de cupom de venda e cancelamento a partir de um XML gerado pelo aplicativo comercial.
        /// A função testa qualquer documento, ou seja, se o XML não estiver assinado ou com a assinatura inválida, a assinatura é incluída. Caso a assinatura esteja válida, mantém-se a assinatura recebida.
        /// </summary>
        /// <param name="numeroSessao">Número aleatório, gerado pelo aplicativo comercial, deve ser usado pelo equipamento como identificador da sessão.</param>
        /// <param name="codigoDeAtivacao">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        /// <param name="dadosVenda">Arquivo XML de cupom de venda ou cancelamento padrão SAT</param>
        [DllImport(@"\Drivers\Sat\Nitere\dllsat.dll")]
        public static extern IntPtr TesteFimAFim(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string dadosVenda);



        /// <summary>
        /// Função para emissão de cupom de venda a partir de um XML gerado pelo aplicativo comercial. Nesta opção a assinatura é obrigatória, devendo o aplicativo comercial gerá-la e passá-la no arquivo XML.
        /// </summary>
        /// <param name="numeroSessao">Número aleatório, gerado pelo aplicativo comercial, deve ser usado pelo equipamento como identificador da sessão.</param>
        /// <param name="codigoDeAtivacao">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        /// <param name="dadosVenda">Arquivo XML de cupom de venda padrão SAT</param>
        [DllImport(@"\Drivers\Sat\Nitere\dllsat.dll")]
        public static extern IntPtr EnviarDadosVenda(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string dadosVenda);



        /// <summary>
        /// Função para cancelar a última venda a partir do envio do arquivo XML de cancelamento gerado pelo aplicativo comercial e chave da venda, possibilitando que estes aplicativos enviem documentos SAT.
        /// </summary>
        /// <param name="numeroSessao">Número aleatório, gerado pelo aplicativo comercial, deve ser usado pelo equipamento como identificador da sessão.</param>
        /// <param name="codigoDeAtivacao">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        /// <param name="chave">Chave de acesso do cupom de venda. Se a chave não corresponde a última venda é rejeitado o cancelamento.</param>
        /// <param name="dadosCancelamento">Arquivo XML de cupom de cancelamento padrão SAT.</param>
        [DllImport(@"\Drivers\Sat\Nitere\dllsat.dll")]
        public static extern IntPtr CancelarUltimaVenda(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string chave,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string dadosCancelamento);



        /// <summary>
        /// Função para educar os documentos enviados pelo SAT com a assinatura do aplicativo comercial.
        /// </summary>
        /// <param name="numeroSessao">Número aleatório, gerado pelo aplicativo comercial, deve ser usado pelo equipamento como identificador da sessão.</param>
        /// <param name="codigoDeAtivacao">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        /// <param name="cnpj">CNPJ do contribuinte usuário do SAT, conforme cadastrado junto à SEFAZ (somente números).</param>
        /// <param name="assinaturaCnpj">CNPJ do aplicativo comercial (somente números)
        /// 
        /// AC assinada com o certificado privado nas 172 posições onde estão armazenados os bytes do código de ativação na posição 45 até a 216.
        /// </param>
        [DllImport(@"\Drivers\Sat\Nitere\dllsat.dll")]
        public static extern IntPtr  AssociarAssinatura(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string cnpj,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string assinaturaCnpj);



        /// <summary>
        /// Função para bloquear o equipamento SAT, impedindo que realize vendas e cancelamentos.
        /// </summary>
        /// <param name="numeroSessao">Número aleatório, gerado pelo aplicativo comercial, deve ser usado pelo equipamento como identificador da sessão.</param>
        /// <param name="codigoDeAtivacao">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        [DllImport(@"\Drivers\Sat\Nitere\dllsat.dll")]
        public static extern IntPtr  BloquearSAT(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string codigoDeAtivacao);


        /// <summary>
        /// Função para desbloquear o equipamento SAT, permitindo que realize vendas e cancelamentos.
        /// </summary>
        /// <param name="numeroSessao">Número aleatório, gerado pelo aplicativo comercial, deve ser usado pelo equipamento como identificador da sessão.</param>
        /// <param name="codigoDeAtivacao">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        [DllImport(@"\Drivers\Sat\Nitere\dllsat.dll")]
        public static extern IntPtr  DesbloquearSAT(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string codigoDeAtivacao);



        /// <summary>
        /// Função para extrair os logs de funcionamento do equipamento SAT para apoio à manutenção.
        /// </summary>
        /// <param name="numeroSessao">Número aleatório, gerado pelo aplicativo comercial, deve ser usado pelo equipamento como identificador da sessão.</param>
        /// <param name="codigoDeAtivacao">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        [DllImport(@"\Drivers\Sat\Nitere\dllsat.dll")]
        public static extern IntPtr  ExtrairLogs(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string codigoDeAtivacao);


        /// <summary>
        /// Função para para baixar e atualizar a versão do Software de um equipamento ortodoxo.
        /// </summary>
        /// <param name="numeroSessao">Número aleatório, gerado pelo aplicativo comercial, deve ser usado pelo equipamento como identificador da sessão.</param>
        /// <param name="codigoDeAtivacao">Código de ativação do SAT, definido pelo contribuinte na associação do SAT com o aplicativo comercial</param>
        [DllImport(@"\Drivers\Sat\Nitere\dllsat.dll")]
        public static extern IntPtr  AtualizarSoftwareSAT(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)]
            string codigoDeAtivacao);

    }
}
