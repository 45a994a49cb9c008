namespace Draberix.Automacao.Dual.Bematech
{
    using System;
    using System.IO;
    using Draberix.Framework.Core;
    using Draberix.Automacao.Dual.Enums;
    using Draberix.Automacao.Dual.Structs;

    /// <summary>
    /// Classe que implementa uma forma em a Interface Dual(Procedure), para definição de
    /// das características físicas e funcionais do equipamento periférico
    /// no caso uma Impressora BEMATECH.
    /// </summary>
    public class BEMACFG : ICFGDUAL
    {
        /// <summary>
        /// Fonte pequena do DUAL para a impressora BEMATECH
        /// </summary>
        public int FontePequena
        {
            get
            {
                // Fixed value. The setter below discards assignments, so this always reads 63
                // whatever a caller stores.
                return 63;
            }
            // Empty, so the property acts as read-only: an assigned value is dropped without
            // error.
            set 
            { 
            }
        }

        /// <summary>
        /// Fonte normal do DUAL para a impressora BEMATECH
        /// </summary>
        public int FonteNormal
        {
            get
            {
                // Always 48, because assignments through the setter are ignored.
                return 48;
            }
            // Empty, so assigning FonteNormal has no effect.
            set 
            { 
            }
        }

        /// <summary>
        /// Fonte grande do DUAL para a impressora BEMATECH
        /// </summary>
        public int FonteGrande
        {
            get
            {
                // Always 24, because assignments through the setter are ignored. The three widths
                // run from small to large as 63, 48, 24.
                return 24;
            }
            // Empty, so assigning FonteGrande has no effect.
            set 
            { 
            }
        }

        /// <summary>
        /// Flag que indica no arquivo de configuração DUAL que a impressora esta sendo monitorada
        /// por outro programa no Windows - padrão 1 = sim, 0 = não. Uso exclusivo da Dual.
        /// </summary>
        public string Aguardar_Processo { get; set; }

        /// <summary>
        /// Flag na configuração do DUAL que indica se o código de página segue o padrão UTF-8 ou não
        /// no caso de Bematech esse flag deve ser sempre 1, só para acertar erros em outros drivers.
        /// </summary>
        public string CodePageAutomatico { get; set; }

        /// <summary>
        /// Flag na configuração do DUAL que indica se ao final de cada operação os dados gerados devem ser enviados
        /// para que a impressora imprima, esse procedimento acontece quando for enviado um caracter ENTER
        /// para que o drive escreve o buffer na saída.
        /// </summary>
        public string EnterFinal { get; set; }

        /// <summary>
        /// No DUAL indica quantas linhas devem ser puladas após o processamento de um comando corta-papel
        /// caso a impressora não possua guilhotina todas as linhas pularão durante a operação de corte.
        /// </summary>
        public string LinhasGuilhotina { get; set; }

        /// <summary>
        /// Flag que indica se o drive deve ou não trabalhar no modo gaveta Bematech, que é
        /// diferente do modo gaveta Windows apenas quando a sua impressora é TÉRMICA e USAR EMULAÇÃO VIA USB
        /// </summary>
        public string ModoGaveta { get; set; }

        /// <summary>
        /// Porta de comunicação COM([1 - 256])/USB[USBID] que a impressora esta 
        /// fisicamente conectada ao computador, em computadores (a.k.a. PCs) genéricos a COM por padrão e 3.
        /// </summary>
        public string PortaSerial { get; set; }

        /// <summary>
        /// Tabulação padrão do DUAL, quando usamos Bematech ela não deve ser alterada.
        /// </summary>
        public string Tabulacao { get; set; }

        /// <summary>
        ///  Flag da configuração do DUAL que indica se sua impressora é térmica ou não.
        /// </summary>
        public string Termica { get; set; }

        /// <summary>
        /// Flag que indica se sua impressora desconta a linhas de guilhotina ou não.
        /// </summary>
        public string ZeroCortado { get; set; }

        /// <summary>
        /// Velocidade de transmissão em bytes entre o computador e a impressora - pode usar basicamente qualquer um.
        /// </summary>
        public string Velocidade { get; set; }

        /// <summary>
        /// Esse campo não é utilizado pelo BEMATECH.
        /// </summary>
        public string ControleAutomatico { get; set; }

        /// <summary>
        /// Construtor da Classe BEMACFG
        /// </summary>
        public BEMACFG() { }

        /// <summary>
        /// Método responsável por preparar as configurações do DUAL para a Impressora BEMATECH,
        /// verificando se a DLL do Bematech existe na pasta atual da aplicação.
        /// </summary>
        /// <returns>A classe RetornoDual efetua um retorno contendo o resultado da gravação.</returns>
        public RetornoDual Salvar()
        {
            //Cria uma instancia da classe de retorno do DUAL
            RetornoDual RetornoFuncao = new RetornoDual();

            //Preenche a classe de retorno
            RetornoFuncao.Retorno = RetornoDual.RetornaMensagem((int)RetornaDUAL.RetornoGravacaoFalhou);

            // Exceptions thrown in this block do not reach the caller. They become a RetornoFalha
            // return, with the exception added to Erros.
            try
            {
                // Directory.GetCurrentDirectory returns the process working directory, so
                // mp2032.dll must be present there when this method runs.
                DUAL.EstruturaPastas(true);

                //Resgata o caminho atual da aplicação
                string CaminhoAplicacao = Directory.GetCurrentDirectory();

                // Caminho da DLL
                string Arquivo = CaminhoAplicacao + "\\mp2032.dll";

                // Verifica se a DLL do Bematech existe
                if (!File.Exists(Arquivo))
                {
                    // Retorno de Erro
                    RetornoFuncao.Retorno = RetornoDual.RetornaMensagem((int)RetornaDUAL.RetornoFalha);

                    // Insere mais um erro na lista de erros do DUAL
                    RetornoFuncao.Erros.Add(RetornoDual.RetornaMensagem((int)RetornaDUAL.RetornoFalhaBuscandoDLL));
                }
                else
                {

                    //Tratando as dimensões da string(campo) DLL Configura a Porta de Comunicação utilizada
                    //pelo dispositivo periférico conectado ao computador.
                    string porta_comunicacao = StringFormatter.GetLeft(PortaSerial.AsString(), 9);

                    //Tratando as dimensões da string(campo) DLL Configura a Velocidade de Transmissão dos
                    //dados entre o computador e o dispositivo periférico conectado.
                    string velocidade_comunicacao = StringFormatter.GetLeft(Velocidade.AsString(), 20);

                    //Tratando as dimensões da string(campo) DLL Configura se o dispositivo multi-funcional
                    //amarra o processo na interface do DUAL até esse processo externo esteja concluído
                    //com o sistema operacional Windows.
                    string flag_aguardar = StringFormatter.GetLeft(Aguardar_Processo, 1);

                    //Tratando as dimensões da string(campo) DLL Configura o Tipo do ANSI/ASCII CODE
                    // PAGE entre o computador e o dispositivo periférico conectado.
                    string ansi_code_page = StringFormatter.GetLeft(CodePageAutomatico, 1);

                    //Tratando as dimensões da string(campo) DLL Configura se a string enviada a DLL
                    //enviará um comando de enter final para indicar ao dispositivo que deve imprimir
                    //o lote de dados gerados na saída.
                    string enter_final = StringFormatter.GetLeft(EnterFinal, 1);

                    //Tratando as dimensões da string(campo) DLL Configura o número de linhas que devem
                    //ser puladas pelo dispositivo durante o corte de papel após a finalização do comando
                    //de corte de papel.
                    string linhas_corte = StringFormatter.GetLeft(LinhasGuilhotina, 3);

                    //Tratando as dimensões da string(campo) DLL Configura se o dispositiovo ou
                    //interface do sistema operacioonal terão controle da gaveta do PDV.
                    string gaveta_modo = StringFormatter.GetLeft(ModoGaveta, 1);

                    //Tratando as dimensões da string(campo) DLL Configura se o dispositivo usará
                    //tabulação ou não e qual será a tabulação.
                    string tab = StringFormatter.GetLeft(Tabulacao, 20);

                    //Tratando as dimensões da string(campo) DLL Configura se o dispositivo sera térmico ou não.
                    string termica = StringFormatter.GetLeft(Termica, 1);

                    //Tratando as dimensões da string(campo) DLL Configura se o dispositivo descontará as
                    //linhas dos comandos de corta papel dos dados finais que gera ao imprimir.
                    string zero_cortado = StringFormatter.GetLeft(ZeroCortado, 1);
                }
            }
            catch (Exception e)
            {
                //Retorno de Erro
                RetornoFuncao.Retorno = RetornoDual.RetornaMensagem((int)RetornaDUAL.RetornoFalha);

                // Insere mais um erro na lista de erros do DUAL
                RetornoFuncao.Erros.Add(RetornoDual.RetornaMensagem((int)RetornaDUAL.RetornoFalhaTentativaGravarFormatoDLL, e));
            }
            // Placed after the try/catch so it runs both on success and after a caught exception,
            // pairing with the EstruturaPastas(true) call at the start of the try.
            DUAL.EstruturaPastas(false);
            // When mp2032.dll is missing, Retorno is RetornoFalha and Erros holds one
            // RetornoFalhaBuscandoDLL entry.
            return RetornoFuncao;
        }

        /// <summary>
        /// Método que carrega as configurações do DUAL para a impressora BEMATECH
        /// quando existe o arquivo ".xml" de configuração na pasta atual da aplicação.
        /// </summary>
        /// <returns>A classe RetornoDual efetua um retorno contendo o resultado do carregamento das Configurações</returns>
        public RetornoDual Carregar()
        {
            // Cria uma instancia da classe de retorno do DUAL
            RetornoDual RetornoFuncao = new RetornoDual();

            //Preenche a classe de retorno
            RetornoFuncao.Retorno = RetornoDual.RetornaMensagem((int)RetornaDUAL.RetornoLeituraFalhou);

            // When the .xml file is missing, this method returns the result of Salvar, so the
            // caller gets a save return code rather than RetornoLeituraSucesso.
            try
            {
                // Called inside the try, so a failure here is reported through RetornoFuncao like
                // any other error.
                DUAL.EstruturaPastas(true);

                //Resgata o caminho atual da aplicação
                string CaminhoAplicacao = Directory.GetCurrentDirectory();

                // Variável que armazena o caminho do arquivo das configurações da IMPRESSORA em cada DLL
                string CaminhoFormato = CaminhoAplicacao + @"\.xml";

                // Caminho da DLL
                string Arquivo = CaminhoAplicacao + "\\mp2032.dll";

                //Verifica se a DLL do Bematech existe
                if (!File.Exists(Arquivo))
                {
                    // Retorno de Erro
                    RetornoFuncao.Retorno = RetornoDual.RetornaMensagem((int)RetornaDUAL.RetornoFalha);

                    // Insere mais um erro na lista de erros do DUAL
                    RetornoFuncao.Erros.Add(RetornoDual.RetornaMensagem((int)RetornaDUAL.RetornoFalhaBuscandoDLL));
                }
                else
                {
                    //Se não existe Arquivo de configuração da impressora
                    if (!File.Exists(CaminhoFormato))
                    {
                        //Seta os valores padrões da impressora
                        (this).SetarValoresPadrao();

                        // Chama a função de salvar formato
                        return Salvar();
                    }
                    //Arquivo de configuração do BEMATECH existe
                    else
                    {
                        //Resgata as configurações contidas no formato da impressora
                        string campo;

                        // Each field is filled with a run of spaces of a fixed width instead of a
                        // value read from the .xml file: PortaSerial 9, Velocidade 10,
                        // LinhasGuilhotina 3, Tabulacao 20, and every other field 1.
                        campo = new string(' ', 9);
                        PortaSerial = campo.ToString();
                        campo = new string(' ', 10);
                        Velocidade = campo.ToString();
                        campo = new string(' ', 1);
                        Aguardar_Processo = campo.ToString();
                        campo = new string(' ', 1);
                        CodePageAutomatico = campo.ToString();
                        campo = new string(' ', 1);
                        EnterFinal = campo.ToString();
                        campo = new string(' ', 3);
                        LinhasGuilhotina = campo.ToString();
                        campo = new string(' ', 1);
                        ModoGaveta = campo.ToString();
                        campo = new string(' ', 20);
                        // Trim strips all 20 spaces, so Tabulacao alone ends up as an empty string
                        // while the other fields keep their space padding.
                        Tabulacao = campo.ToString().Trim();
                        campo = new string(' ', 1);
                        Termica = campo.ToString();
                        campo = new string(' ', 1);
                        ZeroCortado = campo.ToString();
                        campo = new string(' ', 1);
                        // Assigned without ToString, with the same one-space value the fields
                        // above receive.
                        ControleAutomatico = campo;

                        // Atualiza o retorno
                        RetornoFuncao.Retorno = RetornoDual.RetornaMensagem((int)RetornaDUAL.RetornoLeituraSucesso);
                    }
                }
            }
            catch (Exception e)
            {
                // Retorno de Erro
                RetornoFuncao.Retorno = RetornoDual.RetornaMensagem((int)RetornaDUAL.RetornoFalha);

                // Insere mais um erro na lista de erros do DUAL
                RetornoFuncao.Erros.Add(RetornoDual.RetornaMensagem((int)RetornaDUAL.RetornoFalhaTentativaGravarFormatoDLL, e));
            }

            // Also reached after a caught exception, because the catch does not return. The
            // defaults branch returns before this line and relies on the EstruturaPastas(true) and
            // EstruturaPastas(false) pair inside Salvar.
            DUAL.EstruturaPastas(false);

            //Retorna a classe da função
            return RetornoFuncao;
        }

        /// <summary>
        /// Método que carregar os valores padrões das configurações no DUAL para a BEMATECH
        /// como fabricante da DLL para uso com o DUAL não temos casos de padrões, mas para produtos novos
        /// que encontramos fora de FRANCA/SP ele pode ser utilizado.
        /// </summary>
        public void SetarValoresPadrao()
        {
            //Cria a estrutura de configurações padrão para Bematech
            PortaSerial = "COM3";
            // Six characters, within the 20 that Salvar keeps for Velocidade. "COM3" likewise fits
            // the 9 kept for PortaSerial.
            Velocidade = "115200";
            Aguardar_Processo = "1";
            CodePageAutomatico = "1";
            EnterFinal = "1";
            // Stored as text, and Salvar keeps up to 3 characters of it.
            LinhasGuilhotina = "1";
            ModoGaveta = "1";
            // The single quotes are part of the value. At 18 characters it fits within the 20 that
            // Salvar keeps for Tabulacao.
            Tabulacao = "'5,10,15,20,25,35'";
            Termica = "1";
            ZeroCortado = "1";
            // Salvar does not use ControleAutomatico. This default is set only for readers of the
            // property.
            ControleAutomatico = "1";
        }
    }
}
