/*
 * Builds label-printer command streams from text layout scripts and per-label data, then sends
 * them to a printer port. ETIQ_MOD holds the printer settings and checks EAN-8/EAN-13 check
 * digits. When Script is set, ETIQ_MOD loads the header, body and footer script files into the
 * shared clsScript lists; CfgEtiqueta stores one label's values by label name. For each label in
 * its ListaEtiquetas cursor, ETIQ_ABS writes a header, turns each body script line into a
 * CfgCampo, asks the subclass's Conteudo for the device command, writes a footer and sends the
 * accumulated Buffer through DraberixW32.dll. ETIQ_DATAMAX, ETIQ_ELTRON, ETIQ_ELTRON2 and
 * ETIQ_ZEBRA build text commands, while ETIQ_TSC draws through TSCLIB.dll directly. Extencao must
 * be set before Script, because the setter builds every file name from it; each subclass
 * constructor sets it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using Draberix.Class;
using System.Windows.Forms;
using System.IO;

namespace ETIQ
{
    // classe ETIQ_MOD
    // use essa classe caso nao saiba o tipo da etiquetadora
    public class ETIQ_MOD : System.ComponentModel.Component
    {
        /// <summary>
        /// Shared by every instance: the last script name set on any printer object, stored with
        /// its suffix, for example "Prod.zbrimp".
        /// </summary>
        private static string _Script = "";

        /// <summary>
        /// Script file suffix. Each concrete subclass sets it in its constructor, and Imprime
        /// compares it with "tscimp" to choose the header and footer path.
        /// </summary>
        private string _Extencao;
        /// <summary>
        /// Port name handed to the native send call and, for ETIQ_TSC, to openport.
        /// </summary>
        private string _Porta;
        /// <summary>
        /// Written as at least two digits into the header commands of ETIQ_DATAMAX and ETIQ_ELTRON:
        /// 5 gives "05", and 100 or more gives three digits.
        /// </summary>
        private int _Temperatura;
        /// <summary>
        /// Milliseconds to sleep before each command kept in ImprimeLinha and after each label in
        /// Imprime; 0 means no pause.
        /// </summary>
        private int _Velocidade;
        /// <summary>
        /// Milliseconds to wait after each label is sent; Imprime skips the wait when it is 0.
        /// </summary>
        private int _TimeOut;

        /// <summary>
        /// Starts with empty strings and zeros: no pauses and no suffix until a subclass
        /// constructor sets Extencao.
        /// </summary>
        public ETIQ_MOD()
            : base()
        {
            this.Extencao = "";
            this.Porta = "";
            this.Temperatura = 0;
            this.Velocidade = 0;
            this.TimeOut = 0;
        }

        /// <summary>
        /// Replaces Lista's contents with the non-blank lines of the file Etiquetas\aScript under
        /// the current directory. Lista is passed by ref so a null list field can be replaced with
        /// a new one. When the file does not exist nothing is cleared, so the list keeps the lines
        /// from an earlier load. Kept lines are not trimmed; only lines that are empty after
        /// trimming are dropped.
        /// </summary>
        private void LerScript(string aScript, ref ArrayList Lista)
        {
            string NomeArq;
            string line;

            if (Lista == null)
                Lista = new ArrayList();

            // The path depends on the process working directory, not on the executable's folder.
            NomeArq = System.IO.Directory.GetCurrentDirectory() + "\\Etiquetas\\" + aScript;

            if (System.IO.File.Exists(NomeArq))
            {
                System.IO.StreamReader objReader;

                objReader = new System.IO.StreamReader(NomeArq);

                // primeiro limpa a lista antiga
                Lista.Clear();

                //Continue to read until you reach end of file
                while ((line = objReader.ReadLine()) != null)
                {
                    if (line.Trim() != "")
                        Lista.Add(line);
                }

                objReader.Close();
            }
        }

        internal string Extencao
        {
            get { return this._Extencao; }
            set { this._Extencao = value; }
        }

        internal string Porta
        {
            get { return this._Porta; }
            set { this._Porta = value; }
        }

        internal int Temperatura
        {
            get { return this._Temperatura; }
            set { this._Temperatura = value; }
        }

        internal int Velocidade
        {
            get { return this._Velocidade; }
            set { this._Velocidade = value; }
        }

        internal int TimeOut
        {
            get { return this._TimeOut; }
            set { this._TimeOut = value; }
        }

        /// <summary>
        /// Setting it stores value + "." + Extencao and reloads all three shared lists:
        /// "Inicio.x"+Extencao into LinhasIniciais, the named file into Linhas, and
        /// "Fim.x"+Extencao into LinhasFinais. With Extencao "zbrimp" and value "Prod", the files
        /// are Inicio.xzbrimp, Prod.zbrimp and Fim.xzbrimp. Because the lists are static, the last
        /// Script set on any instance decides what every instance prints.
        /// </summary>
        internal string Script
        {
            get { return ETIQ_MOD._Script; }
            set
            {
                ETIQ_MOD._Script = value + "." + Extencao;

                LerScript("Inicio.x" + Extencao, ref clsScript.LinhasIniciais);

                LerScript(ETIQ_MOD._Script, ref clsScript.Linhas);

                LerScript("Fim.x" + Extencao, ref clsScript.LinhasFinais);
            }
        }

        /// <summary>
        /// Returns the EAN-8 check digit of the first seven digits, or "" when fewer than seven are
        /// given. Digits are weighted 3,1,3,… starting from the rightmost of the seven, and the
        /// digit is (1000 - sum) % 10; the largest possible sum is 135, so the result is never
        /// negative. Example "1234567": 21+6+15+4+9+2+3 = 60, and (1000-60)%10 = 0, so the full
        /// code is "12345670".
        /// </summary>
        private string Gera_DigVerifEAN8(string codBarra)
        {
            string result;
            int peso, soma, i, resultado_1_dig;

            if (codBarra.Length > 7) // verificando se ja nao contem o digito verificador
                codBarra = codBarra.Substring(0, 7);

            result = string.Empty;

            peso = 3;
            soma = 0;

            for (i = codBarra.Length; i > 0; i--)
            {
                soma += (ConvertValue.ToInt(codBarra.Substring(i - 1, 1)) * peso);
                // Alternates the weight between 3 and 1.
                peso = 4 - peso;
            }
            resultado_1_dig = (1000 - soma) % 10;

            result = resultado_1_dig.ToString();

            if (codBarra.Length != 7) // retorna em branco caso nao
                result = string.Empty;

            return result;
        }

        /// <summary>
        /// Keeps the first twelve characters and lets the library's getDigitoVerificador compute
        /// the digit. Input shorter than twelve characters yields "" whatever the library returned.
        /// </summary>
        private string Gera_DigVerifEAN13(string codBarra)
        {
            string result;

            if (codBarra.Length > 12)
                codBarra = codBarra.Substring(0, 12);

            result = Draberix.Functions.Utils.CodBarra.getDigitoVerificador(codBarra);

            if (codBarra.Length != 12) // retorna em branco caso nao
                result = string.Empty;

            return result;
        }

        /// <summary>
        /// True when an 8- or 13-character code ends in the check digit computed from the
        /// characters before it. Any other length is not checked and returns true, so RetTipoBarra
        /// gives such codes the default barcode type. Any exception, including one from a null
        /// code, returns false. Example: "12345670" passes and "12345671" fails.
        /// </summary>
        public bool ValidaDigVerif(string codBarra)
        {
            try
            {
                bool result = true;

                if ((codBarra.Length == 13) || (codBarra.Length == 8))
                {

                    int TamStr = codBarra.Length - 1;
                    // The last character as given; it is compared as a string with the computed
                    // digit.
                    string dVerif1 = codBarra.Substring(TamStr);
                    string dVerif = null; // Esta variavel deve Iniciar com valor NULL

                    switch (codBarra.Length)
                    {
                        default: break;
                        case 13: dVerif = Gera_DigVerifEAN13(codBarra); break;
                        case 8: dVerif = Gera_DigVerifEAN8(codBarra); break;
                    }

                    result = dVerif1 == dVerif;

                }

                return result;
            }
            catch
            {
                return false;
            }
        }

        // Classe apenas para contenção dos dados
        public static class clsScript
        {
            /// <summary>
            /// Body script lines read by ImprimeLinha: each is a field definition, a PROXIMO
            /// keyword or a # line.
            /// </summary>
            public static ArrayList Linhas = new ArrayList();
            /// <summary>
            /// Header lines. Most printers get them copied raw into the buffer, but for tscimp
            /// ETIQ_TSC.Inicio reads the first three as width, height and direction.
            /// </summary>
            public static ArrayList LinhasIniciais = new ArrayList();
            /// <summary>
            /// Footer lines, copied raw unless the list is empty or the printer is tscimp; in those
            /// cases Fim runs instead.
            /// </summary>
            public static ArrayList LinhasFinais = new ArrayList();
        }

        // Classe para dados de etiquetas
        public class CfgEtiqueta
        {
            /// <summary>
            /// One label/value pair. Valor keeps its original type so GetValor can format decimals.
            /// </summary>
            private class DadosEtiquetas
            {
                public string Rotulo = "";
                public object Valor = "";

                public DadosEtiquetas(string aRotulo, object aValor)
                {
                    this.Rotulo = aRotulo;
                    this.Valor = aValor;
                }
            }


            /// <summary>
            /// Searched linearly, and labels are compared with ordinal, case-sensitive ==.
            /// ImprimeLinha looks fields up by their upper-cased script names, so labels must be
            /// stored in upper case to be found.
            /// </summary>
            private List<DadosEtiquetas> Dados = new List<DadosEtiquetas>();
            /// <summary>
            /// Set by _ListaEtiquetas.MarcarImpresso; Imprime neither reads nor sets it.
            /// </summary>
            public bool Impresso = false;


            /// <summary>
            /// Reports whether Rotulo is present and leaves Idx at its position; when it is absent,
            /// Idx ends equal to Dados.Count.
            /// </summary>
            private bool CampoExiste(out int Idx, string Rotulo)
            {
                Idx = 0;

                try
                {

                    for (Idx = 0; Idx < Dados.Count; Idx++)
                    {
                        if (Dados[Idx].Rotulo == Rotulo)
                            return true;
                    }

                    return false;

                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Adds a new pair or replaces the value of the existing one, so each label appears at
            /// most once in Dados.
            /// </summary>
            public void SetValor(string Rotulo, object Valor)
            {
                int Idx = 0;

                if (!CampoExiste(out Idx, Rotulo))
                {
                    Dados.Add(new DadosEtiquetas(Rotulo, Valor));
                }
                else
                {
                    Dados[Idx].Rotulo = Rotulo;
                    Dados[Idx].Valor = Valor;
                }
            }

            /// <summary>
            /// Returns the first matching label's value as text, or "" when the label is missing or
            /// any step throws, for example when the stored value is null.
            /// </summary>
            public string GetValor(string Rotulo)
            {
                try 
                {
                    int Idx;

                    for (Idx = 0; Idx < Dados.Count; Idx++)
                    {
                        if (Dados[Idx].Rotulo == Rotulo)
                        {
                            // Decimal values are formatted with two decimals and group separators
                            // under the current culture; ImprimeLinha later skips a field whose
                            // text is zero in this format ("0.00" or "0,00").
                            if (Dados[Idx].Valor.GetType() == typeof(decimal))
                                return ((decimal)Dados[Idx].Valor).ToString("#,##0.00");

                            return Dados[Idx].Valor.ToString();
                        }
                    }

                    return "";

                }
                catch
                {
                    return "";
                }

            }
        }
    }

    // classe abstrata de etiqueta, cada tipo de etiquetadora ira
    // extende-la
    internal abstract class ETIQ_ABS : ETIQ_MOD
    {
        /// <summary>
        /// Commands for the current label, each ending in CRLF; ExecutaComando sends and then
        /// empties it.
        /// </summary>
        private string _Buffer;

        /// <summary>
        /// Cursor over the labels to print. Both ImprimeLinha (on PROXIMO) and Imprime move it
        /// forward.
        /// </summary>
        public _ListaEtiquetas ListaEtiquetas = new _ListaEtiquetas();

        /// <summary>
        /// Native send from DraberixW32.dll (export TextoDual): it receives the whole buffer and
        /// the port name. Imprime checks that this DLL file exists in the working directory before
        /// printing.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DraberixW32.dll", EntryPoint = "TextoDual")]
        private static extern bool Texto(string strTexto, string Porta);

        protected internal ETIQ_ABS()
            : base()
        {
            this.Buffer = "";
        }

        public string Buffer
        {
            get { return this._Buffer; }
            set { this._Buffer = value; }
        }

        /// <summary>
        /// Subclass steps: Inicio writes the label header or opens the device, Conteudo turns one
        /// field into a command string, and Fim writes the footer or prints. Each returns false on
        /// failure.
        /// </summary>
        protected abstract bool Inicio();
        /// <summary>
        /// When Conteudo sends the field itself, as ETIQ_TSC does, it leaves Comando as "" and
        /// ImprimeLinha then adds nothing to Buffer.
        /// </summary>
        protected abstract bool Conteudo(ref string Comando, CfgCampo C);
        protected abstract bool Fim();

        public class _ListaEtiquetas
        {
            /// <summary>
            /// Position of the current label. It may run past the end; there ItemAtual returns ""
            /// and FimLista resets it.
            /// </summary>
            private int Index = 0;
            private List<CfgEtiqueta> _Lista = new List<CfgEtiqueta>();

            /// <summary>
            /// Empties the list and rewinds the cursor, so the next batch starts at its first
            /// label.
            /// </summary>
            public bool Limpar()
            {
                try
                {
                    _Lista.Clear();
                    Index = 0;

                    return true;
                }
                catch
                {
                    return false;
                }
            }

            public bool Adicionar(CfgEtiqueta C)
            {
                try
                {
                    _Lista.Add(C);
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Flags the label under the cursor; returns false when the cursor is past the end.
            /// </summary>
            public bool MarcarImpresso()
            {
                try
                {
                    _Lista[Index].Impresso = true;

                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Returns true once the cursor is at or past the end and, as a side effect, resets it
            /// to 0, so the next Imprime starts from the first label again. An empty list reports
            /// the end at once.
            /// </summary>
            public bool FimLista()
            {
                try
                {
                    if (Index >= _Lista.Count)
                    {
                        Index = 0;
                        return true;
                    }

                    return false;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Moves the cursor one label forward without a bound check; FimLista detects the end
            /// later.
            /// </summary>
            public bool Proximo()
            {
                try
                {
                    Index++;
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Value of Rotulo from the label under the cursor, or "" when the cursor is past the
            /// end, because the index exception is caught.
            /// </summary>
            public string ItemAtual(string Rotulo)
            {
                try
                {
                    return _Lista[Index].GetValor(Rotulo);
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// One parsed body line. Nome "TEXTO" keeps the literal text from the script, "CODBARRA"
        /// makes the subclass build a barcode, and any other name is looked up as a data label.
        /// Coluna and Linha are the position, Rotacao is in degrees, and TamanhoTexto caps the text
        /// length when it is not 0.
        /// </summary>
        public class CfgCampo
        {
            public string Nome = "";
            public string Texto = "";
            public int TamanhoTexto = 0;
            public int Fonte = 0;
            public int Altura = 0;
            public int Largura = 0;
            public int Linha = 0;
            public int Coluna = 0;
            public int Rotacao = 0;
        }

        /// <summary>
        /// Parses a comma-separated line in the order Nome, Fonte, Altura, Largura, Linha, Coluna,
        /// then an optional Rotacao, and finally either literal text or @ followed by a maximum
        /// length. The seventh token is taken as Rotacao only when it converts to a nonzero
        /// integer; otherwise it is the text token. Example: "TEXTO,2,30,1,100,50,90,PROMO" gives
        /// Rotacao 90 and Texto "PROMO". On failure it returns false, and C may be left partly
        /// filled.
        /// </summary>
        private bool CarregaCfgCampo(ref CfgCampo C, string Linha)
        {
            try
            {
                CmdEtiq CE = new CmdEtiq();

                CE.LoadLine(Linha);

                C.Nome = CE.Next().ToString();
                C.Fonte = CE.Next().ToInt();
                C.Altura = CE.Next().ToInt();
                C.Largura = CE.Next().ToInt();
                C.Linha = CE.Next().ToInt();
                C.Coluna = CE.Next().ToInt();

                string Aux = CE.Next().ToString();
                int I = 0;

                if ((I = ConvertValue.ToInt(Aux)) != 0)
                {
                    C.Rotacao = I;
                    Aux = CE.Next().ToString();
                }

                if (Aux != "")
                {
                    if (Aux[0] == '@')
                    {
                        Aux = Aux.Remove(0, 1);
                        C.TamanhoTexto = ConvertValue.ToInt(Aux);
                    }
                    else
                    {
                        // Only the token up to the next comma is used, so literal text cannot
                        // contain a comma. A text token "@10" sets TamanhoTexto to 10 instead of
                        // setting Texto.
                        C.Texto = Aux;
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Tokenizer that consumes its stored line one comma-separated token at a time.
        /// </summary>
        public class CmdEtiq
        {
            private string _line = "";

            public void LoadLine(string line)
            {
                this._line = line;
            }

            /// <summary>
            /// Returns the text before the next comma, trimmed, and removes that text together with
            /// the comma. With no comma left it returns the rest untrimmed and empties the line, so
            /// later calls yield empty values. Example: on "A, B,C", successive calls give "A",
            /// "B", "C", then "".
            /// </summary>
            public ConvertValue Next()
            {
                try
                {
                    string ret = "";

                    if (this._line.IndexOf(",") != -1)
                    {
                        ret = this._line.Substring(0, this._line.IndexOf(",")).Trim();
                        this._line = this._line.Remove(0, this._line.IndexOf(",") + 1);
                    }
                    else
                    {
                        ret = this._line;
                        this._line = "";
                    }

                    return new ConvertValue(ret);
                }
                catch
                {
                    return new ConvertValue("");
                }
            }
        }

        // Grava os dados dentro do printer
        protected void AdicionaComando(string Comando)
        {
            // Appends CRLF to every command, even one that already ends in its own line breaks,
            // such as the ETIQ_ELTRON commands.
            Buffer += Comando + "\r\n";
        }

        // Executa o comando na impressora
        protected bool ExecutaComando()
        {
            try
            {
                // Sends the whole label in one native call, empties the buffer afterward so the
                // next label starts clean, and returns the native result.
                bool Ok = Texto(Buffer, Porta);
                Buffer = "";

                return Ok;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Walks the body script for one label. Each line is upper-cased and trimmed first, so
        /// field names, the PROXIMO keyword and literal TEXTO content all end up in upper case.
        /// Lines starting with # are skipped, and PROXIMO switches to the next label's data so one
        /// physical label can show several records. Every other line becomes a CfgCampo whose
        /// command is appended to Buffer. A failure on one line is swallowed and the loop goes on.
        /// </summary>
        private bool ImprimeLinha()
        {
            try
            {
                for (int i = 0; i < clsScript.Linhas.Count; i++)
                {
                    string Texto = clsScript.Linhas[i].ToString().ToUpper().Trim();

                    if (Texto.Trim().Length > 0)
                    {
                        if (Texto.Trim()[0] == '#')
                            continue;
                    }

                    // PROXIMO advances only when it is not the last line. Example with five labels
                    // and one PROXIMO: Imprime's own Proximo adds a second step, so pass one
                    // prints labels 0 and 1 and pass two prints 2 and 3. Pass three prints label
                    // 4, and the fields after PROXIMO find no data.
                    if ((Texto == "PROXIMO") && (i < clsScript.Linhas.Count - 1))
                    {
                        ListaEtiquetas.Proximo();
                    }
                    else
                    {
                        try
                        {
                            CfgCampo C = new ETIQ_ABS.CfgCampo();
                            string Cmd;

                            CarregaCfgCampo(ref C, Texto);

                            // Data fields take their text from the current label, replacing any
                            // literal text parsed from the line.
                            if (C.Nome != "TEXTO")
                            {
                                C.Texto = ListaEtiquetas.ItemAtual(C.Nome.Trim());
                            }

                            // Truncation example: TamanhoTexto 5 and value "ABCDEFG" print
                            // "ABCDE"; shorter values are left as they are.
                            if (C.TamanhoTexto != 0)
                            {
                                if (C.TamanhoTexto < C.Texto.Length)
                                    C.Texto = C.Texto.Substring(0, C.TamanhoTexto);
                            }

                            Cmd = "";

                            if (Conteudo(ref Cmd, C))
                            {
                                if (C.Texto != null)
                                {
                                    // A field whose text is blank or zero adds nothing to Buffer,
                                    // and the pause below runs only for fields that are kept.
                                    if ((C.Texto.Trim() != "") && (C.Texto.Trim() != "0.00") && (C.Texto.Trim() != (0m).ToString("#,##0.00")))
                                    {
                                        // Velocidade throttles each kept command: 10 kept fields
                                        // with Velocidade 50 spend 500 ms here per label.
                                        System.Threading.Thread.Sleep(Velocidade);

                                        if (Cmd != "")
                                            AdicionaComando(Cmd);
                                    }
                                }

                            }
                        }
                        catch
                        {
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Copies the header script lines verbatim into Buffer, each followed by CRLF.
        /// </summary>
        private void ImprimeScriptInicial()
        {
            for (int i = 0; i < clsScript.LinhasIniciais.Count; i++)
            {
                AdicionaComando(clsScript.LinhasIniciais[i].ToString());
            }
        }

        /// <summary>
        /// Copies the footer script lines verbatim into Buffer, each followed by CRLF.
        /// </summary>
        private void ImprimeScriptFinal()
        {
            for (int i = 0; i < clsScript.LinhasFinais.Count; i++)
                AdicionaComando(clsScript.LinhasFinais[i].ToString());
        }

        /// <summary>
        /// Prints every label from the cursor position to the end of ListaEtiquetas, with one
        /// buffer send per pass. When DraberixW32.dll is absent from the working directory, it only
        /// shows a message box and still returns true. Only a failed Inicio on the tscimp path
        /// stops early with false. An empty list prints nothing and returns true.
        /// </summary>
        public bool Imprime()
        {
            try
            {

                if (File.Exists(Directory.GetCurrentDirectory() + @"\DraberixW32.dll"))
                {
                    while (!ListaEtiquetas.FimLista())
                    {
                        // Without header lines, the subclass's Inicio writes the header. With
                        // header lines, tscimp still goes through Inicio, which reads them as
                        // setup values and opens the port; other printers get the lines verbatim.
                        if (clsScript.LinhasIniciais.Count == 0)
                            Inicio();
                        else
                        {
                            if (Extencao == "tscimp")
                            {
                                if (!Inicio())
                                    return false;
                            }
                            else
                                ImprimeScriptInicial();
                        }

                        ImprimeLinha();

                        // The footer follows the same split: tscimp always calls Fim, which prints
                        // and closes the port its Inicio opened for this label.
                        if ((clsScript.LinhasFinais.Count == 0) || (Extencao == "tscimp"))
                            Fim();
                        else
                            ImprimeScriptFinal();

                        // For ETIQ_TSC the buffer is empty at this point, since its fields went
                        // straight to TSCLIB.
                        ExecutaComando();

                        if (TimeOut != 0)
                            System.Threading.Thread.Sleep(TimeOut);

                        // Advances to the next record; FimLista tests it at the top of the loop.
                        ListaEtiquetas.Proximo();

                        // Processes pending window messages between labels so the calling UI
                        // thread keeps responding during a long batch.
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(Velocidade);
                    }
                }
                else
                {
                    MessageBox.Show("Arquivo não encontrado : DraberixW32.dll");
                }

                return true;

            }
            catch
            {
                return false;
            }
        }
    }

    // etiquetadora Datamax
    internal class ETIQ_DATAMAX : ETIQ_ABS
    {
        /// <summary>
        /// Selects the "dtmimp" script files.
        /// </summary>
        public ETIQ_DATAMAX()
            : base()
        {
            this.Extencao = "dtmimp";
        }

        /// <summary>
        /// Writes this printer's fixed header sequence, with Temperatura as two digits after H (5
        /// gives "H05").
        /// </summary>
        protected override bool Inicio()
        {
            try
            {
                AdicionaComando(((char)0x02).ToString() + "L");
                AdicionaComando(((char)0x02).ToString() + "m");
                AdicionaComando(((char)0x02).ToString() + "e");
                AdicionaComando("PD");
                AdicionaComando("D11");
                AdicionaComando("H" + Temperatura.ToString("00"));
                AdicionaComando("z");

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps degrees to codes 1 to 4: below 90 gives 1, 90–179 gives 2, 180–269 gives 3, and 270
        /// or more gives 4; negative angles give 1.
        /// </summary>
        int getRotation(int Rot)
        {
            if (Rot < 90)
                return 1;
            else if (Rot < 180)
                return 2;
            else if (Rot < 270)
                return 3;

            return 4;
        }

        /// <summary>
        /// Chooses the barcode type letter: "F" for a 13-character and "G" for an 8-character code
        /// with a valid check digit. Everything else gets "A", including EAN-length codes with a
        /// wrong digit.
        /// </summary>
        string RetTipoBarra(string CodBarra)
        {
            string BarType = "A"; // Tipo Desconhecido ou 128
            if (ValidaDigVerif(CodBarra)) 
                switch (CodBarra.Length)
                {
                    case 13: return "F"; // EAN 13
                    case 8: return "G"; // EAN 8
                }
            return BarType;
        }

        /// <summary>
        /// Builds a fixed-width record: rotation code, then barcode type (or one font digit for
        /// text), width in 2 digits, height in 3 digits ("000" for text), and row and column in 4
        /// digits each, followed by the text. Each Substring keeps the leading digits, so an
        /// oversize value is cut from the right (Largura 123 becomes "12"). Example barcode:
        /// rotation 0, text "12345670", Largura 2, Altura 50, Linha 100, Coluna 20 gives
        /// "1G020500100002012345670".
        /// </summary>
        protected override bool Conteudo(ref string Comando, CfgCampo C)
        {
            try
            {
                if (C.Nome == "CODBARRA")
                    Comando = getRotation(C.Rotacao) 
                        + RetTipoBarra(C.Texto) 
                        + C.Largura.ToString("00").Substring(0, 2) 
                        + C.Altura.ToString("000").Substring(0, 3) 
                        + C.Linha.ToString("0000").Substring(0, 4) 
                        + C.Coluna.ToString("0000").Substring(0, 4) 
                        + C.Texto;
                else
                    Comando = getRotation(C.Rotacao) 
                        + C.Fonte.ToString("0").Substring(0, 1) 
                        + C.Largura.ToString("00").Substring(0, 2) 
                        + "000" 
                        + C.Linha.ToString("0000").Substring(0, 4) 
                        + C.Coluna.ToString("0000").Substring(0, 4) 
                        + C.Texto;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Appends the fixed closing commands after the fields.
        /// </summary>
        protected override bool Fim()
        {
            try
            {
                AdicionaComando("Q0001");
                AdicionaComando(((char)0x02).ToString() + "E");

                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    // etiquetadora Eltron
    internal class ETIQ_ELTRON : ETIQ_ABS
    {
        /// <summary>
        /// Selects the "eltimp" script files.
        /// </summary>
        public ETIQ_ELTRON()
            : base()
        {
            this.Extencao = "eltimp";
        }

        /// <summary>
        /// Writes a fixed setup sequence whose commands already end in LF CR, before
        /// AdicionaComando adds CR LF. Temperatura goes in as two digits after D.
        /// </summary>
        protected override bool Inicio()
        {
            try
            {
                AdicionaComando(((char)0x0a).ToString()
                    + ((char)0x0d));

                AdicionaComando("N" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("R0,0" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("O" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("q824" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("Q240,24" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("S2" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("D" + Temperatura.ToString("00") + ((char)0x0a) + ((char)0x0d));

                AdicionaComando("ZT" + ((char)0x0a)
                    + ((char)0x0d));

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps degrees to codes 0 to 3 with the same 90-degree steps as ETIQ_DATAMAX; negative
        /// angles give 0.
        /// </summary>
        int getRotation(int Rot)
        {
            if (Rot < 90)
                return 0;
            else if (Rot < 180)
                return 1;
            else if (Rot < 270)
                return 2;

            return 3;
        }

        /// <summary>
        /// "E30" for a valid 13-character code, "E80" for a valid 8-character code, and "1"
        /// otherwise.
        /// </summary>
        string RetTipoBarra(string CodBarra)
        {
            string BarType = "1"; // Tipo Desconhecido ou 128
            if (ValidaDigVerif(CodBarra))
                switch (CodBarra.Length)
                {
                    case 13: return "E30"; // EAN 13
                    case 8: return "E80"; // EAN 8
                }
            return BarType;
        }

        /// <summary>
        /// Builds a comma-separated record, "B" for barcodes and "A" for text, with column first
        /// and the text in quotes, so commas in data are kept. Example text field: Coluna 50, Linha
        /// 100, Rotacao 0, Fonte 3, Largura 1, Altura 1, Texto "9,90" gives
        /// A50,100,0,3,1,1,N,"9,90" followed by LF CR.
        /// </summary>
        protected override bool Conteudo(ref string Comando, CfgCampo C)
        {
            try
            {
                if (C.Nome == "CODBARRA")
                    Comando = "B" + C.Coluna.ToString() + "," + C.Linha.ToString()
                       + "," + getRotation(C.Rotacao) + "," + RetTipoBarra(C.Texto) + ",2,"
                       + C.Largura.ToString() + "," + C.Altura.ToString() + ",B,\""
                       + C.Texto + "\"" + ((char)0x0a) + ((char)0x0d);
                else
                    Comando = "A" + C.Coluna.ToString() + "," + C.Linha.ToString()
                       + "," + getRotation(C.Rotacao) + "," + C.Fonte.ToString()
                       + "," + C.Largura.ToString() + "," + C.Altura.ToString()
                       + ",N,\"" + C.Texto + "\"" + ((char)0x0a) + ((char)0x0d);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Appends the fixed closing command after the fields.
        /// </summary>
        protected override bool Fim()
        {
            try
            {
                AdicionaComando("P1" + ((char)0x0a) + ((char)0x0d));

                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    // etiquetadora Eltron Modelo 2
    internal class ETIQ_ELTRON2 : ETIQ_ELTRON
    {
        /// <summary>
        /// Reuses ETIQ_ELTRON's field and footer formatting but reads the "el2imp" script files.
        /// </summary>
        public ETIQ_ELTRON2()
            : base()
        {
            this.Extencao = "el2imp";
        }

        /// <summary>
        /// Replaces only the header, with a different fixed sequence; unlike ETIQ_ELTRON, it does
        /// not use Temperatura.
        /// </summary>
        protected override bool Inicio()
        {
            try
            {
                AdicionaComando(((char)0x0a).ToString()
                    + ((char)0x0d));

                AdicionaComando("Q203,019" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("q831" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("rN" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("S4" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("D7" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("ZT" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("JB" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("OD" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("R9,0" + ((char)0x0a)
                    + ((char)0x0d));

                AdicionaComando("N" + ((char)0x0a)
                    + ((char)0x0d));

                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    // etiquetadora Zebra
    internal class ETIQ_ZEBRA : ETIQ_ABS
    {
        /// <summary>
        /// Selects the "zbrimp" script files.
        /// </summary>
        public ETIQ_ZEBRA()
            : base()
        {
            this.Extencao = "zbrimp";
          

        }

        /// <summary>
        /// Opens the ZPL label format with ^XA; Fim closes it with ^XZ, so every field command lies
        /// between them.
        /// </summary>
        protected override bool Inicio()
        {
            try
            {
                AdicionaComando("^XA");

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// "^BE" for a valid 13-character code, "^B8" for a valid 8-character code, and "^B3"
        /// otherwise.
        /// </summary>
        string RetTipoBarra(string CodBarra)
        {
            string BarType = "^B3"; // Tipo Desconhecido ou 128
            if (ValidaDigVerif(CodBarra))
                switch (CodBarra.Length)
                {
                    case 13: return "^BE"; // EAN 13
                    case 8: return "^B8"; // EAN 8
                }
            return BarType;
        }

        /// <summary>
        /// Positions each field with ^FO column,row and wraps its data in ^FD … ^FS. Text fields
        /// first send ^CF with Largura and Altura, then pick the font ^A plus the character 0x40 +
        /// Fonte, so Fonte 1 gives "^AA" and 2 gives "^AB". A Fonte that makes the sum negative
        /// throws, and Conteudo returns false. Barcode example: Coluna 20, Linha 30, text
        /// "12345670", Altura 50 gives "^FO20,30^B8,50^FD12345670^FS".
        /// </summary>
        protected override bool Conteudo(ref string Comando, CfgCampo C)
        {
            try
            {
                if (C.Nome == "CODBARRA")
                    Comando = "^FO" + C.Coluna.ToString()
                        + "," + C.Linha
                        + RetTipoBarra(C.Texto)
                        + "," + C.Altura
                        + "^FD" + C.Texto + "^FS";
                else
                    Comando = "^CF" + C.Largura.ToString()
                        + "," + C.Altura.ToString()
                        + ((char)0x0d) + ((char)0x0a)
                        + "^FO" + C.Coluna.ToString()
                        + "," + C.Linha
                        + "^A" + Convert.ToChar(0x40 + C.Fonte)
                        + "^FD" + C.Texto + "^FS";

                return true;
            }
            catch
            {
                return false;
            }
        }

        protected override bool Fim()
        {
            try
            {
                AdicionaComando("^XZ");

                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Drives the printer through TSCLIB.dll calls instead of the text buffer, once per label.
    /// Inicio opens the port and sets up the page, Conteudo draws each field directly, and Fim
    /// prints and closes the port.
    /// </summary>
    internal class ETIQ_TSC : ETIQ_ABS
    {
        /// <summary>
        /// Selects the "tscimp" script files; Imprime checks this suffix to route the header and
        /// footer through Inicio and Fim.
        /// </summary>
        public ETIQ_TSC()
            : base()
        {
            this.Extencao = "tscimp";
        }

        /// <summary>
        /// Opens Porta; a nonzero result counts as success, and otherwise Inicio returns false. It
        /// takes the first three header-script lines as width, height and direction, each
        /// defaulting to "0", and ignores any further lines. Example: lines "60", "40", "1" give
        /// setup("60","40",…) and "DIRECTION 1". The device buffer is cleared before fields are
        /// drawn.
        /// </summary>
        protected override bool Inicio()
        {
            try
            {
                String printwidth = "0";
                String printheight = "0";
                String direction = "0";

                if (TSCLIB_DLL.openport(Porta) != 0)
                {
                    if (clsScript.LinhasIniciais.Count > 0)
                    {
                        for (int i = 0; i < clsScript.LinhasIniciais.Count; i++)
                        {
                            if (i == 0)
                                printwidth = clsScript.LinhasIniciais[i].ToString();

                            if (i == 1)
                                printheight = clsScript.LinhasIniciais[i].ToString();

                            if (i == 2)
                                direction = clsScript.LinhasIniciais[i].ToString();

                        }
                    }

                    TSCLIB_DLL.setup(printwidth, printheight, "4", "8", "0", "0", "0");
                    TSCLIB_DLL.sendcommand("DIRECTION " + direction);
                    TSCLIB_DLL.clearbuffer();

                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// "EAN13" for a valid 13-character code, "EAN8" for a valid 8-character code, and "128"
        /// otherwise.
        /// </summary>
        string RetTipoBarra(string CodBarra)
        {
            string BarType = "128"; // Tipo Desconhecido ou 128
            if (ValidaDigVerif(CodBarra))
                switch (CodBarra.Length)
                {
                    case 13: return "EAN13"; // EAN 13
                    case 8: return "EAN8"; // EAN 8
                }
            return BarType;
        }

        /// <summary>
        /// Codes 1 to 8 select a fixed face name; any other value, including 0, gets the default
        /// face.
        /// </summary>
        string RetTipoFonte(int TipoFonte)
        {
            switch (TipoFonte)
            {
                case 1: return "TIMES NEW ROMAN";
                case 2: return "VERDANA";
                case 3: return "TAHOMA";
                case 4: return "COURIER";
                case 5: return "LUCINDA SANS";
                case 6: return "IMPACT";
                case 7: return "ARIAL BLACK";
                case 8: return "CAMBRIA";
            }

            return "ARIAL";
        }

        /// <summary>
        /// Sends the field to the device at once, a barcode with Rotacao passed through or text
        /// with Altura as the font height, and returns Comando as "" so nothing goes into Buffer.
        /// </summary>
        protected override bool Conteudo(ref string Comando, CfgCampo C)
        {
            try
            {
                Comando = "";

                if (C.Nome == "CODBARRA")
                    TSCLIB_DLL.barcode(C.Coluna.ToString(), C.Linha.ToString(), RetTipoBarra(C.Texto), C.Altura.ToString(), "1", C.Rotacao.ToString(), "2", "2", C.Texto);

                else
                    TSCLIB_DLL.windowsfont(C.Coluna, C.Linha, C.Altura, C.Rotacao, 0x00, 0x00, RetTipoFonte(C.Fonte), C.Texto);
                

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Prints the drawn label and closes the port opened in Inicio; Imprime calls this for
        /// every tscimp label.
        /// </summary>
        protected override bool Fim()
        {
            try
            {
                TSCLIB_DLL.printlabel("1", "1");
                TSCLIB_DLL.closeport();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Declarations of TSCLIB.dll exports; with no CharSet given, string arguments are
        /// marshalled with the default ANSI setting.
        /// </summary>
        private class TSCLIB_DLL
        {
            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "about")]
            public static extern int about();

            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "openport")]
            public static extern int openport(string printername);

            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "barcode")]
            public static extern int barcode(string x, string y, string type,
                                string height, string readable, string rotation,
                                string narrow, string wide, string code);
            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "clearbuffer")]
            public static extern int clearbuffer();
            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "closeport")]
            public static extern int closeport();
            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "downloadpcx")]
            public static extern int downloadpcx(string filename, string image_name);
            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "formfeed")]
            public static extern int formfeed();
            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "nobackfeed")]
            public static extern int nobackfeed();
            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "printerfont")]
            public static extern int printerfont(string x, string y, string fonttype,
                        string rotation, string xmul, string ymul,
                        string text);
            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "printlabel")]
            public static extern int printlabel(string set, string copy);
            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "sendcommand")]
            public static extern int sendcommand(string printercommand);
            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "setup")]
            public static extern int setup(string width, string height,
                            string speed, string density,
                            string sensor, string vertical,
                            string offset);
            [System.Runtime.InteropServices.DllImport("TSCLIB.dll", EntryPoint = "windowsfont")]
            public static extern int windowsfont(int x, int y, int fontheight,
                            int rotation, int fontstyle, int fontunderline,
                            string szFaceName, string content);
        }

    }
}
