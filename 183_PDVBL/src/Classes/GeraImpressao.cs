/*
 * Builds receipt text and sends it to a printer through the IDUAL driver. It produces three kinds
 * of document: production tickets for order items (Impressao), bill-closing summaries for a
 * comanda read from the database (Fechamento), and item-cancellation slips (Cancelamento). It also
 * issues direct SQL updates of comanda and item status. The entry points compose plain strings,
 * pass them to the Imprimir helpers (which wrap each line in a TextoDual with a size and style),
 * and end each document with finalizaCupom, which feeds paper and cuts. Per-instance state decides
 * whether the driver is called at all (imprime) and whether the cut is followed by a beep
 * (imprimeSinalSonoro).
 */
using Draberix.Database;
using DatabaseConnection = Draberix.Database.DatabaseConnection;
using Draberix.Srv.Imp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using Draberix.Automacao.Dual;
using Draberix.Automacao.Dual.Enumerados;
using Draberix.Framework.Windows.Management;
using LayoutImpressao;
using System.Globalization;
using System.Data.SqlClient;
using Draberix.Solus.Comanda;
using PDV.BL.Classes;
using Draberix.Solus.Param;
using Draberix.Automacao.TEF;
using System.Net.Sockets;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using Draberix.Solus;
using Draberix.Solus.Comanda.BLL;
using Draberix.Solus.Comanda.ML;

namespace PDV.BL.Classes
{
    /// <summary>
    /// Holds one database connection and, optionally, one printer driver for its whole lifetime.
    /// Build it with the printer constructor to print, or with the database-only constructor to
    /// only compose text and run the status updates.
    /// </summary>
    public class GeraImpressao
    {
        private DatabaseConnection db;
        /// <summary>
        /// Printer driver; the database-only constructor leaves it null, and every call through it
        /// in this class sits inside an imprime check.
        /// </summary>
        private IDUAL dll;
        /// <summary>
        /// When false, the print helpers return a new RetornoDual without touching the driver, and
        /// finalizaCupom returns true without doing anything.
        /// </summary>
        private bool imprime = true;
        /// <summary>
        /// Read by finalizaCupom after the cut. Fechamento, ImpressaoTratada and Cancelamento set
        /// it from their layout before anything reaches finalizaCupom.
        /// </summary>
        private bool imprimeSinalSonoro = false;
        /// <summary>
        /// Gathers the text of every line sent through Imprimir(string), ImprimirExtendido and
        /// ImprimirNegrito, across all documents printed by this instance, because nothing here
        /// clears it; the list overload of Imprimir does not add to it.
        /// </summary>
        private List<string> textoImpressao = new List<string>();

        /// <summary>
        /// Construtor da classe sem impressora, a impressao fica desabilitada
        /// </summary>
        public GeraImpressao(DatabaseConnection adb, bool fechamento = false)
        {
            // With imprime false, the text is still composed (Fechamento's out list,
            // textoImpressao) but the null driver is never reached.
            db = adb;
            imprime = false;
        }

        /// <summary>
        /// Printing constructor: every print helper forwards to adll while imprime stays true.
        /// </summary>
        public GeraImpressao(DatabaseConnection adb, IDUAL adll, bool fechamento = false)
        {
            db = adb;
            dll = adll;
            imprime = true;
        }

        /// <summary>
        /// Always returns exactly two lines unless an exception occurs: first the point of sale,
        /// its identifier, the title and the origin code, then the origin description indented by
        /// eight spaces. Example: PontoVenda "PDV", IdentificadorPV 3, titulo "Mesa" and Codigo 7
        /// give "Origem: PDV 3 - Mesa 7".
        /// </summary>
        private List<string> getOrigem(PctOrigem Origem, string titulo)
        {
            List<string> origem = new List<string>();

            string linha = "Origem: " + Origem.PontoVenda + " " + Origem.IdentificadorPV.ToString() + " - " + titulo + " " + Origem.Codigo.ToString();
            origem.Add(linha);

            linha = new string(' ', 8) + Origem.Descricao;
            origem.Add(linha);

            return origem;
        }

        /// <summary>
        /// Formatar a exibição da quantidade do produto conforme a configuração enviada do DigitsQtde do parametro Geral
        /// </summary>
        /// <param name="qtde">Quantidade</param>
        /// <returns>Quantidade formatada</returns>
        private string GetQtdeFormatado(decimal qtde, int casasDecimais)
        {
            // Only 2 and 4 have their own patterns; any other count, including 0 or 3, gets three
            // decimals. So 1.5 prints as 1.50 with 2 and as 1.500 with 5, using the grouping and
            // decimal symbols of the current culture.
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
        /// Feeds numAvanco blank lines in one driver call, then cuts and optionally beeps. It
        /// returns false only when the feed reports a code other than 1 or an exception is thrown;
        /// the cut and beep results are kept in retorno but do not change the return value. A
        /// numAvanco of 0 or less skips the feed, and with imprime false the method sends nothing
        /// and returns true.
        /// </summary>
        public bool finalizaCupom(int numAvanco)
        {
            Draberix.Automacao.Dual.RetornoDual retorno = new Draberix.Automacao.Dual.RetornoDual();
            try
            {
                if (imprime)
                {
                    if (numAvanco > 0)
                    {
                        List<TextoDual> listTexto = new List<TextoDual>();
                        for (int i = 0; i < numAvanco; i++)
                        {
                            TextoDual Linha = new TextoDual();
                            Linha.Texto = "\n";
                            Linha.Tamanho = TamanhoTextoDual.Normal;
                            listTexto.Add(Linha);
                        }
                        // All feed lines go out in one ImprimeTexto call. A failure is reported
                        // once through ExibiErroGeraLogDual, and the method returns before the
                        // cut.
                        retorno = dll.ImprimeTexto(listTexto);
                        if (retorno.Retorno.Codigo != 1)
                        {
                            ExibiErroGeraLogDual(retorno, "ImprimeTexto");
                            return false;
                        }
                    }

                    retorno = dll.AcionaGuilhotina();

                    if (imprimeSinalSonoro)
                    {
                        retorno = dll.SinalSonoro();
                    }
                }
                return true;
            }
            catch (Exception)
            {

                // retorno holds the last driver result before the exception, or the empty one
                // created above if the first call threw.
                FNC.GravaLogInfo("Exceção ao executar comando Impressora Dual", retorno.Erros);
                return false;
            }
        }

        /// <summary>
        /// Sets the comanda header status. Unless somenteAuxiliar is true, it then moves the open
        /// items (status 1) to the same status and stores numPessoas on them through
        /// setStatusItensComanda. A failed header update logs a warning and returns false without
        /// touching the items; an exception returns false without logging.
        /// </summary>
        public bool setStatusComanda(int CodCmd, int Status, int numPessoas, bool somenteAuxiliar)
        {
            try
            {
                string SQL = " UPDATE CMTCOMANDAS SET STATUS = " + Status.ToString() + " WHERE CODCOMANDA = " + CodCmd.ToString();
                if (db.ToModify(SQL))
                    return somenteAuxiliar ? true : this.setStatusItensComanda(CodCmd, Status, numPessoas);

                FNC.GravaLogAviso("Erro na função setStatusComanda, gravação de status não realizada.");
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Repeats the item update while ToModify reports false, up to five attempts, and returns
        /// the last result. Only rows still at status 1 change, and those rows also receive
        /// numPessoas. An exception ends the attempts at once and returns false.
        /// </summary>
        public bool setStatusItensComanda(int codCmd, int Status, int numPessoas)
        {
            try
            {
                bool result = false;
                int tentativa = 0;
                do
                {
                    result = db.ToModify(" UPDATE CMTCOMANDAVDA SET STATUS = " + Status.ToString() + " , NRPESSOAS = " + numPessoas.ToString() + " WHERE CODCOMANDA = " + codCmd.ToString() + " AND STATUS = '1'");

                    tentativa++;
                    // The warning is written on the fifth attempt, inside the loop, just before
                    // the while condition stops it.
                    if (tentativa == 5)
                        FNC.GravaLogAviso("Erro na função setStatusItensComanda, gravação de status não realizada.");
                }
                while (!result && tentativa < 5);
                return result;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the person count to open items (status 1) only. The ToModify result is not
        /// checked, so the method returns true whenever no exception occurs.
        /// </summary>
        private bool gravaNumPessoas(int numPessoas, int codComanda)
        {
            try
            {
                string SQL = " UPDATE CMTCOMANDAVDA SET NRPESSOAS = " + numPessoas.ToString() + " WHERE CODCOMANDA = " + codComanda.ToString() + " AND STATUS = 1";
                db.ToModify(SQL);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Lists the distinct names of the sellers who launched items with status 1 or 3 on the
        /// comanda. The result is a "Vendedor:" label followed by one line per name, indented by
        /// ten spaces. No rows, or any exception, gives an empty list, which the caller skips.
        /// </summary>
        private List<string> getVendedores(int codComanda)
        {
            try
            {
                string SQL = " SELECT DISTINCT C.NOME FROM CDVENDEDORES V INNER JOIN CDCOLABORADORES C ON C.IDCDCOLABORADORES = V.IDCDCOLABORADORES INNER JOIN CMTCOMANDAVDA M ON M.CODVENDEDOR = V.CODVENDEDOR WHERE M.STATUS IN ('1','3') AND M.CODCOMANDA = " + codComanda.ToString();
                DataSet DsItensCmd = db.AsDataset(SQL, "COMANDA");
                if (DsItensCmd.Tables[0].Rows.Count > 0)
                {
                    List<string> vendedor = new List<string>();
                    vendedor.Add("Vendedor:");

                    for (int i = 0; i < DsItensCmd.Tables[0].Rows.Count; i++)
                    {
                        vendedor.Add("          " + DsItensCmd.Tables[0].Rows[i]["NOME"].AsString());
                    }
                    return vendedor;
                }
                return new List<string>();
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Prints the ticket header in stages. The caller's header lines and a separator go out
        /// first in one call; if that fails, the error is logged and nothing more is printed.
        /// Otherwise it prints the comanda title at extended size, then the observation, print time
        /// and origin, a separator, an optional delivery block and a blank line. A non-empty
        /// package title replaces the layout title for both the title line and the origin line.
        /// </summary>
        private void GerarCabecalho(PctOrigem aOrigem, string Titulo, PctImpressao oPacote, List<string> oCabecalho)
        {
            Draberix.Automacao.Dual.RetornoDual RetornoDual = new Draberix.Automacao.Dual.RetornoDual();
            List<string> cabecalho = new List<string>();

            if (oPacote.Titulo != "")
            {
                Titulo = oPacote.Titulo;
            }
            cabecalho.AddRange(oCabecalho);

            cabecalho.Add("========================================" + '\0');
            RetornoDual = Imprimir(cabecalho);

            if (RetornoDual.Retorno.Codigo != 1)
            {
                ExibiErroGeraLogDual(RetornoDual, "ImprimeTexto");
            }
            else
            {
                cabecalho.Clear();
                // The comanda number is zero-padded to six digits and the line is cut to 20
                // characters, the same width this class uses for extended item lines. Example:
                // "Mesa" and 123 give "Mesa: 000123" (12 characters); a long title loses its tail,
                // and the number is cut first.
                string cmd = ConvertType.ToString(Titulo + ": " + oPacote.Comanda.ToString().PadLeft(6, '0')).Truncate(20);

                RetornoDual = ImprimirExtendido(cmd);

                if (oPacote.Observacao != "")
                {
                    // The observation is placed between control characters 14 and 20 and sent in
                    // the same call as the time and origin lines.
                    cabecalho.Add(((char)14).ToString() + oPacote.Observacao + ((char)20).ToString());
                }

                // Uses this machine's clock; Fechamento instead asks the database connection for
                // its time.
                cabecalho.Add("Impressão: " + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));

                List<string> origemImpressao = getOrigem(aOrigem, Titulo);
                if (origemImpressao.Count > 0)
                {
                    cabecalho.AddRange(origemImpressao);
                }

                cabecalho.Add("========================================" + '\0');
                RetornoDual = Imprimir(cabecalho);


                //Tipo pedido
                string msg = null;
                // msg stays null unless a delivery date or time is set. Concatenation with +=
                // treats the null as empty, so a time alone gives " 14:30" with a leading space,
                // and a date alone gives the upper-case weekday abbreviation, a space and
                // dd/MM/yyyy.
                if (oPacote.dtEntrega != null)
                {
                    // The weekday name always comes from the pt-BR culture, whatever the machine
                    // culture is.
                    msg += oPacote.dtEntrega.Value.ToString("ddd", new CultureInfo("pt-BR")).ToUpper() + " ";
                    msg += oPacote.dtEntrega.Value.ToString("dd/MM/yyyy");
                }

                if (oPacote.hrEntrega != null)
                {
                    msg += " " + oPacote.hrEntrega.Value.ToString("HH:mm");
                }

                //imprimi a linha apenas se tiver mensagem a ser exibida
                if (msg != null)
                {
                    // The label line falls back to "Data de Entrega: " when the package has no
                    // delivery type; both lines print at extended size.
                    RetornoDual = ImprimirExtendido(!string.IsNullOrEmpty(oPacote.tipoEntrega) ?
                                oPacote.tipoEntrega : "Data de Entrega: ");
                    RetornoDual = ImprimirExtendido(msg);

                    RetornoDual = Imprimir("========================================" + '\0');
                }

                // Only this final blank line's result is checked. The results of the title, header
                // and delivery lines before it are overwritten without a check.
                RetornoDual = Imprimir("" + '\0');
                if (RetornoDual.Retorno.Codigo != 1)
                {
                    ExibiErroGeraLogDual(RetornoDual, "ImprimeTexto");
                }
            }
        }

        /// <summary>
        /// Builds the whole sales footer as one list and sends it in a single Imprimir call. The
        /// list holds an optional centred password, the seller line, the caller's non-empty footer
        /// lines and a repeated title-and-comanda band. Paper feed and cut run only when that call
        /// returns code 1; otherwise the error is shown and logged.
        /// </summary>
        private void GerarRodapeVenda(string oVendedor, string Titulo, PctImpressao oPacote, List<string> oRodape, int oSalto)
        {
            Draberix.Automacao.Dual.RetornoDual RetornoDual = new Draberix.Automacao.Dual.RetornoDual();

            // A non-empty package title overrides the layout title in the band, as it does in
            // GerarCabecalho.
            if (oPacote.Titulo != "")
            {
                Titulo = oPacote.Titulo;
            }

            List<string> rodape = new List<string>();
            if (oPacote.senha != "")
            {
                string rSenha = "";
                // Passwords over 34 characters are cut to 34 and follow the label directly;
                // shorter ones get leading spaces to push them toward the middle. Example: a
                // 3-character password gives 20 - (3/2 + 6) = 20 - 7 = 13 spaces, so "SENHA:", 13
                // spaces and the password.
                if (oPacote.senha.Length > 34)
                    rSenha = oPacote.senha.Substring(0, 34);
                else
                    rSenha = rSenha.PadRight((20 - ((oPacote.senha.Length / 2) + 6)), ' ') + oPacote.senha;

                rodape.Add("SENHA:" + rSenha);
                rodape.Add("========================================");
            }

            rodape.Add(oVendedor + ": " + oPacote.CodVendedor.ToString() + " - " + oPacote.NomeVendedor);

            for (int i = 0; i < oRodape.Count; i++)
            {
                // Null and empty entries of the layout footer are dropped rather than printed as
                // blank lines.
                if (oRodape[i] != null && oRodape[i] != "")
                {
                    rodape.Add(oRodape[i]);
                }
            }
            rodape.Add("========================================");

            // The trailing " | " keeps the repetitions made by gerarLinhaAdicionalRodape visually
            // separated.
            string rodapeAdicional = Titulo + " " + oPacote.Comanda.ToString() + " | ";
            rodape.Add(gerarLinhaAdicionalRodape(rodapeAdicional));
            rodape.Add("========================================" + '\0');
            RetornoDual = Imprimir(rodape);

            if (RetornoDual.Retorno.Codigo != 1)
            {
                ExibiErroGeraLogDual(RetornoDual, "ImprimeTexto");
            }
            else
            {
                finalizaCupom(oSalto);
            }
        }

        /// <summary>
        /// Cancellation footer: the repeated title-and-comanda band, then a double rule as wide as
        /// the printer's normal font, then feed and cut if printing succeeded. The width is read
        /// from the global DUAL configuration, so that configuration must be loaded even when this
        /// instance does not print.
        /// </summary>
        private void GerarRodapeCancelamento(string Titulo, PctCancelamento oPacote, int oSalto)
        {
            Draberix.Automacao.Dual.RetornoDual RetornoDual = new Draberix.Automacao.Dual.RetornoDual();

            List<string> rodape = new List<string>();
            string rodapeAdicional = Titulo + " " + oPacote.Comanda.ToString() + " | ";
            rodape.Add(gerarLinhaAdicionalRodape(rodapeAdicional));
            rodape.Add(("").FillRL('=', bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal) + '\0');
            RetornoDual = Imprimir(rodape);

            if (RetornoDual.Retorno.Codigo != 1)
            {
                ExibiErroGeraLogDual(RetornoDual, "ImprimeTexto");
            }
            else
            {
                finalizaCupom(oSalto);
            }
        }

        /// <summary>
        /// Builds the bill-closing summary for comanda NrMesa from its items with status 1 or 3.
        /// When imprimirDual is true, it prints the summary in blocks: optional header, title,
        /// origin-and-items block, total line and closing block, then it feeds and cuts.
        /// lstFechamento receives the same lines that are printed; the footer lines and the "SEM
        /// ITENS" slip are added only when printing. listaSomenteAuxiliar reads the auxiliary item
        /// table. The method returns false on a checked printer error or any exception; otherwise
        /// it returns true, or finalizaCupom's result when printing.
        /// </summary>
        public bool Fechamento(LayoutFechamento oFechamento, ParamCouvertConsumacao parametros, out List<string> lstFechamento, bool imprimirDual, bool listaSomenteAuxiliar, bool paga_couvert,bool CalcTxVlrLiquido= false)
        {
            Draberix.Automacao.Dual.RetornoDual RetornoDual = new Draberix.Automacao.Dual.RetornoDual();
            lstFechamento = new List<string>();

            // imprimeDot is the line width in characters: the DUAL normal-font width when the POS
            // uses one, otherwise 48. A value above 32 selects extended-size title and total lines
            // and wider value columns; 32 or less uses bold and narrower columns.
            int imprimeDot = bsPdv.Pdv.UsaDual ? bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal : 48;
            // A dash rule imprimeDot characters wide, used as the separator throughout the
            // summary.
            string rodapeAdicional = ("").FillRL('-', imprimeDot);
            try
            {
                imprimeSinalSonoro = oFechamento.ImprimeSinalSonoro;
                // Selects the item table for every query below; the auxiliary table is used when
                // listaSomenteAuxiliar is true.
                string comanda = listaSomenteAuxiliar ? "CMTCOMANDAVDAAUX" : "CMTCOMANDAVDA";
                string lugarMesa = oFechamento.ExibeLugares ? "C.LUGARMESA, " : "";
                string SQL = null;
                // At this point SQL holds only a GROUP BY tail. It is appended to the oldest-date
                // subquery below and to the second SELECT of the default branch, before SQL is
                // overwritten with a full statement.
                if (oFechamento.ExibeLugares)
                {
                    SQL = " GROUP BY C.LUGARMESA, C.CODBARRA, P.DESCRNF, P.UNIDADE, P.PERCTAXA_SERV, C.PRECOVENDA, C.IDEMBALAGEM";
                }
                else
                {
                    SQL = " GROUP BY C.CODBARRA, P.DESCRNF, P.UNIDADE, P.PERCTAXA_SERV, C.PRECOVENDA, C.IDEMBALAGEM";
                }

                //Esta consulta identifica a data mais antiga de um item que será fraccionado (leva em conta apenas os itens da prod principal)
                string subqueryAux = " SELECT MIN(" + db.getDateTimeConcatenado("C.DATA", "C.HORA") + ") AS DTHR FROM " + comanda + " C "
                                   + " INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA "
                                   + " LEFT JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE "
                                   + " WHERE C.STATUS IN('1','3') "
                                   + " AND C.CODCOMANDA = " + oFechamento.Pacote.NrMesa.ToString()
                                   + " AND U.PERMFRACIONAR = 'S' "
                                   + SQL;

                // Runs the oldest-date query through db.SQL and quotes its text; every branch of
                // the switch then reassigns subqueryAux.
                string subquery = "'" + db.SQL(subqueryAux).ToString() + "'";

                switch (oFechamento.TipoImpressao)
                {
                    case enmTipoImpressao.Detalhado: //Caso cliente queira imprime cada ocorrencia do lançamento do item na comanda (isso pode gerar uma comanda muito grande para uma mesa que ficou aberta por muito tempo)
                        SQL = " SELECT " + lugarMesa
                            + " C.CODBARRA, P.DESCRNF AS DESCRICAO, P.UNIDADE, P.PERCTAXA_SERV, " +
                            " C.QTDE, C.PRECOVENDA, C.IDEMBALAGEM, C.VLRTOTAL, " + db.getDateTimeConcatenado("C.DATA", "C.HORA") + " AS DTHR, COL.NOME AS VENDEDOR " +
                            " FROM " + comanda + " C " +
                            " LEFT outer JOIN CDPRODUTOS P ON P.CODBARRA in " +
                                "(SELECT A.CODBARRA FROM CDPRODUTOS P " +
                                " INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA " +
                                " WHERE A.BARRA = C.CODBARRA " +
                                " UNION ALL " +
                                " SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA" + ")" +
                            " LEFT JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE " +
                            " LEFT JOIN CDVENDEDORES V ON V.CODVENDEDOR = C.CODVENDEDOR " +
                            " LEFT JOIN CDCOLABORADORES COL ON COL.IDCDCOLABORADORES = V.IDCDCOLABORADORES" +
                            " WHERE C.STATUS IN('1','3') " +
                            " AND C.CODCOMANDA = " + oFechamento.Pacote.NrMesa.ToString() +
                            " ORDER BY LUGARMESA, C.DATA, C.HORA, DESCRNF, CODBARRA, QTDE";
                        // subqueryAux becomes the same statement aimed at the auxiliary table.
                        // When listaSomenteAuxiliar is true, SQL already reads CMTCOMANDAVDAAUX;
                        // otherwise the table name is swapped.
                        subqueryAux = listaSomenteAuxiliar ? SQL : SQL.Replace("CMTCOMANDAVDA", "CMTCOMANDAVDAAUX");
                        break;
                    // Resumido lists every launch row like Detalhado, but without the seller join,
                    // and orders by place, description, barcode and quantity instead of by launch
                    // time.
                    case enmTipoImpressao.Resumido:
                        SQL = " SELECT " + lugarMesa
                            + " C.CODBARRA, P.DESCRNF AS DESCRICAO, P.UNIDADE, P.PERCTAXA_SERV, " +
                            " C.QTDE, C.PRECOVENDA, C.VLRTOTAL, C.IDEMBALAGEM, " + db.getDateTimeConcatenado("C.DATA", "C.HORA") + " AS DTHR " +
                            " FROM " + comanda + " C " +
                            " LEFT outer JOIN CDPRODUTOS P ON P.CODBARRA in " +
                                "(SELECT A.CODBARRA FROM CDPRODUTOS P " +
                                " INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA " +
                                " WHERE A.BARRA = C.CODBARRA " +
                                " UNION ALL " +
                                " SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA" + ")" +
                            " LEFT JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE " +
                            " WHERE C.STATUS IN('1','3') " +
                            " AND C.CODCOMANDA = " + oFechamento.Pacote.NrMesa.ToString() +
                            " ORDER BY LUGARMESA, DESCRNF, CODBARRA, QTDE";
                        subqueryAux = listaSomenteAuxiliar ? SQL : SQL.Replace("CMTCOMANDAVDA", "CMTCOMANDAVDAAUX");
                        break;
                    default: //Sinteticamente é a maneira antiga (de longa data) de imprimir o fechamento da comanda, os itens que eram fraccionados permanecem na lista sem ter suas quantidades somadas, os itens NÃO fraccionados são somados
                        // Units that allow fractions (PERMFRACIONAR = 'S') come one row per
                        // launch. The 'N' half is summed per barcode, price and package (and per
                        // place when places are shown), keeping the earliest launch as DTHR. Both
                        // halves select the same columns in the same order, as UNION ALL requires.
                        // Because both filter on U.PERMFRACIONAR, a product whose unit row is
                        // missing, or has another value, appears in neither half.
                        SQL = " SELECT " + lugarMesa
                            + " C.CODBARRA, P.DESCRNF AS DESCRICAO, P.UNIDADE, P.PERCTAXA_SERV, " +
                            " C.QTDE, C.PRECOVENDA, C.IDEMBALAGEM, C.VLRTOTAL, " + db.getDateTimeConcatenado("C.DATA", "C.HORA") + " AS DTHR " +
                            " FROM " + comanda + " C " +
                            " LEFT outer JOIN CDPRODUTOS P ON P.CODBARRA in " +
                            "(SELECT A.CODBARRA FROM CDPRODUTOS P " +
                            " INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA " +
                            " WHERE A.BARRA = C.CODBARRA " +
                            " UNION ALL " +
                            " SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA" + ")" +
                            " LEFT JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE " +
                            " WHERE C.STATUS IN('1','3') " +
                            " AND C.CODCOMANDA = " + oFechamento.Pacote.NrMesa.ToString() +
                            " AND U.PERMFRACIONAR = 'S' " +

                            " UNION ALL " +

                            " SELECT " + lugarMesa
                            + " C.CODBARRA, P.DESCRNF AS DESCRICAO, P.UNIDADE, P.PERCTAXA_SERV, " +
                            " SUM(C.QTDE) AS QTDE, C.PRECOVENDA,C.IDEMBALAGEM, SUM(C.VLRTOTAL) AS VLRTOTAL, " +
                            " MIN(" + db.getDateTimeConcatenado("C.DATA", "C.HORA") + ") AS DTHR " +
                            " FROM " + comanda + " C " +
                            " LEFT outer JOIN CDPRODUTOS P ON P.CODBARRA in " +
                      "(SELECT A.CODBARRA FROM CDPRODUTOS P " +
                            " INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA " +
                            " WHERE A.BARRA = C.CODBARRA " +
                            " UNION ALL " +
                            " SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA" + ")" +
                            " LEFT JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE " +
                            " WHERE C.STATUS IN('1','3') " +
                            " AND C.CODCOMANDA = " + oFechamento.Pacote.NrMesa.ToString() +
                            " AND U.PERMFRACIONAR = 'N' " +
                            SQL +
                            " ORDER BY " + (oFechamento.ExibeLugares ? "LUGARMESA, " : "") + "DESCRNF, CODBARRA, QTDE";
                        subqueryAux = listaSomenteAuxiliar ? SQL : SQL.Replace("CMTCOMANDAVDA", "CMTCOMANDAVDAAUX");
                        break;
                }


                DataSet DsItensCmd = db.AsDataset(SQL, "COMANDA");
                DataSet DsItensCmdAux = db.AsDataset(subqueryAux, "COMANDAAUX");


                // Proceeds when items exist, or when a consumption or cover product is configured,
                // since those can add a synthetic line to an empty comanda. When neither holds,
                // nothing is printed and the method returns true with an empty list.
                if (((DsItensCmd.Tables.Count != 0) && (DsItensCmd.Tables[0].Rows.Count > 0)) ||
                    (parametros.produtoConsumacao != null || parametros.produtoCouvert != null))
                {
                    List<string> cabecalho = new List<string>();

                    // The fiscal header text, when present, is framed between two dash rules.
                    if (!string.IsNullOrEmpty(oFechamento.CabecalhoNF.Trim()))
                    {
                        cabecalho.Add(rodapeAdicional);
                        cabecalho.Add(oFechamento.CabecalhoNF);
                        cabecalho.Add(rodapeAdicional);
                    }

                    // A printer error here returns false before anything else prints, with
                    // lstFechamento still empty.
                    if (imprimirDual)
                    {
                        if (cabecalho.Count > 0)
                        {
                            RetornoDual = Imprimir(cabecalho);
                            if (RetornoDual.Retorno.Codigo != 1)
                            {
                                ExibiErroGeraLogDual(RetornoDual, "ImprimeTexto");
                                return false;
                            }
                        }
                    }
                    lstFechamento.AddRange(cabecalho);

                    // The title is the layout caption plus the comanda number padded to six
                    // digits; caption "Mesa" and 42 give "Mesa 000042". Its print result is not
                    // checked.
                    string tituloComanda = oFechamento.TituloCabecalho + " " + oFechamento.Pacote.NrMesa.ToString("000000");

                    if (imprimirDual)
                    {
                        if (imprimeDot > 32)
                        {
                            RetornoDual = ImprimirExtendido(tituloComanda);
                        }
                        else
                        {
                            RetornoDual = ImprimirNegrito(tituloComanda);
                        }
                    }
                    lstFechamento.Add(tituloComanda);

                    List<string> OrigemNF = new List<string>();
                    OrigemNF.Add(rodapeAdicional);
                    // Origin lines are built with the layout caption, not with the package title
                    // used by GerarCabecalho.
                    List<string> NF = getOrigem(oFechamento.Pacote.Origem, oFechamento.TituloCabecalho);
                    if (NF.Count > 0)
                    {
                        OrigemNF.AddRange(NF);
                    }

                    List<string> Emissao = new List<string>();
                    //Acrescentado GetDate que retorna a data do Servidor e passa a ser para exibir
                    Emissao.Add("Emissao: " + db.DateTimeServer().ToString("dd/MM/yyyy HH:mm:ss"));

                    // Marks summaries built from the auxiliary table.
                    if (listaSomenteAuxiliar)
                    {
                        Emissao.Add("Aux / Rodízio");
                    }

                    OrigemNF.AddRange(Emissao);

                    //Consulta e exibe o nome do cliente caso algum nome tenha sido vinculado a comanda
                    string nomeCliente = GetNomeClienteVinculadoComanda(oFechamento.Pacote.NrMesa);

                    // A client line, padded on the right to the full width, is added only when the
                    // lookup returns non-blank text.
                    if (!string.IsNullOrWhiteSpace(nomeCliente))
                    {
                        string nomeClienteVinculado = "Cliente: " + nomeCliente;

                        OrigemNF.Add(Convert.ToString(nomeClienteVinculado.FillToRight(' ', imprimeDot)));
                        OrigemNF.Add(rodapeAdicional);
                    }

                    // The seller of the current PDV sale is read from global state and printed
                    // whenever its name is not empty.
                    if (bsPdv.VendaPdv.Vendedor.Nome != string.Empty)
                    {
                        OrigemNF.Add(bsPdv.VendaPdv.Vendedor.Nome);
                        OrigemNF.Add(rodapeAdicional);
                    }

                    // Skipped for Detalhado because that style prints the seller under each item
                    // line.
                    if (oFechamento.TipoImpressao != enmTipoImpressao.Detalhado)
                    {
                        List<string> vendedor = getVendedores(oFechamento.Pacote.NrMesa);
                        if (vendedor.Count > 0)
                        {
                            OrigemNF.AddRange(vendedor);
                        }
                    }

                    // Place mode prints its own, wider column header at each change of place
                    // instead of this one.
                    if (!oFechamento.ExibeLugares)
                    {
                        OrigemNF.Add(rodapeAdicional);
                        OrigemNF.Add("Produto   Qtde  Vlr. Un.   Valor");
                        OrigemNF.Add(rodapeAdicional);
                    }

                    // Two sums over the raw query rows. vlrComanda takes every row;
                    // vlrComandaSemCouvert leaves out rows whose barcode is the configured
                    // consumption or cover product. The second is the base given to the
                    // cover/consumption calculation, so such rows already launched do not count
                    // toward it.
                    decimal vlrComanda = 0;
                    decimal vlrComandaSemCouvert = 0;
                    if (DsItensCmd.Tables.Count > 0)
                    {

                        if (DsItensCmd.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in DsItensCmd.Tables[0].Rows)
                            {
                                string codBarraItem = ConvertType.ToString(row["CODBARRA"]);

                                bool consideraItemCouvert = true;
                                bool consideraItemConsumacao = true;

                                if (parametros.produtoConsumacao != null)
                                    consideraItemConsumacao = parametros.produtoConsumacao.CodBarra != codBarraItem;

                                if (parametros.produtoCouvert != null)
                                    consideraItemCouvert = parametros.produtoCouvert.CodBarra != codBarraItem;

                                if (consideraItemCouvert && consideraItemConsumacao)
                                    vlrComandaSemCouvert += ConvertType.ToDecimal(row["VLRTOTAL"]);

                                vlrComanda += ConvertType.ToDecimal(row["VLRTOTAL"]);
                            }
                        }
                    }

                    ComandaBO comandaBO = new ComandaBO(bsPdv.dbLegacyComanda, bsPdv.par);
                    var valoresComanda = new mdValoresCalculo(parametros.usaConsumacao,parametros.incluiCouvert, oFechamento.Pacote.NrMesa, vlrComandaSemCouvert);
                    // The two calculated values read below come back on valoresComanda after this
                    // call.
                    comandaBO.calcularConsumacaoCouvert(valoresComanda);

                    // Consumption is inserted first and cover second, both at row 0, so the cover
                    // line ends up printed above the consumption line. Each adds its value to
                    // vlrComanda. The cover line also requires paga_couvert; the consumption line
                    // does not.
                    if (valoresComanda.vlrConsumacaoCalculado > 0)
                    {
                        vlrComanda = AdicionaLinhaConsumacao(parametros, DsItensCmd, valoresComanda, vlrComanda);
                    }

                    if (valoresComanda.vlrCouvertCalculado > 0 && paga_couvert)
                    {
                        vlrComanda = AdicionaLinhaCouvert(parametros, DsItensCmd, valoresComanda, vlrComanda);
                    }

                    // vlrTxServ is the whole bill's service charge. vlrParcial, vlrMesa and
                    // vlrServ are per-place running totals, reset after each place's subtotal, and
                    // descLugar sums the per-place discounts printed so far.
                    decimal vlrTxServ = 0;
                    // Starts at now and drops to the earliest DTHR seen; synthetic lines carry
                    // now, so they never move it.
                    DateTime dataHoraItemAntigo = DateTime.Now;
                    string lugarAtual = "";
                    decimal vlrParcial = 0;
                    decimal vlrMesa = 0, vlrServ = 0;
                    decimal descLugar = 0;
                    decimal vlrDesconto = oFechamento.Pacote.VlrDesconto;
                    decimal percDesconto = oFechamento.Pacote.PercDesconto;

                  
                    // Rows now include any synthetic consumption or cover line, so this holds
                    // whenever one was added even if the comanda had no items.
                    if (DsItensCmd.Tables.Count > 0 && DsItensCmd.Tables[0].Rows.Count > 0)
                    {
                        int controlePosLugar = 0;
                        foreach (DataRow row in DsItensCmd.Tables[0].Rows)
                        {
                            // Incremented before use, so inside the loop it is the index of the
                            // next row, which place mode reads ahead.
                            controlePosLugar++;
                            try
                            {
                                DateTime DTHR = ConvertType.ToDateTime(row["DTHR"]);
                                if (DTHR < dataHoraItemAntigo)
                                {
                                    dataHoraItemAntigo = DTHR;
                                }
                            }
                            catch
                            {
                                // A DTHR that cannot be converted resets the earliest time to now,
                                // discarding any earlier minimum.
                                dataHoraItemAntigo = DateTime.Now;
                            }
                            // The service charge skips the consumption and cover products.
                            // Example: VLRTOTAL 50, PERCTAXA_SERV 10 and percDesconto 10. With
                            // CalcTxVlrLiquido the base is 50 - 5 = 45 and the charge 4.50;
                            // without it, the charge is 5.00. The sum is rounded to two places
                            // only when printed.
                            if ((parametros.produtoConsumacao.IsNull() || (row["CODBARRA"].ToString() != parametros.produtoConsumacao.CodBarra))
                                && (parametros.produtoCouvert.IsNull() || (row["CODBARRA"].ToString() != parametros.produtoCouvert.CodBarra)))
                            {
                                //Calcula Valor da Taxa de Serviço
                                decimal vlrTotalCalculoServico = CalcTxVlrLiquido ?
                                        ConvertType.ToDecimal(row["VLRTOTAL"]) - ((ConvertType.ToDecimal(row["VLRTOTAL"]) * percDesconto) / 100) : ConvertType.ToDecimal(row["VLRTOTAL"]);
                                vlrTxServ += ((vlrTotalCalculoServico * ConvertType.ToDecimal(row["PERCTAXA_SERV"])) / 100);
                            }

                            // Flat list line: description padded to 13, then quantity, unit price
                            // and total, each preceded by a space and padded to 6, 9 and 9, for 13
                            // + 7 + 10 + 10 = 40 columns.
                            if (!oFechamento.ExibeLugares)
                            {
                                string cDESCRICAO = ConvertType.ToString(row["DESCRICAO"]).FillToRight(' ', 13);
                                string QTDE = ConvertType.ToString(" " + (ConvertType.ToDecimal(row["QTDE"]).ToString()).FillToLeft(' ', 6));
                                string PRECOVENDA = ConvertType.ToString(" " + ConvertType.ToDecimal(row["PRECOVENDA"]).ToString("#,##0.00").FillToLeft(' ', 9));
                                string VLRTOTAL = ConvertType.ToString(" " + ConvertType.ToDecimal(row["VLRTOTAL"]).ToString("#,##0.00").FillToLeft(' ', 9));

                                OrigemNF.Add(cDESCRICAO + QTDE + PRECOVENDA + VLRTOTAL);
                                // Detalhado adds a second line with the launch time and the seller
                                // name padded to 19.
                                if (oFechamento.TipoImpressao == enmTipoImpressao.Detalhado)
                                {
                                    string horaLanc = "  " + "Hr: " + ConvertType.ToDateTime(row["DTHR"]).ToString("HH:mm:ss");
                                    string vend = ConvertType.ToString(" " + "Vend: " + ConvertType.ToString(row["VENDEDOR"]).FillToLeft(' ', 19));
                                    OrigemNF.Add(horaLanc + vend);
                                }
                            }
                            else
                            {
                                // Place mode: rows arrive ordered by LUGARMESA, so a change of
                                // value starts a new section with its own header. Any error inside
                                // a row is swallowed, and that row's lines may be incomplete.
                                try
                                {
                                    string lugarMesaFormated = ConvertType.ToString(ConvertType.ToString(row["LUGARMESA"]));

                                    if (lugarAtual != lugarMesaFormated)
                                    {
                                        // An empty place value is shown as "(Não Definido)".
                                        string lmesa = lugarMesaFormated.ToString() == "" ? "(Não Definido)" : lugarMesaFormated.ToString();
                                        OrigemNF.Add(rodapeAdicional);
                                        OrigemNF.Add("Lugar : " + lmesa);
                                        OrigemNF.Add(rodapeAdicional);

                                        OrigemNF.Add("Produto         Qtde  Vlr. Un.     Valor");
                                        OrigemNF.Add(rodapeAdicional);
                                    }
                                    lugarAtual = lugarMesaFormated;

                                    string cDESCRICAO = ConvertType.ToString(ConvertType.ToString(row["DESCRICAO"]).FillToRight(' ', 13));
                                    string QTDE = ConvertType.ToString(" " + ConvertType.ToDecimal(row["QTDE"]).ToString().FillToLeft(' ', 6));
                                    string PRECOVENDA = ConvertType.ToString(" " + ConvertType.ToDecimal(row["PRECOVENDA"]).ToString("#,##0.00").FillToLeft(' ', 9));
                                    string VLRTOTAL = ConvertType.ToString(" " + ConvertType.ToDecimal(row["VLRTOTAL"]).ToString("#,##0.00").FillToLeft(' ', 9));


                                    OrigemNF.Add(cDESCRICAO + QTDE + PRECOVENDA + VLRTOTAL);
                                    if (oFechamento.TipoImpressao == enmTipoImpressao.Detalhado)
                                    {
                                        string horaLanc = "  " + "Hr: " + ConvertType.ToDateTime(row["DTHR"]).ToString("HH:mm:ss");
                                        string vend = ConvertType.ToString(" " + "Vend: " + ConvertType.ToString(row["VENDEDOR"]).ToString().FillToLeft(' ', 19));
                                        OrigemNF.Add(horaLanc + vend);
                                    }

                                    // vlrParcial takes every row of the place; vlrMesa and vlrServ
                                    // skip the consumption and cover products. The place discount
                                    // is therefore computed on vlrMesa, while the subtotal shows
                                    // vlrParcial.
                                    vlrParcial += ConvertType.ToDecimal(row["VLRTOTAL"]);

                                    if ((parametros.produtoConsumacao.IsNull() || (row["CODBARRA"].ToString() != parametros.produtoConsumacao.CodBarra))
                                    && (parametros.produtoCouvert.IsNull() || (row["CODBARRA"].ToString() != parametros.produtoCouvert.CodBarra)))
                                    {
                                        vlrMesa += ConvertType.ToDecimal(row["VLRTOTAL"]);
                                    }

                                    if ((parametros.produtoConsumacao.IsNull() || (row["CODBARRA"].ToString() != parametros.produtoConsumacao.CodBarra))
                                        && (parametros.produtoCouvert.IsNull() || (row["CODBARRA"].ToString() != parametros.produtoCouvert.CodBarra)))
                                    {
                                        decimal vlrTotalCalculoServico = CalcTxVlrLiquido ?
                                        ConvertType.ToDecimal(row["VLRTOTAL"]) - ((ConvertType.ToDecimal(row["VLRTOTAL"]) * percDesconto) / 100) : ConvertType.ToDecimal(row["VLRTOTAL"]);
                                        vlrServ += ((vlrTotalCalculoServico * ConvertType.ToDecimal(row["PERCTAXA_SERV"])) / 100);
                                    }

                                    //Verificar se a próxima linha é diferente
                                    bool lancarLinha = true;
                                    // Reading Rows[controlePosLugar] looks at the following row.
                                    // The subtotal is held back while the next row has the same
                                    // place and the current row is not the last. On the last row
                                    // the index is past the end, the lookup throws, and the catch
                                    // forces the subtotal.
                                    bool lugarZerado = false;
                                    try
                                    {
                                        var oRemainderOf = row.Table.Rows[controlePosLugar];
                                        string proximaLinhaLugarMesa = ConvertType.ToString(ConvertType.ToString(oRemainderOf["LUGARMESA"]));
                                        if (proximaLinhaLugarMesa == lugarAtual && (controlePosLugar - 1) != (DsItensCmd.Tables[0].Rows.Count - 1))
                                        {
                                            lancarLinha = false;
                                        }

                                        // lugarZerado marks that the next row has no place; it
                                        // only affects the discount balancing below.
                                        if (proximaLinhaLugarMesa == "")
                                        {
                                            lugarZerado = true;
                                        }
                                    }
                                    catch
                                    {
                                        //Último item ou erro, imprime o total
                                        lancarLinha = true;
                                    }

                                    if (lancarLinha)
                                    {
                                        //Imprimir Descontos , Subtotal e total no lugar
                                        decimal descontoPorLugar = new decimal();

                                        //Desconto por lugar
                                        if (percDesconto != 0)
                                        {
                                            // The place discount is percDesconto of vlrMesa; 10 %
                                            // on 30.00 gives 3.00, which is also added to
                                            // descLugar.
                                            descontoPorLugar = ((vlrMesa * percDesconto) / 100);

                                            descLugar += descontoPorLugar;


                                            //forcar uma diferença caso tenha ficado o desconto total e os descontos por lugar com uma diferença
                                            if (lugarZerado)
                                            {
                                                // The gap between the comanda discount and all place
                                                // discounts so far (this one included) is added to
                                                // this place. With vlrDesconto 10.00 and descLugar
                                                // 9.98, 0.02 is added here, and descLugar itself is
                                                // not updated.
                                                decimal vlrRestanteDesconto = vlrDesconto - descLugar;
                                                descontoPorLugar = descontoPorLugar + vlrRestanteDesconto;
                                            }
                                        }

                                        OrigemNF.Add(((char)20).ToString());
                                        OrigemNF.Add("SubTotal p/ lugar: R$ " + ConvertType.ToString(vlrParcial.ToString("#,##0.00").FillToLeft(' ', 18)));

                                        if (descontoPorLugar != 0)
                                        {
                                            OrigemNF.Add("Desconto p/ lugar: R$ " + ConvertType.ToString(descontoPorLugar.ToString("#,##0.00").FillToLeft(' ', 18)));
                                        }

                                        // The place total is subtotal minus place discount plus
                                        // the rounded place service charge. Example: 30.00 - 3.00
                                        // + 2.70 = 29.70, where 2.70 is 10 % of the net 27.00 when
                                        // CalcTxVlrLiquido is set.
                                        vlrServ = Math.Round(vlrServ, 2);
                                        string msgTaxa = oFechamento.TextoTaxaServico == "" ? "Tx. Servico p/ lugar: R$" : oFechamento.TextoTaxaServico;
                                        msgTaxa = ConvertType.ToString(msgTaxa.FillToRight(' ', 25));

                                        OrigemNF.Add(msgTaxa + ConvertType.ToString(vlrServ.ToString("#,##0.00").FillToLeft(' ', 15)));
                                        decimal vlrTotalLugar = vlrParcial - descontoPorLugar + vlrServ;
                                        OrigemNF.Add("Total lugar: R$ " + ConvertType.ToString(vlrTotalLugar.ToString("#,##0.00").FillToLeft(' ', 24)));

                                        OrigemNF.Add(new string(' ', 20));
                                        // Resetting the running values makes the next place start
                                        // from zero.
                                        vlrParcial = 0;
                                        vlrMesa = 0;
                                        vlrServ = 0;
                                        descontoPorLugar = 0;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        OrigemNF.Add(rodapeAdicional);
                        // The subtotal is vlrComanda, which includes any synthetic consumption and
                        // cover lines. The value column is 29 wide when imprimeDot exceeds 32,
                        // otherwise 21.
                        OrigemNF.Add("Subtotal : " + ConvertType.ToString(vlrComanda.ToString("#,##0.00").FillToLeft(' ', imprimeDot > 32 ? 29 : 21)));

                        if (vlrTxServ != 0)
                        {
                            // Rounded to two places here, and the rounded value is the one that
                            // enters the total below.
                            vlrTxServ = Math.Round(vlrTxServ, 2);
                            string msgSrv = oFechamento.TextoTaxaServico == "" ? "Tx. Servico opcional" : oFechamento.TextoTaxaServico;
                            msgSrv = ConvertType.ToString(msgSrv).FillToRight(' ', imprimeDot > 32 ? 25 : 18);
                            OrigemNF.Add(msgSrv + ConvertType.ToString(("+ " + vlrTxServ.ToString("#,##0.00")).FillToLeft(' ', 15)));
                        }
                        // vlrDesconto is the package amount. The percentage was used only for
                        // per-place discounts and for the net service base.
                        if (vlrDesconto != 0)
                        {
                            OrigemNF.Add("Desconto : " + ConvertType.ToString(("- " + vlrDesconto.ToString("#,##0.00")).FillToLeft(' ', imprimeDot > 32 ? 29 : 21)));
                        }


                        // Adds up the partial payments already recorded for this comanda with
                        // status 1. SUM without grouping yields one row, and isnull turns an empty
                        // set into 0.
                        var SQLBaixaParcial = "	Select	" +
                                            "	isnull(sum(vlrformapgto), 0) as ValorBaixa " +
                                            "	from	" +
                                            "	cmtcomandavda_formapgto_parcial	" +
                                            "	where	" +
                                            "	status = 1 " +
                                            "	and		" +
                                            "	codcomanda = " + oFechamento.Pacote.NrMesa.ToString();
                        var DsItensBaixaParcial = db.AsDataset(SQLBaixaParcial);
                        decimal vlrBaixa = 0.00M;
                        if (DsItensBaixaParcial.Tables[0].Rows.Count > 0)
                        {
                            vlrBaixa = ConvertType.ToDecimal(DsItensBaixaParcial.Tables[0].Rows[0]["ValorBaixa"].AsString());
                        }


                        // Partial payments are printed as a deduction and subtracted from the
                        // total below.
                        if (vlrBaixa > 0)
                        {
                            var smsgDescontoParcial = "- " + vlrBaixa.ToString("#,##0.00");
                            OrigemNF.Add("Baixa Parcial : " + ConvertType.ToString(smsgDescontoParcial.FillToLeft(' ', imprimeDot > 32 ? 24 : 18)));
                        }

                        OrigemNF.Add(rodapeAdicional);

                        if (imprimirDual)
                        {
                            if (OrigemNF.Count > 0)
                            {
                                // First printed block, from the origin lines to the
                                // partial-payment line, in one call. A failure returns false
                                // before the total prints.
                                RetornoDual = Imprimir(OrigemNF);
                                if (RetornoDual.Retorno.Codigo != 1)
                                {
                                    ExibiErroGeraLogDual(RetornoDual, "ImprimeTexto");
                                    return false;
                                }
                            }
                        }
                        lstFechamento.AddRange(OrigemNF);
                        // OrigemNF is emptied and reused for the closing block.
                        OrigemNF.Clear();

                        // Example: items 100.00, discount 10.00, service 9.00 and partial payments
                        // 20.00 give 100 - 10 + 9 - 20 = 79.00.
                        decimal vlrTotal = vlrComanda - vlrDesconto + vlrTxServ - vlrBaixa;
                        string cTotal = "";

                        //Epson: largura diferente para o total no cupom impresso
                        if (bsPdv.Pdv.MarcaDual == "EPSON" || bsPdv.Pdv.MarcaDual == "EPSONV")
                        {
                            // For the two brand values checked, the amount column is 12 wide;
                            // other printers use 14 when imprimeDot exceeds 32, otherwise 24.
                            cTotal = "Total : " + ConvertType.ToString(vlrTotal.ToString("#,##0.00").FillToLeft(' ', 12));
                        }
                        else
                        {
                            cTotal = "Total : " + ConvertType.ToString(vlrTotal.ToString("#,##0.00").FillToLeft(' ', imprimeDot > 32 ? 14 : 24));
                        }

                        if (imprimirDual)
                        {
                            if (cTotal != "")
                            {
                                // The total goes out alone, at extended size on wide printers or
                                // in bold otherwise. A failed call returns false before the
                                // closing block.
                                if (imprimeDot > 32)
                                {
                                    RetornoDual = ImprimirExtendido(cTotal);
                                }
                                else
                                {
                                    RetornoDual = ImprimirNegrito(cTotal);
                                }
                                if (RetornoDual.Retorno.Codigo != 1)
                                {
                                    ExibiErroGeraLogDual(RetornoDual, "ImprimeTexto");
                                    return false;
                                }
                            }
                        }
                        lstFechamento.Add(cTotal);

                        // A blank line opens the closing block.
                        OrigemNF.Add("");

                        List<string> detalheMesaFechamento = new List<string>();
                        // Per-person lines appear only for a non-zero comanda number outside place
                        // mode. The division is skipped when the person count is 0; 79.00 over 2
                        // people gives 39.50.
                        if (oFechamento.Pacote.NrMesa != 0 && !oFechamento.ExibeLugares)
                        {
                            detalheMesaFechamento.Add("Nr de pessoas     : " + oFechamento.Pacote.NrPessoas.ToString());
                            if (oFechamento.Pacote.NrPessoas != 0)
                                detalheMesaFechamento.Add("Vlr por pessoa    : " + (vlrTotal / oFechamento.Pacote.NrPessoas).ToString("#,##0.00"));
                        }
                        // Time of day of the earliest launch. With only synthetic rows, or
                        // unconvertible times, this is the print time.
                        detalheMesaFechamento.Add("Primeiro pedido   : " + dataHoraItemAntigo.ToString("HH:mm"));
                        try
                        {
                            // Elapsed time is built from the Hours and Minutes components without
                            // zero padding: 1 h 5 min prints as 1:5, and whole days are not
                            // included.
                            string tempoDePermanencia = (DateTime.Now - dataHoraItemAntigo).Hours.ToString() + ":" + (DateTime.Now - dataHoraItemAntigo).Minutes.ToString();
                            detalheMesaFechamento.Add("Tempo de perm.    : " + tempoDePermanencia);
                        }
                        catch
                        {
                            detalheMesaFechamento.Add("Tempo de perm.    : ");
                        }

                        OrigemNF.AddRange(detalheMesaFechamento);

                        if (oFechamento.Observacao != "" && oFechamento.Observacao != null)
                        {
                            OrigemNF.Add(rodapeAdicional);
                            OrigemNF.Add(oFechamento.Observacao);
                        }

                        // The layout footer, a starred notice and a closing band, each filled to
                        // imprimeDot, are added only when printing, so a list built without
                        // printing lacks them.
                        if (imprimirDual)
                        {
                            OrigemNF.Add(rodapeAdicional);

                            OrigemNF.Add(oFechamento.RodapeNF);

                            OrigemNF.Add(ConvertType.ToString(" NAO E DOCUMENTO FISCAL ").FillRL('*', imprimeDot));

                            OrigemNF.Add("DRABERIX - www.draberix.example".FillRL('=', imprimeDot));
                        }

                        if (imprimirDual)
                        {
                            if (OrigemNF.Count > 0)
                            {
                                RetornoDual = Imprimir(OrigemNF);
                                if (RetornoDual.Retorno.Codigo != 1)
                                {
                                    ExibiErroGeraLogDual(RetornoDual, "ImprimeTexto");
                                    return false;
                                }
                            }
                        }
                        lstFechamento.AddRange(OrigemNF);
                        // When printing, the result is finalizaCupom's: feed, cut and optional
                        // beep. Without printing, execution falls through to return true.
                        if (imprimirDual)
                            return finalizaCupom(oFechamento.NumAvanco);
                    }
                    else
                    {
                        // Reached when the dataset has no rows and no synthetic line was added.
                        // The header and title are already printed and listed at this point; "SEM
                        // ITENS" is added and printed only when printing.
                        if (imprimirDual)
                        {
                            lstFechamento.AddRange(new List<string> { "SEM ITENS" });

                            RetornoDual = Imprimir(new List<string> { "SEM ITENS" });
                            return finalizaCupom(oFechamento.NumAvanco);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private string GetNomeClienteVinculadoComanda(int comanda)
        {
            // Takes the first client linked to the comanda, preferring FANTASIA and falling back
            // to RAZAOSOCIAL through isnull. The caller treats a blank result as no client.
            string queryRetornaNomeCliente = string.Format("SELECT top 1 isnull(FANTASIA, RAZAOSOCIAL) FROM CDCLIENTES WHERE CODCOMANDA = {0}", comanda);
            string nomeClienteBanco = db.SQL(queryRetornaNomeCliente).ToString();
            return nomeClienteBanco;
        }

        /// <summary>
        /// Inserts a synthetic cover line at the top of the item table and adds its value to the
        /// running total, provided the cover product has a barcode. Each column is set only if the
        /// query produced it: LUGARMESA exists only in place mode, and VENDEDOR, present only in
        /// Detalhado, is left unset. Quantity is one, and both unit price and total are the
        /// calculated cover value. Returns vlrComanda unchanged when no cover product is
        /// configured.
        /// </summary>
        private static decimal AdicionaLinhaCouvert(ParamCouvertConsumacao parametros, DataSet dsComanda, mdValoresCalculo valoresComanda, decimal vlrComanda)
        {
            if (parametros.produtoCouvert != null && (!string.IsNullOrEmpty(parametros.produtoCouvert.CodBarra)))
            {
                DataTable table = dsComanda.Tables[0];
                DataRow dr = table.NewRow();

                if (table.Columns["CODBARRA"] != null) dr["CODBARRA"] = parametros.produtoCouvert.CodBarra;
                if (table.Columns["DESCRICAO"] != null) dr["DESCRICAO"] = parametros.produtoCouvert.DescricaoPDV;
                if (table.Columns["UNIDADE"] != null) dr["UNIDADE"] = parametros.produtoCouvert.Unidade;
                if (table.Columns["PERCTAXA_SERV"] != null) dr["PERCTAXA_SERV"] = parametros.produtoCouvert.TaxaServ.Percent;
                if (table.Columns["QTDE"] != null) dr["QTDE"] = "1,000";
                if (table.Columns["PRECOVENDA"] != null) dr["PRECOVENDA"] = valoresComanda.vlrCouvertCalculado;
                if (table.Columns["VLRTOTAL"] != null) dr["VLRTOTAL"] = valoresComanda.vlrCouvertCalculado;
                if (table.Columns["IDEMBALAGEM"] != null) dr["IDEMBALAGEM"] = parametros.produtoCouvert.IdEmbalagem;
                if (table.Columns["DTHR"] != null) dr["DTHR"] = DateTime.Now;
                // Gives the synthetic line place 0 in place mode.
                if (table.Columns["LUGARMESA"] != null) dr["LUGARMESA"] = 0;

                dsComanda.Tables[0].Rows.InsertAt(dr, 0);

                vlrComanda += valoresComanda.vlrCouvertCalculado;
            }

            return vlrComanda;
        }

        /// <summary>
        /// Mirror of AdicionaLinhaCouvert, using the consumption product and
        /// vlrConsumacaoCalculado.
        /// </summary>
        private static decimal AdicionaLinhaConsumacao(ParamCouvertConsumacao parametros, DataSet dsComanda, mdValoresCalculo valoresComanda, decimal vlrComanda)
        {
            if (parametros.produtoConsumacao != null && !string.IsNullOrEmpty(parametros.produtoConsumacao.CodBarra))
            {
                DataTable table = dsComanda.Tables[0];
                DataRow dr = table.NewRow();

                if (table.Columns["CODBARRA"] != null) dr["CODBARRA"] = parametros.produtoConsumacao.CodBarra;
                if (table.Columns["DESCRICAO"] != null) dr["DESCRICAO"] = parametros.produtoConsumacao.DescricaoPDV;
                if (table.Columns["UNIDADE"] != null) dr["UNIDADE"] = parametros.produtoConsumacao.Unidade;
                if (table.Columns["PERCTAXA_SERV"] != null) dr["PERCTAXA_SERV"] = parametros.produtoConsumacao.TaxaServ.Percent;
                if (table.Columns["QTDE"] != null) dr["QTDE"] = "1,000";
                if (table.Columns["PRECOVENDA"] != null) dr["PRECOVENDA"] = valoresComanda.vlrConsumacaoCalculado;
                if (table.Columns["VLRTOTAL"] != null) dr["VLRTOTAL"] = valoresComanda.vlrConsumacaoCalculado;
                if (table.Columns["IDEMBALAGEM"] != null) dr["IDEMBALAGEM"] = parametros.produtoConsumacao.IdEmbalagem;
                if (table.Columns["DTHR"] != null) dr["DTHR"] = DateTime.Now;
                if (table.Columns["LUGARMESA"] != null) dr["LUGARMESA"] = 0;

                dsComanda.Tables[0].Rows.InsertAt(dr, 0);

                vlrComanda += valoresComanda.vlrConsumacaoCalculado;
            }
            return vlrComanda;
        }

        /// <summary>
        /// Prints one production ticket from a layout. With ImprimeIndividual false there is one
        /// header before the items and one footer after; with it true, each item, or each assembled
        /// set, gets its own header and footer. Assembled items (Flags.Montado) are grouped into
        /// sets whose quantities add up to 1 and are labelled "Montagem 1/n". Driver error codes do
        /// not change the result; only an exception returns false.
        /// </summary>
        private bool ImpressaoTratada(LayoutImpressao.LayoutImpressao oImpressao)
        {
            try
            {
                // Loads the general POS parameters for the per-place setting used below.
                ParamPdvGeral paramPdvGeral = new ParamPdvGeral();
                paramPdvGeral.Open();

                List<string> Itens = new List<string>();

                imprimeSinalSonoro = oImpressao.ImprimeSinalSonoro;

                // ImprimeRodape and ImprimirCabecalho start from ImprimeIndividual. imprimirRodape
                // starts true, so the first assembled item counts as the start of a set.
                bool ImprimeRodape = oImpressao.ImprimeIndividual;
                bool ImprimirCabecalho = oImpressao.ImprimeIndividual;
                bool imprimirRodape = true;

                // Shared header when items are not printed individually.
                if (!ImprimirCabecalho)
                {
                    GerarCabecalho(oImpressao.Pacote.Origem, oImpressao.TituloCabecalho, oImpressao.Pacote, oImpressao.Cabecalho);
                }

                // A value of 1 or more means the previous set is complete, so the next assembled
                // item starts a new one.
                decimal controleMontagem = 1;
                string montagem = "";

                PctImpressao PacoteImpressao = oImpressao.Pacote;
                for (int i = 0; i < PacoteImpressao.Items.Count; i++)
                {
                    if (PacoteImpressao.Items[i].Flags.Montado)
                    {
                        // An assembled item gets a header only when the previous item closed a
                        // set.
                        ImprimirCabecalho = imprimirRodape ? oImpressao.ImprimeIndividual : false;
                    }
                    else
                    {
                        ImprimirCabecalho = oImpressao.ImprimeIndividual;
                    }

                    if (ImprimirCabecalho)
                    {
                        GerarCabecalho(PacoteImpressao.Origem, oImpressao.TituloCabecalho, oImpressao.Pacote, oImpressao.Cabecalho);
                    }

                    string lugarMesa = "";

                    if (PacoteImpressao.Items[i].Flags.Montado)
                    {
                        // Counts the set size. Each pass advances one item and adds the first
                        // item's quantity, stopping at the end of the list, once the rounded sum
                        // reaches 1, or before a non-assembled item. Example: quantity 0.5 gives
                        // two passes and label 1/2; 0.25 gives 1/4 when four assembled items stand
                        // in a row.
                        if (controleMontagem == 1 || Math.Round(controleMontagem, 2) > 1)
                        {
                            int controleItensMontagem = i;
                            decimal contadorQtdeItensMontagem = 0;

                            try
                            {

                                do
                                {
                                    controleItensMontagem++;
                                    contadorQtdeItensMontagem += PacoteImpressao.Items[i].Qtde;
                                    //Caso chegue no final da lista ou atinja a qtde 1 correta
                                    if (controleItensMontagem >= PacoteImpressao.Items.Count || Math.Round(contadorQtdeItensMontagem, 2) >= 1) break;
                                }
                                //Caso chegue no final da lista de motagens ou atinja a qtde 1 correta
                                while (PacoteImpressao.Items[controleItensMontagem].Flags.Montado);
                            }
                            catch
                            {
                                if (controleItensMontagem == 0)
                                    controleItensMontagem = i + 1;
                            }

                            montagem = "1/" + (controleItensMontagem - i).ToString();

                            // The set label is printed once, at extended size, before the first
                            // item of the set.
                            ImprimirExtendido("Montagem " + montagem);

                            // Seeds the running quantity with this item's quantity; later items of
                            // the set add theirs in the else branch.
                            controleMontagem = PacoteImpressao.Items[i].Qtde;
                            imprimirRodape = true;
                        }
                        else
                        {
                            // Continuing an open set: add this item's quantity and mark the set as
                            // not yet closed.
                            controleMontagem += PacoteImpressao.Items[i].Qtde;
                            imprimirRodape = false;
                        }
                    }

                    string Linha = "";
                    if (!PacoteImpressao.Items[i].Flags.Montado)
                    {
                        // A place line is printed only when per-place printing is enabled and the
                        // item's place is not 0; a negative place prints an empty value. It goes
                        // out at once through Itens, which is then cleared.
                        if (paramPdvGeral.ComandaImprimirPorLugarMesa && PacoteImpressao.Items[i].LugarNaMesa.ToString() != "" && PacoteImpressao.Items[i].LugarNaMesa.ToString() != "0")
                        {
                            string lugarMesaFormat = PacoteImpressao.Items[i].LugarNaMesa <= 0 ? "" : PacoteImpressao.Items[i].LugarNaMesa.ToString();

                            lugarMesa = "Lugar: " + lugarMesaFormat.FillToLeft(' ', 12);
                            lugarMesa += '\0';
                            Itens.Add(lugarMesa.FillToLeft(' ', 40));
                            Imprimir(Itens);
                            Itens.Clear();
                        }

                        // Fractional when something is left after the decimal point. Example: 1.5
                        // is printed with DigitsQtde decimals, " x" and the unit, while 2 is
                        // printed as the decimal's own text.
                        bool isFracionado = decimal.Subtract(PacoteImpressao.Items[i].Qtde, Math.Floor(PacoteImpressao.Items[i].Qtde)) > 0;
                        string strQtde = "Qtde: ";
                        if (isFracionado)
                        {

                            strQtde = "Qtde: " + ConvertType.ToString(GetQtdeFormatado(PacoteImpressao.Items[i].Qtde, oImpressao.ParametrosGerais.DigitsQtde) + " x").FillToLeft(' ', 12) + PacoteImpressao.Items[i].Unidade;
                        }
                        else
                        {
                            strQtde = "Qtde: " + PacoteImpressao.Items[i].Qtde.ToString();
                        }

                        // Padded to 20, the column count used for extended item lines.
                        ImprimirExtendido(strQtde.FillToLeft(' ', 20));

                        string strDesc = PacoteImpressao.Items[i].DescricaoPDV;
                        string strDesc2 = "";
                        // Outside the Detalhado style, descriptions longer than 20 characters are
                        // split at 20. Only the Normal style prints the remainder; other styles
                        // print the first 20 characters alone. Reduzido prints the full text at
                        // normal size in 40 columns.
                        if (strDesc.Length > 20 && oImpressao.EstiloImpItem != LayoutImpressao.Layout.EstiloLayoutImpressao.Reduzido)
                        {
                            strDesc = PacoteImpressao.Items[i].DescricaoPDV.Substring(0, 20);
                            strDesc2 = PacoteImpressao.Items[i].DescricaoPDV.Substring(20);
                        }

                        switch (oImpressao.EstiloImpItem)
                        {
                            case LayoutImpressao.Layout.EstiloLayoutImpressao.Reduzido:
                                Imprimir(strDesc.FillToLeft(' ', 40));
                                break;
                            case LayoutImpressao.Layout.EstiloLayoutImpressao.Extendido:
                                ImprimirExtendido(strDesc.FillToLeft(' ', 20));
                                if (!String.IsNullOrEmpty(strDesc2))
                                {
                                    ImprimirExtendido(strDesc2.FillToLeft(' ', 20));
                                }
                                break;
                            default:
                                ImprimirExtendido(strDesc.FillToLeft(' ', 20));
                                break;
                        }
                    }
                    else
                    {
                        //Caso seja montado o lugar será exibido na mesma linha
                        string strDesc = PacoteImpressao.Items[i].DescricaoPDV;
                        // Assembled descriptions are split at 16, so the 4-column set label plus
                        // the text fills a 20-column extended line; Reduzido uses 4 + 32 columns
                        // on a single normal-size line.
                        string strDesc2 = "";

                        // The place check here does not depend on the per-place parameter, unlike
                        // the non-assembled branch.
                        if (PacoteImpressao.Items[i].LugarNaMesa.ToString() != "" && PacoteImpressao.Items[i].LugarNaMesa.ToString() != "0")
                        {
                            string lugarMesaFormat = PacoteImpressao.Items[i].LugarNaMesa <= 0 ? "" : PacoteImpressao.Items[i].LugarNaMesa.ToString();

                            lugarMesa = "Lugar: " + lugarMesaFormat.FillToLeft(' ', 12);
                            lugarMesa += '\0';
                            Itens.Add(lugarMesa.FillToLeft(' ', 40));
                            Imprimir(Itens);
                            Itens.Clear();
                        }

                        if (strDesc.Length > 16 && oImpressao.EstiloImpItem != LayoutImpressao.Layout.EstiloLayoutImpressao.Reduzido)
                        {
                            strDesc = PacoteImpressao.Items[i].DescricaoPDV.Substring(0, 16);
                            strDesc2 = PacoteImpressao.Items[i].DescricaoPDV.Substring(16);
                        }

                        switch (oImpressao.EstiloImpItem)
                        {
                            case LayoutImpressao.Layout.EstiloLayoutImpressao.Reduzido:
                                Imprimir(montagem.FillToLeft(' ', 4) + strDesc.FillToLeft(' ', 32));
                                break;
                            case LayoutImpressao.Layout.EstiloLayoutImpressao.Extendido:
                                ImprimirExtendido(montagem.FillToLeft(' ', 4) + strDesc.FillToLeft(' ', 16));
                                if (!String.IsNullOrEmpty(strDesc2))
                                {
                                    ImprimirExtendido(strDesc2.FillToLeft(' ', 20));
                                }
                                break;
                            default:
                                ImprimirExtendido(montagem.FillToLeft(' ', 4) + strDesc.FillToLeft(' ', 16));
                                break;
                        }
                    }

                    // Notes get the "** Obs.: " prefix and are split into pieces of 40 columns for
                    // Reduzido, or 20 otherwise, after a leading "\0" line. Example: a
                    // 25-character note becomes 34 characters, printed as pieces of 20 and 14 at
                    // extended size.
                    if (!string.IsNullOrEmpty(PacoteImpressao.Items[i].Obs) && PacoteImpressao.Items[i].Obs.Trim() != "")
                    {
                        List<string> ObsList = new List<string>();

                        ObsList.Add("\0");

                        // The prefix and the trimming are written back to the item's Obs. The
                        // items are the caller's Prod objects, so after printing Obs holds only
                        // its last piece, and printing the same items again adds the prefix again.
                        PacoteImpressao.Items[i].Obs = "** Obs.: " + PacoteImpressao.Items[i].Obs;

                        var colunasPorLinha = oImpressao.EstiloImpItem == LayoutImpressao.Layout.EstiloLayoutImpressao.Reduzido ? 40 : 20;

                        // Each pass hands the whole remaining text to FillToLeft at the column
                        // width, then removes that many characters from the front.
                        while (PacoteImpressao.Items[i].Obs.Length > colunasPorLinha)
                        {
                            ObsList.Add((PacoteImpressao.Items[i].Obs).FillToLeft(' ', colunasPorLinha));
                            PacoteImpressao.Items[i].Obs = PacoteImpressao.Items[i].Obs.Remove(0, colunasPorLinha);
                        }
                        if (PacoteImpressao.Items[i].Obs != "")
                        {
                            ObsList.Add((PacoteImpressao.Items[i].Obs).FillToLeft(' ', colunasPorLinha));
                        }

                        foreach (string Obs in ObsList)
                        {
                            switch (oImpressao.EstiloImpItem)
                            {
                                case LayoutImpressao.Layout.EstiloLayoutImpressao.Reduzido:
                                    Imprimir(Obs);
                                    break;
                                default:
                                    ImprimirExtendido(Obs);
                                    break;
                            }
                        }
                    }

                    // An assembled item closes its set when the rounded running quantity reaches
                    // exactly 1 or goes past it; a non-assembled item always closes. With two
                    // items of 0.5, the first leaves 0.5 (open) and the second reaches 1 (closed).
                    imprimirRodape = PacoteImpressao.Items[i].Flags.Montado ? (PacoteImpressao.Items[i].Flags.Montado && Math.Round(controleMontagem, 2) == 1) || Math.Round(controleMontagem, 2) > 1 : true;

                    if (imprimirRodape)
                    {
                        // A dash rule goes between items; after the last item there is a double
                        // rule with extra blank lines.
                        if (i < PacoteImpressao.Items.Count - 1)
                        {
                            Imprimir("\0");
                            Imprimir("----------------------------------------" + '\0');
                            Imprimir("\0");
                        }
                        else
                        {
                            Imprimir("\0");
                            Imprimir("========================================" + '\0');
                            Imprimir("\0");
                            Imprimir("\0");
                        }

                        // Closing a set resets the running quantity to 1, so the next assembled
                        // item starts a new set.
                        if (Math.Round(controleMontagem, 2) > 1 || Math.Round(controleMontagem, 2) == 1)
                            controleMontagem = 1;
                    }

                    // Itens is cleared after each place line, so this call normally sends nothing;
                    // Imprimir skips empty lists.
                    Imprimir(Itens);
                    if (PacoteImpressao.Items[i].Flags.Montado)
                    {
                        // The footer follows the same rule as the header: per item, or per closed
                        // set, when ImprimeIndividual is true.
                        ImprimeRodape = imprimirRodape ? oImpressao.ImprimeIndividual : false;
                    }
                    else
                    {
                        ImprimeRodape = oImpressao.ImprimeIndividual;
                    }

                    if (ImprimeRodape)
                    {
                        GerarRodapeVenda(oImpressao.TituloVendedor, oImpressao.TituloCabecalho, PacoteImpressao, oImpressao.Rodape, oImpressao.NumAvanco);
                    }
                }

                // Relies on the value left by the last item. With ImprimeIndividual false it
                // always prints here; with it true, it prints here only when the last assembled
                // set was left open. With no items, it prints only when ImprimeIndividual is
                // false.
                if (!ImprimeRodape)
                {
                    GerarRodapeVenda(oImpressao.TituloVendedor, oImpressao.TituloCabecalho, oImpressao.Pacote, oImpressao.Rodape, oImpressao.NumAvanco);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Entry point for production tickets. It copies the caller's layout into a fresh
        /// LayoutImpressao, so the item list can be replaced per group without changing the
        /// caller's list. It then prints one ticket per genre, one per genre-and-group pair, or a
        /// single ticket for all items, according to TipoSeparacaoProducao.
        /// </summary>
        public bool Impressao(LayoutImpressao.LayoutImpressao oImpressaoOriginal)
        {
            try
            {
                // new LayoutImpressao() must create Pacote and its Origem, since their fields are
                // assigned directly below.
                LayoutImpressao.LayoutImpressao oImpressao = new LayoutImpressao.LayoutImpressao();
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
                // The copy holds the same Prod objects as the caller, not copies of them.
                oImpressao.Pacote.Items.AddRange(oImpressaoOriginal.Pacote.Items);

                switch (oImpressao.TipoSeparacaoProducao)
                {
                    case LayoutImpressao.enmTipoSeparacaoProducao.GENERO:

                        // One representative item per distinct CodGenero; each ticket then gets
                        // every item of that genre, in the original order.
                        var distinctGeneros = LayoutImpressao.Generic.Distinct(oImpressaoOriginal.Pacote.Items, 
                                    (x, y) => x.CodGenero == y.CodGenero);

                        if (distinctGeneros.Count() > 0)
                        {
                            // ret is AND-ed, so every group still prints after a failure, but the
                            // overall result is false if any ticket failed.
                            bool ret = true;
                            foreach (var genero in distinctGeneros)
                            {
                                List<Prod> imprimir = oImpressaoOriginal.Pacote.Items.FindAll(i => i.CodGenero == genero.CodGenero);
                                oImpressao.Pacote.Items.Clear();
                                oImpressao.Pacote.Items.AddRange(imprimir);
                                ret &= ImpressaoTratada(oImpressao);
                            }
                            return ret;
                        }
                        else
                        {
                            // An empty item list gives no groups and returns false without
                            // printing.
                            return false;
                        }
                    case LayoutImpressao.enmTipoSeparacaoProducao.GRUPO:
                        // Groups by the genre-and-group pair, so the same group code under two
                        // genres prints on two tickets.
                        var distinctGenerosGrupo = LayoutImpressao.Generic.Distinct(oImpressaoOriginal.Pacote.Items, 
                                (x, y) => x.CodGenero == y.CodGenero &&
                                        x.CodGrupo == y.CodGrupo);

                        if (distinctGenerosGrupo.Count() > 0)
                        {
                            bool ret = true;
                            foreach (var generoGrupo in distinctGenerosGrupo)
                            {

                                List<Prod> imprimir = oImpressaoOriginal.Pacote.Items.FindAll(i => i.CodGenero == generoGrupo.CodGenero
                                                                                                && i.CodGrupo == generoGrupo.CodGrupo);
                                oImpressao.Pacote.Items.Clear();
                                oImpressao.Pacote.Items.AddRange(imprimir);
                                ret &= ImpressaoTratada(oImpressao);
                            }
                            return ret;
                        }
                        else
                        {
                            return false;
                        }

                    default:
                        // No separation: one ticket with all items.
                        return ImpressaoTratada(oImpressao);
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Prints an item-cancellation slip. It contains a banner with the title and comanda, the
        /// origin, the package's own time, the seller or a generic PDV line, and one line per
        /// cancelled item, followed by the title band, feed and cut. Widths come from the global
        /// DUAL normal font. Returns false when a checked driver call fails or an exception occurs.
        /// </summary>
        public bool Cancelamento(LayoutCancelamento oCancelamento)
        {
            Draberix.Automacao.Dual.RetornoDual RetornoDual = new Draberix.Automacao.Dual.RetornoDual();
            try
            {
                int imprimeDot = bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal;

                List<string> Itens = new List<string>();
                imprimeSinalSonoro = oCancelamento.ImprimeSinalSonoro;

                RetornoDual = Imprimir(("").FillRL('=', imprimeDot));
                RetornoDual = ImprimirNegrito("Cancelamento de Itens");
                RetornoDual = Imprimir(("").FillRL('=', imprimeDot));
                RetornoDual = ImprimirNegrito(oCancelamento.TituloCabecalho + ": " + oCancelamento.Pacote.Comanda.ToString());
                RetornoDual = Imprimir(("").FillRL('=', imprimeDot));

                // Only the last banner line's result is checked; the earlier ones are overwritten.
                if (RetornoDual.Retorno.Codigo != 1)
                {
                    ExibiErroGeraLogDual(RetornoDual, "ImprimeTexto");
                    return false;
                }

                List<string> NF = getOrigem(oCancelamento.Pacote.Origem, oCancelamento.TituloCabecalho);
                if (NF.Count > 0)
                {
                    Itens.AddRange(NF);
                }

                // The emission time comes from the package's DhAtual, not from the clock.
                Itens.Add("Emissão: " + oCancelamento.Pacote.DhAtual.ToString("dd/MM/yyyy HH:mm:ss"));

                string vendedorOrigem = "";
                // A seller named exactly "PDV" is replaced by an indented "Cancelamento de" line
                // with the title.
                if (oCancelamento.Pacote.NomeVendedor == "PDV")
                {
                    vendedorOrigem = new string(' ', 6) + "Cancelamento de " + oCancelamento.TituloCabecalho;
                }
                else
                {
                    vendedorOrigem = oCancelamento.TituloVendedor + ": " + oCancelamento.Pacote.CodVendedor.ToString() + " - " + oCancelamento.Pacote.NomeVendedor;
                }

                Itens.Add(vendedorOrigem);
                Itens.Add("");
                Itens.Add("Vend Qtde   Descricao");
                Itens.Add(("").FillRL('-', imprimeDot));

                PctCancelamento PacoteCancelamento = oCancelamento.Pacote;
                for (int i = 0; i < PacoteCancelamento.Items.Count; i++)
                {
                    // Item columns: seller code padded to 5, quantity with three decimals padded
                    // to 7, description padded to imprimeDot - 12. On a 48-column printer that is
                    // 5 + 7 + 36 = 48.
                    string QTDE = ConvertType.ToString((PacoteCancelamento.Items[i].Qtde.ToString("0.000")).FillToRight(' ', 7));
                    string DESCRICAO = ((ConvertType.ToString(PacoteCancelamento.Items[i].Descricao)).FillToRight(' ', imprimeDot - 12));
                    string CODVENDEDOR = ConvertType.ToString((PacoteCancelamento.Items[i].CodVendedor.ToString()).FillToRight(' ', 5));

                    Itens.Add("");
                    Itens.Add(CODVENDEDOR + QTDE + DESCRICAO);
                    Itens.Add("");
                    // A dash rule goes between items, and a double rule after the last one.
                    if (i < PacoteCancelamento.Items.Count - 1)
                    {
                        Itens.Add(("").FillRL('-', imprimeDot));
                    }
                    else
                    {
                        Itens.Add(("").FillRL('=', imprimeDot));
                    }
                }
                RetornoDual = Imprimir(Itens);
                if (RetornoDual.Retorno.Codigo != 1)
                {
                    ExibiErroGeraLogDual(RetornoDual, "ImprimeTexto");
                    return false;
                }

                // The footer's own print result is not propagated; this method returns true once
                // the item list printed.
                GerarRodapeCancelamento(oCancelamento.TituloCabecalho, oCancelamento.Pacote, oCancelamento.NumAvanco);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sends one normal-size line with a newline appended and records it in textoImpressao even
        /// when not printing. Without a printer it returns a newly created RetornoDual, so a
        /// caller's code check sees that object's defaults.
        /// </summary>
        public Draberix.Automacao.Dual.RetornoDual Imprimir(string Texto)
        {
            Draberix.Automacao.Dual.RetornoDual RetornoDual = new Draberix.Automacao.Dual.RetornoDual();

            textoImpressao.Add(Texto + "\n");

            TextoDual linha = new TextoDual();
            linha.Texto = Texto + "\n";
            linha.Tamanho = TamanhoTextoDual.Normal;

            if (imprime)
            {
                RetornoDual = dll.ImprimeTexto(linha);
            }
            return RetornoDual;
        }

        /// <summary>
        /// Sends all lines in one driver call, each with a newline and normal size. An empty list,
        /// or no printer, returns a new RetornoDual without a call, and nothing is added to
        /// textoImpressao.
        /// </summary>
        public Draberix.Automacao.Dual.RetornoDual Imprimir(List<string> Texto)
        {
            Draberix.Automacao.Dual.RetornoDual RetornoDual = new Draberix.Automacao.Dual.RetornoDual();
            if (Texto.Count > 0)
            {
                List<TextoDual> listTexto = new List<TextoDual>();
                foreach (string linha in Texto)
                {
                    TextoDual TextoDual = new TextoDual();
                    TextoDual.Texto = linha + "\n";
                    TextoDual.Tamanho = TamanhoTextoDual.Normal;
                    listTexto.Add(TextoDual);
                }

                if (imprime)
                {
                    RetornoDual = dll.ImprimeTexto(listTexto);
                }
            }
            return RetornoDual;
        }

        /// <summary>
        /// One line at extended vertical size; it is recorded in textoImpressao without the
        /// trailing newline.
        /// </summary>
        private Draberix.Automacao.Dual.RetornoDual ImprimirExtendido(string Texto)
        {
            Draberix.Automacao.Dual.RetornoDual RetornoDual = new Draberix.Automacao.Dual.RetornoDual();

            TextoDual linha = new TextoDual();
            linha.Texto = Texto + "\n";
            linha.Tamanho = TamanhoTextoDual.EstendidoVertical;

            textoImpressao.Add(Texto);

            if (imprime)
            {
                RetornoDual = dll.ImprimeTexto(linha);
            }
            return RetornoDual;
        }

        /// <summary>
        /// One bold line at normal size, recorded in textoImpressao the same way as
        /// ImprimirExtendido.
        /// </summary>
        private Draberix.Automacao.Dual.RetornoDual ImprimirNegrito(string Texto)
        {
            Draberix.Automacao.Dual.RetornoDual RetornoDual = new Draberix.Automacao.Dual.RetornoDual();

            TextoDual linha = new TextoDual();
            linha.Texto = Texto + "\n";
            linha.EstiloFonte = EstiloFonteTextoDual.Negrito;
            linha.Tamanho = TamanhoTextoDual.Normal;

            textoImpressao.Add(Texto);

            if (imprime)
            {
                RetornoDual = dll.ImprimeTexto(linha);
            }
            return RetornoDual;
        }

        /// <summary>
        /// Shows the first driver error message on screen and logs all errors under the function
        /// name, so Erros must hold at least one entry.
        /// </summary>
        private void ExibiErroGeraLogDual(Draberix.Automacao.Dual.RetornoDual retornoDual, string funcao)
        {
            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_DUAL, new List<string> { (retornoDual.Erros[0].Mensagem).AsString() });
            FNC.GravaLogInfo("Erro na função " + funcao, retornoDual.Erros);
        }

        /// <summary>
        /// Repeats the text as many whole times as fit in 40 columns, using integer division.
        /// Example: "Mesa 12 | " is 10 characters, giving 4 copies and exactly 40 characters; a
        /// 16-character text gives 2 copies and 32 characters. Text longer than 40 gives 0 copies
        /// and an empty line.
        /// </summary>
        private string gerarLinhaAdicionalRodape(string rodapeAdicional)
        {
            StringBuilder linhaRodape = new StringBuilder();
            int tamanhoTexto = rodapeAdicional.Length;

            var repetirTexto = (40 / tamanhoTexto);

            for (int i = 0; i < repetirTexto; i++)
            {
                linhaRodape.Append(rodapeAdicional);
            }

            var normalizador = linhaRodape.ToString();

            normalizador = normalizador.Length <= 40 ? normalizador : normalizador.Substring(0, 40);

            return linhaRodape.ToString();
        }

        /// <summary>
        /// Cover and consumption settings for Fechamento. The two flags go into the value
        /// calculation. The two products identify rows kept out of the calculation base and the
        /// service charge, and they supply the data for the synthetic lines. A null product turns
        /// off both its exclusion and its line.
        /// </summary>
        public class ParamCouvertConsumacao
        {
            public bool usaConsumacao;
            public bool incluiCouvert;
            public Prod produtoCouvert;
            public Prod produtoConsumacao;
        }

        struct Lugar
        {
            public string lugar;
            public decimal valor;
        }
    }
}
