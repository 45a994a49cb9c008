/*
 * Drives a Daruma DUAL printer through the native DarumaFramework calls. It turns text, QR codes,
 * barcodes, mixed document lists and text files into the tagged markup that
 * iImprimirTexto_DUAL_DarumaFramework accepts, and reports every outcome as a RetornoDual. Each
 * print method first needs the ready code 286 from RetornaStatusImpDoc, except where modoRapido
 * lets it skip that check. It then formats and sends the data, and passes the integer driver
 * result to TrataRetorno, which builds the messages through RetornaMetodo, RetornaErro and
 * RetornaAviso. Status probes read a 32-character driver buffer and turn the answer into message
 * codes, and RetornaStatus picks among them by number. Most driver-facing methods wrap their work
 * in EstruturaPastas(true) and EstruturaPastas(false).
 */
using Draberix.Automacao.Dual;
using Draberix.Automacao.Dual.Daruma.Drivers;
using Draberix.Automacao.Dual.Enumerados;
using Draberix.Automacao.Dual.Structs;
using Draberix.Framework.Core;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Draberix.Automacao.Dual.Daruma
{
    /// <summary>
    /// The AbreComunicacao overloads are the only paths here that write port and speed into the
    /// framework and then call configuracao.Carregar. The print and status methods never do either,
    /// and only use whatever the framework already holds.
    /// </summary>
    public class DRFRDUAL : DUAL, IDUAL
    {
        #region Atributos
        /// <summary>
        /// Typed configuration object created by both constructors. It becomes null only when the
        /// Configuracao setter receives an object that is not a DRFRCFGDUAL.
        /// </summary>
        private DRFRCFGDUAL configuracao = null;
        /// <summary>
        /// When true, ImprimeTexto (both overloads), ImprimeQrCode, ImprimeCodigoBarras and
        /// SinalSonoro skip the printer status query and act as if the printer were ready.
        /// ImprimeDoc and ImprimeArquivoTxt always query the status.
        /// </summary>
        public bool modoRapido = false;
        #endregion Atributos

        #region Propriedades
        /// <summary>
        /// Exposes the configuration through the ICFGDUAL interface so the shared IDUAL contract
        /// can read or replace it without knowing the Daruma type.
        /// </summary>
        public ICFGDUAL Configuracao
        {
            get { return configuracao; }
            // The cast uses "as", so assigning any other ICFGDUAL implementation stores null
            // rather than throwing. A later AbreComunicacao would then fail on
            // configuracao.Carregar and report it through its catch block.
            set { configuracao = value as DRFRCFGDUAL; }
        }
        #endregion Propriedades

        #region Construtor

        /// <summary>
        /// Construtor do motor DRFR-DUAL
        /// </summary>
        public DRFRDUAL()
        {
            configuracao = new DRFRCFGDUAL();
            // marca is set through the type name, so it is shared state on DUAL. The most recently
            // constructed instance decides the value for every instance.
            DUAL.marca = "Daruma";
        }

        /// <summary>
        /// Construtor do motor DRFR-DUAL
        /// </summary>
        public DRFRDUAL(bool impressaoRapida)
        {
            configuracao = new DRFRCFGDUAL();
            // Stores the caller's choice of skipping status checks in the print methods listed on
            // modoRapido.
            modoRapido = impressaoRapida;
            DUAL.marca = "Daruma";
        }

        #endregion Construtor

        #region Métodos Privados
        /// <summary>
        /// Builds the printer markup for one barcode by wrapping codigo.Texto in nested tags, in
        /// this order: centring, symbology, viewer, text, width and height. Null tag variables add
        /// nothing, because string concatenation treats null as empty. Example: Ean13 with Posicao
        /// AbaixoCodigo, MostraTexto true, Altura Pequena, Largura Media and text "123" gives
        /// "&lt;ce&gt;&lt;ean13&gt;&lt;txt&gt;&lt;w3&gt;&lt;h25&gt;123&lt;/h25&gt;&lt;/w3&gt;&lt;/txt&gt;&lt;/ean13&gt;&lt;/ce&gt;".
        /// </summary>
        private static string FormataCodigoBarras(CodigoBarraDual codigo)
        {
            string texto = "";
            string tagViewer, finalTagViewer = null;
            

            // Only the AbaixoCodigo position omits the viewer tag. Every other position value
            // wraps the content in <cbv>…</cbv>.
            if (codigo.Posicao.Equals(CodigoBarraPosicaoTextoDual.AbaixoCodigo))
            {
                tagViewer = null;
                finalTagViewer = null;
            }
            else
            {
                tagViewer = "<cbv>";
                finalTagViewer = "</cbv>";
            }

            string tagTexto, finalTagTexto;

            // When MostraTexto is false, both text tags stay null, so no <txt> pair appears in the
            // output.
            if(!codigo.MostraTexto)
            {
                tagTexto = null;
                finalTagTexto = null;
            }
            else
            {
                tagTexto = "<txt>";
                finalTagTexto = "</txt>";
            }

            string tagAlturaInicial, tagAlturaFinal;

            // Altura values other than Pequena and Media, including any value added to the enum
            // later, fall to the <h125> height.
            if (codigo.Altura.Equals(CodigoBarraAlturaTextoDual.Pequena))
            {
                tagAlturaInicial = "<h25>";
                tagAlturaFinal = "</h25>";
            }
            else if (codigo.Altura.Equals(CodigoBarraAlturaTextoDual.Media))
            {
                tagAlturaInicial = "<h75>";
                tagAlturaFinal = "</h75>";
            }
            else
            {
                tagAlturaInicial = "<h125>";
                tagAlturaFinal = "</h125>";
            }
            
            string tagLarguraInicial, tagLarguraFinal;

            // In the same way, any Largura other than Pequena or Media produces the <w4> width
            // tags.
            if (codigo.Largura.Equals(CodigoBarraLarguraTextoDual.Pequena))
            {
                tagLarguraInicial = "<w1>";
                tagLarguraFinal = "</w1>";
            }
            else if (codigo.Largura.Equals(CodigoBarraLarguraTextoDual.Media))
            {
                tagLarguraInicial = "<w3>";
                tagLarguraFinal = "</w3>";
            }
            else
            {
                tagLarguraInicial = "<w4>";
                tagLarguraFinal = "</w4>";
            }

            // The five cases differ only in the symbology tag. A Tipo without a case leaves texto
            // as the empty string.
            switch (codigo.Tipo)
            {
                case TipoCodigoBarraDual.Ean13:

                    texto = "<ce>" +
                            "<ean13>" +
                            tagViewer +
                            tagTexto +
                            tagLarguraInicial +
                            tagAlturaInicial +
                            codigo.Texto +
                            tagAlturaFinal +
                            tagLarguraFinal +
                            finalTagTexto +
                            finalTagViewer +
                            "</ean13>" +
                            "</ce>";
                    break;

                case TipoCodigoBarraDual.Ean8:

                    texto = "<ce>" +
                            "<ean8>" +
                            tagViewer +
                            tagTexto +
                            tagLarguraInicial +
                            tagAlturaInicial +
                            codigo.Texto +
                            tagAlturaFinal +
                            tagLarguraFinal +
                            finalTagTexto +
                            finalTagViewer +
                            "</ean8>" +
                            "</ce>";
                    break;

                case TipoCodigoBarraDual.Code39:

                    texto = "<ce>" +
                            "<code39>" +
                            tagViewer +
                            tagTexto +
                            tagLarguraInicial +
                            tagAlturaInicial +
                            codigo.Texto +
                            tagAlturaFinal +
                            tagLarguraFinal +
                            finalTagTexto +
                            finalTagViewer +
                            "</code39>" +
                            "</ce>";
                    break;

                case TipoCodigoBarraDual.Code93:

                    texto = "<ce>" +
                            "<code93>" +
                            tagViewer +
                            tagTexto +
                            tagLarguraInicial +
                            tagAlturaInicial +
                            codigo.Texto +
                            tagAlturaFinal +
                            tagLarguraFinal +
                            finalTagTexto +
                            finalTagViewer +
                            "</code93>" +
                            "</ce>";
                    break;

                case TipoCodigoBarraDual.Code128:

                    texto = "<ce>" +
                            "<code128>" +
                            tagViewer +
                            tagTexto +
                            tagLarguraInicial +
                            tagAlturaInicial +
                            codigo.Texto +
                            tagAlturaFinal +
                            tagLarguraFinal +
                            finalTagTexto +
                            finalTagViewer +
                            "</code128>" +
                            "</ce>";
                    break;
            }

            return texto;
        }
        /// <summary>
        /// Converts one DocDual into markup by copying its fields into a fresh TextoDual,
        /// QRCodeDual or CodigoBarraDual and calling that object's formatter. The local retorno is
        /// never returned, so callers only see the formatted string.
        /// </summary>
        private string FormataDoc(DocDual Doc)
        {
            TextoDual texto = new TextoDual();
            CodigoBarraDual codigo = new CodigoBarraDual();
            QRCodeDual qrcode = new QRCodeDual();
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            string docFormatado = "";

            try
            {
                // Any TipoDoc that is neither Texto nor QRCode takes the barcode branch.
                if (Doc.TipoDoc == TipoDocDual.Texto)
                {
                    texto.Texto = Doc.Texto;
                    texto.Tamanho = Doc.TamanhoTexto;
                    texto.EstiloFonte = Doc.EstiloFonteTexto;
                    texto.Texto = texto.FormataTexto();

                    docFormatado = texto.Texto;
                }
                else if (Doc.TipoDoc == TipoDocDual.QRCode)
                {
                    qrcode.Texto = Doc.Texto;
                    qrcode.Tamanho = Doc.TamanhoQRCode;
                    qrcode.Texto = qrcode.FormataQRCode();

                    docFormatado = qrcode.Texto;
                }
                else
                {
                    // Unlike ImprimeCodigoBarras, this path checks neither length nor characters
                    // before formatting. Whatever Doc.Texto holds goes straight into
                    // FormataCodigoBarras.
                    codigo.Texto = Doc.Texto;
                    codigo.Tipo = Doc.TipoCodidogBarra;
                    codigo.Posicao = Doc.PosicaoCodigoBarra;
                    codigo.MostraTexto = Doc.MostraTextoCodigoBarra;
                    codigo.Largura = Doc.LarguraCodigoBarra;
                    codigo.Altura = Doc.AlturaCodigoBarra;
                    codigo.Texto = FormataCodigoBarras(codigo);

                    docFormatado = codigo.Texto;
                }
            }
            catch
            {
                // If any formatter throws, the exception is swallowed and the method still returns
                // docFormatado, which is the empty string unless the assignment had already
                // happened.
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
            }

            return docFormatado;
        }
        //Método responsável por criar o arquivo DarumaFrameWork.xml, caso não exista, com os valores padrões do
        //nosso motor dual e preenchê-lo com a porta e a velocidade informadas.
        private void CarregaDarumaFrameWorkXml(string porta, string velocidade)
        {
            try
            {
                // The existence check that follows looks in the current directory as it stands
                // after EstruturaPastas(true). The matching EstruturaPastas(false) at the end runs
                // whether or not the try block succeeds.
                EstruturaPastas(true);
                string estruturaPasta1 = System.IO.Directory.GetCurrentDirectory();
                string caminhoCompleto1 = estruturaPasta1 + "\\DarumaFrameWork.xml";
                // An existing XML is left untouched. The product definition, defaults, port and
                // speed are written only when the file is absent.
                bool existeXmlAutomacao = System.IO.File.Exists(caminhoCompleto1);

                if (!existeXmlAutomacao)
                {
                    //Define o nosso motor dual como servico de impressao
                    DarumaFramework.eDefinirProduto("DUAL");

                    //Cria um arquivo XML com parâmetros padrões
                    configuracao.SetarValoresPadrao();
                    // Save runs after SetarValoresPadrao, so the new file holds the default
                    // values. Only the two registry-style calls below then override port and
                    // speed.
                    configuracao.Salvar();
                    // EstruturaPastas(true) is called a second time after Salvar, before the
                    // framework values are changed.
                    EstruturaPastas(true);

                    //Carregar valores da porta e velocidade para a DarumaFramwork.dll.
                    string portaAlterar = StringFormatter.GetLeft(porta.AsString(), 9);
                    // The port text goes through StringFormatter.GetLeft with a limit of 9, while
                    // the speed string is passed on as given. Both are written under the "DUAL"
                    // key path.
                    string velocidadeAlterar = velocidade.AsString();
                    DarumaFramework.regAlterarValor_Daruma("DUAL\\PortaComunicacao", portaAlterar);
                    DarumaFramework.regAlterarValor_Daruma("DUAL\\Velocidade", velocidadeAlterar);
                }
            }
            catch
            {
                
            }

            EstruturaPastas(false);
        }
        #endregion

        #region Métodos Protegidos
        /// <summary>
        /// Efetua os tratamentos das respostas dos métodos.
        /// </summary>
        /// <param name="numRetorno">Recebe a resposta do método.</param>
        /// <param name="retorno">Recebe o dado no padrão RetornoDual.</param>
        /// <returns>Retorna verdadeiro caso a resposta seja TRUE ou 1 e os avisos são iguais a 0 e
        /// falso caso a resposta seja 0 ou diferente de 1, os avisos sejam diferente de 0 e os erros diferente de 0</returns>
        public override int TrataRetorno(int numRetorno, out RetornoDual retorno)
        {
            // The result always starts as message 0, with Aviso rebuilt from RetornaAviso(0). Only
            // numRetorno 1 replaces Retorno with RetornaMetodo(1), that is message 1.
            retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(0);
            int resposta = 0;
            int aviso = 0;
            int erro = 0;

            try
            {
                if (numRetorno == 1)
                {
                    retorno.Retorno = RetornaMetodo(numRetorno);
                }
                else if (numRetorno == 0)
                {
                    // A driver result of 0 is reported as error 258, not error 0. Example:
                    // numRetorno 0 leaves Retorno at message 0, adds RetornaErro(258), and the
                    // method returns 0.
                    retorno.Erros.Add(RetornaErro(258));
                }
                else
                {
                    // Negative and other non-1 results are translated by RetornaErro. Example: -52
                    // adds message 7. A code RetornaErro does not list adds an empty MensagemDual.
                    retorno.Erros.Add(RetornaErro(numRetorno));
                }

                retorno.Aviso = RetornaAviso(aviso);

                // aviso and erro are not changed before this test, so resposta is 1 exactly when
                // numRetorno is 1. Most callers ignore this int and read the out retorno instead.
                resposta = ((erro == 0) && (aviso == 0) && (numRetorno == 1)) ? 1 : 0;

                return resposta;
            }
            catch (Exception erroBuscaRetorno)
            {
                // If building the messages throws, the exception is attached as error 247 and
                // resposta is still 0.
                retorno.Erros.Add(RetornoDual.RetornaMensagem(247, erroBuscaRetorno));
                retorno.Aviso = RetornaAviso(aviso);

                return resposta;
            }
        }

        /// <summary>
        /// Responsável por retornar a mensagem do status da comunicação para o usuário final.
        /// </summary>
        /// <param name="numMetodo">Recebe o número da resposta do método.</param>
        /// <returns>Retorna a mensagem de aviso de acordo com o número recebido.</returns>
        public override MensagemDual RetornaMetodo(int numMetodo)
        {
            // Only 0 and 1 are mapped. Any other number returns a freshly constructed MensagemDual
            // with no message chosen.
            MensagemDual mensagem = new MensagemDual();
            switch (numMetodo)
            {
                case 0:
                    mensagem = RetornoDual.RetornaMensagem(0);
                    break;
                case 1:
                    mensagem = RetornoDual.RetornaMensagem(1);
                    break;
            }
            return mensagem;
        }

        /// <summary>
        /// Responsável por retornar a mensagem do erro ocorrido para o usuário final.
        /// </summary>
        /// <param name="numErro">Recebe o número do erro.</param>
        /// <returns>Retorna a mensagem de erro de acordo com o número recebido.</returns>
        public override MensagemDual RetornaErro(int numErro)
        {
            MensagemDual mensagem = new MensagemDual();

            // Maps DarumaFramework result codes to this library's message numbers. Several driver
            // codes share one message: -52, -50 and 7 all give message 7, and -51 and 10 both give
            // 21. Unlisted codes return an empty MensagemDual.
            switch (numErro)
            {
                case -99:
                    mensagem = RetornoDual.RetornaMensagem(19);
                    break;

                case -52:
                    mensagem = RetornoDual.RetornaMensagem(7);
                    break;

                case -51:
                    mensagem = RetornoDual.RetornaMensagem(21);
                    break;

                case -50:
                    mensagem = RetornoDual.RetornaMensagem(7);
                    break;

                case -27:
                    mensagem = RetornoDual.RetornaMensagem(23);
                    break;

                case -4:
                    mensagem = RetornoDual.RetornaMensagem(24);
                    break;

                case -2:
                    mensagem = RetornoDual.RetornaMensagem(25);
                    break;

                case -1:
                    mensagem = RetornoDual.RetornaMensagem(26);
                    break;

                case 0:
                    mensagem = RetornoDual.RetornaMensagem(0);
                    break;

                case 1:
                    mensagem = RetornoDual.RetornaMensagem(1);
                    break;

                case 2:
                    mensagem = RetornoDual.RetornaMensagem(2);
                    break;

                case 7:
                    mensagem = RetornoDual.RetornaMensagem(7);
                    break;

                case 8:
                    mensagem = RetornoDual.RetornaMensagem(8);
                    break;

                case 9:
                    mensagem = RetornoDual.RetornaMensagem(9);
                    break;

                case 10:
                    mensagem = RetornoDual.RetornaMensagem(21);
                    break;

                case 11:
                    mensagem = RetornoDual.RetornaMensagem(11);
                    break;

                case 13:
                    mensagem = RetornoDual.RetornaMensagem(13);
                    break;

                case 14:
                    mensagem = RetornoDual.RetornaMensagem(14);
                    break;

                case 17:
                    mensagem = RetornoDual.RetornaMensagem(17);
                    break;

                case 18:
                    mensagem = RetornoDual.RetornaMensagem(18);
                    break;

                case 258:
                    mensagem = RetornoDual.RetornaMensagem(258);
                    break;
            }

            return mensagem;
        }

        /// <summary>
        /// Responsável por retornar a mensagem de aviso da resposta de um determinado método.
        /// </summary>
        /// <param name="numAviso">Recebe o resultado do método durante os tratamentos.</param>
        /// <returns>Retorna a mensagem de aviso de acordo com o número recebido.</returns>
        public override MensagemDual RetornaAviso(int numAviso)
        {
            // Unlike the other two mappers, unknown numbers fall to an explicit default of message
            // -1. TrataRetorno always passes 0 here, which selects message 250.
            MensagemDual mensagem = new MensagemDual();
            switch (numAviso)
            {
                case 0:
                    mensagem = RetornoDual.RetornaMensagem(250);
                    break;
                case 1:
                    mensagem = RetornoDual.RetornaMensagem(251);
                    break;
                case 2:
                    mensagem = RetornoDual.RetornaMensagem(14);
                    break;
                case 4:
                    mensagem = RetornoDual.RetornaMensagem(252);
                    break;
                case 5:
                    mensagem = RetornoDual.RetornaMensagem(18);
                    break;
                case 40:
                    mensagem = RetornoDual.RetornaMensagem(253);
                    break;
                default:
                    mensagem = RetornoDual.RetornaMensagem(-1);
                    break;
            }
            return mensagem;
        }

        /// <summary>
        /// Responsável por retornar o status segundo o que foi selecionado.
        /// </summary>
        /// <param name="codStatus">Recebe os seguintes status: 1 - DLL do fabricante, 2 - ECF-OnLine, 
        /// 3 - Status de papel, 4 - Status da tampa, 5 - Gaveta conectada, 6 - Impressora ligada, 7 - Impressora pronta para imprimir,
        /// 8 - Status da guilhotina, 9 - Gaveta aberta.</param>
        /// <returns>Retorna a mensagem do status onde o usuário desejar.</returns>
        public override RetornoDual RetornaStatus(int codStatus)
        {
            // Dispatches codStatus 1 to 9 to the individual status probes. Code 7 runs the
            // combined readiness chain, which itself calls back into codes 1, 4 and 3.
            RetornoDual retorno = new RetornoDual();

            try
            {
                switch (codStatus)
                {

                    case 1:
                        retorno = RetornaStatusDllFabricante();
                        break;

                    case 2:
                        retorno = RetornaStatusEcnfOnline();
                        break;

                    case 3:
                        retorno = RetornaStatusPapel();
                        break;

                    case 4:
                        retorno = RetornaStatusTampa();
                        break;

                    case 5:
                        retorno = RetornaStatusGavetaConectada();
                        break;

                    case 6:
                        retorno = RetornaStatusImpressoraLigada();
                        break;

                    case 7:
                        retorno = RetornaStatusImpDoc();
                        break;

                    case 8:
                        retorno = RetornaStatusGuilhotina();
                        break;

                    case 9:
                        retorno = RetornaStatusGavetaAberta();

                        break;

                    // Out-of-range codes, including 0 and negatives, return message 0 with error
                    // 277, without touching the driver.
                    default:
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(277));
                        break;
                }
            }
            catch (Exception erroRetornoStatus)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroRetornoStatus));
            }

            return retorno;
        }
        #endregion Métodos Protegidos

        #region Métodos Públicos

        /// <summary>
        /// Readiness chain used by the print methods. Each step runs only if the previous one
        /// produced its expected code: DLL present (263), then tampa code 13, then papel code 9.
        /// Only then is the result replaced with 286. Otherwise the caller gets the first step
        /// whose code differed, with that step's messages.
        /// </summary>
        public RetornoDual RetornaStatusImpDoc()
        {
            RetornoDual retorno = new RetornoDual();

            retorno = RetornaStatus(1);

            // Example: if the tampa probe returns 14, the chain stops here, the paper is never
            // queried, and the caller sees code 14 instead of 286.
            if (retorno.Retorno.Codigo == 263)
            {
                retorno = RetornaStatus(4);

                if (retorno.Retorno.Codigo == 13)
                {
                    retorno = RetornaStatus(3);

                    if (retorno.Retorno.Codigo == 9)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(286);
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Verifica se a DLL do fabricante está presente na pasta.
        /// </summary>
        /// <returns>263 caso a DLL exista, senão 247</returns>
        private RetornoDual RetornaStatusDllFabricante()
        {
            // Checks only that DarumaFrameWork.dll exists as a file in the current directory after
            // EstruturaPastas(true). It does not load or call it. Callers compare the result with
            // 263.
            RetornoDual retorno = new RetornoDual();
            EstruturaPastas(true);
            string estruturaPasta = System.IO.Directory.GetCurrentDirectory();
            bool existeDLL = System.IO.File.Exists(estruturaPasta + "\\DarumaFrameWork.dll");

            if (existeDLL)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(263);
            }
            else
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(247);
            }

            EstruturaPastas(false);
            return retorno;
        }

        public RetornoDual RetornaStatusEcnfOnline()
        {
            RetornoDual retorno = new RetornoDual();
            int _statusEcnf = 0;
            // The framework writes its answer into this string passed by ref, so it is pre-sized
            // to 32 spaces before the call.
            string _retorno = new string(' ', 32);

            try
            {
                EstruturaPastas(true);
                // Status query with selector "3". Unlike the sibling probes, the result is not
                // passed through TrataRetorno, so Erros is still empty when the failure branch
                // runs.
                _statusEcnf = DarumaFramework.rConsultaStatusImpressora_DUAL_DarumaFramework("3", "0", ref _retorno);

                if (_statusEcnf == 1)
                {
                    // NUL characters are turned into spaces and the text is trimmed before
                    // comparing. An answer of "0" means message 7, and any other text means
                    // message 8.
                    if (_retorno.Replace('\0', ' ').Trim().Equals("0"))
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(7);
                    }
                    else
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(8);
                    }
                }
                else
                {
                    // A driver result other than 1 is reported as message 35 rather than as the
                    // mapped driver error.
                    if (retorno.Erros.Count > 0)
                        retorno.Erros.RemoveAt(0);

                    retorno.Retorno = RetornoDual.RetornaMensagem(35);
                }

            }
            catch (Exception erroRetornaStatus)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroRetornaStatus));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Busca a situação de papel da ecf.
        /// </summary>
        /// <returns>Em caso de erro retorna erro de comunicação, senão situação search_status_error 
        /// com número da descrição: 9 - papel presente | 21 - falta de papel</returns>
        public RetornoDual RetornaStatusPapel()
        {
            RetornoDual retorno = new RetornoDual();
            int _statusPapel = 0;
            string _retorno = new string(' ', 32);

            try
            {
                EstruturaPastas(true);
                _statusPapel = DarumaFramework.rConsultaStatusImpressora_DUAL_DarumaFramework("4", "0", ref _retorno);
                // TrataRetorno replaces retorno through its out parameter, filling Aviso and, on
                // failure, one mapped error. The code set afterwards overrides only Retorno.
                TrataRetorno(_statusPapel, out retorno);

                if (_statusPapel == 1)
                {
                    if (_retorno.Replace('\0', ' ').Trim().Equals("0"))
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(9);
                    }
                    else
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(21);
                    }
                }
                else
                {
                    // On failure the single error added by TrataRetorno is removed, and the
                    // generic message 35 takes its place. Example: driver result -1 first adds
                    // message 26, which is then dropped, leaving Retorno 35 and the Aviso from
                    // TrataRetorno.
                    if (retorno.Erros.Count > 0)
                        retorno.Erros.RemoveAt(0);

                    retorno.Retorno = RetornoDual.RetornaMensagem(35);
                }
            }
            catch (Exception erroRetornaStatusPapel)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroRetornaStatusPapel));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Busca a situação da tampa da ecf.
        /// </summary>
        /// <returns>Em caso de erro retorna erro de comunicação, senão situação search_status_error 
        /// com número da descrição: 13 - tampa fechada | 14 - tampa aberta</returns>
        public RetornoDual RetornaStatusTampa()
        {
            RetornoDual retorno = new RetornoDual();
            int _statusTampa = 0;
            string _retorno = new string(' ', 32);

            try
            {
                EstruturaPastas(true);
                // Same pattern as the paper probe, with selector "6". A "0" answer gives 13 and
                // anything else gives 14. RetornaStatusImpDoc relies on 13 to continue its chain.
                _statusTampa = DarumaFramework.rConsultaStatusImpressora_DUAL_DarumaFramework("6", "0", ref _retorno);
                TrataRetorno(_statusTampa, out retorno);

                if (_statusTampa == 1)
                {
                    if (_retorno.Replace('\0', ' ').Trim().Equals("0"))
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(13);
                    }
                    else
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(14);
                    }
                }
                else
                {
                    if (retorno.Erros.Count > 0)
                        retorno.Erros.RemoveAt(0);

                    retorno.Retorno = RetornoDual.RetornaMensagem(35);
                }
            }
            catch (Exception erroRetornaStatusTampa)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroRetornaStatusTampa));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Busca a situação da gaveta relacionada conectada na ecf.
        /// </summary>
        /// <returns>Em caso de erro retorna erro de comunicação, senão situação search_status_error 
        /// com número da descrição: 17 - Gaveta presente | 18 - Gaveta ausente</returns>
        public RetornoDual RetornaStatusGavetaConectada()
        {
            RetornoDual retorno = new RetornoDual();
            int _statusGaveta = 0;
            string _retorno = new string(' ', 32);

            try
            {
                EstruturaPastas(true);
                // Selector "8" reports whether a drawer is connected. A "0" answer maps to 17 and
                // anything else to 18.
                _statusGaveta = DarumaFramework.rConsultaStatusImpressora_DUAL_DarumaFramework("8", "0", ref _retorno);
                TrataRetorno(_statusGaveta, out retorno);

                if (_statusGaveta == 1)
                {
                    if (_retorno.Replace('\0', ' ').Trim().Equals("0"))
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(17);
                    }
                    else
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(18);
                    }
                }
                else
                {
                    if (retorno.Erros.Count > 0)
                        retorno.Erros.RemoveAt(0);

                    retorno.Retorno = RetornoDual.RetornaMensagem(35);
                }
            }
            catch (Exception erroRetornaStatusGaveta)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroRetornaStatusGaveta));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Busca a situação se a gaveta está aberta ou fechada na ecf.
        /// </summary>
        /// <returns>Em caso de erro retorna erro de comunicação, senão 43 - Gaveta fechada | 42 - gaveta aberta</returns>
        public RetornoDual RetornaStatusGavetaAberta()
        {
            RetornoDual retorno = new RetornoDual();

            try
            {
                EstruturaPastas(true);
                int _statusGaveta = 0;

                // This probe reads the drawer state from an int passed by ref rather than from a
                // string buffer.
                int _gaveta = DarumaFramework.rStatusGaveta_DUAL_DarumaFramework(ref _statusGaveta);
                TrataRetorno(_gaveta, out retorno);

                // Continues only when TrataRetorno produced a Retorno with Codigo 1. A state other
                // than 0 or 1 keeps that success message, and a failing call keeps its mapped
                // error, because this probe does not remove it.
                if (retorno.Retorno.Codigo == 1)
                {
                    if (_statusGaveta == 0)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(43);
                    }
                    else if (_statusGaveta == 1)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(42);
                    }
                }
            }
            catch (Exception erroRetornaStatusGaveta)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroRetornaStatusGaveta));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Busca a situação da guilhotina na ecf.
        /// </summary>
        /// <returns>Em caso de erro retorna erro de comunicação, senão 11 - impressora com guilhotina | 46 - guilhotina na posição de origem ou 47 - guilhotina com defeito</returns>
        public RetornoDual RetornaStatusGuilhotina()
        {
            RetornoDual retorno = new RetornoDual();
            int _statusGuilhotina = 0;
            string _retorno = new string(' ', 32);

            try
            {
                EstruturaPastas(true);
                // Selector "5" first asks whether a guillotine exists. A "0" answer yields 11. Any
                // other answer triggers a second call, rStatusGuilhotina, whose result 1 gives 46
                // and anything else 47.
                _statusGuilhotina = DarumaFramework.rConsultaStatusImpressora_DUAL_DarumaFramework("5", "0", ref _retorno);
                TrataRetorno(_statusGuilhotina, out retorno);

                if (_statusGuilhotina == 1)
                {
                    if (_retorno.Replace('\0', ' ').Trim().Equals("0"))
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(11);
                    }
                    else
                    {
                        _statusGuilhotina = DarumaFramework.rStatusGuilhotina_DUAL_DarumaFramework();

                        if (_statusGuilhotina == 1)
                            retorno.Retorno = RetornoDual.RetornaMensagem(46);
                        else
                            retorno.Retorno = RetornoDual.RetornaMensagem(47);
                    }
                }
                else
                {
                    if (retorno.Erros.Count > 0)
                        retorno.Erros.RemoveAt(0);

                    retorno.Retorno = RetornoDual.RetornaMensagem(35);
                }
            }
            catch (Exception erroRetornaStatusGuilhotina)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroRetornaStatusGuilhotina));
            }

            EstruturaPastas(false);

            return retorno;
        }
        
        /// <summary>
        /// Realiza a busca se a impressora esta ligada ou desligada.
        /// </summary>
        /// <returns>Respota que indica se esta ligada ou desligada.</returns>
        public override RetornoDual RetornaStatusImpressoraLigada()
        {
            RetornoDual retorno = new RetornoDual();
            int resposta = 0;

            try
            {
                EstruturaPastas(true);
                // This probe has no answer buffer. The driver return value alone decides: 1 gives
                // 264, which SinalSonoro and the port search test for, and anything else gives 35.
                resposta = DarumaFramework.rStatusImpressora_DUAL_DarumaFramework();
                TrataRetorno(resposta, out retorno);
                if (resposta == 1)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(264);
                }
                else
                {
                    if (retorno.Erros.Count > 0)
                        retorno.Erros.RemoveAt(0);

                    retorno.Retorno = RetornoDual.RetornaMensagem(35);
                }
            }
            catch (Exception erroStatusImpressora)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroStatusImpressora));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Imprime uma lista de documentos.
        /// </summary>
        /// <param name="lstdoc">Lista de documentos a ser impressa.</param>
        /// <returns>Retorna se a impressão do texto ocorreu com sucesso ou não.</returns>
        public override RetornoDual ImprimeDoc(List<DocDual> lstdoc)
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int resposta = 0;
            string formatado = "";
            List<string> listaDocFormatado = new List<string>();

            try
            {
                // Runs the readiness chain even when modoRapido is set. Any code other than 286 is
                // converted by ConverteRetornoStatusEmRetornoPadrao and nothing is printed.
                retorno = RetornaStatusImpDoc();

                if(retorno.Retorno.Codigo == 286)
                {
                    EstruturaPastas(true);

                    // Every document is formatted before anything is sent, so a formatting problem
                    // in a later item does not interrupt a batch already on its way to the
                    // printer.
                    for (int i = 0; i < lstdoc.Count; i++)
                    {
                        formatado = FormataDoc(lstdoc[i]);

                        listaDocFormatado.Add(formatado);
                    }

                    formatado = "";

                    for (int i = 0; i < listaDocFormatado.Count; i++)
                    {
                        // Each formatted document is followed by the "<l></l>" separator, and
                        // batches of 35 are sent per driver call.
                        formatado = formatado + listaDocFormatado[i] + "<l></l>";

                        if ((i + 1) % 35 == 0)
                        {
                            // Before a full batch is sent, the last 7 characters are removed,
                            // which is exactly the trailing "<l></l>". The final partial batch
                            // below keeps its trailing separator.
                            formatado = formatado.Remove(formatado.Length - 7);
                            resposta = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(formatado, 0);

                            // retorno is overwritten by each batch, so the value returned reflects
                            // only the last driver call.
                            TrataRetorno(resposta, out retorno);

                            formatado = "";
                        }
                    }

                    // Sends the remainder. Example: 80 documents are sent as 35, 35 and then 10.
                    // With exactly 70 documents, the loop sends both batches and this call is
                    // skipped. An empty list sends nothing and returns the 286 status result.
                    if (((listaDocFormatado.Count) % 35) != 0)
                    {
                        resposta = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(formatado, 0);

                        TrataRetorno(resposta, out retorno);
                    }
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception erroImpTexto)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroImpTexto));
            }

            EstruturaPastas(false);

            return retorno;
        }

        public override RetornoDual ImprimeDoc(DocDual Doc)
        {
            int resposta = 0;
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);

            try
            {
                // Single-document form of the list overload: it needs the same 286 status, then
                // formats with FormataDoc and sends in one call without a separator.
                retorno = RetornaStatusImpDoc();

                if (retorno.Retorno.Codigo == 286)
                {
                    EstruturaPastas(true);
                    string formatado = FormataDoc(Doc);

                    resposta = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(formatado, 0);
                    TrataRetorno(resposta, out retorno);
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception erroImpTexto)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroImpTexto));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Imprime uma lista de texto.
        /// </summary>
        /// <param name="texto">Lista de texto a ser impresso.</param>
        /// <returns>Retorna se a impressão do texto ocorreu com sucesso ou não.</returns>
        public override RetornoDual ImprimeTexto(List<TextoDual> texto)
        {
            string texto_imprimir = "";
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int resposta = 0;

            try
            {
                // In fast mode only Codigo is set, on the message obtained from
                // RetornaMensagem(-1). Retorno keeps the rest of that message's fields.
                if (modoRapido)
                {
                    retorno.Retorno.Codigo = 286;
                }
                else
                {
                    retorno = RetornaStatusImpDoc();
                }

                if (retorno.Retorno.Codigo == 286)
                {
                    EstruturaPastas(true);

                    // An empty list is rejected with error 3 after EstruturaPastas(true). The
                    // closing EstruturaPastas(false) still runs.
                    if (texto.Count.Equals(0))
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(3));
                    }
                    else
                    {

                        for (int i = 0; i < texto.Count; i++)
                            {
                                // Flushing starts when i reaches 35, that is, the 36th element.
                                // That element has its "\n" removed from its Texto before being
                                // appended, so the first driver call carries 36 formatted texts.
                                if ((i + 1) > 35)//A cada 35 chamada enviar para impressão para evitar erro de spool.
                                {
                                    texto[i].Texto = texto[i].Texto.Replace("\n", "");
                                    texto_imprimir += texto[i].FormataTexto();
                                    resposta = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(texto_imprimir, 0);
                                    TrataRetorno(resposta, out retorno);
                                    texto_imprimir = "";
                                    // Removes the first 35 items from the caller's own list,
                                    // leaving the just-printed item at index 0. Setting i to 0 and
                                    // then the loop increment resume at index 1, so later batches
                                    // each send indexes 1 to 35, which is 35 texts. The caller's
                                    // list and the flushed items' Texto are left changed.
                                    texto.RemoveRange(0, i);
                                    i = 0;
                                }
                                else
                                {
                                    texto_imprimir += texto[i].FormataTexto();
                                }
                            }

                            // Always sends whatever remains, even an empty string when the last
                            // flush consumed every item, and this final result becomes the
                            // returned value.
                            resposta = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(texto_imprimir, 0);
                            TrataRetorno(resposta, out retorno);
                        
                    }
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception erroImpTexto)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroImpTexto));
            }

            EstruturaPastas(false);

            return retorno;
        }

        public override RetornoDual ImprimeArquivoTxt(ArquivoTextoDual texto)
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int resposta = 0;
            string line = " ";
            string formatado = "";
            List<string> document = new List<string>();

            try
            {
                retorno = RetornaStatusImpDoc();

                if (retorno.Retorno.Codigo == 286)
                {
                    // Both the readiness check and the path check come before opening the file. An
                    // empty or null path and a missing file report the same error 34.
                    if (texto.CaminhoCompleto == "" || texto.CaminhoCompleto == null)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(34));
                    }
                    else
                    {
                        if (System.IO.File.Exists(texto.CaminhoCompleto))
                        {
                            EstruturaPastas(true);

                            //Armazena os dados lidos em um List<Texto> e libera o arquivo.
                            System.IO.StreamReader file = new System.IO.StreamReader(texto.CaminhoCompleto);
                            // The whole file is read into memory and closed before printing
                            // starts, so the printer calls never hold the file open.
                            while ((line = file.ReadLine()) != null)
                            {
                                document.Add(line);
                            }
                            file.Close();

                            //Imprime todas as linhas do arquivo
                            formatado = "";

                            for (int i = 0; i < document.Count; i++)
                            {
                                // The ArquivoTextoDual's CaminhoCompleto is overwritten with each
                                // line's content before FormataTexto is called. After printing,
                                // the caller's object holds the last line instead of the path.
                                texto.CaminhoCompleto = document[i];
                                formatado = formatado + texto.FormataTexto() + "<l></l>";

                                // Full batches of 35 lines are sent with their trailing "<l></l>"
                                // kept, which differs from ImprimeDoc.
                                if ((i + 1) % 35 == 0)
                                {
                                    resposta = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(formatado, 0);
                                    TrataRetorno(resposta, out retorno);
                                    formatado = "";
                                }
                            }

                            // Example: a 40-line file is sent as 35 lines and then 5. An empty
                            // file sends nothing and returns the 286 status result.
                            if (((document.Count) % 35) != 0)
                            {
                                resposta = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(formatado, 0);
                                TrataRetorno(resposta, out retorno);
                                formatado = "";
                            }
                        }
                        else
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(34));
                        }
                    }
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (System.UnauthorizedAccessException erroArquivoProtegido)
            {
                // A file the process may not read is reported as error 34 with the exception
                // attached. Other exceptions fall to the generic error 2.
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(34, erroArquivoProtegido));
            }
            catch (Exception erroImpArquivo)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroImpArquivo));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Imprime um QR Code.
        /// </summary>
        /// <param name="qrCode">Componente que contem os dados do QR Code</param>
        /// <returns>Retorna se a impressão do QR Code ocorreu com sucesso ou não.</returns>
        public override RetornoDual ImprimeQrCode(QRCodeDual qrCode)
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int Retorno = 0;

            try
            {
                if (modoRapido)
                {
                    retorno.Retorno.Codigo = 286;
                }
                else
                {
                    retorno = RetornaStatusImpDoc();
                }

                if (retorno.Retorno.Codigo == 286)
                {
                    // An empty or null text gives error 4, and the readiness check, or its
                    // fast-mode shortcut, has already run.
                    if (qrCode.Texto == "" || qrCode.Texto == null)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                    }
                    else
                    {
                        // Payloads longer than 700 characters are refused with error 29 before any
                        // driver call. Exactly 700 is accepted.
                        if (qrCode.Texto.Length > 700)
                        {
                            retorno.Retorno = RetornoDual.RetornaMensagem(0);
                            retorno.Erros.Add(RetornoDual.RetornaMensagem(29));
                        }
                        else
                        {
                            EstruturaPastas(true);
                            string formatado = qrCode.FormataQRCode();
                            Retorno = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(formatado, 0);

                            TrataRetorno(Retorno, out retorno);
                        }
                    }
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception erroImpQrCode)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroImpQrCode));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Imprime um texto.
        /// </summary>
        /// <param name="texto">Texto a ser impresso.</param>
        /// <returns>Retorna se a impressão do texto ocorreu com sucesso ou não.</returns>
        public override RetornoDual ImprimeTexto(TextoDual texto)
        {
            string texto_imprimir;
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int Retorno = 0;

            try
            {
                if (modoRapido)
                {
                    retorno.Retorno.Codigo = 286;
                }
                else
                {
                    retorno = RetornaStatusImpDoc();
                }

                if (retorno.Retorno.Codigo == 286)
                {
                    // Only the Texto string is validated. Size and style are handled by
                    // TextoDual.FormataTexto.
                    if (texto.Texto == "" || texto.Texto == null)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(3));
                    }
                    else
                    {
                        EstruturaPastas(true);
                        texto_imprimir = texto.FormataTexto();
                        Retorno = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(texto_imprimir, 0);
                        TrataRetorno(Retorno, out retorno);
                    }
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception erroImpTexto)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroImpTexto));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Imprime um código de barra.
        /// </summary>
        /// <param name="codigo">Componente que contem os dados do codigo de barra</param>
        /// <returns>Retorna se a impressão do código de barra ocorreu com sucesso ou não.</returns>
        public override RetornoDual ImprimeCodigoBarras(CodigoBarraDual codigo)
        {
            string formatado;
            bool existeNumerico = true;
            string cod;
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int Retorno = 0;

            try
            {
                if (modoRapido)
                {
                    retorno.Retorno.Codigo = 286;
                }
                else
                {
                    retorno = RetornaStatusImpDoc();
                }

                if (retorno.Retorno.Codigo == 286)
                {
                    if (codigo.Texto == "" || codigo.Texto == null)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                    }
                    else
                    {
                        EstruturaPastas(true);

                        //Código de barras EAN13
                        if (codigo.Tipo.Equals(TipoCodigoBarraDual.Ean13))
                        {
                            cod = codigo.Texto;
                            existeNumerico = cod.IsNumber();

                            // EAN-13 input must be exactly 12 characters and pass IsNumber.
                            // Example: "789123456789" is accepted, while a 13-character value is
                            // rejected with error 32.
                            if ((codigo.Texto.Length != 12) || existeNumerico.Equals(false))
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(32));
                            }
                            else
                            {
                                formatado = FormataCodigoBarras(codigo);
                                Retorno = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(formatado, 0);
                                TrataRetorno(Retorno, out retorno);
                            }
                        }
                        //Código de barras EAN8
                        else if (codigo.Tipo.Equals(TipoCodigoBarraDual.Ean8))
                        {
                            cod = codigo.Texto;
                            existeNumerico = cod.IsNumber();

                            // EAN-8 requires exactly 7 characters that pass IsNumber. Anything
                            // else gives error 33.
                            if ((codigo.Texto.Length != 7) || existeNumerico.Equals(false))
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(33));
                            }
                            else
                            {
                                formatado = FormataCodigoBarras(codigo);
                                Retorno = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(formatado, 0);
                                TrataRetorno(Retorno, out retorno);
                            }
                        }
                        //Código de barras Code128
                        else if (codigo.Tipo.Equals(TipoCodigoBarraDual.Code128))
                        {

                            // Code128 is checked only for length: up to 22 characters pass, and
                            // there is no character validation.
                            if ((codigo.Texto.Length > 22))
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(39));
                            }
                            else
                            {
                                formatado = FormataCodigoBarras(codigo);
                                Retorno = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(formatado, 0);
                                TrataRetorno(Retorno, out retorno);
                            }
                        }
                        //Código de barras Code93
                        else if (codigo.Tipo.Equals(TipoCodigoBarraDual.Code93))
                        {
                            // Code93 allows at most 24 characters and then must pass
                            // ValidaCodigoBarras. Failing that check gives error 37.
                            if (codigo.Texto.Length > 24)
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(40));
                            }
                            else
                            {
                                cod = codigo.Texto;
                                existeNumerico = ValidaCodigoBarras(cod);

                                if (existeNumerico.Equals(false))
                                {
                                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                    retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                                }
                                else
                                {
                                    formatado = FormataCodigoBarras(codigo);
                                    Retorno = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(formatado, 0);
                                    TrataRetorno(Retorno, out retorno);
                                }
                            }
                        }
                        //Código de barras Code39
                        else
                        {
                            // This branch handles Code39 and any other Tipo. It enforces at most
                            // 15 characters and the same ValidaCodigoBarras check, also reporting
                            // error 37.
                            if (codigo.Texto.Length > 15)
                            {
                                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                retorno.Erros.Add(RetornoDual.RetornaMensagem(41));
                            }
                            else
                            {
                                cod = codigo.Texto;
                                existeNumerico = ValidaCodigoBarras(cod);

                                if (existeNumerico.Equals(false))
                                {
                                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                                    retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                                }
                                else
                                {
                                    formatado = FormataCodigoBarras(codigo);
                                    Retorno = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(formatado, 0);
                                    TrataRetorno(Retorno, out retorno);
                                }
                            }
                        }
                    }
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception erroImpCodigoBarra)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroImpCodigoBarra));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Responsável por efetuar o comando Inicia_Porta_DUAL_DarumaFramework
        /// </summary>
        /// <param name="porta">Recebe os varoles da porta COMx ou USBx</param>
        /// <param name="velocidade">Recebe os valores da velocidade da porta serial 9600, 19200, 38400, 57600, 115200</param>
        /// <returns>Retorna uma resposta sobre o resultado do comando</returns>
        public override RetornoDual AbreComunicacao(string porta, int velocidade)
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int respComando = 0;

            try
            {
                // Opening communication requires only the DLL file to be present (263), with no
                // printer status query. Any other result is converted and returned.
                retorno = RetornaStatusDllFabricante();

                if (retorno.Retorno.Codigo == 263)
                {
                    EstruturaPastas(true);
                    string estruturaPasta = System.IO.Directory.GetCurrentDirectory();
                    string caminhoCompleto = estruturaPasta + "\\DarumaFrameWork.xml";
                    bool existeXmlAutomacao = System.IO.File.Exists(caminhoCompleto);

                    if (!existeXmlAutomacao)
                    {
                        // When the XML is missing, port and speed are written by
                        // CarregaDarumaFrameWorkXml, and retorno stays the 263 DLL result. That
                        // helper ends with EstruturaPastas(false) before configuracao.Carregar
                        // runs.
                        CarregaDarumaFrameWorkXml(porta, velocidade.ToString());
                    }
                    else
                    {
                        //Valores da porta e velocidade para o DarumaFrameWork.dll
                        respComando = DarumaFramework.regPortaComunicacao_DUAL_DarumaFramework(porta);
                        // respComando is overwritten by the speed call, so only that second result
                        // goes through TrataRetorno into the returned retorno.
                        respComando = DarumaFramework.regVelocidade_DUAL_DarumaFramework(velocidade.ToString());

                        TrataRetorno(respComando, out retorno);
                    }

                    //Carrega atributos no objeto configuração
                    configuracao.Carregar();
                }
                else
                {
                    // Without the DLL, neither the XML nor configuracao is touched.
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception erroAbreComunicacao)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroAbreComunicacao));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Busca as informações da ecf conectada e retorna a Porta de comunicação e a Velocidade da comunicação.
        /// </summary>
        /// <param name="porta">Recebe os valores da porta COMx ou USBx</param>
        /// <param name="velocidade">Recebe os valores da velocidade da porta serial 9600, 19200, 38400, 57600, 115200</param>
        /// <returns>Retorna uma resposta sobre o resultado do comando</returns>
        public override RetornoDual AbreComunicacao(out string porta, out int velocidade)
        {
            RetornoDual retornoEcnf = new RetornoDual();
            retornoEcnf.Retorno = RetornoDual.RetornaMensagem(-1);
            int retorno = 0;
            // These strings are passed by ref to the framework, so they are pre-sized. The port
            // buffer holds 9 characters, and porta receives it at the end.
            porta = new string(' ', 8);
            velocidade = 0x0;
            string portaSerial = new string(' ', 9);
            string velocidad = new string(' ', 6);
            int x = 0;
            // Upper bound, in one-second polls, for the background search. The worker sets x to
            // this value to end the wait early.
            int maxTime = 60;
            Thread threadPortaBuscador;
            //DEVIDO A CHAMADA TER GARANTIA DE TEMPO DE RETORNO O RETORNO NÃO É AVALIADO.

            try
            {
                retornoEcnf = RetornaStatusDllFabricante();

                if (retornoEcnf.Retorno.Codigo == 263)
                {
                    // The search runs on a separate thread so the caller can be released after a
                    // bounded wait. x, retorno, retornoEcnf, portaSerial and velocidad are
                    // captured and shared between this worker and the polling loop.
                    threadPortaBuscador = new Thread(() =>
                    {
                        try
                        {
                            //chama o DarumaFramework que vai na porta de cada Impressora
                            EstruturaPastas(true);
                            // Asks the framework to find the printer's port and speed. The result
                            // passes through TrataRetorno, then configuracao is reloaded and
                            // RetornaStatus(6) decides whether a printer answered.
                            retorno = DarumaFramework.eBuscarPortaVelocidade_DUAL_DarumaFramework();
                            TrataRetorno(retorno, out retornoEcnf);

                            //CASO ENCONTRE A PORTA CORRETA, RETORNA A CHAMADA DO DarumaFramework.xml PARA
                            //DENTRO DO DRIVER
                            configuracao.Carregar();

                            //verifica se a impressora está ligada
                            retornoEcnf = RetornaStatus(6);

                            // Only when the printer reports 264 are the found port and speed read
                            // back under the "DUAL" key into the shared buffers, and success
                            // message 1 set.
                            if (retornoEcnf.Retorno.Codigo == 264)
                            {
                                EstruturaPastas(true);
                                retorno = DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "PortaComunicacao", ref portaSerial);
                                retorno = DarumaFramework.regRetornaValorChave_DarumaFramework("DUAL", "Velocidade", ref velocidad);
                                // Setting x to maxTime stops the polling loop. Example: if this
                                // runs during the fourth Sleep, the loop's x++ makes x 61, the
                                // ==60 check fails, no timeout error is added, and the loop exits.
                                x = maxTime;
                                retornoEcnf.Retorno = RetornoDual.RetornaMensagem(1);
                            }
                            else
                            {
                                retornoEcnf = ConverteRetornoStatusEmRetornoPadrao(retornoEcnf);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Abort raises ThreadAbortException inside the worker. Filtering it
                            // keeps a normal stop from being recorded as error 2.
                            if (!(ex is ThreadAbortException))
                            {
                                retornoEcnf.Retorno = RetornoDual.RetornaMensagem(0);
                                retornoEcnf.Erros.Add(RetornoDual.RetornaMensagem(2, ex));
                            }
                        }
                    });

                    threadPortaBuscador.Start();

                    // Polls once per second. If the worker never sets x, the 60th pass adds error
                    // 35 to whatever retornoEcnf the worker left.
                    while (x < maxTime)
                    {
                        System.Threading.Thread.Sleep(1000);
                        x++;

                        if (x == maxTime)
                        {
                            retornoEcnf.Retorno = RetornoDual.RetornaMensagem(0);
                            retornoEcnf.Erros.Add(RetornoDual.RetornaMensagem(35));
                        }
                    }

                    // The worker is aborted after both success and timeout, so a framework call
                    // still running is cut off.
                    threadPortaBuscador.Abort();

                    // porta receives the 9-character buffer even on timeout, when it still holds
                    // spaces. velocidad goes through ToInt32 and becomes velocidade.
                    porta = portaSerial;
                    velocidade = velocidad.ToInt32();
                }
                else
                {
                    retornoEcnf = ConverteRetornoStatusEmRetornoPadrao(retornoEcnf);
                }
            }
            catch (Exception erroIncializarProduto)
            {
                retornoEcnf.Retorno = RetornoDual.RetornaMensagem(0);
                retornoEcnf.Erros.Add(RetornoDual.RetornaMensagem(2, erroIncializarProduto));
            }

            EstruturaPastas(false);
            return retornoEcnf;
        }

        /// <summary>
        /// Abre a gaveta ligada a impressora.
        /// </summary>
        /// <returns>retorna a situação da chamada do método se foi sucesso ou falhou.</returns>
        public override RetornoDual AcionaGaveta()
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int resposta = 0;

            try
            {
                EstruturaPastas(true);
                // Fires the drawer without any status check, even in normal mode. The driver
                // result alone decides the outcome.
                resposta = DarumaFramework.iAcionarGaveta_DUAL_DarumaFramework();
                TrataRetorno(resposta, out retorno);
            }
            catch (Exception erroAcionarGaveta)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroAcionarGaveta));
            }

            EstruturaPastas(false);

            return retorno;
        }

        /// <summary>
        /// Realiza o acionamento da guilhotina da ECF.
        /// </summary>
        /// <returns>Retorna uma resposta sobre o resultado do método</returns>
        public override RetornoDual AcionaGuilhotina()
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);

            try
            {
                int resposta = 0;

                // The guillotine is driven by sending the <gui></gui> tag as text. Unlike the
                // other driver calls, this method makes no EstruturaPastas calls around it.
                resposta = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework("<gui></gui>", 0);

                TrataRetorno(resposta, out retorno);
            }
            catch (Exception erroAcionaGuilhotina)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroAcionaGuilhotina));
            }

            return retorno;
        }

        /// <summary>
        /// Aciona o comando responsável por gerar o sinal sonoro da ECF.
        /// </summary>
        /// <returns>Caso seja gerado o sinal ira retornar uma resposta de sucesso 
        /// caso contrario a resposta será falha</returns>
        public override RetornoDual SinalSonoro()
        {
            string formatado = "<sn></sn>";
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            int resposta = 0;

            try
            {
                // Fast mode sets the "printer on" code 264 directly instead of the 286 readiness
                // code used by the print methods, because the beep only needs the printer to be
                // on.
                if (modoRapido)
                {
                    retorno.Retorno.Codigo = 264;
                }
                else
                {
                    retorno = RetornaStatus(6);
                }

                // Only printer power is required, so the beep can still sound with the cover open
                // or without paper. Any other status is converted and returned without sending
                // <sn></sn>.
                if (retorno.Retorno.Codigo == 264)
                {
                    EstruturaPastas(true);
                    resposta = DarumaFramework.iImprimirTexto_DUAL_DarumaFramework(formatado, 0);
                    TrataRetorno(resposta, out retorno);
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception erroSinalSonoro)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, erroSinalSonoro));
            }

            EstruturaPastas(false);

            return retorno;
        }
        #endregion Métodos Públicos
    }
}
