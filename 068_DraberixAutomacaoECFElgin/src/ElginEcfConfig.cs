/*
 * Keeps the settings of an Elgin fiscal printer driver and keeps them in step with an ELGIN.ini
 * file that sits above the driver folder. Carregar checks that four driver DLLs exist in the
 * current directory and reads the ini into a list of lines. It queries the printer for its IAT
 * mode and IM text, fills the fields from matching lines, forces some values, and writes the
 * edited list back. If the ini is absent, Carregar calls SetarValoresPadrao and returns the result
 * of Salvar, which writes a new file from the fields. Both methods report through a RetornoIF
 * whose code starts at -1 and ends at 1 on success or 0 on failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Draberix.Framework.Core.TestTools;
using Draberix.Automacao.ECF.Elgin.Drivers;
using Draberix.Automacao.ECF.Structs;
using Draberix.Framework.IO;

using LmfMode = Draberix.Automacao.ECF.LMF_IF;

namespace Draberix.Automacao.ECF.Elgin
{
    public class ElginEcfConfig : IEcfConfig
    {
        #region ATRIBUTOS

        /// <summary>
        /// Holds the integer result of the last ElginFramework call. Carregar treats 1 as success.
        /// </summary>
        int retorno = 0;
        /// <summary>
        /// Indica se o arquivo de configuração já contém a linha GuilhotinaHabilitada
        /// </summary>
        bool flagGuilhotina = false;

        /// <summary>
        /// Nome do arquivo tdm
        /// </summary>
        string PathTdm = null;

        /// <summary>
        /// These fields mirror ini keys. Carregar fills them by parsing the text after '=' with
        /// ToInt16 or ToInt32, and Salvar writes most of them back under the same keys.
        /// </summary>
        int HabilitaIcmsCupom;
        int Sangria;
        int Homologar;
        int HabilitaCorte;
        /// <summary>
        /// When Carregar finds the guillotine key and reads TipoCorte as 0, corte switches to
        /// CorteParcial. In every other case corte stays CorteTotal.
        /// </summary>
        public int TipoCorte;
        int GeraRfdRedz;
        string Endereco;
        int TimeOutComandos;
        int ChecaCts;
        int CorrigeRelogioZ;
        int LmfAutomatico;
        bool _guilhotinaHabilitada;
        public CORTE_IF corte = CORTE_IF.CorteTotal;
        /// <summary>
        /// A one-character buffer, a single space, passed by ref to Elgin_VerificaTruncamento. A
        /// returned "1" selects truncation.
        /// </summary>
        string truncamento = " ".PadLeft(1);
        RetornoIF retornoEcf = new RetornoIF();

        [DraberixTestProperty]
        public char CaracterSeparador { get; set; }

        //Modelo da impressora
        [DraberixTestProperty]
        string ModeloImp { get; set; }

        //Porta de comunicação da impressora
        [DraberixTestProperty]
        public string PortaSerial { get; set; }

        //Diretorio de busca do framework Elgin
        [DraberixTestProperty]
        public string LocalArquivos { get; set; }

        //Espaçamento entre documentos
        [DraberixTestProperty]
        public int EspacamentoDocumentos { get; set; }

        //Sinaliza se a Guilhotina está habilitada
        [DraberixTestProperty]
        public bool GuilhotinaHabilitada
        {
            // Read-only from outside; only Carregar and SetarValoresPadrao assign the backing
            // field.
            get { return _guilhotinaHabilitada; }
        }
        int TimeOutRedZ;
        [DraberixTestProperty]
        public string SuprimentoMensagem { get; set; }

        [DraberixTestProperty]
        public int Velocidade { get; set; }

        int NumPkt;
        [DraberixTestProperty]
        public string ModoGaveta { get; set; }

        string IM;
        string UF;
        string LMFAUT_UltimaData;

        //Iat (Arredondamento ou Truncamento)
        public IatMode IatMode { get; set; }

        /// <summary>ICFGECF name of IatMode.</summary>
        public IAT_IF Iat { get { return (IAT_IF)IatMode; } set { IatMode = (IatMode)value; } }

        //Tamanho Maximo Linha
        public int TamanhoMaxLinha
        {
            // A fixed line width of 57 characters, not read from the ini.
            get { return 57; }
        }

        //Tamanho maximo da descrição do item
        public int TamMaxDesc1Linha
        {
            // A fixed item description limit of 17 characters for one line.
            get { return 17; }
        }
        //Numero de casas decimais da Quantidade
        short _numDecQtde;

        /// <summary>
        /// Carregar replaces a zero here with 3, together with the value decimals.
        /// </summary>
        public short NumDecQtde
        {
            get { return _numDecQtde; }
            set { _numDecQtde = value; }
        }

        //Numero de casas decimais do Valor
        short _numDecVlr;

        public short NumDecVlr
        {
            get { return _numDecVlr; }
            set { _numDecVlr = value; }
        }

        //Flag que indica se a reducao Z automática está ativada
        public bool ReducaoZAutomatica { get; set; }

        /// <summary>
        /// Not assigned anywhere in this class.
        /// </summary>
        public LmfMode TipoLmf { get; set; }

        public string SangriaMensagem { get; set; }


        #endregion

        #region METODOS

        /// <summary>
        /// Salva as configurações atuais no arquivo de configuração (.ini)
        /// </summary>
        /// <returns>Objeto de retorno da operação</returns>
        public RetornoIF Salvar()
        {
            // The -1 message is a provisional result; every path through the try or the catch
            // replaces it.
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                // The current directory is captured between the two EstruturaPastas calls. The ini
                // path below strips \Drivers\ECF\Elgin from it, so the ini lands in the folder
                // above the driver folder when the directory ends that way.
                ECF.EstruturaPastas(true, "Elgin");
                string PathDriver = Directory.GetCurrentDirectory();
                string path = PathDriver + @"\Elgin.dll";

                ECF.EstruturaPastas(false, "Elgin");

                // Nothing is written unless Elgin.dll is present in the captured directory;
                // otherwise the result is code 0 with error 247.
                if (File.Exists(path))
                {
                    List<string> linhas = new List<string>();

                    // Several entries are literals rather than fields: ModeloImp, BAUD,
                    // Gera_RFD_REDZ, HabilitaCorte and NumPkt. So Velocidade, NumPkt,
                    // HabilitaCorte and GeraRfdRedz never reach the file. Path and PathTDM both
                    // take the captured directory instead of LocalArquivos or PathTdm.
                    linhas.Add("[Sistema]");
                    linhas.Add("ModeloImp=ELGIN_K");
                    linhas.Add("Porta=" + PortaSerial);
                    linhas.Add("BAUD=115200");
                    linhas.Add("Path=" + PathDriver.ToString());
                    linhas.Add("HabilitaICMSCupom=" + HabilitaIcmsCupom);
                    linhas.Add("TimeOutRedZ=" + TimeOutRedZ);
                    linhas.Add("TimeOutComandos=" + TimeOutComandos);
                    linhas.Add("Gera_RFD_REDZ=0");
                    linhas.Add("EspacamentoDocumentos=" + EspacamentoDocumentos);
                    linhas.Add("ChecaCTS=" + ChecaCts);
                    linhas.Add("CorrigeRelogioZ=" + CorrigeRelogioZ);
                    linhas.Add("SANGRIA=" + Sangria);
                    linhas.Add("SUPRIMENTO=" + SuprimentoMensagem);
                    linhas.Add("HOMOLOGAR=" + Homologar);
                    linhas.Add("HabilitaCorte=0");
                    linhas.Add("LMFAutomatico=" + LmfAutomatico);
                    linhas.Add("PathTDM=" + PathDriver.ToString());
                    linhas.Add("MODOGAVETA=" + ModoGaveta);
                    linhas.Add("[Flags]");
                    linhas.Add("NumPkt=8");
                    linhas.Add("NumDecQtde=" + NumDecQtde);
                    linhas.Add("NumDecVlr=" + NumDecVlr);
                    // The bool is stored as 0 or 1 so that Carregar can read it back with ToInt32
                    // and ToBool.
                    linhas.Add("GuilhotinaHabilitada=" + _guilhotinaHabilitada.ToInt32());
                    linhas.Add("TipoCorte=" + TipoCorte);
                    linhas.Add("LMFAUT_UltimaData=" + LMFAUT_UltimaData);


                    // The old file is deleted before the list is written. On a case-insensitive
                    // Windows file system, ELGIN.INI and ELGIN.ini name the same file that
                    // Carregar reads as Elgin.ini.
                    File.Delete(PathDriver.Replace(@"\Drivers\ECF\Elgin", "") + @"\ELGIN.INI");
                    FileHelper.Write(PathDriver.Replace(@"\Drivers\ECF\Elgin", "") + @"\ELGIN.ini", linhas, true, Encoding.ASCII, true, true);

                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                }
                else
                {
                    ret.Retorno = RetornoIF.RetornaMensagem(0);
                    ret.Erros.Add(RetornoIF.RetornaMensagem(247));
                }
            }
            catch
            {
                // Any exception collapses into code 0 with error 2. The exception itself is
                // discarded.
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2));
            }
            return ret;
        }
        /// <summary>
        /// Carrega as configurações contidas em arquivo de configuração (.ini)
        /// </summary>
        /// <returns>Objeto de retorno da operação</returns>
        public RetornoIF Carregar() 
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                // If the current directory does not contain \Drivers\ECF\Elgin, Replace changes
                // nothing and the ini is looked for inside the current directory itself.
                string DiretorioAtual = Directory.GetCurrentDirectory();
                String PathIni = DiretorioAtual.Replace(@"\Drivers\ECF\Elgin", "") + @"\Elgin.ini";
                string DllElginFramework = DiretorioAtual + @"\Elgin.dll";
                string DllSbLigOn = DiretorioAtual + @"\ATO17.dll";
                string DllElginConfigSbLinked = DiretorioAtual + @"\DLLG2.dll";
                string DllElginFrameworkLeitura = DiretorioAtual + @"\Leitura.dll";

                // All four libraries must exist in the current directory. If any one is missing,
                // the result is error 247 and the ini is not touched.
                if ((File.Exists(DllElginFramework) && File.Exists(DllSbLigOn) &&
                     File.Exists(DllElginConfigSbLinked)) && File.Exists(DllElginFrameworkLeitura))
                {
                    if (File.Exists(PathIni))
                    {
                        // The whole file is read into memory first. flagGuilhotina records, with a
                        // case-sensitive search, whether any line mentions GuilhotinaHabilitada;
                        // this decides below whether TipoCorte is read or default lines are
                        // appended.
                        StreamReader reader = new StreamReader(PathIni);
                        string line = " ";
                        List<string> linhasIni = new List<string>();
                        while ((line = reader.ReadLine()) != null)
                        {
                            linhasIni.Add(line);
                            if (line.IndexOf("GuilhotinaHabilitada") > -1)
                            {
                                flagGuilhotina = true;
                            }
                        }
                        reader.Close();

                        // The separator is fixed to a comma here rather than read from the ini.
                        CaracterSeparador = ',';

                        //Obtem o iat do ECF
                        ElginEcf ecf = new ElginEcf();
                        // ret is replaced by the status result. Code 264 gates both the truncation
                        // query here and the IM read further down; a later success overwrites ret.
                        ret = ecf.RetornaStatus(19);
                        if( ret.Retorno.Codigo == 264 )
                        {
                            retorno = ElginFramework.Elgin_VerificaTruncamento(ref truncamento);
                            if( retorno == 1)
                            {
                                // "1" means Truncamento and any other returned text means
                                // Arredondamento. If the call does not return 1, IatMode keeps its
                                // previous value.
                                if(truncamento == "1")
                                    IatMode = IatMode.Truncamento;
                                else
                                    IatMode = IatMode.Arredondamento;
                            }
                        }

                        // Find returns the first line whose upper-cased text contains the key, so
                        // matching is by substring. For example, "PATH=" does not match
                        // "PathTDM=C:\x", because there "PATH" is followed by "TDM", not by '='.
                        ModeloImp = linhasIni.Find(y => y.ToUpper().Contains("MODELOIMP")).RightOf('=');
                        PortaSerial = linhasIni.Find(y => y.ToUpper().Contains("PORTA")).RightOf('=');
                        LocalArquivos = linhasIni.Find(y => y.ToUpper().Contains("PATH=")).RightOf('=');
                        if (LocalArquivos != null && LocalArquivos != "")
                        {
                            // A Path that differs from the current directory is replaced. The new
                            // line goes at the fixed index 3, which stays inside [Sistema] as long
                            // as that section opens the file.
                            if (LocalArquivos != DiretorioAtual)
                            {
                                LocalArquivos = DiretorioAtual;
                                //Remove o path atual errado e insere o correto
                                linhasIni.Remove(linhasIni.Find(y => y.ToUpper().Contains("PATH=")));
                                linhasIni.Insert(3, "Path=" + LocalArquivos);
                            }
                        }
                        else
                        {
                            LocalArquivos = DiretorioAtual;
                            linhasIni.Insert(3, "Path=" + LocalArquivos);
                        }

                        HabilitaIcmsCupom = linhasIni.Find(y => y.ToUpper().Contains("HABILITAICMSCUPOM")).RightOf('=').ToInt16();
                        TimeOutRedZ = linhasIni.Find(y => y.ToUpper().Contains("TIMEOUTREDZ")).RightOf('=').ToInt32();
                        TimeOutComandos = linhasIni.Find(y => y.ToUpper().Contains("TIMEOUTCOMANDOS")).RightOf('=').ToInt32();
                        // Without the key, GuilhotinaHabilitada=1 and TipoCorte=1 are appended at
                        // the end of the list. The TipoCorte field is then not read and keeps its
                        // current value.
                        if (flagGuilhotina)
                        {
                            TipoCorte = linhasIni.Find(y => y.ToUpper().Contains("TIPOCORTE")).RightOf('=').ToInt32();
                            if (TipoCorte == 0)
                                corte = CORTE_IF.CorteParcial;
                        }
                        else
                        {
                            linhasIni.Add("GuilhotinaHabilitada=1");
                            linhasIni.Add("TipoCorte=1");
                        }
                        // This is read after the possible append, so a file that lacked the key
                        // yields 1 and the guillotine counts as enabled.
                        int guilhotina = linhasIni.Find(y => y.ToUpper().Contains("GUILHOTINAHABILITADA")).RightOf('=').ToInt32();


                        _guilhotinaHabilitada = guilhotina.ToBool();

                        //Remove a linha atual de HabilitaCorte
                        linhasIni.Remove(linhasIni.Find(y => y.ToUpper().Contains("HABILITACORTE")));
                        // Insere a linha com HabilitaCorte desabilitado
                        linhasIni.Insert(6, "HabilitaCorte=0");

                        // Se a guilhotina estiver habilitada usa espaçamento 2
                        if (_guilhotinaHabilitada) 
                        {
                            // Document spacing follows only the guillotine flag, 2 when enabled
                            // and 11 otherwise. The file's own value is removed and replaced at
                            // index 7, whatever it was.
                            linhasIni.Remove(linhasIni.Find(y => y.ToUpper().Contains("ESPACAMENTODOCUMENTOS")));
                            linhasIni.Insert(7, "EspacamentoDocumentos=2");
                            EspacamentoDocumentos = 2;
                        }
                        else //Senão usa espaçamento 11
                        {
                            linhasIni.Remove(linhasIni.Find(y => y.ToUpper().Contains("ESPACAMENTODOCUMENTOS")));
                            linhasIni.Insert(7, "EspacamentoDocumentos=11");
                            EspacamentoDocumentos = 11;
                        }

                        // Like the other lookups, this reads the first line containing the key,
                        // whichever section it is in.
                        ChecaCts = linhasIni.Find(y => y.ToUpper().Contains("CHECACTS")).RightOf('=').ToInt16();
                        CorrigeRelogioZ = linhasIni.Find(y => y.ToUpper().Contains("CORRIGERELOGIOZ")).RightOf('=').ToInt16();

                        // Sangria and SuprimentoMensagem are forced rather than read from the
                        // file.
                        Sangria = 1;
                        SuprimentoMensagem = "2";

                        LmfAutomatico = linhasIni.Find(y => y.ToUpper().Contains("LMFAUTOMATICO")).RightOf('=').ToInt16();
                        // PathTdm is read but not written back by Salvar, which uses the current
                        // directory for PathTDM.
                        PathTdm = linhasIni.Find(y => y.ToUpper().Contains("PATHTDM")).RightOf('=');

                        NumPkt = linhasIni.Find(y => y.ToUpper().Contains("NUMPKT")).RightOf('=').ToInt32();
                        Homologar = linhasIni.Find(y => y.ToUpper().Contains("HOMOLOGAR")).RightOf('=').ToInt32();
                        GeraRfdRedz = 0;
                        ModoGaveta = linhasIni.Find(y => y.ToUpper().Contains("MODOGAVETA")).RightOf('=');

                        // The IM text is only read when the earlier status call returned 264. ImCH
                        // is a 20-space buffer passed by ref.
                        if (ret.Retorno.Codigo == 264)
                        {
                            string ImCH = new string(' ', 20);
                            retorno = ElginFramework.Elgin_ExecutaLeitura("LeTexto",
                                                                    "NomeTexto=\"IM\"",
                                                                    ref ImCH);
                            if (retorno == 1)
                            {
                                // The first 11 characters of the returned text are dropped, NUL
                                // characters become spaces, special characters are removed and the
                                // result is trimmed.
                                IM = ImCH.Remove(0, 11).Replace('\0', ' ').RemoveSpecialCharacters().Trim();
                            }
                        }


                        // "UF" is a short key, so this takes the first line that contains those
                        // two letters anywhere.
                        UF = linhasIni.Find(y => y.ToUpper().Contains("UF")).RightOf('=');

                        // The file is read a second time, and this copy is used only for
                        // LMFAUT_UltimaData. The date therefore comes from the file as stored, not
                        // from the edited list.
                        reader = new StreamReader(PathIni);
                        string line2 = " ";
                        List<string> linhasIni2 = new List<string>();
                        while ((line2 = reader.ReadLine()) != null)
                        {
                            linhasIni2.Add(line2);
                        }
                        reader.Close();

                        //LMFAUT_UltimaData 
                        LMFAUT_UltimaData = linhasIni2.Find(Y => Y.ToUpper().Contains("LMFAUT_ULTIMADATA")).RightOf('=');
                        //Remove a linha atual que informa a Ultima data de leitura do LMFAut
                        linhasIni.Remove(linhasIni.Find(y => y.ToUpper().Contains("LMFAUT_ULTIMADATA")));
                        //Inseri na ultima linha, onde nao atrapalhare o loop de busca de comandos
                        linhasIni.Insert(linhasIni.Count,"LMFAUT_ULTIMADATA="+LMFAUT_UltimaData);

                        //Verifica se o arquivo .ini possui as novas configurações,
                        //caso contrário as mesmas são adicionadas ao arquivo .ini
                        Velocidade = linhasIni.Find(y => y.ToUpper().Contains("BAUD")).RightOf('=').ToInt32();
                        // A missing or empty BAUD yields 0, and a Baud=115200 line is inserted at
                        // index 5. Velocidade itself stays 0 until the next load reads the new
                        // line.
                        if (Velocidade == 0)
                        {
                            linhasIni.Insert(5, "Baud=115200");
                        }

                        _numDecQtde = linhasIni.Find(y => y.ToUpper().Contains("NUMDECQTDE")).RightOf('=').ToInt16();
                        _numDecVlr = linhasIni.Find(y => y.ToUpper().Contains("NUMDECVLR")).RightOf('=').ToInt16();

                        //Desabilitando a reducao automatica
                        ReducaoZAutomatica = false;

                        // If either value is zero, both default lines are appended and both fields
                        // are set to 3 and 2. Any existing NumDec lines stay in the list, and a
                        // later Find takes whichever comes first.
                        if (_numDecQtde == 0 || _numDecVlr == 0)
                        {
                            linhasIni.Add("NumDecQtde=3");
                            linhasIni.Add("NumDecVlr=2");
                            _numDecQtde = 3;
                            _numDecVlr = 2;
                        }

                        // The edited list replaces the file, so every forced value above is
                        // persisted on each successful load.
                        File.Delete(PathIni);
                        FileHelper.Write(DiretorioAtual.Replace(@"\Drivers\ECF\Elgin", "") + @"\ELGIN.ini", linhasIni, true, Encoding.ASCII, true, true);
                        ret.Retorno = RetornoIF.RetornaMensagem(1);
                    }
                    else
                    {
                        // With no ini present, the defaults are written by Salvar, and Salvar's
                        // result, including its Elgin.dll check, becomes the result of Carregar.
                        SetarValoresPadrao();
                        return Salvar();
                    }
                }
                else
                {
                    // Reached when any of the four libraries is missing.
                    ret.Retorno = RetornoIF.RetornaMensagem(0);
                    ret.Erros.Add(RetornoIF.RetornaMensagem(247));
                }
            }
            catch
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2));
            }
            return ret;
        }
        /// <summary>
        /// Define os valores padrões da configuração
        /// </summary>
        public void SetarValoresPadrao()
        {
            // Only fields are set here and nothing is written; Salvar must be called to persist
            // them.
            string PathDriver = Directory.GetCurrentDirectory();
       
            this.IatMode = IatMode.Arredondamento;
            this.ModeloImp = "ELGIN_K";
            this.PortaSerial = "Default";
            this.LocalArquivos = PathDriver;
            this.HabilitaIcmsCupom = 0;
            this.TimeOutRedZ = 900;
            this.TimeOutComandos = 7;
            this.GeraRfdRedz = 0;
            this.EspacamentoDocumentos = 2;
            this.ChecaCts = 1;
            this.CorrigeRelogioZ = 1;
            this.Sangria = 1;
            this.SuprimentoMensagem = "2";
            this.Homologar = 0;
            this.HabilitaCorte = 0;
            this.LmfAutomatico = 0;
            this.Velocidade = 115200;
            this._numDecQtde = 3;
            this._numDecVlr = 2;
            this.PathTdm = PathDriver;
            this.NumPkt = 8;
            // An enabled guillotine with TipoCorte 1 and spacing 2 matches what Carregar produces
            // for a file that lacks the guillotine key.
            this._guilhotinaHabilitada = true;
            this.TipoCorte = 1;
            this.ModoGaveta = "0";
            this.LMFAUT_UltimaData = "";

        }
        #endregion
    }
}
