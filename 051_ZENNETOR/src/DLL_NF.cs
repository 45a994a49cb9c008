/*
 * Builds fixed-width receipt text of 40 or 48 columns, chosen by DualTipo, and prints it through a
 * shared queue. Each printing method formats its lines and passes them to the LD overloads. These
 * wrap each line as an _ItemDual in the static ListDual, tagged with the instance's current Porta,
 * and start a worker unless ImprimeLinhasAssincrono is false. ImprimirThread drains the list in
 * FIFO order, one worker at a time, and routes each item to the driver class picked by
 * draberixW32. The layout settings and the queue are static and shared by every instance, while
 * Porta, NrAvanco and the cut code belong to each instance. If a later step in a method throws,
 * lines it already queued stay queued; the method then logs through ExibeErro and returns false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Draberix.Class;

namespace ZENNETOR
{
    /// <summary>
    /// Base receipt formatter. Its virtual members are the points a subclass can replace: logo,
    /// beep, status check and error reporting, plus layout helpers such as LD, Cabecalho and
    /// InsereValor.
    /// </summary>
    public class DLL_NF
    {
        #region Propriedades

        /// <summary>
        /// Every width decision tests only for 1. Any other value, including 2, gets the 48-column
        /// layout.
        /// </summary>
        public static int DualTipo = 2;//1-40 colunas; 2  48 colunas
        /// <summary>
        /// Pause in milliseconds after each item the worker sends. Zero means no pause.
        /// </summary>
        public static int DualTimer;
        /// <summary>
        /// 1 selects the one-line item layout in VenderItem. Any other value selects the two-line
        /// layout with sequence number and barcode.
        /// </summary>
        public static int DualQtdeLinVenda = 2;
        /// <summary>
        /// Plain accessor over the instance field DualCodGuilhotina.
        /// </summary>
        public string setDualCodGuilhotina { get { return DualCodGuilhotina; } set { DualCodGuilhotina = value; } }
        /// <summary>
        /// Written as '#'-separated decimal codes. It is turned into characters by ConvertStrToCmd
        /// when AbrirGaveta runs.
        /// </summary>
        public static string DualCodGaveta = "#27#112";

        /// <summary>
        /// When false, LD only queues lines, and nothing is sent until ImprimirLinhas is called.
        /// </summary>
        protected bool ImprimeLinhasAssincrono = true;
        /// <summary>
        /// Copied into every item when it is queued. Changing or clearing it later does not affect
        /// items already waiting.
        /// </summary>
        public string Porta = "";
        /// <summary>
        /// Line count used by Avanca(). Zero means 7.
        /// </summary>
        public int NrAvanco = 0;
        public bool ChecarStatus = true;
        /// <summary>
        /// Per instance, in the same '#'-code format as DualCodGaveta. AcionaGuilhotina reads it at
        /// call time.
        /// </summary>
        public string DualCodGuilhotina = "#27#109";
        /// <summary>
        /// One queue shared by all instances. Every access that changes it or tests its count takes
        /// a lock on the list itself.
        /// </summary>
        public static List<_ItemDual> ListDual = new List<_ItemDual>();
        /// <summary>
        /// True while a worker is draining ListDual. It is set and cleared only inside
        /// ImprimirThread under the list lock.
        /// </summary>
        private static bool ThreadProcessando = false;
        /// <summary>
        /// Read for each item at send time, so a change takes effect for items still waiting in the
        /// queue.
        /// </summary>
        public static enmDraberixW32 draberixW32 = enmDraberixW32.DraberixW32;

        /// <summary>
        /// How the worker sends an item. ComandoAposTexto sends Texto and then Chr as two driver
        /// calls for the same item.
        /// </summary>
        public enum _TipoCmdDual
        {
            Texto, Char, Extendido, Negrito, ComandoAposTexto
        }

        #endregion

        /// <summary>
        /// One queued unit of output. Chr is used only by the Char and ComandoAposTexto types.
        /// </summary>
        public class _ItemDual
        {
            public _TipoCmdDual TipoComando = _TipoCmdDual.Texto;
            public char Chr = '\0';
            public string Texto = "";
            public string Porta = "";
        }

        /// <summary>
        /// Runs on every construction and restores defaults for zero or empty settings. The static
        /// ones are reset for all instances, not just the new one.
        /// </summary>
        public DLL_NF()
        {
            if (DualTipo == 0)
                DualTipo = 2;
            if (DualQtdeLinVenda == 0)
                DualQtdeLinVenda = 2;
            if (DualCodGaveta == "")
                DualCodGaveta = "#27#112";
            if (DualCodGuilhotina == "")
                DualCodGuilhotina = "#27#109";//27_109
        }

        #region METODOS AUXILIARES

        /// <summary>
        /// Every catch block in the class reports through here, so overriding it changes how all
        /// failures surface.
        /// </summary>
        protected virtual void ExibeErro(string MSGErro)
        {
            DLL_Logs.AddErro(MSGErro);
        }

        #endregion

        /// <summary>
        /// Only appends to the shared queue under its lock. Starting the worker is left to the
        /// caller.
        /// </summary>
        private void CarregaList(_TipoCmdDual TipoComando, char Chr, string Texto, string Porta)
        {
            _ItemDual _Item = new _ItemDual();
            _Item.TipoComando = TipoComando;
            _Item.Chr = Chr;
            _Item.Texto = Texto;
            _Item.Porta = Porta;
            lock (ListDual) ListDual.Add(_Item);
        }

        /// <summary>
        /// Worker body. It sends queued items in FIFO order to the driver chosen by draberixW32 and
        /// stops when the queue is empty.
        /// </summary>
        private static void ImprimirThread()
        {
            // Only one worker drains the queue at a time. The flag is tested and set here, and
            // cleared when the list is seen empty, under the queue's lock, so items queued while it
            // runs are picked up by the same loop.
            lock (ListDual) { if (ThreadProcessando) return; ThreadProcessando = true; }
            {
                // New items can be appended while this loop runs. They are picked up because the
                // count is re-checked on every pass.
                while (true)
                {
                    // Clearing the flag under the same lock that CarregaList uses leaves no gap
                    // where an item is added but no worker will take it.
                    lock (ListDual) if (ListDual.Count == 0) { ThreadProcessando = false; return; }
                    try
                    {
                        // An item whose text is empty or a single newline goes through the Texto
                        // branch, whatever type it was queued with.
                        if (ListDual[0].Texto.Equals("") || ListDual[0].Texto.Equals("\n"))
                            ListDual[0].TipoComando = _TipoCmdDual.Texto;

                        // Prefix of character 27 followed by '@'. It is put in front of Texto
                        // sends for the ElginI9, Epson and Bematech drivers, but not for the
                        // default driver or for Extendido and Negrito items.
                        string comandoR = Convert.ToChar(27).ToString() + '@'.ToString();
                        string txtNormalizado;
                        switch (draberixW32)
                        {
                            // Accents are normalized for this driver and the default driver only.
                            // Epson and Bematech receive the text as queued.
                            case enmDraberixW32.DraberixW32_ElginI9:
                                txtNormalizado = Draberix.Functions.Utils.NormalizeAccentedChars(ListDual[0].Texto);
                                if (ListDual[0].TipoComando == _TipoCmdDual.Texto)
                                    DraberixW32_ElginI9.Dual.Texto(comandoR + txtNormalizado, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.Char)
                                    DraberixW32_ElginI9.Dual.Char(ListDual[0].Chr, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.Extendido)
                                    DraberixW32_ElginI9.Dual.Extendido(txtNormalizado, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.Negrito)
                                    DraberixW32_ElginI9.Dual.Negrito(txtNormalizado, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.ComandoAposTexto)
                                {
                                    // Text first, then the command character, both to the item's
                                    // own port.
                                    DraberixW32_ElginI9.Dual.Texto(comandoR + txtNormalizado, ListDual[0].Porta);
                                    DraberixW32_ElginI9.Dual.Char(ListDual[0].Chr, ListDual[0].Porta);
                                }
                                break;
                            case enmDraberixW32.DraberixW32_Epson:
                                if (ListDual[0].TipoComando == _TipoCmdDual.Texto)
                                    DraberixW32_Epson.Dual.Texto(comandoR + ListDual[0].Texto, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.Char)
                                    DraberixW32_Epson.Dual.Char(ListDual[0].Chr, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.Extendido)
                                    DraberixW32_Epson.Dual.Extendido(ListDual[0].Texto, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.Negrito)
                                    DraberixW32_Epson.Dual.Negrito(ListDual[0].Texto, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.ComandoAposTexto)
                                {
                                    DraberixW32_Epson.Dual.Texto(comandoR + ListDual[0].Texto, ListDual[0].Porta);
                                    DraberixW32_Epson.Dual.Char(ListDual[0].Chr, ListDual[0].Porta);
                                }
                                break;
                            case enmDraberixW32.DraberixW32_Bematech:
                                if (ListDual[0].TipoComando == _TipoCmdDual.Texto)
                                    DraberixW32_Bematech4200.Dual.Texto(comandoR + ListDual[0].Texto, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.Char)
                                    DraberixW32_Bematech4200.Dual.Char(ListDual[0].Chr, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.Extendido)
                                    DraberixW32_Bematech4200.Dual.Extendido(ListDual[0].Texto, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.Negrito)
                                    DraberixW32_Bematech4200.Dual.Negrito(ListDual[0].Texto, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.ComandoAposTexto)
                                {
                                    DraberixW32_Bematech4200.Dual.Texto(comandoR + ListDual[0].Texto, ListDual[0].Porta);
                                    DraberixW32_Bematech4200.Dual.Char(ListDual[0].Chr, ListDual[0].Porta);
                                }
                                break;
                            default:
                                txtNormalizado = Draberix.Functions.Utils.NormalizeAccentedChars(ListDual[0].Texto);
                                if (ListDual[0].TipoComando == _TipoCmdDual.Texto)
                                    DraberixW32.Dual.Texto(txtNormalizado, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.Char)
                                    DraberixW32.Dual.Char(ListDual[0].Chr, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.Extendido)
                                    DraberixW32.Dual.Extendido(txtNormalizado, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.Negrito)
                                    DraberixW32.Dual.Negrito(txtNormalizado, ListDual[0].Porta);
                                else if (ListDual[0].TipoComando == _TipoCmdDual.ComandoAposTexto)
                                {
                                    DraberixW32.Dual.Texto(txtNormalizado, ListDual[0].Porta);
                                    DraberixW32.Dual.Char(ListDual[0].Chr, ListDual[0].Porta);
                                }
                                break;
                        }
                        // The head item is removed only after it has been sent, so it stays at
                        // index 0 while the driver calls run.
                        lock (ListDual) ListDual.RemoveAt(0);
                        if (DualTimer != 0)
                            Thread.Sleep(DualTimer);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The flag is read here without the lock, so two threads may be started close together.
        /// The check at the top of ImprimirThread makes every one but the first return at once.
        /// </summary>
        private void DisparaThread()
        {
            if (!ThreadProcessando)
            {
                // A new Thread is a foreground thread by default, so it keeps the process alive
                // until the queue is empty.
                Thread T = new Thread(new ThreadStart(ImprimirThread));
                T.Start();
            }
        }

        #region Impressão básica

        /// <summary>
        /// Queues one plain text line with the instance's port and starts the worker when printing
        /// is asynchronous.
        /// </summary>
        protected virtual void LD(string Texto)
        {
            CarregaList(_TipoCmdDual.Texto, '\0', Texto, Porta);
            if (ImprimeLinhasAssincrono)
                DisparaThread();
        }
        /// <summary>
        /// The item is queued with empty text, so the worker sends it through the Texto branch (see
        /// ImprimirThread).
        /// </summary>
        protected virtual void LD(char C)
        {
            CarregaList(_TipoCmdDual.Char, C, "", Porta);
            if (ImprimeLinhasAssincrono)
                DisparaThread();
        }
        /// <summary>
        /// Both branches queue the text with the given type and no character.
        /// </summary>
        protected virtual void LD(string Texto, _TipoCmdDual Tipo)
        {
            if (Tipo == _TipoCmdDual.Extendido)
                CarregaList(Tipo, '\0', Texto, Porta);
            else
                CarregaList(Tipo, '\0', Texto, Porta);
            if (ImprimeLinhasAssincrono)
                DisparaThread();
        }
        /// <summary>
        /// Queues text plus a trailing command character as one ComandoAposTexto item, so the two
        /// are sent one right after the other.
        /// </summary>
        protected virtual void LD(string Texto, char C)
        {
            CarregaList(_TipoCmdDual.ComandoAposTexto, C, Texto, Porta);
            if (ImprimeLinhasAssincrono)
                DisparaThread();
        }

        /// <summary>
        /// Starts the worker for lines queued while ImprimeLinhasAssincrono was false. With nothing
        /// queued, the worker exits at once.
        /// </summary>
        public virtual void ImprimirLinhas()
        {
            DisparaThread();
        }

        /// <summary>
        /// Turns '#'-separated decimal byte values into characters. For example, "#65#66" gives
        /// "AB": each run of digits is closed at the next '#' or at the end. Repeated '#' are
        /// skipped because an empty run is ignored. Any error gives "", as for a run that is not a
        /// byte such as "300" or "x", or a null input. AbrirGaveta and AcionaGuilhotina then queue
        /// that empty text.
        /// </summary>
        public string ConvertStrToCmd(string Str)
        {
            try
            {
                string result = "";
                string Saida = "";
                for (int i = 0; i < Str.Length; i++)
                {
                    if (Str[i] == '#' && Saida != "")
                    {
                        result += Convert.ToChar(Convert.ToByte(Saida)).ToString();
                        Saida = "";
                    }
                    else if (Str[i] != '#')
                        Saida += Str[i].ToString();
                }
                if (Saida != "")
                    result += Convert.ToChar(Convert.ToByte(Saida)).ToString();
                return result;
            }
            catch
            {
                return "";
            }
        }

        protected virtual void ImprimirLinhasCol(string Texto, int QtdeColunas)
        {
            // Cuts the text into pieces of QtdeColunas characters. A 100-character text at 48
            // columns becomes lines of 48, 48 and 4. The loop only moves forward when QtdeColunas
            // is greater than zero.
            for (; Texto.Length > QtdeColunas; Texto = Texto.Remove(0, QtdeColunas))
                LD(Texto.Substring(0, QtdeColunas));
            if (Texto != "")
                LD(Texto);
        }

        /// <summary>
        /// Prints the date on the left and the time right-aligned, as fields of 20+20 (40 columns)
        /// or 24+24 (48 columns).
        /// </summary>
        protected virtual void Cabecalho()
        {
            string Data = "";
            if (DualTipo == 1)
                Data = ConvertValue.ToString(DateTime.Now.Date.ToString("dd/MM/yyyy"), 20) + ConvertValue.ToString(DateTime.Now.ToShortTimeString(), 20, ' ', HorizontalAlignment.Right);
            else
                Data = ConvertValue.ToString(DateTime.Now.Date.ToString("dd/MM/yyyy"), 24) + ConvertValue.ToString(DateTime.Now.ToShortTimeString(), 24, ' ', HorizontalAlignment.Right);
            LD(Data);//dual
        }
        /// <summary>
        /// Prints the optional header message and its dash line first, then one line with date,
        /// time and the document number. With 40 columns the date and time share 19 characters, and
        /// "NomeDoc:NrCupom" is right-aligned in 21. With 48 columns they are three 16-character
        /// fields. NrCupom is zero-padded to six digits, so 42 prints as 000042.
        /// </summary>
        protected virtual void CabecalhoCupom(string NomeDoc, int NrCupom, string MsgCabecalho)
        {
            CabecalhoNF(MsgCabecalho);
            string Saida = "";
            if (DualTipo == 1)
                Saida = ConvertValue.ToString(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), 19) + ConvertValue.ToString(NomeDoc + ":" + NrCupom.ToString("000000"), 21, ' ', HorizontalAlignment.Right);
            else
                Saida = ConvertValue.ToString(DateTime.Now.ToString("dd/MM/yyyy"), 16) + ConvertValue.ToString(DateTime.Now.ToShortTimeString(), 16) + ConvertValue.ToString(NomeDoc + ":" + NrCupom.ToString("000000"), 16, ' ', HorizontalAlignment.Right);
            LD(Saida);
        }
        /// <summary>
        /// Caption on the left and amount on the right, as fields of 18+22 (40 columns) or 24+24
        /// (48 columns).
        /// </summary>
        protected virtual void InsereValor(string Caption, decimal Valor)
        {
            // Amounts under 10 get an extra space after "R$", which pads the shorter figure.
            string cifra = (Valor >= 10 ? "R$ " : "R$  ");
            if (DualTipo == 1)
                LD(ConvertValue.ToString(Caption, 18) + ConvertValue.ToString(cifra + Valor.ToString("#,##0.00"), 22, ' ', HorizontalAlignment.Right));
            else
                LD(ConvertValue.ToString(Caption, 24) + ConvertValue.ToString(cifra + Valor.ToString("#,##0.00"), 24, ' ', HorizontalAlignment.Right));
        }



        #endregion

        #region Imagens

        /// <summary>
        /// Always returns false in this class and does not read the file.
        /// </summary>
        public virtual bool CarregarLogo(string CaminhoArquivoImagem)
        {
            return false;
        }

        /// <summary>
        /// Always returns false in this class.
        /// </summary>
        public virtual bool ImprimirLogo()
        {
            return false;
        }

        #endregion

        #region METODOS DE IMPLEMENTACAO DA INTERFACE

        /// <summary>
        /// Only stores the port name used for lines queued from now on. No device is opened here,
        /// so the catch is not reached by the assignment.
        /// </summary>
        public virtual bool AbrirPorta(string aPorta)
        {
            try
            {
                Porta = aPorta;
                return true;
            }
            catch
            {
                ExibeErro("Erro ao Abrir a Porta");
            }
            return false;
        }

        /// <summary>
        /// Clears the port for future lines. Items already queued keep the port they were queued
        /// with.
        /// </summary>
        public virtual bool FecharPorta()
        {
            Porta = "";
            return true;
        }

        /// <summary>
        /// An empty message prints nothing. Otherwise the message is wrapped at the line width and
        /// followed by a dash line.
        /// </summary>
        public virtual void CabecalhoNF(string MsgCabecalho)
        {
            if (!(MsgCabecalho == ""))
            {
                ImprimirLinhasCol(MsgCabecalho, (DualTipo == 1 ? 40 : 48));// nao negrito
                Traco();
            }
        }

        /// <summary>
        /// Same wrapping as the header, but with no dash line after it.
        /// </summary>
        public virtual void RodapeNF(string MsgRodape)
        {
            if (!(MsgRodape == ""))
                ImprimirLinhasCol(MsgRodape, (DualTipo == 1 ? 40 : 48));
        }

        /// <summary>
        /// Dash line matching the width: 40 dashes when DualTipo is 1, otherwise 48.
        /// </summary>
        public virtual bool Traco()
        {
            try
            {
                //40 colunas
                if (DualTipo == 1)
                    LD("----------------------------------------");
                else
                    LD("------------------------------------------------");//48 colunas
                return true;
            }
            catch
            {
                ExibeErro("Erro ao imprimir: Traço");
            }
            return false;
        }

        /// <summary>
        /// Queues one Char item of code 19 per line. Zero or a negative count queues nothing and
        /// still returns true.
        /// </summary>
        public virtual bool Avanca(int Linhas)
        {
            try
            {
                for (int i = 0; i < Linhas; i++)
                {
                    LD(Convert.ToChar(19));
                }
                return true;
            }
            catch
            {
                ExibeErro("Erro ao Avancar o Papel");
            }
            return false;

        }

        /// <summary>
        /// Feeds NrAvanco lines (7 when NrAvanco is 0), then queues the cut code, so the cut always
        /// comes after the feed in the queue.
        /// </summary>
        public virtual bool Avanca()
        {
            try
            {
                if (NrAvanco == 0)
                    Avanca(7);
                else
                    Avanca(NrAvanco);
                AcionaGuilhotina();
                return true;
            }
            catch
            {
                ExibeErro("Erro ao Avancar o Papel");
            }
            return false;
        }

        /// <summary>
        /// Centers the text in half the line width: 20 for 40 columns, 24 for 48. It is then sent
        /// as an Extendido item.
        /// </summary>
        public virtual bool Titulo(string Texto)
        {
            try
            {
                string Titulo = ConvertValue.ToString(Texto, 24, ' ', HorizontalAlignment.Center);
                if (DualTipo == 1)
                    Titulo = ConvertValue.ToString(Texto, 20, ' ', HorizontalAlignment.Center);
                LD(Titulo, _TipoCmdDual.Extendido);
                return true;
            }
            catch
            {
                ExibeErro("Erro ao imprimir: Titulo");
            }
            return false;
        }

        /// <summary>
        /// Sends the text unchanged as a Negrito item, with no centering or wrapping.
        /// </summary>
        public virtual bool Negrito(string Texto)
        {
            try
            {
                LD(Texto, _TipoCmdDual.Negrito);
                return true;
            }
            catch
            {
                ExibeErro("Erro ao imprimir: Negrito ");
            }
            return false;
        }

        /// <summary>
        /// Sends the text unchanged as an Extendido item. Titulo does the same after centering.
        /// </summary>
        public virtual bool Extendido(string Texto)
        {
            try
            {
                LD(Texto, _TipoCmdDual.Extendido);
                return true;
            }
            catch
            {
                ExibeErro("Erro ao imprimir: Extendido");
            }
            return false;
        }

        /// <summary>
        /// Queues the text as one plain line with no width check or wrapping.
        /// </summary>
        public virtual bool LinhaAberta(string Texto)
        {
            bool Result = false;
            try
            {
                LD(Texto);
                Result = true;
            }
            catch
            {
                ExibeErro("Erro ao Enviar um Texto");
            }
            return Result;
        }

        /// <summary>
        /// Centers in 40 columns when DualTipo is 1, otherwise in 48. The ternary in the else
        /// branch always gives 48.
        /// </summary>
        public virtual bool LinhaCentralizada(string Texto)
        {
            try
            {
                if (DualTipo == 1)
                    LD(ConvertValue.ToString(Texto, 40, HorizontalAlignment.Center));
                else
                    LD(ConvertValue.ToString(Texto, (DualTipo == 1 ? 40 : 48), HorizontalAlignment.Center));
                return true;
            }
            catch
            {
                ExibeErro("Erro ao Enviar um Texto");
            }
            return false;
        }

        /// <summary>
        /// Joins the non-empty lines into one Texto item separated by "\n", so the whole list is
        /// sent by a single driver call. Because &amp;&amp; binds tighter than ||, a line with
        /// "======" never gets a newline after it, and a line with "------" loses its newline only
        /// when it is the last entry. An empty list queues an empty item; a null list ends in the
        /// catch and returns false.
        /// </summary>
        public virtual bool Lista(List<string> Linhas)
        {
            bool Result = false;
            try
            {
                string Buffer = "";
                for (int i = 0; i < Linhas.Count; i++)
                {
                    string linha = ConvertValue.ToString(Linhas[i]);
                    if (linha != "")
                    {
                        if (linha.Contains("======") || linha.Contains("------") && i == Linhas.Count - 1)
                            Buffer += linha;
                        else
                            Buffer += linha + "\n";
                    }
                }
                LD(Buffer);
                Result = true;
            }
            catch
            {
                ExibeErro("Erro ao Enviar uma Lista");
            }
            return Result;
        }

        /// <summary>
        /// Queues the drawer code as plain text. If the code cannot be converted, an empty line is
        /// queued and true is still returned.
        /// </summary>
        public virtual bool AbrirGaveta()
        {
            try
            {
                LD(ConvertStrToCmd(DualCodGaveta));
                return true;
            }
            catch
            {
                ExibeErro("Erro ao Acionar a Gaveta");
            }
            return false;
        }

        /// <summary>
        /// Same as AbrirGaveta, using this instance's DualCodGuilhotina.
        /// </summary>
        public virtual bool AcionaGuilhotina()
        {
            try
            {
                LD(ConvertStrToCmd(DualCodGuilhotina));
                return true;
            }
            catch
            {
                ExibeErro("Erro ao Acionar a Guilhotina");
            }
            return false;
        }

        /// <summary>
        /// Always returns false in this class.
        /// </summary>
        public virtual bool ImprimeSinalSonoro(int numBeep)
        {
            return false;
        }

        /// <summary>
        /// Always returns true in this class. Overriding it changes what AnalisaStatus and every
        /// method that calls it report.
        /// </summary>
        public virtual bool StatusImpressora()
        {
            try
            {
                return true;
            }
            catch
            {
                ExibeErro("Erro ao Criar um Cabeçalho");
            }
            return false;
        }

        /// <summary>
        /// Polls StatusImpressora up to five times, 500 ms apart, processing pending window
        /// messages while it waits, then checks once more before deciding. If the status never
        /// turns true, this takes about 2.5 s and six calls, then logs and returns false.
        /// </summary>
        protected bool AnalisaStatus()
        {
            for (int i = 0; i < 5; i++)
            {
                if (StatusImpressora())
                    break;
                Application.DoEvents();
                Thread.Sleep(500);
            }
            if (!StatusImpressora())
            {
                ExibeErro("Impressora desligada ou fora de linha");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shortcut that prints the barcode column heading.
        /// </summary>
        public virtual bool AbrirCupom(string NomeDoc, int NrCupom, string MsgCabecalho, bool AnalisaStatusDual)
        {
            return AbrirCupom(NomeDoc, NrCupom, MsgCabecalho, true, AnalisaStatusDual);
        }

        /// <summary>
        /// When the status check fails, nothing is queued and false is returned. The other printing
        /// methods queue their lines whatever the status.
        /// </summary>
        public virtual bool AbrirCupom(string NomeDoc, int NrCupom, string MsgCabecalho, bool MostraCodBarra, bool AnalisaStatusDual)
        {
            try
            {
                // When AnalisaStatusDual is false the printer is not queried and status is taken
                // as true.
                bool status = (AnalisaStatusDual ? AnalisaStatus() : true);
                if (status)
                {
                    CabecalhoCupom(NomeDoc, NrCupom, MsgCabecalho);
                    if (MostraCodBarra)
                        LD("Item CodBarra   Descricao");
                    else
                        LD("Item   Descricao");
                    if (DualTipo == 1)
                        LD("Qtde     Preco Unitario Preco Total     ");//40
                    else
                        LD("Qtde            Preco Unitario  Preco Total");//48
                    Traco();
                }
                return status;
            }
            catch
            {
                ExibeErro("Erro ao Abrir o Cupom");
            }
            return false;
        }

        /// <summary>
        /// The status is checked but not acted on: the header, title, dash line, feed and cut are
        /// always queued, and status is only returned.
        /// </summary>
        public virtual bool CancelarCupom(string NomeDoc, int NrCupom, string MsgCabecalho)
        {
            try
            {
                bool status = AnalisaStatus();

                CabecalhoCupom(NomeDoc, NrCupom, MsgCabecalho);
                Titulo("CUPOM CANCELADO");
                Traco();
                Avanca();
                return status;
            }
            catch
            {
                ExibeErro("Erro Ao Cancelar o Cupom");
            }
            return false;
        }

        /// <summary>
        /// Shortcut with truncar set to false.
        /// </summary>
        public virtual bool VenderItem(int Item, string CodBarra, string Descricao, string Unidade, decimal Qtde, decimal VlrUnitario, decimal VlrTotal, string Observacao, bool AnalisaStatusDual, List<ArrayList> Complementos = null)
        {
            return VenderItem(Item, CodBarra, Descricao, Unidade, Qtde, VlrUnitario, VlrTotal, Observacao, false, AnalisaStatusDual, Complementos);
        }
        /// <summary>
        /// Complementos rows are read by position: 0 is the description, 1 the quantity, 3 the unit
        /// value and 4 the total. The sums of positions 3 and 4 are taken off VlrUnitario and
        /// VlrTotal, so the main line shows the item without its extras, and each extra then gets
        /// its own line. For example, a unit price of 12.00 with extras of 2.00 and 1.50 prints
        /// 8.50. Lines are queued even when status is false.
        /// </summary>
        public virtual bool VenderItem(int Item, string CodBarra, string Descricao, string Unidade, decimal Qtde, decimal VlrUnitario, decimal VlrTotal, string Observacao, bool truncar, bool AnalisaStatusDual, List<ArrayList> Complementos = null)
        {
            try
            {
                bool status = (AnalisaStatusDual ? AnalisaStatus() : true);

                decimal valorComplementos = Complementos != null ? Complementos.Sum(x => ConvertValue.ToDecimal(x[3])) : 0;
                decimal totalComplementos = Complementos != null ? Complementos.Sum(x => ConvertValue.ToDecimal(x[4])) : 0;

                // With truncar, each sum is first passed through ConvertValue.Trunc with 2 before
                // being subtracted.
                VlrUnitario -= truncar ? ConvertValue.Trunc(valorComplementos, 2) : valorComplementos;
                VlrTotal -= truncar ? ConvertValue.Trunc(totalComplementos, 2) : totalComplementos;

                string Seq = ConvertValue.ToString(Item.ToString(), 3, '0', HorizontalAlignment.Right);
                string EAN = ConvertValue.ToString(CodBarra, 13);
                string ValorUnit = ConvertValue.ToString("R$ " + VlrUnitario.ToString("#,##0.00"), 16);
                string UN = ConvertValue.ToString(Unidade, 2);
                // One-line layout: quantity 9 + " x " + description 24 + " R$ " + total 8 = 48.
                // With DualTipo 1 the description is cut to 16, which gives 40.
                if (DualQtdeLinVenda == 1)
                {
                    string Desc = ConvertValue.ToString(Descricao, 24);
                    string Qtds = "";
                    // A whole quantity is printed without decimals. For example, 2.000 becomes "2"
                    // through ToString("0") and back to decimal. Fractional quantities keep three
                    // decimals.
                    if (Qtde - Math.Floor(Qtde) <= 0)
                    {
                        Qtde = Convert.ToDecimal(Qtde.ToString("0"));
                        Qtds = ConvertValue.ToString(Qtde.ToString() + " " + UN, 9);
                    }
                    else
                    {
                        Qtds = ConvertValue.ToString(Qtde.ToString("#,##0.000") + " " + UN, 9);
                    }
                    string VlrTotalParcial;
                    if (truncar)
                        VlrTotalParcial = ConvertValue.ToString(ConvertValue.Trunc(VlrTotal, 2).ToString(), 8, ' ', HorizontalAlignment.Right);
                    else
                        VlrTotalParcial = ConvertValue.ToString(VlrTotal.ToString("#,##0.00"), 8, ' ', HorizontalAlignment.Right);
                    if (DualTipo == 1)
                        Desc = ConvertValue.ToString(Descricao, 16);

                    LD(Qtds + " x " + Desc + " R$ " + VlrTotalParcial);
                    if (Complementos != null && Complementos.Any())
                    {
                        foreach (ArrayList Complemento in Complementos)
                        {
                            string Plus = "  + ";
                            decimal valor = ConvertValue.ToDecimal(Complemento[1]);
                            // Extra line: "  + " 4 + quantity 5 + " x " 3 + description 28 + total
                            // 8 = 48. With DualTipo 1 the description is 20 wide, which gives 40.
                            string descCompl = ConvertValue.ToString(ConvertValue.ToString(Complemento[0]), DualTipo == 1 ? 20 : 28);
                            decimal valorItem = ConvertValue.ToDecimal(Complemento[4]);
                            string VlrTotalCompl = "";
                            if (truncar)
                                VlrTotalCompl = ConvertValue.ToString(ConvertValue.Trunc(valorItem, 2).ToString(), 8, ' ', HorizontalAlignment.Right);
                            else
                                VlrTotalCompl = ConvertValue.ToString(valorItem.ToString("#,##0.00"), 8, ' ', HorizontalAlignment.Right);
                            if (valor - Math.Floor(valor) <= 0)
                                Plus += ConvertValue.ToString(Convert.ToDecimal(valor.ToString("0")) + "", 5);
                            else
                                Plus += ConvertValue.ToString(valor.ToString("#,##0.000") + "", 5);
                            LD(Plus + " x " + descCompl + VlrTotalCompl);
                        }
                    }

                }
                else
                {
                    // Two-line layout. The first line is sequence 3 + 2 spaces + barcode 13 +
                    // space + description 29 = 48, or 21 for the description (40 in all) when
                    // DualTipo is 1. The second line is quantity, unit value and total.
                    string Desc = ConvertValue.ToString(Descricao, 29);
                    string Qtds = "";
                    if (Qtde - Math.Floor(Qtde) <= 0)
                    {
                        Qtde = Convert.ToDecimal(Qtde.ToString("0"));
                        Qtds = ConvertValue.ToString(Qtde.ToString() + " " + UN + " x ", 16);
                    }
                    else
                    {
                        Qtds = ConvertValue.ToString(Qtde.ToString("#,##0.000") + " " + UN + " x ", 16);
                    }

                    // Totals under 10 get an extra space after "R$", as in InsereValor.
                    string textoCifra = (VlrTotal >= 10 ? "R$ " : "R$  ");
                    string VlrTotalParcial;

                    if (truncar)
                        VlrTotalParcial = ConvertValue.ToString(textoCifra + ConvertValue.Trunc(VlrTotal, 2).ToString("#,##0.00"), 16, ' ', HorizontalAlignment.Right);
                    else
                        VlrTotalParcial = ConvertValue.ToString(textoCifra + VlrTotal.ToString("#,##0.00"), 16, ' ', HorizontalAlignment.Right);
                    // The 40-column second line is 10 + 14 + 16. The quantity here always shows
                    // three decimals, even when whole.
                    if (DualTipo == 1)
                    {
                        string textoCifraUnit = (VlrUnitario >= 10 ? "R$ " : "R$  ");
                        Desc = ConvertValue.ToString(Descricao, 21);
                        Qtds = ConvertValue.ToString(Qtde.ToString("#,##0.000") + " " + UN + " x ", 10);
                        ValorUnit = ConvertValue.ToString(textoCifraUnit + VlrUnitario.ToString("#,##0.00"), 14);
                    }
                    LD(Seq + "  " + EAN + " " + Desc);
                    // Description text past the first 29 (or 21) characters is queued as one more
                    // line, without further wrapping.
                    int QtdTotalDes = DualTipo == 1 ? 21 : 29;
                    if (Descricao.Length > QtdTotalDes)
                    {
                        string DescricaoAdicional = Descricao.Substring(QtdTotalDes);
                        LD(DescricaoAdicional);
                    }
                    LD(Qtds + ValorUnit + VlrTotalParcial);
                    if (Complementos != null && Complementos.Any())
                    {
                        foreach (ArrayList Complemento in Complementos)
                        {
                            string Plus = "  + ";
                            decimal valor = ConvertValue.ToDecimal(Complemento[1]);
                            decimal valorItem = ConvertValue.ToDecimal(Complemento[4]);
                            string VlrTotalCompl = "";
                            if (truncar)
                                VlrTotalCompl = ConvertValue.ToString(ConvertValue.Trunc(valorItem, 2).ToString(), 8, ' ', HorizontalAlignment.Right);
                            else
                                VlrTotalCompl = ConvertValue.ToString(valorItem.ToString("#,##0.00"), 8, ' ', HorizontalAlignment.Right);


                            if (valor - Math.Floor(valor) <= 0)
                                Plus += ConvertValue.ToString(Convert.ToDecimal(valor.ToString("0")) + "");
                            else
                                Plus += ConvertValue.ToString(valor.ToString("#,##0.000") + "");

                            // Extra line: "  + quantity x description" fitted to 40 (or 32),
                            // followed by the 8-character total, for 48 (or 40) in all.
                            string DescricaoAdicional = ConvertValue.ToString(Plus + " x " + ConvertValue.ToString(Complemento[0]), DualTipo == 1 ? 32 : 40);
                            LD(DescricaoAdicional + VlrTotalCompl);
                        }
                    }
                }
                // Observations are wrapped at the full line width under an "Obs.:" line, the same
                // way ImprimirLinhasCol wraps text.
                if (Observacao != "")
                {
                    LD("Obs.:");
                    int TotObs = (DualTipo == 1 ? 40 : 48);
                    for (; Observacao.Length > TotObs; Observacao = Observacao.Remove(0, TotObs))
                        LD(Observacao.Substring(0, TotObs));
                    if (Observacao != "")
                        LD(Observacao);
                }
                return status;
            }
            catch
            {
                ExibeErro("Erro na Venda de Item");
            }
            return false;
        }

        /// <summary>
        /// Queues a line such as "Item 007 Cancelado. " for item 7. The status is always checked
        /// and returned, and the line is queued either way.
        /// </summary>
        public virtual bool CancelarItem(int Item)
        {
            try
            {
                bool status = AnalisaStatus();
                LD("Item " + Item.ToString("000") + " Cancelado. ");
                return status;
            }
            catch
            {
                ExibeErro("Erro ao Cancelar Item");
            }
            return false;
        }

        /// <summary>
        /// Shortcut with truncar set to false.
        /// </summary>
        public virtual bool Totaliza(decimal VlrTotal, bool AnalisaStatusDual)
        {
            return Totaliza(VlrTotal, false, AnalisaStatusDual);
        }
        /// <summary>
        /// "Total :" is 7 characters, and the amount is right-aligned in 17 (or 13). That makes 24
        /// (or 20), the width Titulo centers in. Without truncar the amount is formatted
        /// "#,##0.00"; with it, the plain ToString of the Trunc result is used.
        /// </summary>
        public virtual bool Totaliza(decimal VlrTotal, bool truncar, bool AnalisaStatusDual)
        {
            try
            {
                string Br = (VlrTotal >= 10 ? "R$ " : "R$  ");
                bool status = (AnalisaStatusDual ? AnalisaStatus() : true);
                Traco();
                if (truncar)
                    Titulo("Total :" + ConvertValue.ToString(Br + ConvertValue.Trunc(VlrTotal, 2).ToString(), (DualTipo == 1 ? 13 : 17), ' ', HorizontalAlignment.Right));
                else
                    Titulo("Total :" + ConvertValue.ToString(Br + VlrTotal.ToString("#,##0.00"), (DualTipo == 1 ? 13 : 17), ' ', HorizontalAlignment.Right));
                return status;
            }
            catch
            {
                ExibeErro("Erro na Totalização");
            }
            return false;
        }

        /// <summary>
        /// Status is checked before the payment line is queued, but the line is queued whatever the
        /// result.
        /// </summary>
        public virtual bool Pagando(string Caption, decimal Valor, bool AnalisaStatusDual)
        {
            try
            {
                bool status = (AnalisaStatusDual ? AnalisaStatus() : true);
                InsereValor(Caption, Valor);
                return status;
            }
            catch
            {
                ExibeErro("Erro na Forma de Pagamento");
            }
            return false;
        }

        /// <summary>
        /// A zero Troco prints no change line. A null message list skips the promotional block and
        /// its dash line, and null or empty messages are skipped one by one. When pedidoSGV is true
        /// the final feed and cut are left out.
        /// </summary>
        public virtual bool FecharCupom(decimal Troco, List<string> MensPromocional, string MsgRodape, bool AnalisaStatusDual, bool pedidoSGV = false)
        {
            try
            {
                bool status = (AnalisaStatusDual ? AnalisaStatus() : true);
                if (Troco != 0)
                    InsereValor("Troco", Troco);
                if (MensPromocional != null)
                {
                    Traco();
                    for (int i = 0; i < MensPromocional.Count; i++)
                    {
                        if (MensPromocional[i] != null && MensPromocional[i] != "")
                            LD(MensPromocional[i]);
                    }
                }
                Traco();
                RodapeNF(MsgRodape);
                if (!pedidoSGV) Avanca();
                return status;
            }
            catch
            {
                ExibeErro("Erro ao Fechar o Cupom");
            }
            return false;
        }

        /// <summary>
        /// Order: date/time header, dash line, title, amount, the observation list as one item,
        /// dash line, then feed and cut.
        /// </summary>
        public virtual bool Sangria(decimal Valor, List<string> Observacao)
        {
            try
            {
                bool status = AnalisaStatus();
                Cabecalho();
                Traco();
                Titulo("SANGRIA DE CAIXA");
                InsereValor("Valor", Valor);
                Lista(Observacao);
                Traco();
                Avanca();
                return status;
            }
            catch
            {
                ExibeErro("Erro ao Informar a Sangria");
            }
            return false;
        }

        /// <summary>
        /// Same layout as Sangria, without the observation list.
        /// </summary>
        public virtual bool Suprimento(decimal Valor)
        {
            try
            {
                bool status = AnalisaStatus();
                Cabecalho();
                Traco();
                Titulo("SUPRIMENTO DE CAIXA");
                InsereValor("Valor", Valor);
                Traco();
                Avanca();
                return status;
            }
            catch
            {
                ExibeErro("Erro ao Informar o Suprimento");
            }
            return false;
        }

        /// <summary>
        /// Prints the optional header message, then date and time, the title, the PDV, COO and
        /// operator lines, the amount, four blank lines, and a signature line.
        /// </summary>
        public virtual bool ContraVale(DateTime DtAtual, int COO, string PDV, string Operador, decimal Valor, string MsgCabecalho, string MsgRodape)
        {
            try
            {
                bool status = AnalisaStatus();
                CabecalhoNF(MsgCabecalho);
                Cabecalho();
                Traco();
                Titulo("CONTRA VALE");
                LD("PDV      : " + PDV);
                LD("COO      : " + COO.ToString());
                LD("Operador : " + Operador);
                InsereValor("Valor", Valor);
                // These lines hold a single space, not empty text, so they are queued as ordinary
                // Texto items.
                LD(" ");//linha em branco
                LD(" ");
                LD(" ");
                LD(" ");
                if (DualTipo == 1)
                {
                    // A 40-character line: 20 underscores centered between 10 spaces on each side.
                    LD("          ____________________          ");
                    LD("         ASSINATURA DO OPERADOR         ");
                }
                else
                {
                    // A 48-character line: 28 underscores centered between 10 spaces on each side.
                    LD("          ____________________________          ");
                    LD("             ASSINATURA DO OPERADOR             ");
                }
                RodapeNF(MsgRodape);
                Avanca();
                return status;
            }
            catch
            {
                ExibeErro("Erro ao emitir o contra vale");
            }
            return false;
        }


        #endregion
    }
}
