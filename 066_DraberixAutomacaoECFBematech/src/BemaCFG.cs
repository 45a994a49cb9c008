/*
 * Keeps the settings for a Bematech fiscal printer and stores them in an ini file next to the
 * printer DLL in the process's current directory. Salvar writes a fixed layout from the
 * properties. Carregar reads that file back into the properties, repairs a few entries and
 * rewrites it. SetarValoresPadrao supplies the defaults that Carregar saves when no file exists
 * yet. Both methods pick the ini name, BemaFi32.ini or BemaFi64.ini, from which DLL is present,
 * and the 32-bit one wins when both are. Both report through a RetornoIF, adding message 247 when
 * required DLLs are missing and message 2 on any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draberix.Framework.IO;
using System.IO;


namespace Draberix.Automacao.ECF.Bematech
{
    public class BemaCFG : Structs.ICFGECF
    {
        /// <summary>
        /// TipoLmf, GuilhotinaHabilitada, SangriaMensagem and SuprimentoMensagem are never read or
        /// written by Salvar or Carregar, so they are not persisted by this class.
        /// </summary>
        public LMF_IF TipoLmf { get; set; }

        /// <summary>
        /// A fixed value with no setter, so neither configuration nor the ini file can change it.
        /// </summary>
        public int TamanhoMaxLinha
        {
            get { return 57; }
        }

        public int TamMaxDesc1Linha
        {
            get { return 17; }
        }

        /// <summary>
        /// Primeira porta: 1, segunda porta: 2
        /// </summary>
        public string PortaSerial { get; set; }

        /// <summary>
        /// Redução Z automatica: true, manual: false
        /// </summary>
        public bool ReducaoZAutomatica { get; set; }

        public string SangriaMensagem { get; set; }

        public string SuprimentoMensagem { get; set; }

        /// <summary>
        /// Velocidade da porta serial
        /// </summary>
        public int Velocidade { get; set; }

        /// <summary>
        /// Diretório com arquivo .dll
        /// </summary>
        public string LocalArquivos { get; set; }

        /// <summary>
        /// Carregar assigns this backing field directly instead of going through NumDecQtde. Salvar
        /// writes it as the NUMDECQTDE line.
        /// </summary>
        private Int16 _numDecQtde;

        public Int16 NumDecQtde
        {
            get
            {
                return _numDecQtde;
            }
            set
            {
                _numDecQtde = value;
            }
        }

        private Int16 _numDecVlr;

        public Int16 NumDecVlr
        {
            get
            {
                return _numDecVlr;
            }
            set
            {
                _numDecVlr = value;
            }
        }

        public Boolean GuilhotinaHabilitada { get; set; }
        /// <summary>
        /// Habilita/Desabilita o arredondamento ou truncamento de itens
        /// </summary>
        public IAT_IF Iat { get; set; }

        /// <summary>
        /// Salvar writes this text verbatim after ModoGaveta= and Carregar reads it back as text,
        /// so no validation happens here.
        /// </summary>
        public string ModoGaveta { get; set; }
        /// <summary>
        /// Only SetarValoresPadrao sets this. Salvar always writes the literal ModeloImp=BEMATECH
        /// regardless of its value.
        /// </summary>
        private string ModeloImp { get; set; }
        /// <summary>
        /// Local aonde será gravado o arquivo de configuração .ini
        /// </summary>
        public string NomeIni { get; set; }

        /// <summary>
        /// The result starts at message -1 and becomes 1 only after the file is written. Path is
        /// taken from the current directory, not from LocalArquivos. NomeIni is overwritten here,
        /// so a value set beforehand does not choose the file name.
        /// </summary>
        public RetornoIF Salvar()
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                String dir = Directory.GetCurrentDirectory();
                String _filePathx86 = dir + "\\BemaFI32.dll";
                String _filePathx64 = dir + "\\BemaFI64.dll";
                if ((!File.Exists(_filePathx86)) && (!File.Exists(_filePathx64)))
                {
                    ret.Retorno = RetornoIF.RetornaMensagem(0);
                    ret.Erros.Add(RetornoIF.RetornaMensagem(247));
                    return ret;
                }

                // The NUMDEC lines come before the [Sistema] header, so they sit outside any
                // section. Porta= is written before ControlePorta=, which Carregar relies on
                // because it takes the first line containing PORTA.
                List<String> linhas = new List<string>();
                linhas.Add("NUMDECQTDE=" + NumDecQtde);
                linhas.Add("NUMDECVLR=" + NumDecVlr);
                linhas.Add("[Sistema]");
                linhas.Add("Porta=" + this.PortaSerial);
                linhas.Add("Path=" + dir.ToString());
                linhas.Add("Status=0");
                linhas.Add("Retorno=0");
                linhas.Add("BaudRate=" + Velocidade);
                linhas.Add("ControlePorta=0");
                linhas.Add("ModeloImp=BEMATECH");
                linhas.Add("ConfigRede=0");
                linhas.Add("ModoGaveta=" + ModoGaveta);
                linhas.Add("Log=0");
                linhas.Add("LogDiario=0");
                linhas.Add("[MFD]");
                linhas.Add("Impressora=1");
                linhas.Add("StatusErro=1");
                linhas.Add("TimeOutZ=99");

                if (File.Exists(_filePathx86))
                    NomeIni = "BemaFi32.ini";
                else
                    NomeIni = "BemaFi64.ini";

                // The old file is deleted first, so the new content replaces it entirely rather
                // than merging.
                File.Delete(dir + "\\" + NomeIni);
                FileHelper.Write(dir + "\\" + NomeIni, linhas, true, System.Text.Encoding.ASCII, true, true);


                ret.Retorno = RetornoIF.RetornaMensagem(1);
            }
            catch
            {
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2));
            }
            return ret;
        }

        /// <summary>
        /// Requires BemaMFD.dll and BemaMFD2.dll in addition to one of the BemaFi DLLs. When the
        /// ini is absent, it falls back to defaults and returns the result of Salvar.
        /// </summary>
        public RetornoIF Carregar()
        {
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                String dir = Directory.GetCurrentDirectory();
                String _filePathx86 = dir + "\\BemaFi32.dll";
                String _filePathx64 = dir + "\\BemaFi64.dll";
                String _MFDDLL = dir + "\\BemaMFD.dll";
                String _MFDDLL2 = dir + "\\BemaMFD2.dll";
                String _MFDDLL3 = dir + "\\BemaMFD3.dll";

                // NomeIni is chosen before the DLL check, so it is already set even when the
                // method returns with message 247.
                if (File.Exists(_filePathx86))
                    NomeIni = "BemaFi32.ini";
                else
                    NomeIni = "BemaFi64.ini";

                String fileName = dir + "\\" + NomeIni;

                if ((!File.Exists(_filePathx86) && !File.Exists(_filePathx64)) || !File.Exists(_MFDDLL) || !File.Exists(_MFDDLL2))
                {
                    ret.Retorno = RetornoIF.RetornaMensagem(0);
                    ret.Erros.Add(RetornoIF.RetornaMensagem(247));
                    return ret;
                }
                if (File.Exists(fileName))
                {
                    StreamReader arq = new StreamReader(fileName);
                    string url = " ";
                    List<String> linhasArq = new List<string>();
                    while ((url = arq.ReadLine()) != null)
                    {

                        linhasArq.Add(url);
                    }
                    arq.Close();
                    // The status call's RetornoIF replaces ret, and only its Retorno is reset at
                    // the end. Iat is updated only when the status code is 264 and the truncation
                    // query returns 1: "1" gives Truncamento and anything else Arredondamento.
                    // Otherwise Iat keeps its previous value.
                    var bematdf = new BemaECF();

                    ret = bematdf.RetornaStatus(19);
                    if (ret.Retorno.Codigo == 264)
                    {
                        String indArr = "";
                        int retorno = BemaFi.Bematech_FI_VerificaTruncamento(ref indArr);
                        if (retorno == 1)
                        {
                            if (indArr == "1")
                            {
                                Iat = IAT_IF.Truncamento;
                            }
                            else
                            {
                                Iat = IAT_IF.Arredondamento;
                            }
                        }
                    }

                    // Each key is found as the first line whose upper-cased text contains the
                    // token, so line order matters. PORTA also matches ControlePorta=, and BAUD
                    // matches the BaudRate= line Salvar writes.
                    PortaSerial = linhasArq.Find(x => x.ToUpper().Contains("PORTA")).RightOf('=');
                    LocalArquivos = linhasArq.Find(x => x.ToUpper().Contains("PATH=")).RightOf('=');
                    if (LocalArquivos != null && LocalArquivos != "")
                    {
                        if (LocalArquivos != dir)
                        {
                            LocalArquivos = dir;
                            linhasArq.Remove(linhasArq.Find(x => x.ToUpper().Contains("PATH=")));
                            // Index 3 keeps Path after the [Sistema] header in the layout Salvar
                            // writes; a shorter list gets it at its end.
                            linhasArq.Insert(Math.Min(3, linhasArq.Count), "Path=" + LocalArquivos);
                        }
                    }
                    else
                    {
                        LocalArquivos = dir;
                        linhasArq.Insert(Math.Min(3, linhasArq.Count), "Path=" + LocalArquivos);
                    }
                    ModoGaveta = linhasArq.Find(x => x.ToUpper().Contains("MODOGAVETA")).RightOf('=');
                    Velocidade = linhasArq.Find(x => x.ToUpper().Contains("BAUD")).RightOf('=').ToInt32();
                    // A zero speed inserts Baud=115200 at index 5. List.Insert throws when the
                    // list has fewer than five lines, which ends in the catch with message 2.
                    // Velocidade itself stays 0; only the file gains the line.
                    if (Velocidade == 0)
                    {
                        linhasArq.Insert(5, "Baud=115200");
                    }
                    _numDecQtde = linhasArq.Find(x => x.ToUpper().Contains("NUMDECQTDE")).RightOf('=').ToInt16();
                    _numDecVlr = linhasArq.Find(x => x.ToUpper().Contains("NUMDECVLR")).RightOf('=').ToInt16();

                    // If either count is zero, both are reset and both lines are appended at the
                    // end of the file. For example, NUMDECQTDE=0 with NUMDECVLR=4 yields 3 and 2.
                    if(_numDecQtde == 0 || _numDecVlr == 0)
                    {
                        linhasArq.Add("NUMDECQTDE=3");
                        linhasArq.Add("NUMDECVLR=2");
                        _numDecQtde = 3;
                        _numDecVlr = 2;
                    }
                    // Rewriting with the edited list is what makes the Path, Baud and NUMDEC
                    // repairs persist for the next load.
                    File.Delete(fileName);
                    FileHelper.Write(dir + "\\" + NomeIni, linhasArq, true, System.Text.Encoding.ASCII, true, true);
                    ret.Retorno = RetornoIF.RetornaMensagem(1);
                    return ret;
                }
                else
                {
                    // With no ini yet, the defaults are written out by Salvar, and Salvar's
                    // RetornoIF becomes this method's result.
                    SetarValoresPadrao();
                    return Salvar();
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
        /// Sets values in memory only; nothing is written until Salvar runs. The NomeIni set here
        /// is replaced by Salvar's own choice of BemaFi32.ini or BemaFi64.ini, based on which DLL
        /// exists.
        /// </summary>
        public void SetarValoresPadrao()
        {
            String localArquivos = Directory.GetCurrentDirectory();

            Iat = IAT_IF.Arredondamento;
            ModeloImp = "BEMATECH";
            PortaSerial = "Default";
            LocalArquivos = localArquivos;
            Velocidade = 9600;
            ModoGaveta = "0";
            _numDecQtde = 3;
            _numDecVlr = 2;
            NomeIni = "BemaFi32.ini";
        }
    }
}
