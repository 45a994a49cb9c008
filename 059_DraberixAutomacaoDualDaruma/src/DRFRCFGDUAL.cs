/*
 * Holds the DUAL printer settings as strings and moves them to and from the DarumaFramework
 * registry calls. Carregar reads each DUAL key into a fixed-width buffer; when the framework XML
 * file is absent it asks the DLL for its version, and if the file then exists it applies
 * SetarValoresPadrao and persists the result with Salvar. Salvar writes the DUAL keys from the
 * properties plus a fixed set of ECF and START keys. Both methods require DarumaFrameWork.dll in
 * the current directory and bracket their work with DUAL.EstruturaPastas(true) and (false).
 */
using System;
using Draberix.Automacao.Dual.Structs;
using System.IO;
using Draberix.Framework.Core.TestTools;
using Draberix.Framework.Core;
using Draberix.Automacao.Dual.Daruma.Drivers;



namespace Draberix.Automacao.Dual.Daruma
{
    [DraberixTestAssemblySetting]
    public class DRFRCFGDUAL : ICFGDUAL
    {
        #region Implementacao Interface

        /// <summary>
        /// The three font sizes are constants: the setters discard any assigned value, so
        /// configuration code cannot change them.
        /// </summary>
        public int FontePequena                 { get { return 57; } set { } }
        public int FonteNormal                  { get { return 48; } set { } }
        public int FonteGrande                  { get { return 24; } set { } }
        /// <summary>
        /// The string settings below are null after construction and get values only from Carregar,
        /// SetarValoresPadrao or a caller.
        /// </summary>
        public string Aguardar_Processo         { get; set; }
        public string CodePageAutomatico        { get; set; }
        public string EnterFinal                { get; set; }
        public string LinhasGuilhotina          { get; set; }
        public string ModoGaveta                { get; set; }
        public string PortaSerial               { get; set; }
        public string Tabulacao                 { get; set; }
        public string Termica                   { get; set; }
        public string Velocidade                { get; set; }
        public string ZeroCortado               { get; set; }
        public string ControleAutomatico        { get; set; }
        public bool GuilhotinaHabilitada        { get; set; }

        public DRFRCFGDUAL()
        {
        }

        /// <summary>
        /// Reports its outcome in a RetornoDual. The status is RetornaMensagem(-1) at the start, 0
        /// plus error 247 when the DLL is missing, 0 plus error 2 carrying the exception when a
        /// call throws, and 1 only after every write has completed.
        /// </summary>
        public RetornoDual Salvar()
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);

            try
            {
                // Paired with the EstruturaPastas(false) call after the try/catch, which runs on
                // every path, including the missing-DLL and exception paths.
                DUAL.EstruturaPastas(true);

                // The DLL is looked up in the process current directory, so a changed working
                // directory makes the check fail with error 247.
                string endereco = Directory.GetCurrentDirectory();
                string enderecoDLL = endereco + "\\DarumaFrameWork.dll";

                if (!File.Exists(enderecoDLL))
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(247));
                }
                else
                {
                    // Port is limited to 9 characters and speed to 20, and both are then trimmed
                    // before registration; the defaults "COM3" (4 characters) and "115200" (6)
                    // pass through whole.
                    string portaSerial = StringFormatter.GetLeft(PortaSerial.AsString(), 9);
                    string velocidade = StringFormatter.GetLeft(Velocidade.AsString(), 20);
                    DarumaFramework.regVelocidade_DUAL_DarumaFramework(velocidade.Trim());
                    DarumaFramework.regPortaComunicacao_DUAL_DarumaFramework(portaSerial.Trim());

                    string aguardarProcesso = StringFormatter.GetLeft(Aguardar_Processo, 1);
                    DarumaFramework.regAguardarProcesso_DUAL_DarumaFramework(aguardarProcesso.Trim());

                    string codePageAutomatico = StringFormatter.GetLeft(CodePageAutomatico, 1);
                    DarumaFramework.regCodePageAutomatico_DUAL_DarumaFramework(codePageAutomatico.Trim());

                    string enterFinal = StringFormatter.GetLeft(EnterFinal, 1);
                    DarumaFramework.regEnterFinal_DUAL_DarumaFramework(enterFinal.Trim());

                    string linhasGuilhotina = StringFormatter.GetLeft(LinhasGuilhotina, 3);
                    DarumaFramework.regLinhasGuilhotina_DUAL_DarumaFramework(linhasGuilhotina.Trim());

                    string modoGaveta = StringFormatter.GetLeft(ModoGaveta, 1);
                    DarumaFramework.regModoGaveta_DUAL_DarumaFramework(modoGaveta.Trim());

                    string tabulacao = StringFormatter.GetLeft(Tabulacao, 20);
                    DarumaFramework.regTabulacao_DUAL_DarumaFramework(tabulacao.Trim());

                    string termica = StringFormatter.GetLeft(Termica, 1);
                    DarumaFramework.regTermica_DUAL_DarumaFramework(termica.Trim());

                    string zeroCortado = StringFormatter.GetLeft(ZeroCortado, 1);
                    DarumaFramework.regZeroCortado_DUAL_DarumaFramework(zeroCortado.Trim());

                    // The setting is turned into an integer and back into a string, so the key
                    // receives the integer form rather than the raw text, and it is written
                    // through the generic regAlterarValor_Daruma call under the DUAL path.
                    DarumaFramework.regAlterarValor_Daruma("DUAL\\ControleAutomatico", ControleAutomatico.ToInt32().AsString());

                    // The ECF and START keys are rewritten on every save, and only the port and
                    // speed come from the properties; the rest are literals. The ECF port gets the
                    // width-limited value without Trim, and the ECF speed gets the full Velocidade
                    // text rather than the limited copy.
                    DarumaFramework.regAlterarValor_Daruma("ECF\\PortaSerial", portaSerial);
                    DarumaFramework.regAlterarValor_Daruma("ECF\\Velocidade", Velocidade.AsString());
                    DarumaFramework.regAlterarValor_Daruma("ECF\\AguardarImpressao", "1");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\ArquivoLeituraX", "LeituraX.ser");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\CaracterSeparador", ";");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\ControleAutomatico", "0");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\MaxFechamentoAutomatico", "0");
                    string mensagem1 = "****** Empresa Exemplo de Automacao ******";
                    DarumaFramework.regAlterarValor_Daruma("ECF\\MensagemApl1", mensagem1);
                    string mensagem2 = "************ www.loja.example ************";
                    DarumaFramework.regAlterarValor_Daruma("ECF\\MensagemApl2", mensagem2);
                    DarumaFramework.regAlterarValor_Daruma("ECF\\NaoAvisarPoucoPapel", "0");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\ReceberAvisoEmArquivo", "0");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\ReceberDescricaoAvisoEmArquivo", "0");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\ReceberDescricaoErroEmArquivo", "0");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\ReceberErroEmArquivo", "0");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\ReceberInfoEstendida", "1");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\ReceberInfoEstendidaEmArquivo", "0");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\RetornarAvisoErro", "1");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\SinalSonoroIniciar", "1");
                    DarumaFramework.regAlterarValor_Daruma("START\\TipoRegistro", "2");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\REDUCAOZ\\AvisarReducaoZ", "0");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\REDUCAOZ\\ExecutarAntesOuDepois", "1");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\LMFCompleta", "0");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\ReducaoZAutomatica", "0");
                    string sangriaMensagem = "****** Empresa Exemplo de Automacao ******\n************ www.loja.example ************";
                    DarumaFramework.regAlterarValor_Daruma("ECF\\SangriaMensagem", sangriaMensagem);
                    string suprimentoMensagem = "****** Empresa Exemplo de Automacao ******\n************ www.loja.example ************";
                    DarumaFramework.regAlterarValor_Daruma("ECF\\SuprimentoMensagem", suprimentoMensagem);
                    DarumaFramework.regAlterarValor_Daruma("START\\LocalArquivos", "C:\\");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\ArredondarTruncar", "A");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\CF\\TamanhoMinimoDescricao", "15");
                    // ECF ModoGaveta is always "0", regardless of the ModoGaveta property that set
                    // the DUAL key above.
                    DarumaFramework.regAlterarValor_Daruma("ECF\\ModoGaveta", "0");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\AguardarBitmapRZ", "1");
                    DarumaFramework.regAlterarValor_Daruma("ECF\\REDUCAOZ\\TimeOutReducaoZ", "300");

                    // Reached only when none of the calls above threw; their own return values are
                    // not checked.
                    retorno.Retorno = RetornoDual.RetornaMensagem(1);
                }
            }
            catch (Exception ex)
            {
                // Writes made before the exception stay in place, because nothing here rolls them
                // back.
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
            }

            DUAL.EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Loads the DUAL settings into the properties, with status codes as in Salvar plus one
        /// extra path. If the XML file is missing before and after the version call, the method
        /// returns RetornaMensagem(-1) with no errors and leaves the properties unchanged.
        /// </summary>
        public RetornoDual Carregar()
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            try
            {
                DUAL.EstruturaPastas(true);

                string endereco = Directory.GetCurrentDirectory();
                string enderecoXML = endereco + "\\DarumaFrameWork.xml";
                string enderecoDLL = endereco + "\\DarumaFrameWork.dll";

                if (!File.Exists(enderecoDLL))
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(247));
                }
                else
                {
                    if (!File.Exists(enderecoXML))
                    {
                        string vDLL = "";
                        // When the XML is absent, the version query is the only driver call made;
                        // the file is checked again right after, and only its appearance leads to
                        // the default path.
                        DarumaFramework.eVerificarVersaoDLL_Daruma(ref vDLL);

                        if (File.Exists(enderecoXML))
                        {
                            // Defaults are applied and saved in one step, and Salvar's RetornoDual
                            // is returned as is. This return skips the EstruturaPastas(false)
                            // below, while Salvar makes its own true/false pair of calls.
                            SetarValoresPadrao();
                            return Salvar();
                        }
                    }
                    else
                    {
                        // Each key is read into a new string of spaces whose length is the widest
                        // value that key holds, passed by ref so the driver can replace it; the
                        // same variable is reused for every key.
                        string porta = new string(' ', 9);
                        DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "PortaComunicacao", ref porta);
                        PortaSerial = porta.ToString();

                        porta = new string(' ', 10);
                        DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "Velocidade", ref porta);
                        Velocidade = porta.ToString();

                        porta = new string(' ', 1);
                        DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "AguardarProcesso", ref porta);
                        Aguardar_Processo = porta.ToString();

                        porta = new string(' ', 1);
                        DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "CodePageAutomatico", ref porta);
                        CodePageAutomatico = porta.ToString();

                        porta = new string(' ', 1);
                        DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "EnterFinal", ref porta);
                        EnterFinal = porta.ToString();

                        porta = new string(' ', 3);
                        DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "LinhasGuilhotina", ref porta);
                        LinhasGuilhotina = porta.ToString();

                        porta = new string(' ', 1);
                        DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "ModoGaveta", ref porta);
                        ModoGaveta = porta.ToString();

                        porta = new string(' ', 20);
                        DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "Tabulacao", ref porta);
                        // Only Tabulacao is trimmed; every other value is stored exactly as the
                        // driver hands it back.
                        Tabulacao = porta.ToString().Trim();

                        porta = new string(' ', 1);
                        DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "Termica", ref porta);
                        Termica = porta.ToString();

                        porta = new string(' ', 1);
                        DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "ZeroCortado", ref porta);
                        ZeroCortado = porta.ToString();

                        porta = new string(' ', 1);
                        DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "ControleAutomatico", ref porta);
                        ControleAutomatico = porta;

                        // A successful load also configures the guillotine with fixed arguments
                        // and sends a tagged string through the text-printing call, so Carregar
                        // reaches the printer and is not a pure read.
                        DarumaFramework.iConfigurarGuilhotina_DUAL_DarumaFramework("1", "0");

                        DarumaFramework.iImprimirTexto_DUAL_DarumaFramework("<confgui>P</confgui>", 0);

                        retorno.Retorno = RetornoDual.RetornaMensagem(1);
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, e));
            }

            DUAL.EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Sets in-memory defaults only, and nothing is persisted until Salvar runs. The values fit
        /// Salvar's widths: Tabulacao, including its quote marks, is 18 characters against a limit
        /// of 20.
        /// </summary>
        public void SetarValoresPadrao()
        {
            PortaSerial = "COM3";
            Velocidade = "115200";
            Aguardar_Processo = "1";
            CodePageAutomatico = "1";
            EnterFinal = "1";
            LinhasGuilhotina = "1";
            ModoGaveta = "1";
            Tabulacao = "'5,10,15,20,25,35'";
            Termica = "1";
            ZeroCortado = "1";
            ControleAutomatico = "1";
        }

        #endregion
    }
}
