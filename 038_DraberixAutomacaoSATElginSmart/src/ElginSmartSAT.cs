using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.ExceptionServices;

namespace Draberix.Automacao.SAT.ElginSmart
{
    /**
    * Native entry points of the SAT driver.
    */

    internal sealed class DriverSAT
    {
        /**
         * This method is sent to retrieve the status of SAT Equipment Elgin.
         * param4 numeroSessao: Parameter enabling a SAT Equipment can be triggered with multiple applications.
         * returns status_sat: Returns the status of validation of the SAT application.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        /**
         * This method is sent to retrieve the operational status of the SAT Equipment.
         * param numeroSessao: Parameter enabling a SAT Equipment can be triggered with multiple applications.
         * param codigoDeAtivacao: The activation code of the device is called signature access code.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /**
         *  Método que comanda o equipamento SAT para início do funcionamento e conexão com os demais softwares da SEFAZ. 
         * Este é o primeiro método que deve ser executado para o reconhecimento do equipamento SAT.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param subComando: O subcomando desse método será sempre (1) para ativação do equipamento.
         * param CNPJ: O CNPJ da empresa desenvolvedora da aplicação.Para a aprovação nos testes de homologação só 
         * serão permitidos CNPJs cadastrados no projeto.
         * param cUF: deve ser preenchido com o codigo da UF. da Secretaria da Fazenda.
         * return Retorna um XML com a mensagem de ativação do equipamento.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, int cUF);

        /**
         * Método é comandado para simular uma transação financeira de ponta a ponta. É muito utilizado nos testes em campo.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param dadosVenda: XML com os dados de venda
         * return Retorna o XML com a venda de teste.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        /**
         * Método é comandado para emissão do cupom fiscal eletrônico(CF-e), enviado os dados da venda para o equipamento SAT.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param dadosVenda: XML com os dados de venda.
         * return Retorna o XML CF-e de venda.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        /**
         * Método é comandado para cancelar a ultima venda efetuada.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param chave: O argumento de chave é a chave de acesso no formato da SEFAZ que contém o
         * número do CF-e que vai ser cancelado e a assinatura do mesmo.
         * param dadosCancelamento: O parâmetro contém um arquivo XML com os tributos do CF-e que vai ser cancelado.
         * return Retorna o XML com a mensagem de cancelamento.
         * A diferença da mensagem de cancelamento para o de venda é não ter a formalidade CFe no inicio da mensagem.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);


        /**
         * Método é comandado para enviar o codigo de ativação e o CNPJ da empresa desenvolvedora da aplicação.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param CNPJ: O CNPJ da empresa desenvolvedora da aplicação.Para a aprovação nos testes de homologação só 
         * serão permitidos CNPJs cadastrados no projeto.
         * param assinaturaCNPJ: Assinatura digital do CNPJ do pdv utilizando o certificado ICP-Brasil do equipamento.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCNPJ);

        /**
         * Método é comandado para alterar as configurações da rede o equipamento SAT. 
         * O XML dos dadosConfiguracao são passados integralmente de forma a possibilitar todas as alterações previstas.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param dadosConfiguracao: Dados de configuração do EVP
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao);

        /**
         * Método é comandado para enviar o certificado do ICP-Brasil para o equipamento SAT. O CNPJ presente
         * no certificado será utilizado como a identificação do emissor dos cupons fiscais.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param certificado: Certificado da empresa.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string certificado);

        /**
         * Método é comandado para bloquear um equipamento SAT. O método recebe como argumentos os parâmetros 
         * relacionados abaixo.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /**
         * Método é comandado para desbloquear um equipamento SAT. O método recebe como argumentos os parâmetros 
         * relacionados abaixo.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /**
         * Método é comandado para extrair logs de funcionamento do equipamento SAT.O método recebe como argumentos os 
         * parâmetros relacionados abaixo.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /**
         * Método é comandado para atualizar o software básico SAT. Não é conveniente a execução desse procedimento 
         * originado do PDV. O know-how de aplicação desenvolvido pela área de SAT da elgin foi mantido fechado nas 
         * seções do firmware, para com isso garantir velocidade de liberação dos atualizadores.
         * Não havendo Obrigatoriedade da Equipe T.I ELGIN comunicar formalmente a equipe de T.I da Secretaria da 
         * Fazenda quando liberar uma versão ou atualizador do produto SAT ELGIN, fica a responsabilidade do desenvolvedo 
         * da aplicação verificar as atualizações recentes em que contemplam criticidade. O método recebe como argumentos 
         * os parâmetros relacionados abaixo.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /**
         * Método é comandado para retornar o arquivo XML contendo total da ultima sessão fiscal e sua assinatura.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         */
        [DllImport("dllsat.dll")]
        public static extern IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

    }

    /**
     * Implements the <see cref="ISAT"/> SAT Elgin interface
    */
    public class ElginSmartSAT : SAT, ISAT
    {
          
        //********************************************************************
        // Attributes
        //********************************************************************

        /**
         * SAT Driver name
         */
        public const string dll = "dllsat.dll";

        /**
         * List with all SAT real driver depedencies.
         */
        List<string> dlls_dependencias = new List<string>();


        //********************************************************************
        // Constructors
        //********************************************************************
        public ElginSmartSAT()
            : base()
        {
            // Fabricante is reached through the SAT type, so it is one value shared by every
            // instance in the process. Each construction of this class writes "ElginSmart" into it
            // again, and whatever is written to it afterwards is seen by all instances.
            SAT.Fabricante = "ElginSmart";
        }


        //********************************************************************
        // SAT - Methods
        //********************************************************************
        /**
         * Checks all dlls that compose the SAT driver. Sets all driver constraints.
         */ 
        public override RetornoSAT VerificaDllFabricante()
        {
            // Because the driver entries are bound only by file name, a missing dllsat.dll, or one
            // built for the other bitness, only raises an exception (DllNotFoundException or
            // BadImageFormatException) at the first DriverSAT call, not when this class is
            // constructed. The check gets the same file name the DllImport attributes load, plus
            // dlls_dependencias, to which nothing in this class adds entries.
            RetornoSAT retorno = base.VerificarDlls(dll, dlls_dependencias);
            return retorno;
        }


        /**
         * Returns the SAT driver version.
         * param versaoDll: Return the version fo the SAT driver.
         */
        public override RetornoSAT LeVersaoDLL(out string versaoDll)
        {
            // versaoDll is an out parameter, so it is assigned by the base call on every return
            // path. The version is taken from the same file name the DllImport attributes load.
            RetornoSAT retorno = base.LerVersaoDLL(dll, out versaoDll);
            return retorno;
        }

        /**
         * This method is sent to retrieve the status of SAT Equipment Elgin.
         * param numeroSessao: Parameter enabling a SAT Equipment can be triggered with multiple applications.
         * returns status_sat: Returns the status of validation of the SAT application.
         */
        public override IntPtr ConsultarSAT(int numeroSessao)
        {
            // Each DriverSAT method is bound by its own name, with no EntryPoint, so renaming one
            // changes the export the runtime looks for in dllsat.dll. The default Winapi calling
            // convention applies to every entry. The driver's IntPtr comes back untouched. Turning
            // it into text and handling the lifetime of the memory behind it are left to the
            // caller, and nothing in this class ever frees it.
            return DriverSAT.ConsultarSAT(numeroSessao);
        }

        /**
         * This method is sent to retrieve the operational status of the SAT Equipment.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         */
        public override IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            // What the driver receives is fixed by the DriverSAT declaration, an ANSI BSTR built
            // for the duration of the call. The MarshalAs attribute on this override's parameter
            // plays no part in that, since this is a plain managed call. A null codigoDeAtivacao
            // is passed on as a null pointer.
            return DriverSAT.ConsultarStatusOperacional(numeroSessao, codigoDeAtivacao);
        }


        /**
         * Método comanda o equipamento SAT para início do funcionamento e conexão com os demais softwares da SEFAZ. 
         * Este é o primeiro método que deve ser executado para o reconhecimento do equipamento SAT.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param subComando: O subcomando desse método será sempre (1) para ativação do equipamento.
         * param CNPJ: O CNPJ da empresa desenvolvedora da aplicação.Para a aprovação nos testes de homologação só 
         * serão permitidos CNPJs cadastrados no projeto.
         * param cUF: Deve ser preenchido com o codigo da UF. da Secretaria da Fazenda.
         * return Retorna um XML com a mensagem de ativação do equipamento.
         */
        public override IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, int cUF)
        {
            // subComando and cUF go to the driver exactly as given. No check is made here that
            // subComando is 1 or that cUF is a valid code, so any int reaches the driver and only
            // its response tells whether activation succeeded.
            return DriverSAT.AtivarSAT(numeroSessao, subComando, codigoDeAtivacao, CNPJ, cUF);
        }


        /**
         * Método é comandado para simular uma transação financeira de ponta a ponta. É muito utilizado nos testes em campo.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param dadosVenda: XML com os dados de venda
         * return Retorna o XML com a venda de teste.
         */
        public override IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda)
        {
            // dadosVenda is not parsed or validated here. Malformed XML reaches the driver, and
            // only its response reports the problem.
            return DriverSAT.TesteFimAFim(numeroSessao, codigoDeAtivacao, dadosVenda);
        }


        /**
         * Método é comandado para emissão do cupom fiscal eletrônico(CF-e), enviado os dados da venda para o equipamento SAT.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param dadosVenda: XML com os dados de venda.
         * return Retorna o XML CF-e de venda.
         */
        public override IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda)
        {
            // In DriverSAT this is the only entry whose strings carry no MarshalAs attribute, so
            // codigoDeAtivacao and dadosVenda go with the DllImport default for strings, a
            // null-terminated ANSI char pointer, while the other calls send an ANSI BSTR. Editing
            // either declaration changes what the driver receives.
            return DriverSAT.EnviarDadosVenda(numeroSessao, codigoDeAtivacao, dadosVenda);
        }


        /**
         * Método é comandado para cancelar a ultima venda efetuada.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param chave: O argumento de chave é a chave de acesso no formato da SEFAZ que contém o
         * número do CF-e que vai ser cancelado e a assinatura do mesmo.
         * param dadosCancelamento: O parâmetro contém um arquivo XML com os tributos do CF-e que vai ser cancelado.
         * return Retorna o XML com a mensagem de cancelamento.
         * A diferença da mensagem de cancelamento para o de venda é não ter a formalidade CFe no inicio da mensagem.
         */
        public override IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento)
        {
            // chave and dadosCancelamento are passed through unchecked. Nothing here confirms that
            // chave refers to the last sale, so a mismatch can only show up in the driver's
            // response.
            return DriverSAT.CancelarUltimaVenda(numeroSessao, codigoDeAtivacao, chave, dadosCancelamento);
        }

        /**
         * Método é comandado para enviar o codigo de ativação e o CNPJ da empresa desenvolvedora da aplicação.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param CNPJ: O CNPJ da empresa desenvolvedora da aplicação.Para a aprovação nos testes de homologação só 
         * serão permitidos CNPJs cadastrados no projeto.
         * param assinaturaCNPJ: Assinatura digital do CNPJ do pdv utilizando o certificado ICP-Brasil do equipamento.
         */
        public override IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCNPJ)
        {
            // CNPJ and assinaturaCNPJ are sent as text as they stand. Nothing here formats the
            // CNPJ or encodes the signature, so both must already be in the form the driver
            // expects.
            return DriverSAT.AssociarAssinatura(numeroSessao, codigoDeAtivacao, CNPJ, assinaturaCNPJ);
        }

        /**
         * Método é comandado para alterar as configurações da rede o equipamento SAT. 
         * O XML dos dadosConfiguracao são passados integralmente de forma a possibilitar todas as alterações previstas.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param dadosConfiguracao: dados de configuração do EVP
         */
        public override IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao)
        {
            // An empty or null dadosConfiguracao is not intercepted. It reaches the driver as is,
            // and the driver's response decides the outcome.
            return DriverSAT.ConfigurarInterfaceDeRede(numeroSessao, codigoDeAtivacao, dadosConfiguracao);
        }

        /**
         * Método é comandado para enviar o certificado do ICP-Brasil para o equipamento SAT. O CNPJ presente
         * no certificado será utilizado como a identificação do emissor dos cupons fiscais.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         * param certificado: Certificado da empresa.
         */
        public override IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string certificado)
        {
            // certificado is sent as one string. Reading a certificate file or converting it to
            // text has to happen before this call.
            return DriverSAT.ComunicarCertificadoICPBRASIL(numeroSessao, codigoDeAtivacao, certificado);
        }

        /**
         * Método é comandado para bloquear um equipamento SAT. O método recebe como argumentos os parâmetros 
         * relacionados abaixo.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         */
        public override IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            // This class keeps no record of whether the device is blocked. Each call goes straight
            // to the driver, and only the driver's response tells whether the block took effect.
            return DriverSAT.BloquearSAT(numeroSessao, codigoDeAtivacao);
        }

        /**
         * Método é comandado para desbloquear um equipamento SAT. O método recebe como argumentos os parâmetros 
         * relacionados abaixo.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         */
        public override IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            // As with blocking, no state is kept here. Calling this on a device that is not
            // blocked is passed on to the driver like any other request.
            return DriverSAT.DesbloquearSAT(numeroSessao, codigoDeAtivacao);
        }

        /**
         * Método é comandado para extrair logs de funcionamento do equipamento SAT. O método recebe como argumentos os 
         * parâmetros relacionados abaixo.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         */
        public override IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            // The log content comes back through the returned pointer. Its size is not known on
            // this side, so reading it depends entirely on the driver's string format.
            return DriverSAT.ExtrairLogs(numeroSessao, codigoDeAtivacao);
        }

        /**
         * Método é comandado para atualizar o software básico SAT. Não é conveniente a execução desse procedimento 
         * originado do PDV. O know-how de aplicação desenvolvido pela área de SAT da elgin foi mantido fechado nas 
         * seções do firmware, para com isso garantir velocidade de liberação dos atualizadores.
         * Não havendo Obrigatoriedade da Equipe T.I ELGIN comunicar formalmente a equipe de T.I da Secretaria da 
         * Fazenda quando liberar uma versão ou atualizador do produto SAT ELGIN, fica a responsabilidade do desenvolvedo 
         * da aplicação verificar as atualizações recentes em que contemplam criticidade. O método recebe como argumentos 
         * os parâmetros relacionados abaixo.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         */
        public override IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            // The P/Invoke call is synchronous, so the calling thread waits until the driver
            // returns from the whole update. Nothing here limits how long that can take.
            return DriverSAT.AtualizarSoftwareSAT(numeroSessao, codigoDeAtivacao);
        }

        /**
         * Método é comandado para retornar o arquivo XML contendo total da ultima sessão fiscal e sua assinatura.
         * param numeroSessao: Parâmetro que possibilita um equipamento SAT poder atender mais de uma aplicação.
         * param codigoDeAtivacao: O código de ativação do equipamento chama-se código de acesso a assinatura o 
         * equipamento.
         */
        public override IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao)
        {
            // Like the other entries, the result is only the driver's pointer. An empty or failed
            // query is distinguishable only by reading the returned content.
            return DriverSAT.ConsultarUltimaSessaoFiscal(numeroSessao, codigoDeAtivacao);
        }
    }
}
