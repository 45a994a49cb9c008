/*
 * Keeps the settings of an Epson fiscal printer in step across three places: the class's
 * properties, an XML file in the working directory, and the printer's native interface. Building
 * the object runs Carregar, which checks for InterfaceEpson.dll, applies defaults, overlays values
 * from the XML file (or writes a new one), reads decimal places and the rounding mode from the
 * printer, and then calls Salvar. Salvar writes the persisted fields back to the XML and sends the
 * cut, serial speed, automatic Z reduction, log and EAD settings to the printer. Both methods wrap
 * their work in EstruturaPastas(true) and EstruturaPastas(false) and report the outcome through
 * RetornoIF message codes.
 */
using System;
using System.IO;
using Draberix.Automacao.ECF.Structs;
using System.Diagnostics.CodeAnalysis;
using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;
using Draberix.Automacao.ECF;
using Draberix.Framework.IO;

namespace Draberix.Automacao.ECF.Epson
{
    public class EPTMT81FGECF : ICFGECF
    {
        #region Impressora Fiscal
        [DraberixTestProperty]
        public LMF_IF TipoLmf { get; set; }
        [DraberixTestProperty]
        public string PortaSerial { get; set; }
        [DraberixTestProperty]
        public bool ReducaoZAutomatica { get; set; }
        [DraberixTestProperty]
        public string SangriaMensagem { get; set; }
        [DraberixTestProperty]
        public string SuprimentoMensagem { get; set; }
        [DraberixTestProperty]
        public int Velocidade { get; set; }
        [DraberixTestProperty]
        public string LocalArquivos { get; set; }
        [DraberixTestProperty]
        public int HabilitaLog { get; set; }

        private Int16 _numDecQtde;
        [DraberixTestProperty]
        public Int16 NumDecQtde { get { return _numDecQtde; } set { _numDecQtde = value; } }
        private Int16 _numDecVlr;
        [DraberixTestProperty]
        public Int16 NumDecVlr { get { return _numDecVlr; } set { _numDecVlr = value; } }

        /// <summary>
        /// Backing field for the read-only GuilhotinaHabilitada. It is assigned only in Carregar
        /// from the XML file, so it stays false until a file has been read; Salvar passes it to the
        /// printer.
        /// </summary>
        private bool _guilhotinaHabilitada;

        [DraberixTestProperty]
        public bool GuilhotinaHabilitada { get { return _guilhotinaHabilitada; } }
        [DraberixTestProperty]
        public IAT_IF Iat { get; set; }
        [DraberixTestProperty]
        public string ModoGaveta { get; set; }
        /// <summary>
        /// Fixed at 45 characters. It is not loaded, saved or set anywhere.
        /// </summary>
        [DraberixTestProperty]
        public int TamanhoMaxLinha { get { return 45; } }
        [DraberixTestProperty]
        public string MensagemApl1 { get; set; }
        [DraberixTestProperty]
        public string MensagemApl2 { get; set; }
        [DraberixTestProperty]
        public int TamMaxDesc1Linha { get; set; }
        #endregion

        #region Metodos

        public EPTMT81FGECF()
        {
            // The RetornoIF from Carregar is thrown away, so a failure while constructing shows
            // only in the property values. Because Carregar ends by calling Salvar, constructing
            // the object may also write the XML file and configure the printer.
            Carregar();
        }

        public RetornoIF Salvar()
        {
            // Starts as message 1 and is changed to message 0, with error codes added, when
            // something fails.
            RetornoIF ret = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(1) };
            try
            {
                ECF.EstruturaPastas(true, "Epson");
                string dirAtual = Directory.GetCurrentDirectory();
                string fileConfigs = dirAtual + @"\InterfaceEpson.dll";

                // Without the DLL the result is message 0 with error 247, and nothing is written
                // or sent to the printer.
                if (!File.Exists(fileConfigs))
                {
                    ret.Retorno = RetornoIF.RetornaMensagem(0);
                    ret.Erros.Add(RetornoIF.RetornaMensagem(247));
                }
                else
                {
                    fileConfigs = dirAtual + @"\EPTMT81FXml.xml";
                    // The XML is written again only if it already exists, and only in that case is
                    // the serial port opened. The printer configuration calls below run either
                    // way.
                    if (File.Exists(fileConfigs))
                    {
                        EPTMT81FXml o_arq = new EPTMT81FXml();
                        o_arq.LocalArquivos = LocalArquivos;
                        o_arq.GuilhotinaHabilitada = GuilhotinaHabilitada;
                        o_arq.HabilitaLog = HabilitaLog;
                        o_arq.MensagemApl1 = MensagemApl1;
                        o_arq.MensagemApl2 = MensagemApl2;
                        o_arq.TamMaxDesc1Linha = TamMaxDesc1Linha;

                        // Only these six fields are saved. PortaSerial, Velocidade,
                        // ReducaoZAutomatica and Iat are not saved, so they return to their
                        // defaults on the next Carregar.
                        XmlFileHelper.Serialize(fileConfigs, o_arq);

                        //Abrindo porta de comunicacao
                        global::Epson.InterfaceEpson.EPSON_Serial_Abrir_Porta(Velocidade, PortaSerial.ToInt32());
                    }
                    //Configurando impressora fiscal
                    global::Epson.InterfaceEpson.EPSON_Config_Corte_Papel(_guilhotinaHabilitada);
                    // The speed is sent as text, so 9600 becomes "9600".
                    global::Epson.InterfaceEpson.EPSON_Config_Serial_Impressora(Velocidade.ToString());
                    global::Epson.InterfaceEpson.EPSON_Config_ReducaoZ_Automatica(ReducaoZAutomatica);
                    global::Epson.InterfaceEpson.EPSON_Sys_Log(LocalArquivos, HabilitaLog);
                    global::Epson.InterfaceEpson.EPSON_Config_Habilita_EAD(true);
                }
            }
            catch
            {
                // Any exception gives message 0 with error 2, and the printer calls that were
                // still to run are skipped.
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2));
            }
            // Runs after the try/catch, whether or not an error occurred.
            ECF.EstruturaPastas(false, "Epson");
            return ret;
        }

        public RetornoIF Carregar()
        {
            RetornoIF ret = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(1) };
            try
            {
                ECF.EstruturaPastas(true, "Epson");
                string dirAtual = Directory.GetCurrentDirectory();
                string fileConfigs = dirAtual + @"\InterfaceEpson.dll";
                if (!File.Exists(fileConfigs))
                {
                    ret.Retorno = RetornoIF.RetornaMensagem(0);
                    ret.Erros.Add(RetornoIF.RetornaMensagem(247));
                }
                else
                {
                    // Defaults are applied first so that values the XML does not hold have known
                    // values. The file then overrides the six persisted fields.
                    SetarValoresPadrao();
                    fileConfigs = dirAtual + @"\EPTMT81FXml.xml";

                    if (File.Exists(fileConfigs))
                    {
                        EPTMT81FXml o_arq = XmlFileHelper.Deserialize<EPTMT81FXml>(fileConfigs);
                        this.MensagemApl1 = o_arq.MensagemApl1;
                        this.MensagemApl2 = o_arq.MensagemApl2;
                        this._guilhotinaHabilitada = o_arq.GuilhotinaHabilitada;
                        this.HabilitaLog = o_arq.HabilitaLog;
                        this.TamMaxDesc1Linha = ConvertType.ToInt32(o_arq.TamMaxDesc1Linha);
                        // A stored value of zero or less, or one that converts to zero, falls back
                        // to 15.
                        if (this.TamMaxDesc1Linha <= 0) this.TamMaxDesc1Linha = 15;
                        this.LocalArquivos = o_arq.LocalArquivos;
                    }
                    else
                    {
                        // With no file, a default instance is written. The properties keep the
                        // values from SetarValoresPadrao, and the guilhotina field stays false
                        // even though the new file stores true.
                        EPTMT81FXml o_arq = new EPTMT81FXml();
                        XmlFileHelper.Serialize(fileConfigs, o_arq);
                    }

                    //Numero de Casas Decimais - Qtde e Vlr
                    String casasDecimaisStr = new String(' ', 6);
                    // The buffer is given six characters before the native call. The first three
                    // are the quantity decimals and the next three the value decimals, so "002003"
                    // gives 2 and 3. On a non-zero return both fields keep their earlier values.
                    int iRetorno = global::Epson.InterfaceEpson.EPSON_Obter_Casas_Decimais(ref casasDecimaisStr);
                    if (iRetorno == 0)
                    {
                        this._numDecQtde = casasDecimaisStr.Substring(0, 3).ToInt16();
                        this._numDecVlr = casasDecimaisStr.Substring(3, 3).ToInt16();
                    }

                    //Tipos de Arredondamento/Truncamento
                    String arrTruncFabrica = new String(' ', 1);
                    String arrTruncUsuario = new String(' ', 1);
                    iRetorno = global::Epson.InterfaceEpson.EPSON_Obter_Arredonda_Trunca_Fabricacao(ref arrTruncFabrica, ref arrTruncUsuario);
                    // Only the factory flag decides: "S" means Arredondamento and anything else
                    // means Truncamento. If the call fails, Iat keeps the default set above.
                    if (iRetorno == 0) this.Iat = (arrTruncFabrica.Equals("S") == true) ? IAT_IF.Arredondamento : IAT_IF.Truncamento;

                    // The result of Salvar is discarded. Salvar calls EstruturaPastas(true) and
                    // EstruturaPastas(false) itself, before Carregar's own closing call.
                    Salvar();
                }
            }
            catch
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2));
            }
            ECF.EstruturaPastas(false, "Epson");
            return ret;
        }
        /// <summary>
        /// Sets neither the decimal-place fields nor the guilhotina field.
        /// </summary>
        public void SetarValoresPadrao()
        {
            TipoLmf = LMF_IF.Alternativo;
            PortaSerial = "COM1";
            ReducaoZAutomatica = false;
            Velocidade = 9600;
            Iat = IAT_IF.Arredondamento;
            LocalArquivos = @"C:\";
            MensagemApl1 = "********* Exemplo Comercial *********";
            MensagemApl2 = "******** www.fornecedor.example ********";
            ModoGaveta = "0";
            TamMaxDesc1Linha = 15;
            HabilitaLog = 0;
        }
        #endregion

    }

    #region Arquivo Xml da dll
    /// <summary>
    /// Data shape written to and read from EPTMT81FXml.xml. Its constructor supplies the values a
    /// newly created file holds, including the guilhotina set to true.
    /// </summary>
    [Serializable]
    public class EPTMT81FXml
    {
        public String MensagemApl1 { get; set; }
        public String MensagemApl2 { get; set; }
        public bool GuilhotinaHabilitada { get; set; }
        public int HabilitaLog { get; set; }
        public int TamMaxDesc1Linha { get; set; }
        public string LocalArquivos { get; set; }

        public EPTMT81FXml()
        {
            MensagemApl1 = "********* Exemplo Comercial *********";
            MensagemApl2 = "******** www.fornecedor.example ********";
            GuilhotinaHabilitada = true;
            HabilitaLog = 0;
            TamMaxDesc1Linha = 15;
            LocalArquivos = @"C:\";
        }
    }
    #endregion
}
