/*
 * Turns order packets, bill closings and cancellations into receipt lines. Each line is added to
 * TextoImpressao and, when a DLL_NF object was given, also sent to DLL_IMP. Impressao copies the
 * layout, may split the items by CodGenero or by CodGenero plus CodGrupo, and runs
 * ImpressaoTratada for each part. That prints a header from GerarCabecalho, one block per item,
 * and a footer from GerarRodapeVenda that ends in finalizaCupom. Fechamento reads the comanda
 * rows, adds couvert and consumação rows, totals fee, discount and partial payments, prints, then
 * stores the head count and status 3.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Draberix.Database;
using ZENNETOR;
using Draberix.Srv.Imp;
using Draberix.Solus.Param;
using Draberix.Solus.Comanda;
using Draberix.Solus.Comanda.BLL;
using Draberix.Solus.Comanda.ML;
using Draberix.Solus;
using System.Data;
using Draberix.Nfce;
using FindProd.EAN;
using Draberix.Class;
using Draberix.Solus.ControleMontagem;

namespace LayoutImpressao
{
    /// <summary>
    /// One instance keeps one connection and, optionally, one DLL_NF object for its whole life.
    /// Nothing resets textoImpressao between print jobs. imprimeSinalSonoro keeps whatever the last
    /// public call set, so finalizaCupom beeps according to the most recent layout.
    /// </summary>
    public class GeraImpressao
    {
        /// <summary>
        /// Used for the SELECTs that fill the bill and for the UPDATEs that close the comanda. The
        /// order-slip path only reads through it to look up a client name, and the cancellation
        /// path does not use it.
        /// </summary>
        private DatabaseConnection db;
        /// <summary>
        /// Receives the formatted lines through LinhaAberta, Extendido, Negrito and Lista, and the
        /// feed, cut and beep commands from finalizaCupom. ImprimirLinhas is called at the end of
        /// each slip job, after all of its lines were handed over.
        /// </summary>
        private DLL_NF DLL_IMP;
        /// <summary>
        /// Gates every DLL_IMP call made from the Imprimir helpers, from finalizaCupom and at the
        /// end of Fechamento. Whichever constructor runs always overwrites this initializer.
        /// </summary>
        private bool imprime = true;
        /// <summary>
        /// Receives every line passed to any Imprimir helper, in print order. Imprimir(string)
        /// stores the text with a trailing "\0". ImprimirExtendido and ImprimirNegrito store it
        /// bare, and Imprimir(List) stores the entries exactly as given.
        /// </summary>
        private List<string> textoImpressao = new List<string>();
        /// <summary>
        /// Read only in finalizaCupom. Fechamento, ImpressaoTratada and Cancelamento each copy
        /// their layout's ImprimeSinalSonoro here before printing.
        /// </summary>
        private bool imprimeSinalSonoro = false;

        /// <summary>
        /// This constructor leaves DLL_IMP unset and sets imprime to false, so the Imprimir helpers
        /// only fill TextoImpressao. ImpressaoTratada and Cancelamento still call
        /// DLL_IMP.ImprimirLinhas directly, which throws here; their catch blocks then return
        /// false.
        /// </summary>
        public GeraImpressao(DatabaseConnection adb, bool fechamento = false)
        {
            db = adb;
            imprime = false;
        }

        /// <summary>
        /// Instancia classe para gerar as impressões na S350
        /// </summary>
        /// <param name="adb"></param>
        /// <param name="aDLL_IMP">DLL que contém os métodos que realizam as impressões</param>
        public GeraImpressao(DatabaseConnection adb, DLL_NF aDLL_IMP, bool fechamento = false)
        {
            db = adb;
            // With imprime set true, every helper calls DLL_IMP, so aDLL_IMP must not be null once
            // anything is printed.
            DLL_IMP = aDLL_IMP;
            imprime = true;
        }

        /// <summary>
        /// lista com texto que será usado na impressão
        /// </summary>
        public List<string> TextoImpressao
        {
            // Returns the live list, so lines added by later print calls also show up in a list a
            // caller already holds. Setting it replaces the list that later calls append to.
            get { return textoImpressao; }
            set { textoImpressao = value; }
        }

        /// <summary>
        /// Splits value into pieces no longer than lineLength, first at line breaks and then by
        /// cutting long segments. Example at width 40: "abc\r\n" followed by 90 characters gives
        /// "abc", then pieces of 40, 40 and 10 characters. value must not be null, because Contains
        /// is called on it, and lineLength must be above zero, because it is used as a divisor.
        /// </summary>
        public static string[] ToLineArray(string value, int lineLength)
        {
            List<string> newValue = new List<string>();
            // Windows line breaks become "\n" first so one Split handles them. Empty segments,
            // such as those from two breaks in a row or a trailing break, stay in the result as
            // empty strings.
            if (value.Contains(Environment.NewLine))
            {
                value = value.Replace(Environment.NewLine, "\n");
                string[] valorSeparado = value.Split('\n');
                foreach (string linha in valorSeparado)
                {
                    if (linha.Length > lineLength)
                    {
                        int j = 0;
                        // The chunk count is (length - 1) / lineLength + 1, one per chunk. For
                        // example, 80 characters at width 40 give slots of 40 and 40.
                        string[] linhasMaiores = new string[(linha.Length - 1) / lineLength + 1];
                        // Character j goes into slot j / lineLength. Each slot starts as null, and
                        // appending a char to a null string yields a one-character string, so
                        // every slot ends up holding text.
                        for (j= 0; j < linha.Length; j++)
                            linhasMaiores[j / lineLength] += linha[j];
                        foreach(string linhaNova in linhasMaiores)
                        {
                            newValue.Add(linhaNova);
                        }
                    }
                    else
                    {
                        newValue.Add(linha);
                    }
                }
            }
            else
            {
                // This branch runs when only bare "\n" separators are present. Otherwise it
                // behaves like the branch above.
                if (value.Contains("\n"))
                {
                    string[] valorSeparado = value.Split('\n');
                    foreach (string linha in valorSeparado)
                    {
                        if (linha.Length > lineLength)
                        {
                            int j = 0;
                            string[] linhasMaiores = new string[(linha.Length - 1) / lineLength + 1];
                            for (j = 0; j < linha.Length; j++)
                                linhasMaiores[j / lineLength] += linha[j];
                            foreach (string linhaNova in linhasMaiores)
                            {
                                newValue.Add(linhaNova);
                            }
                        }
                        else
                        {
                            newValue.Add(linha);
                        }
                    }
                }
                else
                {
                    // There is no line break anywhere. The array size is len / lineLength rounded
                    // up. For example, 45 characters at width 40 give 2 slots (40 and 5), and 40
                    // characters give 1 slot. An empty value returns no entry.
                    int len = value.Length;
                    decimal valLimitLine = Math.Ceiling((decimal)len / lineLength);
                    string[] linhasMaiores = new string[Convert.ToInt32(valLimitLine)];
                    for (int i = 0; i < len; i++)
                        linhasMaiores[i / lineLength] += value[i];
                    // Returned directly, so this path never goes through newValue.
                    return linhasMaiores;
                }
            }
            return newValue.ToArray();
        }

        /// <summary>
        /// Builds the origin lines for a header. Normally the first line joins "Origem: ",
        /// PontoVenda, IdentificadorPV, " - ", the title and Codigo, e.g. "Origem: PDV 3 - Mesa
        /// 12". ehCentral replaces it with the central-orders text, and kds overrides both with
        /// just the point of sale and identifier. A second line, indented eight spaces, is added
        /// only when kds is false.
        /// </summary>
        private List<string> getOrigem(PctOrigem Origem, string titulo, bool kds=false, bool ehCentral = false, bool comandaVinculadaMesa = false, string codigoIntegracao = null)
        {
            List<string> Linhas = new List<string>();


            string Texto = "";
            if (ehCentral)
            {
                Texto = "Origem: Central de Pedidos";
            }
            else
            {
                // A comanda tied to a table is labelled "Comanda" whatever title the caller
                // passed. Fechamento sets this flag when the comanda has a COD_MESA above zero.
                titulo = comandaVinculadaMesa ? "Comanda" : titulo;
                Texto = "Origem: " + Origem.PontoVenda + " " + Origem.IdentificadorPV.ToString() + " - " + titulo + " " + Origem.Codigo.ToString();
            }
            if(kds)
                Texto = "Origem: " + Origem.PontoVenda + " " + Origem.IdentificadorPV.ToString();
            Linhas.Add(Texto);
            
            if (!kds)
            {
                // For central orders the integration code, when not blank, replaces the origin
                // description on the second line. GerarCabecalho passes the text of TipoIntegracao
                // as that code.
                var descricao = ehCentral && !string.IsNullOrWhiteSpace(codigoIntegracao) ? codigoIntegracao : Origem.Descricao;
                Texto = new string(' ', 8) + descricao;
                Linhas.Add(Texto);
            }
            return Linhas;

        }

        /// <summary>
        /// Chooses the decimals from casasDecimais: 2 and 4 are honoured and any other value gives
        /// 3. Example: 1.5 prints 1.500 with 3 and 1.50 with 2. The current culture's separators
        /// and grouping apply to the integer part.
        /// </summary>
        private string GetQtdeFormatado(decimal qtde, int casasDecimais)
        {
            switch (casasDecimais)
            {
                case 2:
                    return qtde.ToString("#,##0.00");
                case 4:
                    return qtde.ToString("#,####0.0000");
                default:
                    return qtde.ToString("#,###0.000");
            }
        }

        /// <summary>
        /// Ends a slip by feeding numAvanco lines, cutting, and beeping when imprimeSinalSonoro is
        /// set. With imprime false it does nothing and reports true. Any exception from DLL_IMP
        /// becomes false, which none of the callers in this class checks.
        /// </summary>
        private bool finalizaCupom(int numAvanco)
        {
            try
            {
                if (imprime)
                {
                    DLL_IMP.Avanca(numAvanco);
                    DLL_IMP.AcionaGuilhotina();
                    if (imprimeSinalSonoro)
                    {
                        this.DLL_IMP.ImprimeSinalSonoro(5);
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
        /// Sets the comanda's status on CMTCOMANDAS. When Auxiliar is true, the result is true as
        /// soon as that UPDATE succeeds. Otherwise the open item rows are moved too, and their
        /// result is returned. A failed first UPDATE returns false without touching the items.
        /// </summary>
        private bool setStatusComanda(int CodCmd, int Status, bool Auxiliar)
        {
            try
            {
                string sql = " UPDATE CMTCOMANDAS SET STATUS = " + Status.ToString() + " WHERE CODCOMANDA = " + CodCmd.ToString();
                return (db.ToModify(sql)) ? (Auxiliar ? true : setStatusItensComanda(CodCmd, Status)) : false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Moves only item rows still at status 1 to the new status. It retries while ToModify
        /// reports false, up to five attempts in total. Example: three false results followed by
        /// true return true after four runs; five false results return false.
        /// </summary>
        private bool setStatusItensComanda(int codCmd, int Status)
        {
            try
            {
                bool modified = false;
                int tentativas = 0;
                do
                {
                    modified = db.ToModify("UPDATE CMTCOMANDAVDA SET STATUS = " + Status.ToString() + " WHERE CODCOMANDA = " + codCmd.ToString() + " AND STATUS = '1'");
                    tentativas++;
                }
                while (modified == false && tentativas < 5);
                return modified;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the head count on open item rows (status 1). The ToModify result is not checked,
        /// so this reports true unless an exception occurs. Fechamento calls it before
        /// setStatusComanda, because that call can move those rows to status 3, after which this
        /// filter matches nothing.
        /// </summary>
        private bool gravaNumPessoas(int numPessoas, int codComanda)
        {
            try
            {
                string sql = " UPDATE CMTCOMANDAVDA SET NRPESSOAS = " + numPessoas.ToString() +
                             " WHERE CODCOMANDA = " + codComanda.ToString() + " AND STATUS = 1";
                db.ToModify(sql);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Lists the distinct seller names on the comanda's rows with status 1 or 3, as a
        /// "Vendedor:" heading followed by one indented name per row. No rows, or any exception,
        /// gives an empty list, so the caller can test Count alone.
        /// </summary>
        private List<string> getVendedores(int codComanda)
        {
            try
            {
                string sql = " SELECT DISTINCT C.NOME "
                             + " FROM CDVENDEDORES V "
                             + " INNER JOIN CDCOLABORADORES C ON C.IDCDCOLABORADORES = V.IDCDCOLABORADORES "
                             + " INNER JOIN CMTCOMANDAVDA M ON M.CODVENDEDOR = V.CODVENDEDOR "
                             + " WHERE M.STATUS IN ('1','3') "
                             + " AND M.CODCOMANDA = " + codComanda.ToString();
                DataSet ds = db.AsDataset(sql, "COMANDA");
                if (ds.Tables[0].Rows.Count != 0)
                {
                    List<string> toStr = new List<string>();
                    toStr.Add("Vendedor:");
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        toStr.Add("          " + ConvertValue.ToString("NOME", i, ds));
                    return toStr;
                }
                else
                {
                    return new List<string>();
                }
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Prints the slip header in three stages: the caller's header lines plus a separator, then
        /// the title and order lines in extended font, then observation, print time, origin and
        /// delivery data. Each Imprimir(Rodape) empties Rodape, which is why the same list is
        /// refilled after the first flush. AddRange copies oCabecalho, so the caller's own header
        /// list survives that clearing.
        /// </summary>
        private void GerarCabecalho(PctOrigem aOrigem, String Titulo, PctImpressao oPacote, List<String> oCabecalho, bool kds=false)
        {
            List<string> Rodape = new List<string>();

            if (oPacote.Titulo != "") { Titulo = oPacote.Titulo; }
            Rodape.AddRange(oCabecalho);
            Rodape.Add("========================================" + "\0");
            Imprimir(Rodape);
            // The width passed to ConvertValue.ToString is the text's own length. Example: title
            // "Pedido" and Comanda 42 give "Pedido: 000042", 14 characters. PadLeft leaves numbers
            // of more than six digits unchanged.
            int tamLinha = (Titulo + ": " + oPacote.Comanda.ToString().PadLeft(6, '0')).Length;

            string strTituloPedido = ConvertValue.ToString(Titulo + ": " + oPacote.Comanda.ToString().PadLeft(6, '0'), tamLinha);
            List<string> lstTextos = new List<string>();

            lstTextos.Add(strTituloPedido);

            if(!string.IsNullOrEmpty(oPacote.IfoodCodigo))
            {
                // The width is the length of the text with one space after PEDIDO, plus one. That
                // equals the length of the two-space text actually formatted on the next line.
                int tamIfoodLine = ("PEDIDO " + oPacote.TipoIntegracao + ": " + oPacote.IfoodCodigo.ToString()).Length + 1;

                string strIfoodCodigoPedido = ConvertValue.ToString("PEDIDO  " + oPacote.TipoIntegracao + ": " + oPacote.IfoodCodigo.ToString(), tamIfoodLine);
                lstTextos.Add(strIfoodCodigoPedido);
            }

            // With kds, the title alone replaces the order lines, cut into 20-character pieces.
            // The piece count is Length / 20 + 1. Example: a 45-character title gives pieces of
            // 20, 20 and 5 characters.
            if (kds)
            {
                lstTextos = new List<string>() { Titulo };
                int lenghtRow = 20;
                if (Titulo.Length > lenghtRow)
                {
                    lstTextos = new List<string>();
                    int linhas = Convert.ToInt32(Titulo.Length / lenghtRow) + 1;
                    for (int i = 0; i < linhas; i++)
                    {
                        string value = null;
                        int inicio = i * lenghtRow;
                        int finalLinha = inicio + lenghtRow;
                        if (finalLinha > Titulo.Length)
                        {
                            value = Titulo.Substring(inicio);
                        }
                        else
                        {
                            value = Titulo.Substring(inicio, lenghtRow);
                        }
                        lstTextos.Add(value);
                    }
                }
            }

            // Each title or order line goes out in extended font, one call per line.
            lstTextos.ForEach(l => ImprimirExtendido(l));



            if (oPacote.Observacao != "") {
                Rodape.Add((char)14 + oPacote.Observacao + (char)20);
            }
            // Uses the local clock, whereas Fechamento takes its emission time from the database
            // server.
            Rodape.Add("Impressão: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));

            if (kds)
            {
                // With kds, the order date goes on this block instead. Clearing dtEntrega on the
                // packet then keeps the delivery block below from repeating it, so that block
                // shows only the time when hrEntrega is set. The field stays cleared for any later
                // header built from the same packet.
                Rodape.Add("Dt/hora pedido: " + oPacote.dtEntrega);
                oPacote.dtEntrega = null;
            }
            #region Origem
            // The origin counts as central whenever an IfoodCodigo is present, and the text of
            // TipoIntegracao becomes the indented second line.
            List<string> o = getOrigem(aOrigem, Titulo, kds, !string.IsNullOrEmpty(oPacote.IfoodCodigo), false, oPacote.TipoIntegracao.ToString());
            if (o.Count > 0)
            {
                Rodape.AddRange(o);
            }
            #endregion

            Rodape.Add("========================================" + "\0");
            string strEntregaPrevista = null;

            // The delivery text is built from whatever parts exist: the upper-case pt-BR weekday
            // abbreviation, the dd/MM/yyyy date and the HH:mm time. Starting from null works,
            // because appending to a null string treats it as empty.
            if (oPacote.dtEntrega != null)
            {
                strEntregaPrevista += oPacote.dtEntrega.Value.ToString("ddd", new CultureInfo("pt-BR")).ToUpper() + " ";
                strEntregaPrevista += oPacote.dtEntrega.Value.ToString("dd/MM/yyyy");
            }

            if (oPacote.hrEntrega != null)
            {
                strEntregaPrevista += " " + oPacote.hrEntrega.Value.ToString("HH:mm");
            }

            // With delivery data, the pending lines are flushed first so the extended label and
            // date follow them, and a separator plus a blank line close the header. Without it,
            // only a blank line is appended before the single flush.
            if (!string.IsNullOrEmpty(strEntregaPrevista))
            {
                Imprimir(Rodape);

                // tipoEntrega, when set, is printed as the label in place of "Data de Entrega: ".
                ImprimirExtendido(string.IsNullOrEmpty(oPacote.tipoEntrega) ? "Data de Entrega: " : oPacote.tipoEntrega);
                ImprimirExtendido(strEntregaPrevista);

                List<string> itensRestantes = new List<string>();

                itensRestantes.Add("========================================" + "\0");
                itensRestantes.Add("" + "\0");

                Imprimir(itensRestantes);
            }
            else
            {
                Rodape.Add("" + "\0");

                Imprimir(Rodape);
            }
        }



        /// <summary>
        /// Prints the footer of an order slip and cuts it. The footer holds the client name,
        /// password, delivery address, seller, the caller's footer lines, a repeated title pattern
        /// and a closing separator, followed by finalizaCupom with oSalto. ImpressaoTratada calls
        /// it after each item in individual mode and once at the end otherwise.
        /// </summary>
        private void GerarRodapeVenda(string oVendedor, String Titulo, PctImpressao oPacote, List<String> oRodape, int oSalto)
        {
            if (oPacote.Titulo != "") { Titulo = oPacote.Titulo; }
            List<string> Rodape = new List<string>();

            //*** Se enviado o nome do cliente, será impresso aqui, caso contrario buscar na tabela de clientes
            if (!string.IsNullOrWhiteSpace(oPacote.NomeCliente))
            {
                // A name sent in the packet wins. Otherwise the client bound to the comanda is
                // looked up, and a blank result prints nothing.
                ImprimeNomeCliente(oPacote.NomeCliente);
            }
            else if (oPacote.Comanda > 0)
            {
                string nomeCliente = GetNomeClienteVinculadoComanda(oPacote.Comanda);
                ImprimeNomeCliente(nomeCliente);
            }

            if (oPacote.senha != "")
            {
                string Secret = "";
                // Passwords over 34 characters are cut to 34 and printed without padding. Shorter
                // ones get 16 - (Length / 2 + 6) leading spaces. Example: "1234" gives 16 - 8 = 8
                // spaces, so the line is "SENHA:", eight spaces and 1234.
                if (oPacote.senha.Length > 34)
                {
                    Secret = oPacote.senha.Substring(0, 34);

                }
                else
                {
                    // For passwords of about 20 characters or more the pad width is zero or less.
                    // PadRight then leaves the string unchanged when the width is zero or less
                    // than the current length; a negative width is raised to zero first.
                    Secret = Secret.PadRight(Math.Max(0, 16 - ((oPacote.senha.Length / 2) + 6)), ' ') + oPacote.senha;
                }
                ImprimirExtendido("SENHA:" + Secret);
                // Lines added in this method end in "\n", unlike the "\0" terminator of the header
                // separators.
                Rodape.Add("========================================" + "\n");
            }
            if (!string.IsNullOrEmpty(oPacote.EnderecoDelivery))
            {
                // The "End.: " prefix is written back into the packet. Each segment split on "\n"
                // is formatted at 40 columns, and the loop drops 40 characters per pass,
                // formatting again each time. A 95-character segment is formatted three times,
                // from remainders of 95, 55 and 15 characters.
                oPacote.EnderecoDelivery = "End.: " + oPacote.EnderecoDelivery;
                string[] DivEndereco = oPacote.EnderecoDelivery.Split('\n');
                for(int i = 0; i < DivEndereco.Length; i++)
                {
                    string endereco = DivEndereco[i];
                    Rodape.Add(ConvertValue.ToString(endereco, 40));
                    while(endereco.Length > 40)
                    {
                        endereco = endereco.Substring(40);
                        Rodape.Add(ConvertValue.ToString(endereco, 40));
                    }
                }
                Rodape.Add("========================================" + "\n");
            }
            // A seller line is added when the title, the code or the name is present. The code and
            // name suffix is used only when CodVendedor is positive. Example: title "Vendedor",
            // code 7 and name "Caixa" give "Vendedor: 7 - Caixa"; with code 0 only the title is
            // printed.
            if (!string.IsNullOrEmpty(oVendedor) | oPacote.CodVendedor != 0 || !string.IsNullOrEmpty(oPacote.NomeVendedor))
            {
                string pulaLinha = oPacote.CodVendedor > 0 ? ": " + oPacote.CodVendedor.ToString() + " - " + oPacote.NomeVendedor : "";
                Rodape.Add(oVendedor + pulaLinha);
            }

            // Null or empty footer lines from the layout are skipped.
            for (int i = 0; i < oRodape.Count; i++)
            {
                if (oRodape[i] != null && oRodape[i] != "")
                {
                    Rodape.Add(oRodape[i]);
                }
            }
            // The separator is added only if at least one line above was added.
            if (Rodape.Count > 0)
            {
                Rodape.Add("========================================" + "\n");
            }

            // Example: title "Pedido" and comanda 42 give the pattern "Pedido 42 | ". A comanda of
            // 0 adds null, which concatenation treats as empty, giving "Pedido | ".
            string linhaPorOpcao = Titulo + (oPacote.Comanda != 0 ? " " + oPacote.Comanda.ToString() : null) + " | ";
            Rodape.Add(gerarLinhaAdicionalRodape(linhaPorOpcao));

            Rodape.Add("========================================" + "\0");

            Imprimir(Rodape);
            finalizaCupom(oSalto);
        }

        /// <summary>
        /// Returns the first client bound to the comanda, preferring FANTASIA and falling back to
        /// RAZAOSOCIAL through isnull. Callers treat a blank result as having no client.
        /// </summary>
        private string GetNomeClienteVinculadoComanda(int comanda)
        {
            var sql = string.Format("SELECT top 1 isnull(FANTASIA, RAZAOSOCIAL) FROM CDCLIENTES WHERE CODCOMANDA = {0}", comanda);
            var nomeCliente = db.SQL(sql).ToString();
            return nomeCliente;
        }

        /// <summary>
        /// Prints "***Nome: " plus the name in extended font, 20 characters per line. Example: a
        /// 25-character name makes 34 characters, printed as 20 and 14; exactly 20 characters skip
        /// the loop and print once. Blank names print nothing.
        /// </summary>
        private void ImprimeNomeCliente(string nomeCliente)
        {
            if (string.IsNullOrWhiteSpace(nomeCliente))
                return;

            var qtdLinha = 20;
            var toPrint = "***Nome: " + nomeCliente;

            while (toPrint.Length > qtdLinha)
            {
                ImprimirExtendido(ConvertValue.ToString(toPrint, qtdLinha));
                toPrint = toPrint.Remove(0, qtdLinha);
            }

            if (toPrint != "")
                ImprimirExtendido(ConvertValue.ToString(toPrint, qtdLinha));
        }

        /// <summary>
        /// Closes a cancellation slip with the repeated "title number | " pattern, a separator and
        /// finalizaCupom. Unlike the sale footer, the comanda number is always included, even when
        /// it is 0.
        /// </summary>
        private void GerarRodapeCancelamento(String Titulo, PctCancelamento oPacote, int oSalto)
        {
            List<string> Rodape = new List<string>();

            string linhaPorOpcao = Titulo + " " + oPacote.Comanda.ToString() + " | ";
            Rodape.Add(gerarLinhaAdicionalRodape(linhaPorOpcao));

            Rodape.Add("========================================" + "\0");
            Imprimir(Rodape);
            finalizaCupom(oSalto);
        }

        /// <summary>
        /// Realiza a impressão de conta de fechamento na ImpressoraS350
        /// para parametrização, ver classe <see cref="LayoutFechamento"/>
        /// </summary>
        /// <param name="oFechamento">recebe dados de parametrização</param>
        /// <param name="parametros">parâmetros de couvert e/ou consumação</param>
        /// <returns>true, se a impressão for realizada com sucesso e <see cref="false"/> em caso de falha</returns>
        public bool Fechamento(LayoutFechamento oFechamento, ParamCouvertConsumacao parametros, out List<string> lstFechamento, bool calcTxServicoVlrLiquido, bool imprimirDual = true)
        {
            // Assigned before the try, so the out parameter is set even when an exception makes
            // the method return false.
            lstFechamento = new List<string>();

            try
            {
                List<Lugar> lstLugaresMesa = new List<Lugar>();

                imprimeSinalSonoro = oFechamento.ImprimeSinalSonoro;

                string tabelaComanda = "";

                // A unified comanda reads the auxiliary table only when SomenteAuxiliar is set.
                // Otherwise the Aux flag chooses the table.
                if (oFechamento.Pacote.ComandaUnificada)
                {
                    tabelaComanda = oFechamento.Pacote.SomenteAuxiliar ? "CMTCOMANDAVDAAUX" : "CMTCOMANDAVDA";
                }
                else
                {
                    tabelaComanda = oFechamento.Pacote.Aux ? "CMTCOMANDAVDAAUX" : "CMTCOMANDAVDA";
                }

                // When seats are shown, LUGARMESA is the first selected column. getObjLugarMesa
                // relies on that by putting a seat value in front of the rows it builds for
                // couvert and consumação.
                string sLugarMesaCOMANDA = oFechamento.ExibeLugares ? "C.LUGARMESA, " : "";
                string groupBySql = "C.CODBARRA, P.DESCRNF, P.UNIDADE, P.PERCTAXA_SERV, C.PRECOVENDA";
                string orderBySql = "ORDER BY ";

                // Grouping and ordering start with LUGARMESA when seats are shown, so rows of one
                // seat come together. The seat loop below finds the end of a seat by comparing
                // each row with the next.
                if (oFechamento.ExibeLugares)
                {
                    groupBySql = " GROUP BY C.LUGARMESA, " + groupBySql;
                    orderBySql += "LUGARMESA, ";
                }
                else
                {
                    groupBySql = " GROUP BY " + groupBySql;
                }

                // Earliest date and time among items whose unit allows fractions. Its value is
                // embedded as a quoted literal in the DTHR column of the CozinhaRapida query and
                // of the fractionable half of the default query, so all those rows share it.
                string horaApontamento = " SELECT MIN(" + db.getDateTimeConcatenado("C.DATA", "C.HORA") + ") AS DTHR" +
                      " FROM " + tabelaComanda + " C" +
                      " INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA" +
                      " LEFT JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE " +
                      " WHERE C.STATUS IN('1','3') " +
                      " AND C.CODCOMANDA = " + oFechamento.Pacote.NrMesa.ToString() +
                      " AND U.PERMFRACIONAR = 'S' " + groupBySql;

                string horaApontamentoFracionado = "'" + db.SQL(horaApontamento).ToString() + "'";

                string sql = null;
                string sql2 = null;

                // There are three query shapes. CLiente lists each row with its own time and
                // seller name. CozinhaRapida lists each row with the shared time. The default
                // lists fractionable rows one by one and, through UNION ALL, sums the other rows
                // per product and price. Example: two non-fractionable rows of one product at
                // 5.00, quantity 1 each, print as one line of quantity 2 and total 10.00.
                switch (oFechamento.TipoImpressao)
                {
                    case Draberix.Solus.Comanda.enmTipoImpressao.CLiente:
                        sql = " SELECT " + sLugarMesaCOMANDA + " C.CODBARRA, P.DESCRNF AS DESCRICAO, P.UNIDADE, P.PERCTAXA_SERV, " +
                                           " C.QTDE, C.PRECOVENDA, C.VLRTOTAL, " + db.getDateTimeConcatenado("C.DATA", "C.HORA") + " AS DTHR," +
                                           " COL.NOME AS VENDEDOR " +
                                           " FROM " + tabelaComanda + " C " +
                                           " INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA" +
                                           " LEFT JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE " +
                                           " LEFT JOIN CDVENDEDORES V ON V.CODVENDEDOR = C.CODVENDEDOR " +
                                           " LEFT JOIN CDCOLABORADORES COL ON COL.IDCDCOLABORADORES = V.IDCDCOLABORADORES " +
                                           " WHERE C.STATUS IN('1','3') AND C.CODCOMANDA = " + oFechamento.Pacote.NrMesa.ToString() + orderBySql +
                                           "C.DATA, C.HORA, DESCRNF, CODBARRA, QTDE";
                        sql2 = tabelaComanda == "CMTCOMANDAVDAAUX" ? sql : sql.Replace("CMTCOMANDAVDA", "CMTCOMANDAVDAAUX");
                        break;
                    case Draberix.Solus.Comanda.enmTipoImpressao.CozinhaRapida:
                        sql = " SELECT " + sLugarMesaCOMANDA + " C.CODBARRA, P.DESCRNF AS DESCRICAO, P.UNIDADE, P.PERCTAXA_SERV, " +
                                           " C.QTDE, C.PRECOVENDA, C.VLRTOTAL, " + horaApontamentoFracionado + " AS DTHR" +
                                           " FROM " + tabelaComanda + " C " +
                                           " INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA" +
                                           " LEFT JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE " +
                                           " WHERE C.STATUS IN('1','3') AND C.CODCOMANDA = " + oFechamento.Pacote.NrMesa.ToString() + orderBySql +
                                           " DESCRNF, CODBARRA, QTDE";

                        sql2 = tabelaComanda == "CMTCOMANDAVDAAUX" ? sql : sql.Replace("CMTCOMANDAVDA", "CMTCOMANDAVDAAUX");
                        break;
                    default:
                        sql = " SELECT " + sLugarMesaCOMANDA + " C.CODBARRA, P.DESCRNF AS DESCRICAO, P.UNIDADE, P.PERCTAXA_SERV, " +
                                           " C.QTDE, C.PRECOVENDA, C.VLRTOTAL, " + horaApontamentoFracionado + " AS DTHR" +
                                           " FROM " + tabelaComanda + " C " +
                                           " INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA" +
                                           " LEFT JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE " +
                                           " WHERE C.STATUS IN('1','3') AND C.CODCOMANDA = " + oFechamento.Pacote.NrMesa.ToString() +
                                           " AND U.PERMFRACIONAR = 'S' " +
                                           " UNION ALL " +
                                           " SELECT " + sLugarMesaCOMANDA + " C.CODBARRA, P.DESCRNF AS DESCRICAO, P.UNIDADE, P.PERCTAXA_SERV, " +
                                           " SUM(C.QTDE) AS QTDE, C.PRECOVENDA, SUM(C.VLRTOTAL) AS VLRTOTAL, " +
                                           " MIN(" + db.getDateTimeConcatenado("C.DATA", "C.HORA") + ") AS DTHR" +
                                           " FROM " + tabelaComanda + " C " +
                                           " INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA" +
                                           " LEFT JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE " +
                                           " WHERE C.STATUS IN('1','3') AND C.CODCOMANDA = " + oFechamento.Pacote.NrMesa.ToString() +
                                           " AND U.PERMFRACIONAR = 'N' " + groupBySql +
                                           " " + orderBySql + "DESCRNF, CODBARRA, QTDE";
                        sql2 = tabelaComanda == "CMTCOMANDAVDAAUX" ? sql : sql.Replace("CMTCOMANDAVDA", "CMTCOMANDAVDAAUX");
                        break;
                }


                DataSet ds = db.AsDataset(sql, "COMANDA");
                DataSet ds2 = db.AsDataset(sql2, "COMANDAAUX");
                List<string> Rodape = new List<string>();
                // CabecalhoNF text longer than 40 characters is cut by ToLineArray into 40-column
                // lines. All of it is placed between dashed lines.
                if (!String.IsNullOrEmpty(oFechamento.CabecalhoNF))
                {
                    Rodape.Add("----------------------------------------");

                    if (oFechamento.CabecalhoNF.Length > 40)
                    {
                        var linhas = ToLineArray(oFechamento.CabecalhoNF, 40);
                        for (int i = 0; i < linhas.Length; i++)
                        {
                            Rodape.Add(linhas[i]);
                        }
                    }
                    else
                    {
                        Rodape.Add(oFechamento.CabecalhoNF);
                    }

                    Rodape.Add("----------------------------------------");
                }

                if (imprimirDual) Imprimir(Rodape);
                lstFechamento.AddRange(Rodape);

                // COD_MESA of the first table bound to this comanda. A value above 0 replaces the
                // comanda number on the title line and relabels the origin as "Comanda". Example:
                // comanda 15 with no table prints the title followed by 000015.
                int codMesa = db.SQL(string.Format("select top 1 COD_MESA from CMT_MESAS_COMANDAS where COD_COMANDA = {0}", oFechamento.Pacote.NrMesa)).ToInt();

                string toPrint = oFechamento.TituloCabecalho + " " + (codMesa > 0 ? codMesa : oFechamento.Pacote.NrMesa).ToString("000000");
                if (imprimirDual) ImprimirExtendido(toPrint);
                lstFechamento.Add(toPrint);
                List<string> ValCabecalho = new List<string>();
                ValCabecalho.Add("----------------------------------------");
                List<string> o = getOrigem(oFechamento.Pacote.Origem, oFechamento.TituloCabecalho, false, false, codMesa > 0);
                if (o.Count > 0) { ValCabecalho.AddRange(o); }
                List<string> lstEmissao = new List<string>();
                // Emission time comes from the database server clock.
                lstEmissao.Add("Emissao: " + db.DateTimeServer().ToString("dd/MM/yyyy HH:mm:ss"));
                // The auxiliary marker is shown when Aux is set, or when a unified comanda is
                // auxiliary-only.
                if (oFechamento.Pacote.Aux || (oFechamento.Pacote.ComandaUnificada && oFechamento.Pacote.SomenteAuxiliar))
                    lstEmissao.Add("Aux / Rodízio");
                ValCabecalho.AddRange(lstEmissao);

                var nomecliente = GetNomeClienteVinculadoComanda(oFechamento.Pacote.NrMesa);
                if (!string.IsNullOrWhiteSpace(nomecliente))
                {
                    string txtCliente = "Cliente: " + nomecliente;
                    ValCabecalho.Add(ConvertValue.ToString(txtCliente));
                    ValCabecalho.Add("----------------------------------------");
                }

                if (oFechamento.Pacote.NmVendedor != string.Empty)
                    ValCabecalho.Add(oFechamento.Pacote.NmVendedor);

                // The seller list is skipped for CLiente prints, which show each row's seller next
                // to its time instead. A dashed line separates it from NmVendedor when both exist.
                if (oFechamento.TipoImpressao != Draberix.Solus.Comanda.enmTipoImpressao.CLiente)
                {
                    List<string> lVendedores = getVendedores(oFechamento.Pacote.NrMesa);

                    if (lVendedores.Count > 0)
                    {
                        if (oFechamento.Pacote.NmVendedor != string.Empty)
                            ValCabecalho.Add("----------------------------------------");
                        ValCabecalho.AddRange(lVendedores);
                    }
                }

                // Without seats, the column header is printed once here. With seats, it is
                // repeated for each seat inside the loop.
                if (!oFechamento.ExibeLugares)
                {
                    ValCabecalho.Add("----------------------------------------");
                    ValCabecalho.Add("Produto         Qtde  Vlr. Un.     Valor");
                    ValCabecalho.Add("----------------------------------------");
                }

                decimal vlrTotalAtendimento = 0M;
                decimal vlrTotalConsumacao = 0M;
                decimal vlrTotalCouvert = 0M;
                decimal vlrCalculoConsumacao = 0M;

                // *** Calcula valor total dos itens, sem couvert/consumacao
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        // First pass over the rows. vlrCalculoConsumacao leaves out rows of the
                        // configured couvert and consumação products, while vlrTotalAtendimento
                        // takes every row. Example: items worth 30.00 plus a stored couvert row of
                        // 10.00 give 30.00 and 40.00. A null product setting leaves no row out on
                        // its account.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            var codBarra = ConvertValue.ToString("CODBARRA", i, ds);
                            bool spCouvert = true;
                            bool spConsumacao = true;

                            if (parametros.produtoConsumacao != null)
                                spConsumacao = parametros.produtoConsumacao.CodBarra != codBarra;

                            if (parametros.produtoCouvert != null)
                                spCouvert = parametros.produtoCouvert.CodBarra != codBarra;

                            if (spCouvert & spConsumacao)
                                vlrCalculoConsumacao += ConvertValue.ToDecimal("VLRTOTAL", i, ds);

                            vlrTotalAtendimento += ConvertValue.ToDecimal("VLRTOTAL", i, ds);
                        }
                    }
                }

                // calcularConsumacaoCouvert works from values. The consumação, couvert and
                // pagaCouvert fields read below are taken from values after this call.
                Parametros p = new Parametros(db);
                ComandaBO comanda = new ComandaBO(db, p);
                mdValoresCalculo values = new mdValoresCalculo(parametros.usaConsumacao, parametros.incluiCouvert, oFechamento.Pacote.NrMesa,
                                                               vlrCalculoConsumacao);
                comanda.calcularConsumacaoCouvert(values);

                // A computed consumação becomes a synthetic row inserted at position 0 and is
                // added to the total, but only when a consumação product with a code is
                // configured. The couvert row is inserted at position 0 afterwards, so it ends up
                // first, above consumação.
                if (values.vlrConsumacaoCalculado > 0)
                {
                    if (parametros.produtoConsumacao != null && !string.IsNullOrEmpty(parametros.produtoConsumacao.CodBarra))
                    {
                        object[] contadorCons = getObjLinha(parametros.produtoConsumacao, values.vlrConsumacaoCalculado, oFechamento.ExibeLugares);
                        DataRow drcon = ds.Tables[0].NewRow();
                        drcon.ItemArray = contadorCons;
                        ds.Tables[0].Rows.InsertAt(drcon, 0);

                        vlrTotalAtendimento += values.vlrConsumacaoCalculado;
                    }
                }

                // Couvert needs a positive value and pagaCouvert. Without a configured couvert
                // product code nothing is added, not even to the total.
                if (values.vlrCouvertCalculado > 0 && values.pagaCouvert)
                {
                    if (parametros.produtoCouvert != null && !string.IsNullOrEmpty(parametros.produtoCouvert.CodBarra))
                    {
                        object[] contador = getObjLinha(parametros.produtoCouvert, values.vlrCouvertCalculado, oFechamento.ExibeLugares);
                        DataRow dr = ds.Tables[0].NewRow();
                        dr.ItemArray = contador;
                        ds.Tables[0].Rows.InsertAt(dr, 0);

                        //Adiciona no total da conta o encargo dos couverts
                        vlrTotalAtendimento += values.vlrCouvertCalculado;
                    }
                }


                // Starts at the current time and is lowered to the earliest DTHR read. A DTHR that
                // fails to convert resets it to the current time.
                DateTime dtPrimeiroApont = DateTime.Now;
                decimal vltot = 0;
                decimal vlrTotalLugar = 0M;
                decimal vlrTaxaLugar = 0M;
                decimal vlrDescontoAcumulado = 0M;
                decimal lugarTotal = 0M;
                var lugarAtividade = "";

                // vlrDescontoLugarTotal is the whole bill discount in money and somaPerc is its
                // percentage. The per-seat split uses the percentage, and the money value decides
                // the discount line and the remainder given to a seat.
                var vlrDescontoLugarTotal = oFechamento.Pacote.VlrDesconto;
                var somaPerc = oFechamento.Pacote.PercDesconto;

                // Everything from here on runs only when the table holds at least one row after
                // the couvert and consumação rows were inserted. That covers the totals, the final
                // print, the cut, the head count and the status change. With no rows, only the
                // header is printed and the method still returns true.
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            try
                            {
                                DateTime dt = ConvertValue.ToDateTime("DTHR", i, ds);
                                if (dt < dtPrimeiroApont)
                                {
                                    dtPrimeiroApont = dt;
                                }
                            }
                            catch
                            {
                                dtPrimeiroApont = DateTime.Now;
                            }
                            // Service fee: each row except couvert and consumação adds VLRTOTAL ×
                            // PERCTAXA_SERV / 100. VLRTOTAL is first reduced by somaPerc percent
                            // when calcTxServicoVlrLiquido is set. Example: a 100.00 row, a 10%
                            // discount and a 10% fee give 9.00 on the net value and 10.00
                            // otherwise.
                            if ((parametros.produtoConsumacao == null || ConvertValue.ToString("CODBARRA", i, ds) != parametros.produtoConsumacao.CodBarra) &&
                                (parametros.produtoCouvert == null || ConvertValue.ToString("CODBARRA", i, ds) != parametros.produtoCouvert.CodBarra))
                            {
                                decimal vlrTotRatio = calcTxServicoVlrLiquido ? (ConvertValue.ToDecimal("VLRTOTAL", i, ds) - ((ConvertValue.ToDecimal("VLRTOTAL", i, ds) * somaPerc) / 100)) : ConvertValue.ToDecimal("VLRTOTAL", i, ds);
                                vltot += vlrTotRatio * ConvertValue.ToDecimal("PERCTAXA_SERV", i, ds) / 100;
                            }

                            // Item line: 13 columns of description, 7 of quantity, 10 of unit
                            // price and 10 of total, 40 in all, with the last three right-aligned.
                            if (!oFechamento.ExibeLugares)
                            {
                                string produto = ConvertValue.ToString(ConvertValue.ToString("DESCRICAO", i, ds), 13);
                                string quantidade = ConvertValue.ToString(" " + ConvertValue.ToDecimal("QTDE", i, ds).ToString(), 7, ' ', System.Windows.Forms.HorizontalAlignment.Right);
                                string valorUnitario = ConvertValue.ToString(" " + ConvertValue.ToDecimal("PRECOVENDA", i, ds).ToString("#,##0.00"), 10, ' ', System.Windows.Forms.HorizontalAlignment.Right);
                                string valorTotal = ConvertValue.ToString(" " + ConvertValue.ToDecimal("VLRTOTAL", i, ds).ToString("#,##0.00"), 10, ' ', System.Windows.Forms.HorizontalAlignment.Right);
                                ValCabecalho.Add(produto + quantidade + valorUnitario + valorTotal);


                                // CLiente prints a second line with the row's time and, in 19
                                // left-aligned columns, its seller.
                                if (oFechamento.TipoImpressao == Draberix.Solus.Comanda.enmTipoImpressao.CLiente)
                                {
                                    string hora = "  Hr: " + ConvertValue.ToDateTime("DTHR", i, ds).ToString("HH:mm:ss");
                                    string codVend = ConvertValue.ToString(" Vend: " + ConvertValue.ToString("VENDEDOR", i, ds).ToString(), 19, ' ', System.Windows.Forms.HorizontalAlignment.Left);
                                    ValCabecalho.Add(hora + codVend);
                                }
                            }
                            else
                            {
                                try
                                {
                                    var lugarMesa = ConvertValue.ToString(ConvertValue.ToString("LUGARMESA", i, ds));

                                    // A new seat heading is printed whenever LUGARMESA differs
                                    // from the previous row, and an empty seat is shown as "(Não
                                    // Definido)". This relies on the queried rows arriving sorted
                                    // by seat, which the ORDER BY above provides.
                                    if (lugarAtividade != lugarMesa)
                                    {
                                        string txtLugar = (lugarMesa.ToString() == "") ? "(Não Definido)" : lugarMesa.ToString();
                                        ValCabecalho.Add("----------------------------------------");
                                        ValCabecalho.Add("Lugar : " + txtLugar);
                                        ValCabecalho.Add("----------------------------------------");
                                        ValCabecalho.Add("Produto         Qtde  Vlr. Un.     Valor");
                                        ValCabecalho.Add("----------------------------------------");
                                    }
                                    lugarAtividade = lugarMesa;

                                    string produto = ConvertValue.ToString(ConvertValue.ToString("DESCRICAO", i, ds), 13);
                                    string quantidade = ConvertValue.ToString(" " + ConvertValue.ToDecimal("QTDE", i, ds).ToString(), 7, ' ', System.Windows.Forms.HorizontalAlignment.Right);
                                    string valorUnitario = ConvertValue.ToString(" " + ConvertValue.ToDecimal("PRECOVENDA", i, ds).ToString("#,##0.00"), 10, ' ', System.Windows.Forms.HorizontalAlignment.Right);
                                    string valorTotal = ConvertValue.ToString(" " + ConvertValue.ToDecimal("VLRTOTAL", i, ds).ToString("#,##0.00"), 10, ' ', System.Windows.Forms.HorizontalAlignment.Right);
                                    ValCabecalho.Add(produto + quantidade + valorUnitario + valorTotal);

                                    if (oFechamento.TipoImpressao == Draberix.Solus.Comanda.enmTipoImpressao.CLiente)
                                    {
                                        string hora = "  Hr: " + ConvertValue.ToDateTime("DTHR", i, ds).ToString("HH:mm:ss");
                                        string codVend = ConvertValue.ToString(" Vend: " + ConvertValue.ToString("VENDEDOR", i, ds).ToString(), 19, ' ', System.Windows.Forms.HorizontalAlignment.Left);
                                        ValCabecalho.Add(hora + codVend);
                                    }

                                    // vlrTotalLugar is the seat subtotal, including couvert and
                                    // consumação rows. lugarTotal leaves them out and is the base
                                    // for the seat's share of the discount.
                                    vlrTotalLugar += ConvertValue.ToDecimal("VLRTOTAL", i, ds);
                                    if ((parametros.produtoConsumacao == null || ConvertValue.ToString("CODBARRA", i, ds) != parametros.produtoConsumacao.CodBarra) &&
                                        (parametros.produtoCouvert == null || ConvertValue.ToString("CODBARRA", i, ds) != parametros.produtoCouvert.CodBarra))
                                    {
                                        lugarTotal += ConvertValue.ToDecimal("VLRTOTAL", i, ds);
                                    }

                                    if ((parametros.produtoConsumacao == null || ConvertValue.ToString("CODBARRA", i, ds) != parametros.produtoConsumacao.CodBarra) &&
                                        (parametros.produtoCouvert == null || ConvertValue.ToString("CODBARRA", i, ds) != parametros.produtoCouvert.CodBarra))
                                    {
                                        decimal vlrTotRatio = calcTxServicoVlrLiquido ? (ConvertValue.ToDecimal("VLRTOTAL", i, ds) - ((ConvertValue.ToDecimal("VLRTOTAL", i, ds) * somaPerc) / 100)) : ConvertValue.ToDecimal("VLRTOTAL", i, ds);
                                        vlrTaxaLugar += vlrTotRatio * ConvertValue.ToDecimal("PERCTAXA_SERV", i, ds) / 100;
                                    }

                                    // Decides whether this row ends its seat by reading the next
                                    // row's seat. On the last row, the index test keeps
                                    // localizaFimDeLugar true. Any exception while reading the
                                    // next row leaves localizaFimDeLugar true and ultimoLugar
                                    // false.
                                    bool localizaFimDeLugar = true;
                                    bool ultimoLugar = false;
                                    try
                                    {
                                        var lugarMesaNext = ConvertValue.ToString(ConvertValue.ToString("LUGARMESA", i + 1, ds));
                                        if (lugarMesaNext == lugarAtividade && !(i == ds.Tables[0].Rows.Count - 1))
                                            localizaFimDeLugar = false;

                                        if (lugarMesaNext == "")
                                            ultimoLugar = true;
                                    }
                                    catch { }

                                    if (localizaFimDeLugar)
                                    {
                                        // The seat discount is lugarTotal × somaPerc / 100 and is
                                        // accumulated. When the next row's seat reads as empty,
                                        // the gap between the bill's money discount and the
                                        // accumulated parts is added to this seat. Example:
                                        // somaPerc 10 and lugarTotal 45.00 give a seat discount of
                                        // 4.50.
                                        decimal vlrDescontoLugarRatio;
                                        vlrDescontoLugarRatio = 0M;
                                        if (somaPerc != 0)
                                        {
                                            vlrDescontoLugarRatio = (lugarTotal * somaPerc) / 100;
                                            vlrDescontoAcumulado += vlrDescontoLugarRatio;
                                            if (ultimoLugar)
                                            {
                                                decimal DifLugarTotal = vlrDescontoLugarTotal - vlrDescontoAcumulado;
                                                vlrDescontoLugarRatio += DifLugarTotal;
                                            }
                                        }
                                        ValCabecalho.Add(new String(' ', 20));
                                        ValCabecalho.Add("SubTotal p/ lugar: R$ " + ConvertValue.ToString((vlrTotalLugar).ToString("#,##0.00"), 18, System.Windows.Forms.HorizontalAlignment.Right));

                                        if (vlrDescontoLugarRatio != 0)
                                            ValCabecalho.Add("Desconto p/ lugar: R$ " + ConvertValue.ToString(vlrDescontoLugarRatio.ToString("#,##0.00"), 18, System.Windows.Forms.HorizontalAlignment.Right));

                                        // The seat fee is rounded to two decimals before the seat
                                        // total, which is subtotal minus discount plus fee.
                                        // Example: 50.00 - 5.00 + 4.50 = 49.50.
                                        vlrTaxaLugar = Math.Round(vlrTaxaLugar, 2);
                                        string txtTaxaServico = oFechamento.TextoTaxaServico == "" ? "Tx. Servico p/ lugar: R$" : oFechamento.TextoTaxaServico;
                                        txtTaxaServico = ConvertValue.ToString(txtTaxaServico, 25, ' ', System.Windows.Forms.HorizontalAlignment.Left);
                                        ValCabecalho.Add(txtTaxaServico + ConvertValue.ToString((vlrTaxaLugar).ToString("#,##0.00"), 15, System.Windows.Forms.HorizontalAlignment.Right));

                                        decimal TotalLugar = vlrTotalLugar - vlrDescontoLugarRatio + vlrTaxaLugar;

                                        ValCabecalho.Add("Total lugar: R$ " + ConvertValue.ToString(TotalLugar.ToString("#,##0.00"), 24, System.Windows.Forms.HorizontalAlignment.Right));

                                        ValCabecalho.Add(new String(' ', 20));
                                        // All seat accumulators restart at zero, so each seat's
                                        // block reflects only its own rows.
                                        vlrTotalLugar = 0M;
                                        lugarTotal = 0M;
                                        vlrTaxaLugar = 0M;
                                        vlrDescontoLugarRatio = 0M;
                                    }
                                }
                                catch { }
                            }
                        }
                        ValCabecalho.Add(new String('-', 40));
                        // The subtotal covers every row, including the couvert and consumação
                        // rows.
                        ValCabecalho.Add("Subtotal : " + ConvertValue.ToString(vlrTotalAtendimento.ToString("#,##0.00"), 29, System.Windows.Forms.HorizontalAlignment.Right));

                        // The overall fee line appears only for a non-zero fee, rounded to two
                        // decimals. A custom TextoTaxaServico replaces the default label in the
                        // 25-column left part.
                        if (vltot != 0)
                        {
                            vltot = Math.Round(vltot, 2);
                            string txtTaxaServico = oFechamento.TextoTaxaServico == "" ? "Tx. Servico opcional" : oFechamento.TextoTaxaServico;
                            txtTaxaServico = ConvertValue.ToString(txtTaxaServico, 25, ' ', System.Windows.Forms.HorizontalAlignment.Left);
                            ValCabecalho.Add(txtTaxaServico + ConvertValue.ToString("+ " + vltot.ToString("#,##0.00"), 15, System.Windows.Forms.HorizontalAlignment.Right));
                        }

                        // The discount line depends only on the packet's money discount. somaPerc
                        // matters only for the service fee and the seat split.
                        if (vlrDescontoLugarTotal != 0)
                        {
                            ValCabecalho.Add("Desconto : " + ConvertValue.ToString("- " + oFechamento.Pacote.VlrDesconto.ToString("#,##0.00"), 29, System.Windows.Forms.HorizontalAlignment.Right));
                        }

                        //Baixa parcial FormaPagamento
                        string QueryBaixa = "	Select	" +
                                            "	isnull(sum(vlrformapgto), 0) as ValorBaixa   " +
                                            "	from	" +
                                            "	cmtcomandavda_formapgto_parcial " +
                                            "	where	" +
                                            "	status = 1            " +
                                            "	and		" +
                                            "	codcomanda = " + oFechamento.Pacote.NrMesa.ToString();

                        // Sums partial payments already recorded with status 1 for this comanda.
                        // isnull makes the sum 0 when none exist, and a 0 prints no line.
                        DataSet dsBaixa = db.AsDataset(QueryBaixa);

                        decimal vltotbaixaformapagto = 0.00M;
                        if (dsBaixa.Tables[0].Rows.Count > 0)
                            vltotbaixaformapagto = ConvertValue.ToDecimal(dsBaixa.Tables[0].Rows[0]["ValorBaixa"].ToString());

                        if (vltotbaixaformapagto > 0)
                        {
                            ValCabecalho.Add("Baixa Parcial : " + ConvertValue.ToString("- " + vltotbaixaformapagto.ToString("#,##0.00"), 24, System.Windows.Forms.HorizontalAlignment.Right));
                        }

                        ValCabecalho.Add(new String('-', 40));
                        if (imprimirDual) Imprimir(ValCabecalho);
                        lstFechamento.AddRange(ValCabecalho);
                        ValCabecalho.Clear();

                        // Amount due is subtotal minus discount plus service fee minus partial
                        // payments. Example: 100.00 - 10.00 + 9.00 - 20.00 = 79.00.
                        decimal ValorTotalConta = vlrTotalAtendimento - vlrDescontoLugarTotal + vltot - vltotbaixaformapagto;
                        // "Total : " has 8 characters. 12 more fill a 20-column extended line when
                        // printing, and 32 more fill a 40-column line when only listing.
                        string TextoTotal = "Total : " + ConvertValue.ToString(ValorTotalConta.ToString("#,##0.00"), imprimirDual ? 12 : 32, System.Windows.Forms.HorizontalAlignment.Right);
                        if (imprimirDual) ImprimirExtendido(TextoTotal);
                        lstFechamento.Add(TextoTotal);

                        ValCabecalho.Add("");
                        List<string> tempo = new List<string>();

                        // The per-person split applies only for a non-zero NrMesa without seats,
                        // and a head count of 0 is treated as 1. Example: 79.00 for 2 people gives
                        // 39.50.
                        if (oFechamento.Pacote.NrMesa != 0 && !oFechamento.ExibeLugares)
                        {
                            int pessoas = oFechamento.Pacote.NrPessoas == 0 ? 1 : oFechamento.Pacote.NrPessoas;
                            tempo.Add("Nr de Pessoas     : " + pessoas.ToString());
                            tempo.Add("Vlr por Pessoa    : " + (ValorTotalConta / pessoas).ToString("#,##0.00"));
                        }
                        tempo.Add("Primeiro pedido   : " + dtPrimeiroApont.ToString("HH:mm"));
                        try
                        {
                            // The time elapsed since the first order is turned into text and back
                            // into a DateTime to format it as HH:mm. If that conversion fails, the
                            // label is printed with no value.
                            tempo.Add("Tempo de Perm.    : " + ConvertValue.ToDateTime((DateTime.Now - dtPrimeiroApont).ToString()).ToString("HH:mm"));
                        }
                        catch
                        {
                            tempo.Add("Tempo de Perm.    : ");
                        }
                        ValCabecalho.AddRange(tempo);

                        if (oFechamento.Observacao != "" && oFechamento.Observacao != null)
                        {
                            ValCabecalho.Add(new String('-', 40));
                            ValCabecalho.Add(oFechamento.Observacao);
                        }
                        ValCabecalho.Add(new String('-', 40));
                        ValCabecalho.Add(oFechamento.RodapeNF);
                        // The notice is centred in 40 columns padded with asterisks.
                        ValCabecalho.Add(ConvertValue.ToString(" NAO E DOCUMENTO FISCAL ", 40, '*', System.Windows.Forms.HorizontalAlignment.Center));
                        ValCabecalho.Add("========= DRABERIX - www.draberix.example ======");

                        if (imprimirDual) Imprimir(ValCabecalho);
                        lstFechamento.AddRange(ValCabecalho);

                        // The slip is cut only when printing; calls that only list the lines leave
                        // the printer alone.
                        if (imprimirDual) finalizaCupom(oFechamento.NumAvanco);

                        // DLL_IMP is used here only when a printer DLL was supplied, so the
                        // head count and status are saved in both constructors.
                        if (imprime) DLL_IMP.ImprimirLinhas();
                        /// Inserido porque algumas pessoas levantam a comanda para imprimir a contagem
                        gravaNumPessoas(oFechamento.Pacote.NrPessoas, oFechamento.Pacote.NrMesa);
                        // Passing Pacote.Aux as Auxiliar limits the update to CMTCOMANDAS;
                        // otherwise the open items follow. Neither this call nor gravaNumPessoas
                        // affects the returned value.
                        setStatusComanda(oFechamento.Pacote.NrMesa, 3, oFechamento.Pacote.Aux);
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
        /// Prints one order slip for the items currently in oImpressao.Pacote. It reads
        /// ComandaImprimirPorLugarMesa, prints the header once or per item, and prints each item as
        /// a combo, assembly or plain block. It then adds the closing separator after the last
        /// item, the summary if present, and the footer per item or once, and calls ImprimirLinhas.
        /// Any exception returns false, possibly after part of the slip was already sent.
        /// </summary>
        private bool ImpressaoTratada(LayoutImpressao oImpressao, bool kds)
        {
            try
            {
                var pdvgeral = new Draberix.Solus.Param.ParamPdvGeral();
                pdvgeral.Open();
                List<string> Itens = new List<string>();

                if (kds)
                {
                    // With kds, the seller name is appended to TituloVendedor on the layout object
                    // itself, so the footer's seller line carries it.
                    oImpressao.TituloVendedor = oImpressao.TituloVendedor + ": " + oImpressao.Pacote.NomeVendedor;
                }

                imprimeSinalSonoro = oImpressao.ImprimeSinalSonoro;
                // I1 decides whether a footer follows each item and I2 whether a header precedes
                // it. Both start from ImprimeIndividual and are recomputed for each item.
                bool I1 = oImpressao.ImprimeIndividual;

                bool I2 = oImpressao.ImprimeIndividual;
                bool primeiroMontado = true;
                int idMontagem = 0;

                // When not individual, one header covers the whole slip and is built with the kds
                // flag. In individual mode, the per-item headers below are always built without
                // it.
                if (I2 == false)
                {
                    GerarCabecalho(oImpressao.Pacote.Origem, oImpressao.TituloCabecalho, oImpressao.Pacote, oImpressao.Cabecalho, kds);
                }

                string quantFrac = "";
                var pacote = oImpressao.Pacote;
                decimal contadorTaxaProdutoLevantarComanda = 0;
                int count = pacote.Items.Count;
                // Width used to wrap combo texts and observations: 40 columns in the Reduzido
                // style, printed in normal font, and 20 in the others, printed in extended font.
                int countSpaceOption = oImpressao.EstiloImpItem == Layout.EstiloLayoutImpressao.Reduzido ? 40 : 20;
                for (int i = 0; i < pacote.Items.Count; i++)
                {
                    // An assembled item gets its own header only while primeiroMontado is true. At
                    // this point the flag still holds the value left by the previous item.
                    if (pacote.Items[i].Flags.Montado)
                    {
                        I2 = primeiroMontado ? oImpressao.ImprimeIndividual : false;
                    }
                    else
                    {
                        I2 = oImpressao.ImprimeIndividual;
                    }
                    if (I2)
                    {
                        GerarCabecalho(pacote.Origem, oImpressao.TituloCabecalho, oImpressao.Pacote, oImpressao.Cabecalho);
                    }

                    #region Exibição de produtos pertencentes a combos
                    // A combo is recognised by IdCombo changing from the previous row, so its rows
                    // must be consecutive to print under one heading. That first row prints an
                    // opening separator, the combo quantity and the combo name. If it is also the
                    // combo's last row, its observation and a closing separator follow at once.
                    if (pacote.Items[i].IdCombo > 0)//Caso o iditemcomposto seja maior que zero, o item faz parte de algum combo
                    {
                        int currentIdItemCombo = pacote.Items[i].IdCombo;
                        var descricaoCombo = pacote.Items[i].NomeCombo;
                        var currentQtdeCombo = pacote.Items[i].QtdeCombo;

                        if (i == 0 || (i > 0 && currentIdItemCombo != pacote.Items[i - 1].IdCombo))
                        {
                            ImprimirTracejadoCombos(i, count);

                            var qtdeCombo = string.Format("Qtde: {0:N0}", currentQtdeCombo);
                            ImprimirExtendido(qtdeCombo);

                            ImprimeDescricaoItemCombo(oImpressao, descricaoCombo, countSpaceOption);

                            // count == i + 1 is tested before Items[i + 1] is read, so the index
                            // never passes the end.
                            if ((i == 0 && count == 1) || (count == i + 1) || (currentIdItemCombo != pacote.Items[i + 1].IdCombo))
                            {
                                ImprimirObservacaoCombos(oImpressao, pacote.Items[i].Obs, countSpaceOption, true);
                                ImprimirTracejadoCombos(i, count, true);
                            }
                        }

                        // Rows whose Descricao differs from the combo name are sub-items, printed
                        // as "  + quantity name" with their own observation.
                        if (pacote.Items[i].Descricao != descricaoCombo)
                        {
                            var qtdeSubItem = "";

                            // Sub-item quantity: an assembled row with a fractional Qtde shows
                            // 1/QtdItensMontagem. Otherwise it shows Qtde divided by the combo
                            // quantity, except that 1 stays 1. Example: combo quantity 2 and Qtde
                            // 4 print "2 "; an assembly of 3 prints "1/3 ".
                            if (pacote.Items[i].Flags.Montado && (pacote.Items[i].Qtde % 1) != 0)
                            {
                                qtdeSubItem = string.Format("1/{0} ", pacote.Items[i].Flags.QtdItensMontagem);
                            }
                            else
                            {
                                qtdeSubItem = string.Format("{0} ", pacote.Items[i].Qtde == 1 ? 1 : pacote.Items[i].Qtde / currentQtdeCombo);
                            }

                            var texto = "  + " + qtdeSubItem + pacote.Items[i].DescricaoPDV;
                            ImprimeDescricaoItemCombo(oImpressao, texto, countSpaceOption);

                            ImprimirObservacaoCombos(oImpressao, pacote.Items[i].Obs, countSpaceOption, true);

                            // The combo-level observation prints once, after the last sub-item of
                            // the combo.
                            if (i == count - 1 || (i < (count - 1) && (pacote.Items[i].IdCombo != pacote.Items[i + 1].IdCombo)))
                            {
                                ImprimirObservacaoCombos(oImpressao, pacote.Items[i].ObsCombo, countSpaceOption);
                            }
                        }
                    }
                    #endregion
                    else
                    {
                        #region Exibição para itens sem combos
                        // Assembled items are tracked by IdMontagem. A change starts a new
                        // assembly, preceded by a separator unless it is the first item, and the
                        // first row of each assembly prints "Montagem 1/N" in extended font.
                        // quantFrac keeps that 1/N text for the following rows of the assembly.
                        if (pacote.Items[i].Flags.Montado)
                        {
                            if (i == 0)
                            {
                                idMontagem = pacote.Items[i].IdMontagem;
                                primeiroMontado = true;
                            }
                            else
                            {
                                if (idMontagem != pacote.Items[i].IdMontagem)
                                {
                                    primeiroMontado = true;
                                    idMontagem = pacote.Items[i].IdMontagem;
                                    Imprimir(new List<string>() { "----------------------------------------" + "\0", "\0" });
                                }
                                else
                                {
                                    primeiroMontado = false;
                                }
                            }
                            if (primeiroMontado)
                            {
                                var valfrac = ("1/" + pacote.Items[i].Flags.QtdItensMontagem.ToString());
                                quantFrac = valfrac.ToString();
                                ImprimirExtendido("Montagem " + quantFrac);
                            }
                        }
                        else
                        {
                            #region Reduz o número de página em itens sucessivos de produtos cujo total é 1
                            // Consecutive quantities from this list print without separators
                            // between them while their running sum stays at or below 1. This
                            // applies only when pacote.CodVendedor is 199. Example: 0.5, 0.5, 0.5
                            // reach sums of 0.5 and 1.0 without separators; 1.5 resets the sum to
                            // 0, so the third item gets one, and a fourth 0.5 starts again at 0.5.
                            decimal[] sDigitsFraction = new decimal[10] { 0.500M, 0.333M, 0.334M, 0.250M, 0.2M, 0.166M, 0.167M, 0.14M, 0.143M, 0.125M };
                            bool fracao = false;
                            if (sDigitsFraction.Any(x => x == pacote.Items[i].Qtde) && pacote.CodVendedor == 199)
                            {
                                contadorTaxaProdutoLevantarComanda += pacote.Items[i].Qtde;
                                if (contadorTaxaProdutoLevantarComanda <= 1)
                                {
                                    fracao = true;
                                }
                                else
                                {
                                    contadorTaxaProdutoLevantarComanda = 0;
                                }
                            }
                            else
                            {
                                contadorTaxaProdutoLevantarComanda = 0;
                            }
                            // Separators between plain items are skipped for the first item and in
                            // individual mode, where each item has its own header. They are also
                            // skipped in the SemSeparacoes style and for the fraction run above.
                            if (i > 0 && !I2 && oImpressao.EstiloImpItem != Layout.EstiloLayoutImpressao.SemSeparacoes && fracao != true)
                            {
                                Imprimir(new List<string>() { "----------------------------------------" + "\0", "\0" });
                            }
                            #endregion
                        }

                        var lugar = "";

                        if (!pacote.Items[i].Flags.Montado)
                        {
                            //LUGAR NA MESA BOLA//

                            if (pdvgeral.ComandaImprimirPorLugarMesa && !string.IsNullOrWhiteSpace(pacote.Items[i].LugarNaMesa.ToString()) && pacote.Items[i].LugarNaMesa.ToString() != "0")
                            {
                                // Reached only when the setting is on and LugarNaMesa's text is
                                // neither blank nor "0". Imprimir empties Itens afterwards, so the
                                // later Imprimir(Itens) calls send nothing unless new lines were
                                // added.
                                var lugarMesa = pacote.Items[i].LugarNaMesa > 0 ? pacote.Items[i].LugarNaMesa.ToString() : "";
                                lugar = "Lugar: " + ConvertValue.ToString(lugarMesa, 12);
                                lugar += "\0";
                                Itens.Add(ConvertValue.ToString(lugar, 40));
                                Imprimir(Itens);
                            }

                            // Composition items print a marker only when ImprimeItensComposicao is
                            // 1, and inactive items are marked as cancelled.
                            if (pacote.Items[i].Flags.Composicao)
                            {
                                if (pacote.Items[i].ImprimeItensComposicao == 1)
                                    ImprimirExtendido("  ** Composicao **");
                            }
                            if (!pacote.Items[i].Ativo)
                            {
                                ImprimirExtendido("  ** Cancelado **");
                            }

                            // True when Qtde has a fractional part, e.g. 1.5 but not 2.0.
                            var isFractionalProduct = (pacote.Items[i].Qtde - Math.Floor(pacote.Items[i].Qtde)) > 0;

                            #region Reduzido
                            // SemSeparacoes prints one normal-font line "Qtde N - description",
                            // and text past 40 characters goes on one more line. Example: quantity
                            // 2 and "X-Burguer" give "Qtde 2 - X-Burguer". A description starting
                            // with a space also puts a space before Qtde.
                            if (oImpressao.EstiloImpItem == Layout.EstiloLayoutImpressao.SemSeparacoes)
                            {
                                string descricaoReduzida = "Qtde ";
                                string Extra = "";
                                if (pacote.Items[i].DescricaoPDV.StartsWith(" "))
                                {
                                    descricaoReduzida = " " + descricaoReduzida;
                                }
                                if (isFractionalProduct)
                                {
                                    // 0.5 is written as "1/2" in 5 columns. Other fractions use
                                    // GetQtdeFormatado with DigitsQtde plus " x" in 12 columns,
                                    // followed by the unit. Whole quantities print as integers.
                                    if (pacote.Items[i].Qtde == 0.500M)
                                    {
                                        descricaoReduzida += ConvertValue.ToString("1/2", 5) + pacote.Items[i].Unidade;
                                    }
                                    else
                                    {
                                        var qtdeFormatada = GetQtdeFormatado(pacote.Items[i].Qtde, oImpressao.ParametrosGerais.DigitsQtde);
                                        descricaoReduzida += ConvertValue.ToString(qtdeFormatada + " x", 12) + pacote.Items[i].Unidade;
                                    }
                                }
                                else
                                {
                                    descricaoReduzida += ConvertValue.ToInt(pacote.Items[i].Qtde).ToString();
                                }

                                descricaoReduzida += " - " + pacote.Items[i].DescricaoPDV;


                                Imprimir(ConvertValue.ToString(descricaoReduzida, 40));
                                if (descricaoReduzida.Length > 40)
                                {
                                    Extra = descricaoReduzida.Substring(40);
                                    Imprimir(ConvertValue.ToString(Extra, 40));
                                }
                                // Each complement becomes "  +quantity description" from
                                // RetornaDescricaoComplemento and is wrapped the same way as the
                                // item line.
                                foreach (var complemento in pacote.Items[i].ProdComplementos)
                                {
                                    var qtdeDescricaoReduzida = RetornaDescricaoComplemento(complemento.QUANTIDADE, complemento.DESCRICAO, oImpressao.ParametrosGerais.DigitsQtde);

                                    Imprimir(ConvertValue.ToString(qtdeDescricaoReduzida, 40));

                                    if (qtdeDescricaoReduzida.Length > 40)
                                    {
                                        qtdeDescricaoReduzida = qtdeDescricaoReduzida.Substring(40);
                                        Imprimir(ConvertValue.ToString(qtdeDescricaoReduzida, 40));
                                    }
                                }
                            }
                            #endregion
                            else
                            {
                                // Other styles print the quantity in extended font, then the
                                // description through PrintEstiloLayoutImpressao, cut at 20
                                // characters unless the style is Reduzido. The remainder appears
                                // only in the QuebraLinha style. Example: a 27-character
                                // description splits into 20 and 7.
                                string qtdeAItemFracionado = "Qtde: ";
                                if (pacote.Items[i].DescricaoPDV.StartsWith(" "))
                                {
                                    qtdeAItemFracionado = " " + qtdeAItemFracionado;
                                }
                                if (isFractionalProduct)
                                {
                                    if (pacote.Items[i].Qtde == 0.500M)
                                    {
                                        qtdeAItemFracionado += ConvertValue.ToString("1/2", 5) + pacote.Items[i].Unidade;
                                    }
                                    else
                                    {
                                        var qtdeFormatada = GetQtdeFormatado(pacote.Items[i].Qtde, oImpressao.ParametrosGerais.DigitsQtde);
                                        qtdeAItemFracionado += ConvertValue.ToString(qtdeFormatada + " x", 12) + pacote.Items[i].Unidade;
                                    }
                                }
                                else
                                {
                                    qtdeAItemFracionado += ConvertValue.ToInt(pacote.Items[i].Qtde).ToString();
                                }

                                ImprimirExtendido(qtdeAItemFracionado);

                                var descricaoItem = pacote.Items[i].DescricaoPDV;
                                var descricaoItemQuebraLinha = "";
                                if (descricaoItem.Length > 20 && oImpressao.EstiloImpItem != Layout.EstiloLayoutImpressao.Reduzido && oImpressao.EstiloImpItem != Layout.EstiloLayoutImpressao.SemSeparacoes)
                                {
                                    descricaoItem = pacote.Items[i].DescricaoPDV.Substring(0, 20);
                                    descricaoItemQuebraLinha = pacote.Items[i].DescricaoPDV.Substring(20);
                                }

                                PrintEstiloLayoutImpressao(oImpressao, descricaoItem, descricaoItemQuebraLinha);

                                foreach (var complemento in pacote.Items[i].ProdComplementos)
                                {
                                    var descricaoComplemento = RetornaDescricaoComplemento(complemento.QUANTIDADE, complemento.DESCRICAO, oImpressao.ParametrosGerais.DigitsQtde);
                                    var descricaoComplementoQuebraLinha = "";

                                    // Complement text is split at 20 characters under the same
                                    // style rule as the item description.
                                    if (descricaoComplemento.Length > 20 && oImpressao.EstiloImpItem != Layout.EstiloLayoutImpressao.Reduzido && oImpressao.EstiloImpItem != Layout.EstiloLayoutImpressao.SemSeparacoes)
                                    {
                                        descricaoComplementoQuebraLinha = descricaoComplemento.Substring(20);
                                        descricaoComplemento = descricaoComplemento.Substring(0, 20);
                                    }

                                    PrintEstiloLayoutImpressao(oImpressao, descricaoComplemento, descricaoComplementoQuebraLinha);
                                }
                            }
                        }
                        else
                        {
                            //LUGAR NA MESA FRACIONADO

                            if (pdvgeral.ComandaImprimirPorLugarMesa && !string.IsNullOrWhiteSpace(pacote.Items[i].LugarNaMesa.ToString()) && pacote.Items[i].LugarNaMesa.ToString() != "0")
                            {
                                var lugarMesa = pacote.Items[i].LugarNaMesa > 0 ? pacote.Items[i].LugarNaMesa.ToString() : "";
                                lugar = "Lugar: " + ConvertValue.ToString(lugarMesa, 12);
                                lugar += "\0";
                                Itens.Add(ConvertValue.ToString(lugar, 40));
                                Imprimir(Itens);
                            }


                            // Assembly rows split at 16 characters because the overload puts a
                            // 4-column quantFrac in front, making 20 columns in extended font.
                            var descricaoItem = pacote.Items[i].DescricaoPDV;
                            var descricaoItemQuebraLinha = "";
                            if (descricaoItem.Length > 16 && oImpressao.EstiloImpItem != Layout.EstiloLayoutImpressao.Reduzido)
                            {
                                descricaoItem = pacote.Items[i].DescricaoPDV.Substring(0, 16);
                                descricaoItemQuebraLinha = pacote.Items[i].DescricaoPDV.Substring(16);
                            }

                            PrintEstiloLayoutImpressao(oImpressao, descricaoItem, descricaoItemQuebraLinha, quantFrac);

                            foreach (var complemento in pacote.Items[i].ProdComplementos)
                            {
                                var descricaoComplemento = complemento.DESCRICAO;
                                var descricaoComplementoQuebraLinha = "";
                                // Complements of an assembly get a 7-column "  +1/N " prefix,
                                // which leaves 13 columns for text: the overload takes 7 - 4 = 3
                                // off its 16-column width.
                                var qtdeCaracteresTela = 13;

                                if (descricaoComplemento.Length > qtdeCaracteresTela && oImpressao.EstiloImpItem != Layout.EstiloLayoutImpressao.Reduzido)
                                {
                                    descricaoComplementoQuebraLinha = descricaoComplemento.Substring(qtdeCaracteresTela);
                                    descricaoComplemento = descricaoComplemento.Substring(0, qtdeCaracteresTela);
                                }
                                PrintEstiloLayoutImpressao(oImpressao, descricaoComplemento, descricaoComplementoQuebraLinha, "  +" + quantFrac + " ", 7);
                            }
                        }
                        // The "** Obs.: " prefix, and in the single-line case the cutting below,
                        // are written into the item object. That is the same object held by the
                        // caller's packet.
                        if (!string.IsNullOrEmpty(pacote.Items[i].Obs) && pacote.Items[i].Obs.Trim() != "")
                        {
                            List<string> lstObs = new List<string>();
                            pacote.Items[i].Obs = "** Obs.: " + pacote.Items[i].Obs;
                            if (pacote.Items[i].Obs.Contains("\n"))
                            {
                                string[] DivObs = pacote.Items[i].Obs.Split('\n');
                                foreach (string str in DivObs)
                                {
                                    string Obs = str;
                                    // Each observation line is cut into countSpaceOption-wide
                                    // pieces. Example: 45 characters at width 20 give 20, 20 and
                                    // 5.
                                    while (Obs.Length > countSpaceOption)
                                    {
                                        lstObs.Add(ConvertValue.ToString(Obs, countSpaceOption));
                                        Obs = Obs.Remove(0, countSpaceOption);
                                    }
                                    if (Obs != "")
                                    {
                                        lstObs.Add(ConvertValue.ToString(Obs, countSpaceOption));
                                    }
                                }
                            }
                            else
                            {
                                // Without line breaks, the item's Obs itself is consumed, so
                                // afterwards it holds only the last piece.
                                while (pacote.Items[i].Obs.Length > countSpaceOption)
                                {
                                    lstObs.Add(ConvertValue.ToString(pacote.Items[i].Obs, countSpaceOption));
                                    pacote.Items[i].Obs = pacote.Items[i].Obs.Remove(0, countSpaceOption);
                                }
                                if (pacote.Items[i].Obs != "")
                                    lstObs.Add(ConvertValue.ToString(pacote.Items[i].Obs, countSpaceOption));
                            }

                            // Reduzido sends the pieces as one normal-font list, and the other
                            // styles print each piece in extended font.
                            if (oImpressao.EstiloImpItem == Layout.EstiloLayoutImpressao.Reduzido)
                            {
                                Imprimir(lstObs);
                            }
                            else
                            {
                                foreach (string str in lstObs)
                                    ImprimirExtendido(str);
                            }
                        }
                        #endregion
                    }

                    // After the last item, a closing double line and a "\0" line are printed
                    // before any footer.
                    if (i == pacote.Items.Count - 1)
                    {
                        var RodapeComprimido = new List<string>();
                        RodapeComprimido.Add("========================================");
                        RodapeComprimido.Add("\0");
                        Imprimir(RodapeComprimido);
                    }
                    Imprimir(Itens);
                    // I1 is recomputed after this item's assembly state was updated. For assembled
                    // rows, a footer follows only while primeiroMontado is true.
                    if (pacote.Items[i].Flags.Montado)
                    {
                        I1 = primeiroMontado ? oImpressao.ImprimeIndividual : false;
                    }
                    else
                    {
                        I1 = oImpressao.ImprimeIndividual;
                    }

                    if (I1)
                    {
                        GerarRodapeVenda(oImpressao.TituloVendedor, oImpressao.TituloCabecalho, pacote, oImpressao.Rodape, oImpressao.NumAvanco);
                    }
                }

                // The order summary prints on up to two 40-column lines, and the cut-down
                // remainder is written back into the packet.
                if (!string.IsNullOrWhiteSpace(oImpressao.Pacote.ResumoPedido))
                {
                    List<string> Rodape = new List<string>();
                    Rodape.Add(ConvertValue.ToString(oImpressao.Pacote.ResumoPedido, 40));
                    if (oImpressao.Pacote.ResumoPedido.Length > 40)
                    {
                        oImpressao.Pacote.ResumoPedido = oImpressao.Pacote.ResumoPedido.Substring(40);
                        Rodape.Add(ConvertValue.ToString(oImpressao.Pacote.ResumoPedido, 40));
                    }
                    Rodape.Add("========================================");
                    Rodape.Add("\0");

                    Imprimir(Rodape);
                }

                // I1 still holds the last item's value, and when it is false one shared footer
                // closes the slip. With no items, I1 is ImprimeIndividual itself, so individual
                // mode prints neither header nor footer.
                if (!I1)
                {
                    GerarRodapeVenda(oImpressao.TituloVendedor, oImpressao.TituloCabecalho, oImpressao.Pacote, oImpressao.Rodape, oImpressao.NumAvanco);
                }

                DLL_IMP.ImprimirLinhas();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Cuts descricao at tamLinha and passes the rest along. Only the QuebraLinha style prints
        /// that rest, on a second 20-column line. Example: a 50-character name at width 20 prints
        /// its first 20 characters in the other styles.
        /// </summary>
        private void ImprimeDescricaoItemCombo(Layout oImpressao, string descricao, int tamLinha)
        {
            string ExtraImp = "";

            if (descricao.Length > tamLinha)
            {
                ExtraImp = descricao.Substring(tamLinha);
                descricao = descricao.Substring(0, tamLinha);
            }

            PrintEstiloLayoutImpressao(oImpressao, descricao, ExtraImp);
        }

        /// <summary>
        /// Puts "** Obs.: " in front, with four more spaces for item observations, and prints the
        /// text in tamLinha-wide pieces. Example: a 25-character text at width 20 prints
        /// Substring(0, 20) and Substring(20, 5), then stops at offset 40. Blank observations print
        /// nothing.
        /// </summary>
        private void ImprimirObservacaoCombos(Layout oImpressao, string observacao, int tamLinha, bool obsItem = false)
        {
            if (!string.IsNullOrWhiteSpace(observacao))
            {
                string complemento = obsItem ? "    " : "";
                observacao = complemento + "** Obs.: " + observacao;
                int tamVariavel = 0;
                int lenghtStr = observacao.Length;
                while (tamVariavel <= (lenghtStr))
                {
                    int tam = (tamVariavel + tamLinha) <= lenghtStr ? tamLinha : lenghtStr - tamVariavel;
                    PrintEstiloLayoutImpressao(oImpressao, observacao.Substring(tamVariavel, tam), null);
                    tamVariavel = tamVariavel + tamLinha;
                }
            }
        }
        /// <summary>
        /// Prints a separator unless i is the last item, and the first item gets one only when
        /// naoTemSubitems is true. Example: with 3 items, index 0 prints none by default, index 1
        /// prints one and index 2 never does.
        /// </summary>
        private void ImprimirTracejadoCombos(int i, int qtdItens, bool naoTemSubitems = false)
        {
            if ((i > 0 || naoTemSubitems) && i != qtdItens - 1)
            {
                Imprimir(new List<string>() { "----------------------------------------" + "\0", "\0" });
            }
        }

        /// <summary>
        /// Prints a text with no quantity prefix. Reduzido gives one normal 40-column line and
        /// QuebraLinha one or two 20-column extended lines. Any other style, SemSeparacoes
        /// included, gives one 20-column extended line and drops descricao2.
        /// </summary>
        private void PrintEstiloLayoutImpressao(Layout oImpressao, string descricao1, string descricao2)
        {
            switch (oImpressao.EstiloImpItem)
            {
                case Layout.EstiloLayoutImpressao.Reduzido:
                    {
                        Imprimir(ConvertValue.ToString(descricao1, 40));
                        break;
                    }
                case Layout.EstiloLayoutImpressao.QuebraLinha:
                    {
                        ImprimirExtendido(ConvertValue.ToString(descricao1, 20));
                        if (!string.IsNullOrEmpty(descricao2))
                        {
                            ImprimirExtendido(ConvertValue.ToString(descricao2, 20));
                        }
                        break;
                    }
                default:
                    {
                        ImprimirExtendido(ConvertValue.ToString(descricao1, 20));
                        break;
                    }
            }
        }

        /// <summary>
        /// Prints a quantity prefix in qtdCaracteresNaFracao columns, followed by the description.
        /// j is the prefix width above 4 and is taken off the description width, keeping the line
        /// total fixed. Example: a prefix width of 7 gives j = 3, so extended styles use 7 + 13 =
        /// 20 columns and SemSeparacoes uses 7 + 33 = 40.
        /// </summary>
        private void PrintEstiloLayoutImpressao(Layout oImpressao, string descricao1, string descricao2, string textoQuantidaFracionada, int qtdCaracteresNaFracao = 4)
        {
            int j = (qtdCaracteresNaFracao - 4);
            switch (oImpressao.EstiloImpItem)
            {
                case Layout.EstiloLayoutImpressao.Reduzido:
                    {
                        Imprimir(ConvertValue.ToString(textoQuantidaFracionada, qtdCaracteresNaFracao) + ConvertValue.ToString(descricao1, 32 - j));
                        break;
                    }
                case Layout.EstiloLayoutImpressao.QuebraLinha:
                    {
                        ImprimirExtendido(ConvertValue.ToString(textoQuantidaFracionada, qtdCaracteresNaFracao) + ConvertValue.ToString(descricao1, 16 - j));
                        if (!string.IsNullOrEmpty(descricao2))
                        {
                            ImprimirExtendido(ConvertValue.ToString(descricao2, 20));
                        }
                        break;
                    }
                case Layout.EstiloLayoutImpressao.SemSeparacoes:
                    {
                        Imprimir(ConvertValue.ToString(textoQuantidaFracionada, qtdCaracteresNaFracao) + ConvertValue.ToString(descricao1, 36 - j));

                        if (!string.IsNullOrEmpty(descricao2))
                        {
                            Imprimir(ConvertValue.ToString(descricao2, 40));
                        }
                        break;
                    }
                default:
                    {
                        ImprimirExtendido(ConvertValue.ToString(textoQuantidaFracionada, qtdCaracteresNaFracao) + ConvertValue.ToString(descricao1, 16 - j));
                        break;
                    }
            }
        }

        /// <summary>
        /// Formats a complement as "  +quantity description". Exactly 0.5 is "1/2", other fractions
        /// go through GetQtdeFormatado, and whole numbers print as integers. Example: 2 and "Bacon"
        /// give "  +2 Bacon".
        /// </summary>
        private string RetornaDescricaoComplemento(decimal quantidade, string descricao, int casasDecimais)
        {
            var qtdeFormatadaComplemento = "";
            bool isFractionalPart = (quantidade - Math.Floor(quantidade)) > 0;
            if (isFractionalPart)
            {
                if (quantidade == 0.500M)
                {
                    qtdeFormatadaComplemento += ConvertValue.ToString("1/2");
                }
                else
                {
                    qtdeFormatadaComplemento += ConvertValue.ToString(GetQtdeFormatado(quantidade, casasDecimais));
                }
            }
            else
            {
                qtdeFormatadaComplemento += ConvertValue.ToInt(quantidade).ToString();
            }
            return "  +" + qtdeFormatadaComplemento + " " + descricao;
        }

        /// <summary>
        /// Realiza a impressão de uma (ou várias, caso esteja configurado) Van Venda <see cref="PctImpressao"/> 
        /// na ImpressoraS350, para parametrização, ver classe <see cref="LayoutImpressao"/>
        /// </summary>
        /// <param name="oImpressaoOriginal">layout de impressão que recebe parametrização, pacote de impressão,
        /// origem e entre outras informações</param>
        /// <returns>true, se a impressão for realizada com sucesso (cb todos os itens) e <see cref="false"/> em caso de falha</returns>
        public bool Impressao(LayoutImpressao oImpressaoOriginal, bool kds = false)
        {
            try
            {
                // Works on a fresh LayoutImpressao, so the split below can replace its item list
                // without touching the caller's list. The Prod objects themselves are shared,
                // because only references are added.
                LayoutImpressao oImpressao = new LayoutImpressao();
                oImpressao.Cabecalho = oImpressaoOriginal.Cabecalho;
                oImpressao.EstiloImpItem = oImpressaoOriginal.EstiloImpItem;
                oImpressao.ImprimeIndividual = oImpressaoOriginal.ImprimeIndividual;
                oImpressao.ImprimeSinalSonoro = oImpressaoOriginal.ImprimeSinalSonoro;
                oImpressao.NumAvanco = oImpressaoOriginal.NumAvanco;
                oImpressao.ParametrosGerais = oImpressaoOriginal.ParametrosGerais;
                oImpressao.Rodape = oImpressaoOriginal.Rodape;
                oImpressao.TextoTaxaServico = oImpressaoOriginal.TextoTaxaServico;
                oImpressao.TipoSeparacaoProducao = oImpressaoOriginal.TipoSeparacaoProducao;
                oImpressao.TituloCabecalho = oImpressaoOriginal.TituloCabecalho;
                oImpressao.TituloVendedor = oImpressaoOriginal.TituloVendedor;
                oImpressao.TituloVendedor = oImpressaoOriginal.TituloVendedor;
                oImpressao.Pacote.CodVendedor = oImpressaoOriginal.Pacote.CodVendedor;
                oImpressao.Pacote.Comanda = oImpressaoOriginal.Pacote.Comanda;
                oImpressao.Pacote.dtEntrega = oImpressaoOriginal.Pacote.dtEntrega;
                oImpressao.Pacote.hrEntrega = oImpressaoOriginal.Pacote.hrEntrega;
                oImpressao.Pacote.NomeVendedor = oImpressaoOriginal.Pacote.NomeVendedor;
                oImpressao.Pacote.Observacao = oImpressaoOriginal.Pacote.Observacao;
                oImpressao.Pacote.Origem.Codigo = oImpressaoOriginal.Pacote.Origem.Codigo;
                oImpressao.Pacote.Origem.Descricao = oImpressaoOriginal.Pacote.Origem.Descricao;
                oImpressao.Pacote.Origem.IdCdOrigem = oImpressaoOriginal.Pacote.Origem.IdCdOrigem;
                oImpressao.Pacote.Origem.IdentificadorPV = oImpressaoOriginal.Pacote.Origem.IdentificadorPV;
                oImpressao.Pacote.Origem.pesquisarImp_Remota = oImpressaoOriginal.Pacote.Origem.pesquisarImp_Remota;
                oImpressao.Pacote.Origem.PontoVenda = oImpressaoOriginal.Pacote.Origem.PontoVenda;
                oImpressao.Pacote.pesquisarImp_Remota = oImpressaoOriginal.Pacote.pesquisarImp_Remota;
                oImpressao.Pacote.senha = oImpressaoOriginal.Pacote.senha;
                oImpressao.Pacote.tipoEntrega = oImpressaoOriginal.Pacote.tipoEntrega;
                oImpressao.Pacote.Titulo = oImpressaoOriginal.Pacote.Titulo;
                oImpressao.Pacote.CodVendedor = oImpressaoOriginal.Pacote.CodVendedor;
                oImpressao.Pacote.Items.Clear();
                oImpressao.Pacote.Items.AddRange(oImpressaoOriginal.Pacote.Items);
                oImpressao.Pacote.IfoodCodigo = oImpressaoOriginal.Pacote.IfoodCodigo;
                oImpressao.Pacote.TipoIntegracao = oImpressaoOriginal.Pacote.TipoIntegracao;
                oImpressao.Pacote.ResumoPedido = oImpressaoOriginal.Pacote.ResumoPedido;
                oImpressao.Pacote.EnderecoDelivery = oImpressaoOriginal.Pacote.EnderecoDelivery;
                oImpressao.Pacote.NomeCliente = oImpressaoOriginal.Pacote.NomeCliente;

                // Imprimir separando os itens de acordo com o tipo solicitado;
                switch (oImpressao.TipoSeparacaoProducao)
                {
                    // The separation mode decides how many slips are printed: one per CodGenero,
                    // one per CodGenero and CodGrupo pair, or a single slip with every item.
                    case enmTipoSeparacaoProducao.GENERO:
                        {
                            // Distinct with this comparison gives the genres to print. FindAll
                            // then collects each genre's items in their original order for a full
                            // slip with header and footer. Example: items A and C of genre 1 and B
                            // of genre 2 print [A, C] and [B]. &= evaluates every call, so a
                            // failed group does not stop the rest.
                            IEnumerable<Prod> generos = oImpressaoOriginal.Pacote.Items.Distinct((x, y) => x.CodGenero == y.CodGenero);

                            if (generos.Count() > 0)
                            {
                                bool result = true;

                                foreach (Prod genero in generos)
                                {
                                    // Pegar todos os itens com este codigo de genero;
                                    List<Prod> itensSeparados = oImpressaoOriginal.Pacote.Items.FindAll(i => i.CodGenero == genero.CodGenero);

                                    // Limpar os itens anteriores da sessão;
                                    oImpressao.Pacote.Items.Clear();
                                    // Colocar itens obtidos para este codigo de genero na sessão;
                                    oImpressao.Pacote.Items.AddRange(itensSeparados);

                                    // Imprimir itens separados;
                                    result &= ImpressaoTratada(oImpressao, kds);
                                }

                                return result;
                            }
                            else
                            {
                                // An empty packet prints nothing and reports false in the split
                                // modes, while the default mode still prints a header and footer.
                                return false;
                            }
                        }
                    // Same as the genre split, but keyed on the pair of CodGenero and CodGrupo.
                    case enmTipoSeparacaoProducao.GRUPO:
                        {
                            IEnumerable<Prod> generosGrupos = oImpressaoOriginal.Pacote.Items.Distinct((x, y) => x.CodGenero == y.CodGenero && x.CodGrupo == y.CodGrupo);

                            if (generosGrupos.Count() > 0)
                            {
                                bool result = true;

                                foreach (Prod generoGrupo in generosGrupos)
                                {
                                    // Pegar todos os itens com este codigo de genero / codigo do grupo;
                                    List<Prod> itensSeparados = oImpressaoOriginal.Pacote.Items.FindAll(i => i.CodGenero == generoGrupo.CodGenero && i.CodGrupo == generoGrupo.CodGrupo);

                                    // Limpar os itens anteriores da sessão;
                                    oImpressao.Pacote.Items.Clear();
                                    // Colocar itens obtidos para este codigo de genero / codigo do grupo na sessão;
                                    oImpressao.Pacote.Items.AddRange(itensSeparados);

                                    // Imprimir itens separados;
                                    result &= ImpressaoTratada(oImpressao, kds);
                                }

                                return result;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    default:
                        {
                            return ImpressaoTratada(oImpressao, kds);
                        }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Realiza a impressão de cancelamento na ImpressoraS350
        /// para parametrização, ver classe <see cref="LayoutCancelamento"/>
        /// </summary>
        /// <param name="oCancelamento">objeto que recebe os parâmetros de impressão para cancelamento</param>
        /// <returns>true, se a impressão for realizada com sucesso e <see cref="false"/> em caso de falha</returns>
        public bool Cancelamento(LayoutCancelamento oCancelamento)
        {
            try
            {
                List<string> Rodape = new List<string>();
                imprimeSinalSonoro = oCancelamento.ImprimeSinalSonoro;
                string traco = "========================================";
                // txtZN0002 is formatted centred at width 20 and printed twice, above the title
                // and after the item list.
                string txtZN0002 = ConvertValue.ToString("***CANCELAMENTO***", 20, System.Windows.Forms.HorizontalAlignment.Center);

                Imprimir(traco);

                ImprimirExtendido(ConvertValue.ToString("***ATENCAO***", 20, System.Windows.Forms.HorizontalAlignment.Center));
                ImprimirExtendido(txtZN0002);
                Imprimir(traco);

                ImprimirExtendido(oCancelamento.TituloCabecalho + ": " + oCancelamento.Pacote.Comanda.ToString());
                Imprimir(traco);

                #region Origem
                List<string> o = getOrigem(oCancelamento.Pacote.Origem, oCancelamento.TituloCabecalho);
                if (o.Count > 0)
                {
                    Rodape.AddRange(o);
                }
                #endregion

                Rodape.Add("Emissão: " + oCancelamento.Pacote.DhAtual.ToString("dd/MM/yyyy HH:mm:ss"));

                string txt = "";
                // A seller name of "PDV" prints a generic cancellation line instead of the code
                // and name.
                if (oCancelamento.Pacote.NomeVendedor == "PDV")
                {
                    txt = new String(' ', 6) + "Cancelamento de " + oCancelamento.TituloCabecalho;
                }
                else
                {
                    txt = oCancelamento.TituloVendedor + ": " + oCancelamento.Pacote.CodVendedor.ToString()
                    + " - " + oCancelamento.Pacote.NomeVendedor;
                }

                Rodape.Add(txt);

                Rodape.Add("");
                // Item columns are the quantity with three decimals in 10 columns, the description
                // in 26, a space, then the seller code.
                Rodape.Add("Qtde      Descricao            Cod.Vend.");
                Rodape.Add("----------------------------------------");
                PctCancelamento pacote = oCancelamento.Pacote;
                for (int i = 0; i < pacote.Items.Count; i++)
                {
                    string Qtde = ConvertValue.ToString(pacote.Items[i].Qtde.ToString("0.000"), 10);
                    string LinhaPDV = ConvertValue.ToString(pacote.Items[i].Descricao, 26);
                    string CodVend = ConvertValue.ToString(pacote.Items[i].CodVendedor);
                    Rodape.Add("");
                    Rodape.Add(Qtde + LinhaPDV + " " + CodVend);
                    Rodape.Add("");
                    // Dashed lines separate the items, and a double line follows the last one.
                    // With no items, only the column header is listed.
                    if (i < pacote.Items.Count - 1)
                    {
                        Rodape.Add("----------------------------------------");
                    }
                    else
                    {
                        Rodape.Add(traco);
                    }
                }

                Imprimir(Rodape);

                ImprimirExtendido(txtZN0002);
                Imprimir(traco);

                GerarRodapeCancelamento(oCancelamento.TituloCabecalho, oCancelamento.Pacote, oCancelamento.NumAvanco);

                DLL_IMP.ImprimirLinhas();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The stored copy ends in "\0", while LinhaAberta receives the text without it.
        /// </summary>
        private void Imprimir(string Texto)
        {
            textoImpressao.Add(Texto + "\0");
            if (imprime)
            {
                DLL_IMP.LinhaAberta(Texto);
            }
        }

        /// <summary>
        /// Empty lists are not sent. The list passed in is always cleared afterwards, so a caller
        /// that reuses it starts from an empty list, while textoImpressao keeps its own copy of the
        /// entries.
        /// </summary>
        private void Imprimir(List<string> Texto)
        {
            if (Texto.Count > 0)
            {
                textoImpressao.AddRange(Texto);
                if (imprime)
                {
                    DLL_IMP.Lista(Texto);
                }
            }
            Texto.Clear();
        }

        /// <summary>
        /// Stored without "\0", while Extendido receives the text with one appended.
        /// </summary>
        private void ImprimirExtendido(string Texto)
        {
            textoImpressao.Add(Texto);

            if (imprime)
            {
                DLL_IMP.Extendido(Texto + "\0");
            }
        }

        /// <summary>
        /// Same pattern for bold text, sent through Negrito.
        /// </summary>
        private void ImprimirNegrito(string Texto)
        {
            textoImpressao.Add(Texto);
            if (imprime)
            {
                DLL_IMP.Negrito(Texto + "\0");

            }
        }

        /// <summary>
        /// Cria uma linha composta por caracteres definidos no valor de 'rodapeAdicional' com até 40 caracteres.
        /// </summary>
        /// <param name="rodapeAdicional">Valor com texto para composição da impressão</param>
        /// <returns>Retorna linha composta com 40 caracteres</returns>
        private string gerarLinhaAdicionalRodape(string rodapeAdicional)
        {
            StringBuilder sb = new StringBuilder();
            //Calcula o total de caracteres por linha.
            int lenght = rodapeAdicional.Length;
            // The text is repeated 40 / Length times, rounded down. Example: "Pedido 42 | " has 12
            // characters, so it appears 3 times, 36 characters in all. Both callers pass text
            // ending in " | ", so Length is never zero.
            int linhaPorOpcao = (40 / lenght);
            //Gera a linha
            for (int i = 0; i < linhaPorOpcao; i++)
            {
                sb.Append(rodapeAdicional);
            }
            //Separar o ultimo elemento se necessário
            string linhaPorOpcaoTmp = sb.ToString();
            linhaPorOpcaoTmp = linhaPorOpcaoTmp.Length > 40 ? linhaPorOpcaoTmp.Substring(0, 40) : linhaPorOpcaoTmp;
            return sb.ToString();
        }

        #region Contagem

        /// <summary>
        /// Método que retorna uma linha de objeto para contagem no fechamento para passar no DataRow no método Fechamento e adicionar à linha os itens de comsumacao e couvert
        /// </summary>
        /// <param name="prod"> Recebe produto da tabela CDProdutos</param>
        /// <param name="valor">Passa o sql de consumação ou Couvert</param>
        /// <returns>Retorna o valor de consumacao ou Couvert</returns>
        private object[] getObjLinha(Prod prod, decimal valor, bool exibeLugares)
        {
            try
            {
                // Builds a synthetic couvert or consumação row in the order of the query's
                // columns: code, description, unit, fee percent, quantity, unit price, total and
                // the current time. Any exception returns an empty array.
                object[] itens = new object[] { prod.CodBarra, prod.DescricaoPDV, prod.Unidade, prod.TaxaServ.Percent,
                                                "1,000", valor, valor, DateTime.Now };
                if (exibeLugares) itens = getObjLugarMesa(itens);
                return itens;
            }
            catch
            {
                return new object[] { };
            }
        }

        /// <summary>
        /// Returns a new array with 1 in front of the given values, matching the LUGARMESA column
        /// that leads the queries when seats are shown. Inserted couvert and consumação rows
        /// therefore fall under seat 1.
        /// </summary>
        private object[] getObjLugarMesa(object[] objLinha)
        {
            try
            {
                object[] itens = new object[objLinha.Count() + 1];
                itens[0] = 1;
                objLinha.CopyTo(itens, 1);
                objLinha = new object[itens.Count()];
                itens.CopyTo(objLinha, 0);
                return itens;
            }
            catch { return objLinha; }
        }

        /// <summary>
        /// Settings passed to Fechamento. The couvert and consumação products are matched against
        /// rows by CodBarra, and a null product means no row is treated as that product. The two
        /// flags go into mdValoresCalculo.
        /// </summary>
        public class ParamCouvertConsumacao
        {
            public Prod produtoCouvert = null;
            public Prod produtoConsumacao = null;
            public bool usaConsumacao = false;
            public bool incluiCouvert = false;
        }

        #endregion

        private struct Lugar
        {
            public string lugar;
            public decimal valor;
        }
    }
}
