/*
 * Keeps the configuration of a Sweda fiscal printer driver and moves it between this object and
 * two INI files in the process's current directory: conversor.ini holds the general settings and
 * SWC.ini holds the serial port and speed. Salvar writes both files from the properties, while
 * Carregar reads conversor.ini back and asks the device library for the truncation mode, decimal
 * places, port and speed. SetarValoresPadrao queries the same device values and then fills every
 * other setting with fixed defaults. When either INI file is missing, Carregar deletes both,
 * applies the defaults and saves them, so a first run produces a complete pair. Both Salvar and
 * Carregar first check that Convecf.dll exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Draberix.Framework.Core.TestTools;
using Draberix.Framework.IO;
using Draberix.Automacao.ECF.Sweda.Drivers;
using Draberix.Automacao.ECF.Structs;

namespace Draberix.Automacao.ECF.Sweda
{
    [DraberixTestAssemblySettingAttribute()]
    public class SwedaEcfConfig : ICFGECF
    {
        /// <summary>
        /// Backing fields for NumDecQtde and NumDecVlr; Carregar and SetarValoresPadrao fill them
        /// from the device's programmed decimal places, not from the INI files.
        /// </summary>
        private Int16 NUM_DEC_QTDE;
        private Int16 NUM_DEC_VLR;

        #region Propriedades
        [DraberixTestProperty()]
        public String LocalArquivos { get; set; }

        [DraberixTestProperty()]
        public String PortaSerial { get; set; }

        /// <summary>
        /// Private settings like this one are reachable only inside the class, so Carregar and
        /// SetarValoresPadrao are the only places that set them; Salvar writes them to
        /// conversor.ini.
        /// </summary>
        [DraberixTestProperty()]
        private String Log { get; set; }

        [DraberixTestProperty()]
        private String LogDiario { get; set; }

        [DraberixTestProperty()]
        public Int32 Velocidade { get; set; }

        /// <summary>
        /// Written to conversor.ini exactly as stored, with no conversion.
        /// </summary>
        [DraberixTestProperty()]
        public String Veloc115200 { get; set; }

        [DraberixTestProperty()]
        public Boolean ReducaoZAutomatica { get; set; }

        [DraberixTestProperty()]
        private String Verao { get; set; }

        [DraberixTestProperty()]
        private String PathMfd { get; set; }

        [DraberixTestProperty()]
        private String Aplicativo { get; set; }

        [DraberixTestProperty()]
        private String RFD { get; set; }

        [DraberixTestProperty()]
        private String CotepeVazio { get; set; }

        [DraberixTestProperty()]
        private String Espiao { get; set; }

        [DraberixTestProperty()]
        private String AssinarEAD { get; set; }

        [DraberixTestProperty()]
        private String Gaveta { get; set; }

        [DraberixTestProperty()]
        private String UnidLocal { get; set; }

        [DraberixTestProperty()]
        private String Canal { get; set; }

        [DraberixTestProperty()]
        private String Texto { get; set; }

        [DraberixTestProperty()]
        private String ConectaBack { get; set; }

        [DraberixTestProperty()]
        private String ControlaGaveta { get; set; }

        [DraberixTestProperty()]
        private String DSR { get; set; }

        [DraberixTestProperty()]
        private String CTS { get; set; }

        [DraberixTestProperty()]
        public String ModoGaveta { get; set; }

        /// <summary>
        /// Set only from the device truncation reply or from the defaults; it is not written to
        /// either INI file.
        /// </summary>
        public IAT_IF Iat { get; set; }

        public Int16 NumDecQtde
        {
            get { return NUM_DEC_QTDE; }
            set { NUM_DEC_QTDE = value; }
        }
        public Int16 NumDecVlr
        {
            get { return NUM_DEC_VLR; }
            set { NUM_DEC_VLR = value; }
        }

        /// <summary>
        /// Fixed values that do not depend on any loaded configuration.
        /// </summary>
        public int TamanhoMaxLinha
        {
            get { return (57); }
        }

        public int TamMaxDesc1Linha
        {
            get { return (18); }
        }

        /// <summary>
        /// Not supported here: both get and set throw NotSupportedException, so callers using
        /// ICFGECF must not read or assign it.
        /// </summary>
        public LMF_IF TipoLmf
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Boolean GuilhotinaHabilitada
        {
            get; set;
        }

        /// <summary>
        /// Same as TipoLmf: any read or write throws.
        /// </summary>
        public String SangriaMensagem
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public String SuprimentoMensagem
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        #endregion

        #region Construtores
        public SwedaEcfConfig()
        {
        }
        #endregion

        /// <summary>
        /// Returns a RetornoIF whose Retorno starts as the message for code -1 and is replaced by
        /// code 1 when both files are written, or by code 0 plus an error on failure.
        /// </summary>
        public RetornoIF Salvar()
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            // Runs before the current directory is read, so the file paths below depend on
            // whatever state EstruturaPastas(true, ...) leaves; the matching call with false after
            // the try block runs even on failure, because the catch absorbs the exception.
            ECF.EstruturaPastas(true, "Sweda");
            try
            {
                String pasta = Directory.GetCurrentDirectory();
                String convecf = pasta + @"\Convecf.dll";

                // With the library absent, nothing is written and the result is code 0 with error
                // 247.
                if (!File.Exists(convecf))
                {
                    ret.Retorno = RetornoIF.RetornaMensagem(0);
                    ret.Erros.Add(RetornoIF.RetornaMensagem(247));
                }
                else
                {
                    List<String> lines = new List<String>();

                    lines.Add("[Sistema]");
                    lines.Add("Path= " + this.LocalArquivos);
                    lines.Add("Log=" + this.Log);
                    lines.Add("LogDiario= " + this.LogDiario);
                    // bool.ToString() writes "True" or "False" here; Carregar turns the text back
                    // into a bool with ToBool.
                    lines.Add("Zaut= " + this.ReducaoZAutomatica.ToString());
                    lines.Add("Veloc115200= " + this.Veloc115200);
                    lines.Add("RFD= " + this.RFD);
                    lines.Add("COTEPEVazio= " + this.CotepeVazio);
                    lines.Add("Espiao= " + this.Espiao);
                    lines.Add("AssinarEAD= " + this.AssinarEAD);
                    lines.Add("Gaveta= " + this.Gaveta);
                    lines.Add("PathMFD= C:\\Dados\\NFP");
                    lines.Add("Aplicativo= " + this.Aplicativo);
                    lines.Add("UnidLocal= " + this.UnidLocal);
                    lines.Add("Canal= " + this.Canal);
                    lines.Add("TextoRapido= " + this.Texto);
                    lines.Add("ConectaBack= " + this.ConectaBack);
                    lines.Add("ControlaGaveta= " + this.ControlaGaveta);
                    lines.Add("DSR = " + this.DSR);
                    lines.Add("CTS = " + this.CTS);

                    // Each file is deleted and then written again, so settings written earlier are
                    // lost even when a key is empty.
                    File.Delete(pasta + @"\conversor.ini");
                    // ASCII is used here because every key is plain ASCII text; SWC.ini below uses
                    // UTF8 because its section header contains accented characters.
                    FileHelper.Write(pasta + @"\conversor.ini", lines, true, Encoding.ASCII, true, true);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);

                    List<String> lines2 = new List<String>();

                    lines2.Add("[COMUNICAÇÃO]");
                    // Only the lowercase prefix is removed, because string.Replace is
                    // case-sensitive: "com3" becomes "3", but "COM3" stays unchanged.
                    lines2.Add("PORTA = " + this.PortaSerial.Replace("com", ""));
                    lines2.Add("VELOCIDADE= " + this.Velocidade);

                    File.Delete(pasta + @"\SWC.ini");
                    FileHelper.Write(pasta + @"\SWC.ini", lines2, true, Encoding.UTF8, true, true);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                }
            }
            catch
            {
                // Any exception in either write, including a null PortaSerial reaching Replace,
                // ends in code 0 with error 002 and no rethrow.
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(002));
            }
            ECF.EstruturaPastas(false, "Sweda");

            return (ret);
        }

        /// <summary>
        /// Carregar follows the same result convention as Salvar and takes one of three paths:
        /// library missing gives an error, both INI files present loads them, and otherwise
        /// defaults are created through SetarValoresPadrao and Salvar.
        /// </summary>
        public RetornoIF Carregar()
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            ECF.EstruturaPastas(true, "Sweda");
            try
            {
                String pasta = Directory.GetCurrentDirectory();
                String arquivo = pasta + @"\swc.ini";
                String conversor = pasta + @"\conversor.ini";
                String convecf = pasta + @"\Convecf.dll";

                if (!File.Exists(convecf))
                {
                    ret.Retorno = RetornoIF.RetornaMensagem(0);
                    ret.Erros.Add(RetornoIF.RetornaMensagem(247));
                }
                else
                {
                    // Both files must exist; if only one is present, the else branch treats this
                    // as a first run.
                    if (File.Exists(arquivo) && File.Exists(conversor))
                    {
                        #region IAT_IF
                        StringBuilder strTrunca = new StringBuilder(1);
                        // The reply is a single flag: "1" selects ISSQN, while "0", an empty reply
                        // or any other text selects Bloqueio.
                        Convecf.ECF_VerificaTruncamento(strTrunca);

                        switch (strTrunca.ToString())
                        {
                            case "1":
                                this.Iat = IAT_IF.ISSQN;
                                break;

                            case "0":
                            default:
                                this.Iat = IAT_IF.Bloqueio;
                                break;
                        }
                        #endregion

                        #region NumDecQtde / NumDecVlr
                        StringBuilder strNumDecVlr = new StringBuilder(1);
                        StringBuilder strNumDecQtde = new StringBuilder(1);
                        // The device writes the value and quantity decimal places into two
                        // one-character buffers, which are then converted to Int16.
                        Convecf.ECF_CasasDecimaisProgramada(strNumDecVlr, strNumDecQtde);
                        this.NUM_DEC_VLR = strNumDecVlr.ToString().ToInt16();
                        this.NUM_DEC_QTDE = strNumDecQtde.ToString().ToInt16();
                        #endregion

                        #region PortaSerial / Velocidade
                        StringBuilder strPortaSerial = new StringBuilder(1);
                        // The speed buffer is sized for six characters, enough for a rate such as
                        // 115200; the port buffer holds a single character.
                        StringBuilder strVelocidade = new StringBuilder(6);
                        Convecf.ECF_RetornaPortaVelocidade(strPortaSerial, strVelocidade);
                        // The port number from the device gets the "com" prefix again, so a reply
                        // of "3" gives "com3", the form Salvar strips when writing SWC.ini.
                        this.PortaSerial = "com" + strPortaSerial;
                        this.Velocidade = strVelocidade.ToString().ToInt32();
                        #endregion

                        #region ReducaoZAutomatica

                        List<String> lines2 = new List<String>();

                        // The whole of conversor.ini is read into a list first, so each key below
                        // is a search over that list.
                        StreamReader file = new StreamReader(conversor);
                        String line;
                        List<String> fileConversor = new List<string>();
                        while ((line = file.ReadLine()) != null)
                        {
                            fileConversor.Add(line);
                        }
                        file.Close();

                        // List.Find returns the first line containing the text, so the order of
                        // lines in the file matters: "Path" matches the Path line only because
                        // Salvar writes it before PathMFD, and the same holds for "Log" before
                        // LogDiario and "Gaveta" before ControlaGaveta.
                        this.LocalArquivos = fileConversor.Find(delegate (String y) { return (y.Contains("Path")); }).RightOf('=');
                        this.Log = fileConversor.Find(delegate (String y) { return (y.Contains("Log")); }).RightOf('=');
                        this.LogDiario = fileConversor.Find(delegate (String y) { return (y.Contains("LogDiario")); }).RightOf('=');
                        this.ReducaoZAutomatica = fileConversor.Find(delegate (String y) { return (y.Contains("Zaut")); }).RightOf('=').ToBool();
                        this.Veloc115200 = fileConversor.Find(delegate (String y) { return (y.Contains("Veloc115200")); }).RightOf('=');
                        this.RFD = fileConversor.Find(delegate (String y) { return (y.Contains("RFD")); }).RightOf('=');
                        this.CotepeVazio = fileConversor.Find(delegate (String y) { return (y.Contains("COTEPEVazio")); }).RightOf('=');
                        this.Espiao = fileConversor.Find(delegate (String y) { return (y.Contains("Espiao")); }).RightOf('=');
                        this.AssinarEAD = fileConversor.Find(delegate (String y) { return (y.Contains("AssinarEAD")); }).RightOf('=');
                        this.Gaveta = fileConversor.Find(delegate (String y) { return (y.Contains("Gaveta")); }).RightOf('=');
                        this.PathMfd = fileConversor.Find(delegate (String y) { return (y.Contains("PathMFD")); }).RightOf('=');
                        this.Aplicativo = fileConversor.Find(delegate (String y) { return (y.Contains("Aplicativo")); }).RightOf('=');
                        StringBuilder strApplicativo = new StringBuilder(this.Aplicativo);
                        // The application text read from the file is sent to the device library
                        // right after it is loaded, before the rest of the keys are parsed.
                        Convecf.ECF_Registry_AplMensagem1(strApplicativo);
                        this.UnidLocal = fileConversor.Find(delegate (String y) { return (y.Contains("UnidLocal")); }).RightOf('=');
                        this.Canal = fileConversor.Find(delegate (String y) { return (y.Contains("Canal")); }).RightOf('=');
                        this.Texto = fileConversor.Find(delegate (String y) { return (y.Contains("TextoRapido")); }).RightOf('=');
                        this.ConectaBack = fileConversor.Find(delegate (String y) { return (y.Contains("ConectaBack")); }).RightOf('=');
                        this.ControlaGaveta = fileConversor.Find(delegate (String y) { return (y.Contains("ControlaGaveta")); }).RightOf('=');
                        this.DSR = fileConversor.Find(delegate (String y) { return (y.Contains("DSR")); }).RightOf('=');
                        this.CTS = fileConversor.Find(delegate (String y) { return (y.Contains("CTS")); }).RightOf('=');

                        lines2.Add("[COMUNICAÇÃO]");
                        // SWC.ini is rewritten from the port and speed the device reported, not
                        // from the values that were in the file, so the file ends up matching the
                        // device.
                        lines2.Add("PORTA =" + strPortaSerial);
                        lines2.Add("VELOCIDADE=" + this.Velocidade);

                        File.Delete(pasta + @"\SWC.ini");
                        FileHelper.Write(pasta + @"\SWC.ini", lines2, true, Encoding.UTF8, true, true);
                        ret.Retorno = RetornoIF.RetornaMensagem(1);
                        #endregion
                    }
                    else
                    {
                        // File.Delete does not fail when a file is missing, so this clears
                        // whichever of the two files still exists before the defaults are written.
                        File.Delete(arquivo);
                        File.Delete(conversor);

                        SetarValoresPadrao();
                        // Returns Salvar's result directly, so the caller receives the result of
                        // writing the defaults and this method's final EstruturaPastas call is
                        // skipped; Salvar makes its own pair of EstruturaPastas calls.
                        return Salvar();
                    }
                }
            }
            catch
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(002));
            }
            ECF.EstruturaPastas(false, "Sweda");

            return (ret);
        }

        /// <summary>
        /// Queries the device for truncation mode, decimal places, port and speed, then assigns
        /// fixed defaults to every setting that Salvar writes; nothing is written to disk here.
        /// </summary>
        public void SetarValoresPadrao()
        {
            #region IAT_IF
            StringBuilder strTrunca = new StringBuilder(1);
            Convecf.ECF_VerificaTruncamento(strTrunca);

            switch (strTrunca.ToString())
            {
                case "1":
                    this.Iat = IAT_IF.ISSQN;
                    break;

                case "0":
                default:
                    this.Iat = IAT_IF.Bloqueio;
                    break;
            }
            #endregion

            #region NumDecQtde / NumDecVlr
            StringBuilder strNumDecVlr = new StringBuilder(1);
            StringBuilder strNumDecQtde = new StringBuilder(1);
            Convecf.ECF_CasasDecimaisProgramada(strNumDecVlr, strNumDecQtde);
            this.NUM_DEC_VLR = strNumDecVlr.ToString().ToInt16();
            this.NUM_DEC_QTDE = strNumDecQtde.ToString().ToInt16();
            #endregion

            #region PortaSerial / Velocidade
            StringBuilder strPortaSerial = new StringBuilder(1);
            StringBuilder strVelocidade = new StringBuilder(6);
            Convecf.ECF_RetornaPortaVelocidade(strPortaSerial, strVelocidade);
            this.PortaSerial = "com" + strPortaSerial;
            this.Velocidade = strVelocidade.ToString().ToInt32();
            #endregion

            #region Propriedades do arquivo de conversão
            // These defaults are the values Salvar writes to conversor.ini on a first run.
            this.LocalArquivos = @"C:\SWEDA";
            this.Log = "1";
            this.LogDiario = "0";
            this.Veloc115200 = "0";
            this.ReducaoZAutomatica = false;
            this.Verao = "0";
            this.PathMfd = @"C:\Dados\NFP";
            this.Aplicativo = @"***************NORTHWIND SISTEMAS COMERCIAIS**********************************www.northwind.example***************************";
            this.RFD = "0";
            this.CotepeVazio = "0";
            this.Espiao = "1";
            this.AssinarEAD = "0";
            this.Gaveta = "0";
            this.UnidLocal = "C";
            this.Canal = "S";
            this.Texto = "1";
            this.ConectaBack = "0";
            this.ControlaGaveta = "0";
            this.DSR = "0";
            this.CTS = "1";
            #endregion
            #region Iat, ModoGaveta e GuilhotinaHabilitada
            // Assigned after the device query, so SetarValoresPadrao always ends with Iat set to
            // Bloqueio, whatever the truncation reply was.
            this.Iat = IAT_IF.Bloqueio;
            this.ModoGaveta = "0";
            this.GuilhotinaHabilitada = true;
            #endregion
        }

    }
}
