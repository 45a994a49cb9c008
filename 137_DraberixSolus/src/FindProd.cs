/*
 * Resolves a scanned code into a filled Prod. BuscaProduto tries up to three searches in turn: the
 * weighed-label code cut to its first seven characters, then the alternative code, then the code
 * as given. It stops at the first search that sets P.CodBarra. Each search in PesquisaDadosPdv
 * asks the nested _SqlBusca for a short existence query and then a full data query, aimed at the
 * CAD_ tables when PdvOff is set and at the CD tables otherwise. PreencheDadosProd turns row 0
 * into price, quantity and total, allowing for promotions, packaging codes and label prices, and
 * copies the product, tax and flag columns once ALIQUOTA is non-blank. Failures are recorded in
 * MensagensErros, which GetMsgError hands out and clears; QtdeBusca should be set before
 * BuscaProduto, and the D and Sql fields are overwritten by every query.
 */
using System;
using System.Data;
using Draberix.Database;
using Draberix.Solus.Param;
using Draberix.Class;

namespace Draberix.Solus
{
    /// <summary>
    /// Holds one lookup context: a connection, a _SqlBusca built once from the constructor flags,
    /// and the remote-printer settings. The error text it gathers is kept across calls until
    /// GetMsgError reads it.
    /// </summary>
    [Serializable]
    public class FindProd
    {
        /// <summary>
        /// Builds every SQL text used by PesquisaDadosPdv; its PdvOff and PermiteInativo flags are
        /// fixed at construction.
        /// </summary>
        private _SqlBusca SqlBusca;
        DatabaseConnection db;
        /// <summary>
        /// Last SQL text built; when a query fails, ExibeErro records this text, so the message
        /// shows the statement that was run.
        /// </summary>
        string Sql;
        /// <summary>
        /// Starts as null; appending to null in C# yields just the new message, so the first entry
        /// has no leading separator.
        /// </summary>
        string MensagensErros;

        /// <summary>
        /// Backing value for QtdeBusca; its default of 0 is read by GetQtdeArmazenado as a quantity
        /// of 1.
        /// </summary>
        decimal _QtdeBusca;
        /// <summary>
        /// Defaults to -1 in the constructors that do not take it. It is passed to getImpRemota
        /// only when tipoImpRemota is MULTIPLA.
        /// </summary>
        public int idOrigem;
        /// <summary>
        /// Chooses how PreencheDadosProd fills P.ImpRemota; constructors that do not take it use
        /// default(enmTipoImpRemota).
        /// </summary>
        public enmTipoImpRemota tipoImpRemota;

        /// <summary>
        /// Every constructor chains to the seven-argument one. Omitted arguments become: inactive
        /// products excluded, online tables, stock type 0, idOrigem -1 and the default
        /// remote-printer type.
        /// </summary>
        public FindProd(DatabaseConnection aDatabase, dbUtils aDbUtils) :
            this(aDatabase, aDbUtils, false, false, 0, -1, default(enmTipoImpRemota))
        { }

        /// <summary>
        /// Online, active-only lookup that still carries the remote-printer settings.
        /// </summary>
        public FindProd(DatabaseConnection aDatabase, dbUtils aDbUtils, int idOrigem, enmTipoImpRemota tipoImpRemota) :
            this(aDatabase, aDbUtils, false, false, 0, idOrigem, tipoImpRemota) 
        { }

        public FindProd(DatabaseConnection aDatabase, dbUtils aDbUtils, bool aPermiteInativo) :
            this(aDatabase, aDbUtils, aPermiteInativo, false, 0, -1, default(enmTipoImpRemota))
        { }

        public FindProd(DatabaseConnection aDatabase, dbUtils aDbUtils, bool aPermiteInativo, int idOrigem, enmTipoImpRemota tipoImpRemota) :
            this(aDatabase, aDbUtils, aPermiteInativo, false, 0, idOrigem, tipoImpRemota)
        { }

        /// <summary>
        /// aPDVOff true switches every existence and data query to the offline CAD_ tables.
        /// </summary>
        public FindProd(DatabaseConnection aDatabase, dbUtils aDbUtils, bool aPermiteInativo, bool aPDVOff) :
            this(aDatabase, aDbUtils, aPermiteInativo, aPDVOff, 0, -1, default(enmTipoImpRemota))
        { }

        public FindProd(DatabaseConnection aDatabase, dbUtils aDbUtils, bool aPermiteInativo, bool aPDVOff, int idOrigem, enmTipoImpRemota tipoImpRemota) :
            this(aDatabase, aDbUtils, aPermiteInativo, aPDVOff, 0, idOrigem, tipoImpRemota)
        { }

        /// <summary>
        /// oIdTipoEstoque only lasts until the first BuscaProduto call, which overwrites it with
        /// its own idTipoEstoque (0 through the two-argument overload).
        /// </summary>
        public FindProd(DatabaseConnection aDatabase, dbUtils aDbUtils, bool aPermiteInativo, bool aPDVOff, int oIdTipoEstoque) :
            this(aDatabase, aDbUtils, aPermiteInativo, aPDVOff, oIdTipoEstoque, -1, default(enmTipoImpRemota))
        { }

        /// <summary>
        /// Result of the most recent query, shared by both search methods and replaced only when
        /// AsDataset returns.
        /// </summary>
        DataSet D = new DataSet();
        /// <summary>
        /// Only stores its arguments; no query runs until BuscaProduto is called.
        /// </summary>
        public FindProd(DatabaseConnection aDatabase, dbUtils aDbUtils, bool aPermiteInativo, bool aPDVOff, int oIdTipoEstoque, int idOrigem, enmTipoImpRemota tipoImpRemota)
        {
            db = aDatabase;
            // _SqlBusca receives the connection too, because its data queries read the server date
            // through it.
            this.SqlBusca = new _SqlBusca(aPDVOff, aDatabase, aDbUtils, aPermiteInativo, oIdTipoEstoque);
            this.idOrigem = idOrigem;
            this.tipoImpRemota = tipoImpRemota;
        }

        /// <summary>
        /// Quantity to sell for a non-weighed product; BuscaProduto never resets it, so a value set
        /// for one lookup carries into the next.
        /// </summary>
        public decimal QtdeBusca
        {
            get { return _QtdeBusca; }
            set { _QtdeBusca = value; }
        }

        private void ExibeErro(String MsgErro)
        {
            // Messages are joined with a carriage return; ExibeErro only records and never
            // interrupts the caller.
            MensagensErros += MsgErro + "\r";
        }

        /// <summary>
        /// Treats a blank or whitespace-only rate as missing and records why; PreencheDadosProd
        /// copies the product identity only when this returns true.
        /// </summary>
        private bool VerificarAliquota(string Aliquota)
        {
            if (String.IsNullOrEmpty(Aliquota.Trim()))
            {
                ExibeErro("Aliquota não definida pelo cadastro.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Kinds of search PesquisaDadosPdv can run; ProdComum is also the value PreencheDadosProd
        /// uses for any row it prices as an ordinary item.
        /// </summary>
        private enum TipoPesquisa
        {
            Pesavel,
            Alternativo,
            ProdComum
        }

        /// <summary>
        /// Reduces a weighed-label code to the product code stored for it. A 13-character code
        /// starting with '2' keeps its first seven characters, so "2001234005990" becomes
        /// "2001234". Any other length or first character gives an empty string. So does an empty
        /// input, whose index access throws and is caught.
        /// </summary>
        private static string PesavelBarra(string CodBarra)
        {
            try
            {
                if ((CodBarra[0] == '2') && (CodBarra.Length == 13))
                    return CodBarra[0] + CodBarra.Substring(1, 6);
                else
                    return String.Empty;
            }
            catch { return String.Empty; }
        }

        /// <summary>
        /// Reads the price printed on a weighed label. Characters 7-9 and 10-11 are joined with a
        /// comma, so "2001234005990" gives the text "005,99" for ConvertValue.ToDecimal. A code
        /// shorter than 12 characters makes Substring throw, which returns 0.
        /// </summary>
        private static decimal PesavelPreco(string CodBarra)
        {
            try { return ConvertValue.ToDecimal(CodBarra.Substring(7, 3) + "," + CodBarra.Substring(10, 2)); }
            catch { return 0; }
        }

        /// <summary>
        /// Quantity for a non-weighed line: QtdeBusca, or 1 when it is 0. For example, QtdeBusca 3
        /// gives 3 and an unset QtdeBusca gives 1.
        /// </summary>
        private decimal GetQtdeArmazenado()
        {
            decimal retorno = 0;
            try
            {
                retorno = QtdeBusca;
                if(retorno == 0)
                    retorno = 1;
            }
            catch { ExibeErro("Erro ao captura o valor armazenado para a quantidade"); }
            return retorno;
        }

        /// <summary>
        /// Decides whether row idx carries a live promotion, using the local machine date while the
        /// queries filter by server date. A promotion without expiry needs a nonzero PRECOPROMO and
        /// DATADE on or before today. Any other promotion also needs DATAATE today or later. Any
        /// exception while reading the columns counts as no promotion.
        /// </summary>
        private static bool EmPromocao(DataSet ds, int idx)
        {
            try
            {
                decimal precoPromo = ConvertValue.ToDecimal("PRECOPROMO", idx, ds);
                bool promoSemVenc = ConvertValue.ToBool("PROMO_SEM_VENC", idx, ds);
                DateTime ini = ConvertValue.ToDateTime("DATADE", idx, ds);
                DateTime fim = ConvertValue.ToDateTime("DATAATE", idx, ds);
                // Date part only, so a DATAATE of today still counts for the whole day.
                DateTime dtServer = System.DateTime.Now.Date;

                return promoSemVenc ? ((precoPromo != 0) && (ini <= dtServer)) && promoSemVenc : (precoPromo != 0) && (ini <= dtServer) && (fim >= dtServer);
            }
            catch { return false; }
        }

        /// <summary>
        /// Lookup through the stored procedure sp_busca_produto, filling P from row 0 of its
        /// result. It passes no weighed flag, so only a true BIT_PESAVEL column makes
        /// PreencheDadosProd treat the row as weighed.
        /// </summary>
        private void PesquisaDadosServidor(string CodBarra, ref Prod P)
        {
            // Single quotes are doubled so the code stays one SQL string literal; a null code is
            // sent as an empty string.
            this.Sql = "exec sp_busca_produto '" + (CodBarra ?? string.Empty).Replace("'", "''") + "'";
            try
            {
                D = db.AsDataset(this.Sql, "SQL");
            }
            catch
            {
                // On failure only the statement text is recorded; the method still goes on to
                // PreencheDadosProd.
                ExibeErro(this.Sql);
            }

            PreencheDadosProd(CodBarra, D, 0, ref P);
        }

        /// <summary>
        /// Online (CDPRODUTOS) or offline (CAD_PRODUTOS) as SqlBusca.PdvOff says. It first runs a
        /// cheap existence query and, only if that returns a row, runs the full data query for the
        /// same kind of code. P is left untouched when nothing is found.
        /// </summary>
        private void PesquisaDadosPdv(TipoPesquisa Tipo, string CodBarra, ref Prod P)
        {
            {
                // The weighed search checks the seven-character prefix from PesavelBarra. For a
                // code that is not a weighed label that prefix is empty, so this search looks up
                // an empty code.
                if (Tipo == TipoPesquisa.Alternativo)
                    Sql = SqlBusca.Alternativo(CodBarra);
                else if (Tipo == TipoPesquisa.Pesavel)
                    Sql = SqlBusca.ProdComum(PesavelBarra(CodBarra));
                else
                    Sql = SqlBusca.ProdComum(CodBarra);

                try
                {
                    this.D = db.AsDataset(this.Sql, "SQL");
                }
                catch
                {
                    // A failed query is recorded but not rethrown, so BuscaProduto moves on to the
                    // next kind of search.
                    ExibeErro(this.Sql);
                }

                // Any row means the code exists; only then is the heavier data query built, which
                // also reads the server date.
                if ((D != null) && (D.Tables.Count > 0) && (D.Tables[0].Rows.Count > 0))
                {
                    // The data query uses the same mapping as the existence query, so the weighed
                    // search again uses the prefix rather than the full label.
                    if (Tipo == TipoPesquisa.Alternativo)
                        Sql = SqlBusca.DadosAlternativo(CodBarra);
                    else if (Tipo == TipoPesquisa.Pesavel)
                        Sql = SqlBusca.DadosProdComum(PesavelBarra(CodBarra));
                    else
                        Sql = SqlBusca.DadosProdComum(CodBarra);

                    try
                    {
                        D = db.AsDataset(this.Sql, "SQL");
                    }
                    catch
                    {
                        ExibeErro(this.Sql);
                    }

                    // Passing true for a weighed search makes PreencheDadosProd price from the
                    // label even if the row's BIT_PESAVEL is off.
                    if ((D != null) && (D.Tables.Count > 0) && (D.Tables[0].Rows.Count > 0))
                        PreencheDadosProd(CodBarra, D, 0, ref P, Tipo == TipoPesquisa.Pesavel);
                }
            }
        }

        /// <summary>
        /// Returns everything recorded since the last call and clears it, so each message is
        /// reported once. The result is null before anything was ever recorded and empty after a
        /// clear with nothing new.
        /// </summary>
        public string GetMsgError()
        {
            string aux = MensagensErros;
            MensagensErros = string.Empty;
            return aux;
        }
        /// <summary>
        /// Uses stock type 0, which selects the queries that read the product's own stock column.
        /// </summary>
        public bool BuscaProduto(ref Prod P, String CodBarra)
        {
            return this.BuscaProduto(ref P, CodBarra, 0);
        }
        /// <summary>
        /// Returns true when P.CodBarra ends up non-blank. The weighed-label search comes first, so
        /// a 13-character code starting with '2' whose seven-character prefix is a product is
        /// priced as a weighed item before its full code is tried.
        /// </summary>
        public bool BuscaProduto(ref Prod P, string CodBarra, int idTipoEstoque)
        {
            try
            {
                // Overwrites the stock type given to the constructor, for this lookup and later
                // ones.
                SqlBusca.IdTipoEstoque = idTipoEstoque;
                {
                    PesquisaDadosPdv(TipoPesquisa.Pesavel, CodBarra, ref P);
                    // Each later search runs only while P.CodBarra is still empty, so P must
                    // arrive with an empty code. A prefilled P.CodBarra skips the remaining
                    // searches and is reported as found.
                    if (string.IsNullOrEmpty(P.CodBarra))
                        PesquisaDadosPdv(TipoPesquisa.Alternativo, CodBarra, ref P);

                    if (string.IsNullOrEmpty(P.CodBarra))
                        PesquisaDadosPdv(TipoPesquisa.ProdComum, CodBarra, ref P);
                }

                // A product whose ALIQUOTA is blank never gets CodBarra set by PreencheDadosProd,
                // so it is reported here as not found, alongside the rate message.
                if (String.IsNullOrEmpty(P.CodBarra.Trim()))
                    ExibeErro("Produto não encontrado : " + CodBarra);
                else
                    return true;
            }
            catch
            {
                // Any exception from the searches ends in this generic message and false; messages
                // the searches already recorded stay in MensagensErros.
                ExibeErro("Erro ao Localizar o Produto.");
            }

             return false;
        }

        /// <summary>
        /// Fills P from row idx of ds in a fixed order: price, quantity and total first, then the
        /// promotion note and the total fallback. Only after a non-blank ALIQUOTA come the
        /// identity, tax and flag fields. Price fields are written even when the rate check later
        /// fails. An empty or table-less ds leaves P unchanged.
        /// </summary>
        public void PreencheDadosProd(string CodBarra, DataSet ds, int idx, ref Prod P, bool pesavel = false)
        {
            if ((ds != null) && (ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
            {
                // promo is computed once and reused for the price choice and for the promotion
                // note further down.
                bool promo = EmPromocao(ds, idx);
                P.Flags.PromocaoSemVencimento = ConvertValue.ToBool("PROMO_SEM_VENC", idx, ds);
                // The row is priced as weighed when the caller says so or when its BIT_PESAVEL
                // column is true; otherwise it is an ordinary item.
                TipoPesquisa pesq = !pesavel && !ConvertValue.ToBool("BIT_PESAVEL", idx, ds) ? TipoPesquisa.ProdComum : TipoPesquisa.Pesavel;
                if (pesq != TipoPesquisa.Pesavel)
                {

                    // Ordinary items take their quantity from QtdeBusca, with 0 read as 1.
                    P.Qtde = GetQtdeArmazenado();
                    // Without a packaging code the price is PRECOPROMO during a promotion and
                    // PRECOVENDA otherwise.
                    if(P.CodBarraEmbalagem == "" || P.CodBarraEmbalagem == null)
                        P.VlrVenda = promo ? ConvertValue.ToDecimal("PRECOPROMO", idx, ds) : ConvertValue.ToDecimal("PRECOVENDA", idx, ds);
                    else
                    {
                        // With a packaging code, a promotion is applied as a percentage discount
                        // off the sale price rather than as the promotional price itself.
                        decimal vlrVendaPR = ConvertValue.ToDecimal("PRECOVENDA", idx, ds);
                        decimal vlrPromoPR = ConvertValue.ToDecimal("PRECOPROMO", idx, ds);

                        bool emPromocaoPR = EmPromocao(ds, idx);
                        if (emPromocaoPR)
                        {
                            decimal pr_vendaPR = ConvertValue.ToDecimal("PRECOVENDA", idx, ds);
                            decimal pr_promoPR = ConvertValue.ToDecimal("PRECOPROMO", idx, ds);
                            // Worked example: PRECOVENDA 10.00 and PRECOPROMO 7.99 give
                            // percLucroPr 79.9000 and percDescPr 20.1000, then vlrDescPR 2.0100
                            // and VlrVenda 7.99. Both steps truncate to four decimals. With 3.00
                            // and 1.00 they give 33.3333 and 66.6667, a discount of 2.0000 and a
                            // price of 1.0000.
                            decimal percLucroPr = ConvertValue.Trunc((pr_promoPR * 100) / pr_vendaPR, 4);
                            decimal percDescPr = ConvertValue.Trunc(100 - percLucroPr, 4);

                            decimal vlrOriginalPR = vlrVendaPR;

                            decimal vlrDescPR = 0;
                            decimal vlrVendaPercilPR = 0;

                            if (vlrOriginalPR != 0)
                            {
                                vlrDescPR = ConvertValue.Trunc((vlrOriginalPR * percDescPr) / 100, 4);
                                vlrVendaPercilPR = vlrOriginalPR - vlrDescPR;
                                // A negative result is clamped to zero before it becomes the
                                // price.
                                if (vlrVendaPercilPR < 0)
                                    P.VlrVenda = 0;
                                else
                                    P.VlrVenda = vlrVendaPercilPR;
                            }
                        }
                        else
                        {
                            P.VlrVenda = promo ? ConvertValue.ToDecimal("PRECOPROMO", idx, ds) : ConvertValue.ToDecimal("PRECOVENDA", idx, ds);
                        }

                    }
                }
                else
                {
                    // Weighed items with a packaging code use PRECOVENDA even during a promotion.
                    if (P.CodBarraEmbalagem == "" || P.CodBarraEmbalagem == null)
                        P.VlrVenda = promo ? ConvertValue.ToDecimal("PRECOPROMO", idx, ds) : ConvertValue.ToDecimal("PRECOVENDA", idx, ds);
                    else
                        P.VlrVenda = ConvertValue.ToDecimal("PRECOVENDA", idx, ds);
                    // The label price becomes the line total and the quantity is derived from it.
                    // With a label price of 5.99 and VlrVenda 11.98, a P.Qtde of 1 or less gives
                    // VlrTotal 5.99 and Qtde 0.5. A P.Qtde of 2 first doubles the total to 11.98
                    // and gives Qtde 1. P.Qtde here is the value P arrived with, not QtdeBusca.
                    if (P.Qtde > 1)
                    {
                        P.VlrTotal = PesavelPreco(CodBarra) * P.Qtde;
                        P.Qtde = P.VlrTotal / P.VlrVenda;
                    }
                    else
                    {
                        P.VlrTotal = PesavelPreco(CodBarra);
                        P.Qtde = P.VlrTotal / P.VlrVenda;
                    }
                }

                // The promotion flag and note are set only when CodBarraEmbalagem is exactly the
                // empty string. Null skips them, unlike the price checks above, which treat null
                // and empty alike.
                if (P.CodBarraEmbalagem == "")
                {
                    P.Flags.EmPromocao = promo;
                    if (promo)
                    {
                        P.Obs = "Promoção";
                        if (!P.Flags.PromocaoSemVencimento)
                        {
                            // A dated note reads "Promoção de dd/MMM até dd/MMM", with month names
                            // from the current culture, and PromoDataAte keeps the end date. A
                            // promotion without expiry only shows its start.
                            P.Obs += " de " + ConvertValue.ToDateTime("DATADE", idx, ds).ToString("dd/MMM") + " até " +
                                            ConvertValue.ToDateTime("DATAATE", idx, ds).ToString("dd/MMM");
                            P.PromoDataAte = ConvertValue.ToDateTime("DATAATE", idx, ds);
                        }
                        else
                            P.Obs += " sem vencimento desde " + ConvertValue.ToDateTime("DATADE", idx, ds).ToString("dd/MMM");
                    }
                }

                // Fallback for ordinary items, whose total is not set above: Qtde 3 at 2.50 gives
                // 7.50. A nonzero total already in P is kept.
                if (P.VlrTotal == 0)
                    P.VlrTotal = P.Qtde * P.VlrVenda;

                P.Aliquota = ConvertValue.ToString("ALIQUOTA", idx, ds);

                // Only a non-blank rate lets the rest of the row into P; otherwise CodBarra stays
                // as it was and BuscaProduto treats the search as a miss.
                if (VerificarAliquota(P.Aliquota))
                {
                    // Setting CodBarra marks the lookup as successful for BuscaProduto. For an
                    // alternative code it receives the main product code from the joined product
                    // row.
                    P.CodBarra = ConvertValue.ToString("CODBARRA", idx, ds);
                    P.CodProd = ConvertValue.ToInt("CODPROD", idx, ds);
                    P.Descricao = ConvertValue.ToString("DESCRICAO", idx, ds);
                    P.DescricaoPDV = ConvertValue.ToString("DESCRNF", idx, ds);
                    P.Estoque = ConvertValue.ToDecimal("ESTOQUE", idx, ds);
                    P.Unidade = ConvertValue.ToString("UNIDADE", idx, ds);
                    P.CodGenero = ConvertValue.ToInt("CODGENERO", idx, ds);
                    P.CodGrupo = ConvertValue.ToInt("CODGRUPO", idx, ds);
                    P.CodSubGrupo = ConvertValue.ToInt("CODSUBGRUPO", idx, ds);
                    P.PesoLiquido = ConvertValue.ToDecimal("PESO_LIQUIDO", idx, ds);
                    P.PesoBruto = ConvertValue.ToDecimal("PESO_BRUTO", idx, ds);
                    P.CodFabric = ConvertValue.ToInt("CODFABRIC", idx, ds);
                    P.CodCorredor = ConvertValue.ToInt("CORREDOR", idx, ds);
                    // A promotion note written above takes precedence over the row's OBS text.
                    if (String.IsNullOrEmpty(P.Obs))
                        P.Obs = ConvertValue.ToString("OBS", idx, ds);

                    P.CodTrib = ConvertValue.ToInt("CODTRIB", idx, ds);
                    P.SitTrib = ConvertValue.ToString("SITTRIB", idx, ds);
                    // REGIME_TRIBUTACAO 1 takes the origin from the CODTRIBSN tax row (ORIGEMSN).
                    // Any other value, including the '0' the offline queries return, uses ORIGEM.
                    P.Origem = ConvertValue.ToInt("REGIME_TRIBUTACAO", idx, ds) == 1 ? ConvertValue.ToInt("ORIGEMSN", idx, ds) : ConvertValue.ToInt("ORIGEM", idx, ds);
                    P.CodClasIPI = ConvertValue.ToInt("CODCLASIPI", idx, ds);
                    P.CodCFOP = ConvertValue.ToInt("CODCFOP", idx, ds);
                    P.CSOSN = ConvertValue.ToString("CSOSN", idx, ds);
                    P.Custo = ConvertValue.ToDecimal("PRECOCUSTO", idx, ds);
                    P.MargemBruta = ConvertValue.ToDecimal("MARGBRUT", idx, ds);
                    P.PercReduc = ConvertValue.ToDecimal("PERCREDUC", idx, ds);
                    P.PercReducST = ConvertValue.ToDecimal("PERCREDUCST", idx, ds);
                    P.PercAliqSubtrib = ConvertValue.ToDecimal("PERCALIQSUBTRIB", idx, ds);
                    P.PercAliqSubtribNF = ConvertValue.ToDecimal("PERCALIQSUBTRIBNF", idx, ds);
                    P.TaxaServ.Percent = ConvertValue.ToDecimal("PERCTAXA_SERV", idx, ds);
                    P.ICMS.Percent = ConvertValue.ToDecimal("ICMS", idx, ds);
                    // The ICMS and IPI values are computed from the final VlrVenda, so the pricing
                    // steps above must run first.
                    P.ICMS.CalcValue(P.VlrVenda);
                    P.IPI.Percent = ConvertValue.ToDecimal("IPI", idx, ds);
                    P.IPI.CalcValue(P.VlrVenda);
                    P.VlrCompra = ConvertValue.ToDecimal("PRECOENTR", idx, ds);
                    P.CODPROD = ConvertValue.ToInt("CODPROD", idx, ds);
                    P.CODTIPOPRODUTO = ConvertValue.ToInt("CODTIPOPRODUTO", idx, ds);
                    P.CSTCOFINS = ConvertValue.ToInt("CSTCOFINS", idx, ds);
                    P.CSTPIS = ConvertValue.ToInt("CSTPIS", idx, ds);
                    P.CSTCOFINS_ENTRADA = ConvertValue.ToInt("CSTCOFINS_ENTRADA", idx, ds);
                    P.CSTPIS_ENTRADA = ConvertValue.ToInt("CSTPIS_ENTRADA", idx, ds);
                    P.EX_IPI = ConvertValue.ToString("EX_IPI", idx, ds);
                    P.PERCCOFINS = ConvertValue.ToDecimal("PERCCOFINS", idx, ds);
                    P.PERCPIS = ConvertValue.ToDecimal("PERCPIS", idx, ds);
                    P.PERCCOFINSENTRADA = ConvertValue.ToDecimal("PERCCOFINS_ENTRADA", idx, ds);
                    P.PERCPISENTRADA = ConvertValue.ToDecimal("PERCPIS_ENTRADA", idx, ds);
                    P.IdBaseCalcCredCOFINS = ConvertValue.ToInt("COD_NAT_BC_CRED_COFINS", idx, ds);
                    P.IdTipoCredCOFINS = ConvertValue.ToInt("COD_TIPO_CREDITO_COFINS", idx, ds);
                    P.IdNaturezaReceitaCOFINS = ConvertValue.ToInt("NAT_RECEITA_COFINS", idx, ds);
                    P.IdBaseCalcCredPIS = ConvertValue.ToInt("COD_NAT_BC_CRED_PIS", idx, ds);
                    P.IdTipoCredPIS = ConvertValue.ToInt("COD_TIPO_CREDITO_PIS", idx, ds);
                    P.IdNaturezaReceitaPIS = ConvertValue.ToInt("NAT_RECEITA_PIS", idx, ds);
                    P.CodCFOPEntrada = ConvertValue.ToInt("CODCFOP_ENTRADA", idx, ds);

                    P.Flags.PegarPeso = ConvertValue.ToBool("PEGAR_PESO", idx, ds);
                    P.Flags.PermiteFracionar = ConvertValue.ToBool("PERM_FRACIONAR", idx, ds);
                    P.Flags.Embalagem = ConvertValue.ToBool("EMBALAGEM", idx, ds);
                    P.Flags.Composicao = ConvertValue.ToBool("COMPOSICAO", idx, ds);
                    P.Flags.Servico = ConvertValue.ToBool("SERVICO", idx, ds);
                    P.Flags.RedDentro = ConvertValue.ToBool("REDDENTRO", idx, ds);
                    P.Flags.RedFora = ConvertValue.ToBool("REDFORA", idx, ds);
                    P.Flags.IcmsDentro = ConvertValue.ToBool("ICMSDENTRO", idx, ds);
                    P.Flags.IcmsFora = ConvertValue.ToBool("ICMSFORA", idx, ds);
                    P.Flags.SubSaida = ConvertValue.ToBool("SUBSAIDA", idx, ds);
                    P.Flags.SubTrib = ConvertValue.ToBool("SUBTRIB", idx, ds);
                    P.Flags.Combustivel = ConvertValue.ToBool("COMBUSTIVEL", idx, ds);
                    P.Flags.ProdAuxiliar = ConvertValue.ToBool("PRODAUX", idx, ds);
                    P.Flags.ProdGeraAuxiliar = ConvertValue.ToBool("PRODGERAAUX", idx, ds);
                    P.Flags.PedeNrSerie = ConvertValue.ToBool("PEDE_NRSERIE", idx, ds);
                    P.Flags.PedeReceita = ConvertValue.ToBool("PEDE_RECEITA", idx, ds);
                    P.Flags.ExigeIdentificacaoCliente = ConvertValue.ToBool("EXIGE_IDENTIFICACAOCLI", idx, ds);
                    P.Flags.SeparaUnidades = ConvertValue.ToBool("SEPARA_UNIDADES", idx, ds);
                    P.Flags.Pesavel = ConvertValue.ToBool("PESAVEL", idx, ds);
                    P.Flags.DifereICMS = ConvertValue.ToBool("DIFEREICMS", idx, ds);
                    P.Flags.PublicaWeb = ConvertValue.ToBool("PUBLICAWEB", idx, ds);
                    P.Flags.PermiteVender = ConvertValue.ToBool("PERM_VENDER", idx, ds);
                    // INATIVO is inverted: a true INATIVO column makes the product inactive.
                    P.Ativo = !ConvertValue.ToBool("INATIVO", idx, ds);

                    P.GarantiaQtde = ConvertValue.ToInt("GARANTIA_QTDE", idx, ds);
                    P.GarantiaPeriodo = ConvertValue.ToString("GARANTIA_PERIODO", idx, ds);
                    P.DimensaoLargura = ConvertValue.ToDecimal("DIMENSAO_LARGURA", idx, ds);
                    P.DimensaoAltura = ConvertValue.ToDecimal("DIMENSAO_ALTURA", idx, ds);
                    P.DimensaoProfundidade = ConvertValue.ToDecimal("DIMENSAO_PROFUND", idx, ds);
                    P.DimensaoTipoMedida = ConvertValue.ToString("DIMENSAO_TIPOMEDIDA", idx, ds);
                    P.DescricaoTecnica = ConvertValue.ToString("DESCRICAO_TECNICA", idx, ds);
                    P.Comissao.Percent = ConvertValue.ToDecimal("COMISSAO", idx, ds);

                    bsImpRemota bsIP = new bsImpRemota(db);
                    // For MULTIPLA, the remote printer is looked up only online, keyed by product
                    // and origin. SIMPLES looks it up by product alone in both modes. Other
                    // types leave P.ImpRemota unchanged.
                    if (this.tipoImpRemota == enmTipoImpRemota.MULTIPLA)
                    {
                        if (!SqlBusca.PdvOff)
                            P.ImpRemota = bsIP.getImpRemota(P.CodProd, this.idOrigem, 0);
                    }
                    else if(this.tipoImpRemota == enmTipoImpRemota.SIMPLES)
                    {
                        P.ImpRemota = bsIP.getImpRemota(P.CodProd);
                    }

                    P.VlrWeb = ConvertValue.ToDecimal("VALORWEB", idx, ds);
                    P.Pontos = ConvertValue.ToInt("PONTOS", idx, ds);
                    P.Tributacao.ALIQUOTA_CREDITO_ICMS_SN = ConvertValue.ToDecimal("PERCICMSCR", idx, ds);
                    P.Corredor = ConvertValue.ToString("CORREDOR", idx, ds);
                    P.Ncm = ConvertValue.ToString("NCM", idx, ds);
                    P.Cest = ConvertValue.ToString("CODCEST", idx, ds);
                    P.PercFCP = ConvertValue.ToDecimal("Aliq_FCP", idx, ds);
                    P.PercFCPST  = ConvertValue.ToDecimal("Aliq_FCPST", idx, ds);
                    P.ValorFCPST = ConvertValue.ToDecimal("VLRFCPST", idx, ds);
                    P.ValorFCP = ConvertValue.ToDecimal("VLRFCP", idx, ds);

                    P.PercIBPTNacional = ConvertValue.ToDecimal("PERCIBPTNACIONAL", idx, ds);
                    P.PercIBPTImportado = ConvertValue.ToDecimal("PERCIBPTIMPORTADO", idx, ds);
                    P.PercIBPTEstadual = ConvertValue.ToDecimal("PERCIBPTESTADUAL", idx, ds);
                    P.PercIBPTMunicipal = ConvertValue.ToDecimal("PERCIBPTMUNICIPAL", idx, ds);

                    // Cleared on every successful fill, so a reused P does not keep an earlier
                    // cancellation reason.
                    P.JustificativaCancelamento = "";

                    P.IdMontagem = ConvertValue.ToInt("IDMONTAGEM_PEDIDO", idx, ds);

                    P.IdCombo = ConvertValue.ToInt("ID_COMBO", idx, ds);
                    P.NomeCombo = ConvertValue.ToString("NOME_COMBO", idx, ds);
                    P.ObsCombo = ConvertValue.ToString("OBS_COMBO", idx, ds);
                    P.QtdeCombo = ConvertValue.ToDecimal("QTDE_COMBO", idx, ds);
                }
                else
                    ExibeErro("Problemas na aliquota do produto");
            }
        }

        /// <summary>
        /// Builds the SQL text for each kind of search. The existence forms (ProdComum,
        /// Alternativo) return only a code; the data forms (DadosProdComum, DadosAlternativo) alias
        /// their columns to the names PreencheDadosProd reads. Codes are embedded as literals
        /// through dbu.QuotedStr.
        /// </summary>
        private class _SqlBusca
        {
            /// <summary>
            /// Public because PreencheDadosProd reads it to decide whether the MULTIPLA
            /// remote-printer lookup runs.
            /// </summary>
            public bool PdvOff;
            bool PermiteInativo;
            dbUtils dbu;
            DatabaseConnection db;
            /// <summary>
            /// Identificação unica do tipo de estoque
            /// </summary>
            int _idTipoEstoque;
            /// <summary>
            /// Identificação unica do tipo de estoque
            /// </summary>
            public int IdTipoEstoque
            {
                // Set-only. Read only inside the query builders, where 0 selects the product's own
                // stock column and any other value joins the stock tables filtered by this id.
                set { _idTipoEstoque = value; }
            }

            public _SqlBusca(bool aPdvOff, DatabaseConnection db, dbUtils aDBUtils, bool aPermiteInativo, int oIdTipoEstoque)
            {
                PdvOff = aPdvOff;
                PermiteInativo = aPermiteInativo;
                dbu = (aDBUtils);
                _idTipoEstoque = oIdTipoEstoque;
                this.db = db;
            }


            /// <summary>
            /// Existence query for a main code. Offline it has no inactive filter; online it keeps
            /// only rows with INATIVO = 'N' unless inactive products are allowed.
            /// </summary>
            public string ProdComum(String CodBarra)
            {
                if (PdvOff)
                {
                    return "SELECT CODBARRA FROM CAD_PRODUTOS WHERE CODBARRA = " + this.dbu.QuotedStr(CodBarra);
                }
                else
                {
                    return "SELECT CODBARRA FROM CDPRODUTOS WHERE " + (PermiteInativo ? "" : "INATIVO = 'N' AND ") + "CODBARRA = " + this.dbu.QuotedStr(CodBarra);
                }
            }

            /// <summary>
            /// Full data query for a main code. The date literal comes from db.DateTimeServer, so
            /// promotion windows follow the server clock.
            /// </summary>
            public string DadosProdComum(String CodBarra)
            {
                System.DateTime dtServer = this.db.DateTimeServer();
                string dtInBD = this.dbu.QuotedStr(this.db.getDbDateValue(enmTypeDateField.Date, dtServer));

                // Offline, promotions come from CAD_PROMOCAO ordered by start date. Since
                // PreencheDadosProd reads row 0, the earliest-starting promotion wins when several
                // match. Columns the offline tables lack are filled with blanks or zeros under the
                // expected names, and REGIME_TRIBUTACAO is '0'.
                if (PdvOff)
                {
                    return " SELECT P.CODBARRA, P.CODPROD, P.EX_IPI ,P.CSTCOFINS, P.CSTPIS, P.PERCCOFINS, P.PERCPIS, P.CODTIPOPRODUTO, "
                         + " P.DESCRICAO, P.DESCRICAO AS DESCRNF,P.ALIQUOTA, P.SEPARA_UNIDADES, " 
                         + " P.UNIDADE, P.PRECOVENDA, R.PRECOPROMO,R.PROMO_SEM_VENC, P.PESAVEL,P.PERM_FRACIONAR,P.ESTOQUE, P.GENERO, P.PEDE_NRSERIE, P.PEDE_RECEITA, 0 AS CODGENERO, 0 AS CODGRUPO,0 AS CODSUBGRUPO, "
                         + " PRECOCUSTO, R.DTDE AS DATADE,R.DTATE AS DATAATE,P.PEGAR_PESO,P.EMBALAGEM,'N' AS COMPOSICAO, P.COMISSAO,P.END_IMP_REMOTA,P.COMBUSTIVEL, "
                         + " P.SERVICO,' ' AS PERCREDUC,' ' AS PERCREDUCST, ' ' AS CODTRIB, CSTICMS AS SITTRIB, P.ORIGEM, "
                         + " ' ' AS REDDENTRO,' ' AS REDFORA,' ' AS SUBTRIB, " 
                         + " ' ' AS SUBSAIDA,' ' AS ICMSDENTRO,' ' AS ICMSFORA, PERCICMS AS ICMS, ' ' AS IPI,' ' AS CODCLASIPI, P.PERCTAXA_SERV, 0 AS PERCALIQSUBTRIB, 0 AS PERCALIQSUBTRIBNF, CODCFOP, "
                         + " 0 AS PESO_BRUTO, 0 AS PESO_LIQUIDO, P.EXIGE_IDENTIFICACAOCLI, P.SEPARA_UNIDADES, P.PONTOS , ' ' AS CSOSN, ' ' AS PERCICMSCR, "
                         + " P.NAT_RECEITA_COFINS AS NAT_RECEITA_COFINS, P.NAT_RECEITA_PIS AS NAT_RECEITA_PIS, "
                         + " P.PERCPIS_ENTRADA, P.PERCCOFINS_ENTRADA, P.NCM, P.PERCIMPIBPTNACIONAL AS PERCIBPTNACIONAL, P.PERCIMPIBPTIMPORTADO AS PERCIBPTIMPORTADO, "
                         + " '0' AS REGIME_TRIBUTACAO, P.PERCIMPIBPTESTADUAL AS PERCIBPTESTADUAL, P.PERCIMPIBPTMUNICIPAL AS PERCIBPTMUNICIPAL FROM CAD_PRODUTOS P "
                         + " LEFT OUTER JOIN CAD_PROMOCAO R ON R.CODBARRA = P.CODBARRA AND R.DTDE <= " + dtInBD + " AND (R.DTATE >= " + dtInBD + " OR ((R.PROMO_SEM_VENC = 'S' AND R.DTATE IS NULL))) " 
                         + " WHERE P.CODBARRA =  " + dbu.QuotedStr(CodBarra) + " ORDER BY R.DTDE";
                }
                else
                {
                    // Online, stock type 0 reads P.ESTOATU; any other type joins CDESTOQUE and
                    // CDTIPOESTOQUE and keeps only rows of that type. In both, REGIME_TRIBUTACAO
                    // comes from the EMPRESA row with CODLOJA 1. Only the stock-type-0 form also
                    // accepts a promotion with PROMO_SEM_VENC 'S' and no DATAATE.
                    return _idTipoEstoque == 0 ?

                          " SELECT P.CODBARRA, P.CODPROD, P.EX_IPI ,P.CODCSTCOFINS AS CSTCOFINS, P.CODCSTCOFINS_ENTRADA AS CSTCOFINS_ENTRADA,P.CODCSTPIS AS CSTPIS, "
                        + " P.CODCSTPIS_ENTRADA AS CSTPIS_ENTRADA, P.PERCCOFINS, P.PERCPIS_ENTRADA, P.PERCCOFINS_ENTRADA, "
                        + " COD_TIPO_CREDITO_PIS , COD_TIPO_CREDITO_COFINS, NAT_RECEITA_PIS, NAT_RECEITA_COFINS, COD_NAT_BC_CRED_PIS, COD_NAT_BC_CRED_COFINS , CODCFOP_ENTRADA,  "
                        + " P.PERCPIS,P.CODTIPOPRODUTO, P.DESCRICAO,P.DESCRNF,A.DESCRECF AS ALIQUOTA,P.CODIMP_REMOTA, "
                        + " P.UNIDADE, P.PRECOVEND AS PRECOVENDA, R.PRECOPROMO, R.PROMO_SEM_VENC, P.PRECOENTR AS PRECOENTR, PESAVEL, P.VALORWEB, P.PUBLICAWEB, " 
                        + " U.PERMFRACIONAR AS PERM_FRACIONAR,P.ESTOATU AS ESTOQUE, " 
                        + " P.CODGENERO,'' AS GENERO,P.CODGRUPO,P.CODSUBGRUPO,P.PRECOCUSTO,R.DATADE,R.DATAATE, "
                        + " P.PEGAR_PESO,P.EMBALAGEM,P.COMPOSICAO,P.COMISSAO,I.PORTA AS END_IMP_REMOTA, "
                        + " P.PRODAUX, P.PRODGERAAUX, P.PERM_VENDER, P.COMBUSTIVEL,P.ISS AS SERVICO,P.PERCREDUC,P.PERCREDUCST, P.PEDE_NRSERIE, P.PEDE_RECEITA, " 
                        + " T.CODTRIB,T.SITTRIB,T.ORIGEM,TSN.ORIGEM AS ORIGEMSN,T.REDDENTRO,T.REDFORA,T.SUBTRIB,T.SUBSAIDA,T.ICMSDENTRO,T.ICMSFORA, " 
                        + " A.PERCENTUAL AS ICMS,C.PERCIPI AS IPI,P.CODCLASIPI, P.PERCTAXA_SERV, P.PERCALIQSUBTRIB, P.PERCALIQSUBTRIBNF, P.CODCFOP, " 
                        + " P.PESO_BRUTO, P.PESO_LIQUIDO, P.CODFABRIC, P.CORREDOR, P.UNIDADE, P.GARANTIA_QTDE, P.GARANTIA_PERIODO, P.DIMENSAO_LARGURA, P.DIMENSAO_ALTURA, P.DIMENSAO_PROFUND,SEPARA_UNIDADES, "
                        + " P.DIFEREICMS, N.CODNCM AS NCM, N.PERCIMPOSTONACIONAL_IBPT AS PERCIBPTNACIONAL, N.PERCIMPOSTOIMPORTADO_IBPT AS PERCIBPTIMPORTADO, N.PERCIMPOSTOESTADUAL_IBPT AS PERCIBPTESTADUAL, N.PERCIMPOSTOMUNICIPAL_IBPT AS PERCIBPTMUNICIPAL, "
                        + " P.DIMENSAO_TIPOMEDIDA, P.DESCRICAO_TECNICA, P.EXIGE_IDENTIFICACAOCLI, P.PONTOS, TSN.SITTRIB AS CSOSN, P.PERCICMSCR, P.OBS, E.REGIME_TRIBUTACAO "
                        + " FROM CDPRODUTOS P " 
                        + " LEFT OUTER JOIN CDIMP_REMOTA I ON I.CODIMP_REMOTA = P.CODIMP_REMOTA " 
                        + " LEFT OUTER JOIN CDALIQUOTA A ON A.CODALIQ = P.CODALIQ " 
                        + " LEFT OUTER JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE "
                        + " LEFT OUTER JOIN CDPROMOCAOITEM R ON R.CODBARRA = P.CODBARRA AND (STATUS = 'AB' OR STATUS IS NULL) " 
                        + " AND R.DATADE <= " + dtInBD + " AND (R.DATAATE >= " + dtInBD + " OR ((R.PROMO_SEM_VENC = 'S' AND R.DATAATE IS NULL))) "
                        + " LEFT OUTER JOIN CDTRIBUTACAO T ON T.CODTRIB = P.CODTRIB " 
                        + " LEFT OUTER JOIN CDTRIBUTACAO TSN ON TSN.CODTRIB = P.CODTRIBSN "
                        + " LEFT OUTER JOIN CDCLASSIFICACAO C ON C.CODCLASIPI = P.CODCLASIPI LEFT OUTER JOIN CDNCM N ON N.IDNCM = P.IDNCM "
                        + " LEFT OUTER JOIN EMPRESA E ON E.CODLOJA = 1 WHERE P.CODBARRA = " + dbu.QuotedStr(CodBarra)
                        :
                          " SELECT P.CODBARRA, P.CODPROD, P.EX_IPI ,P.CODCSTCOFINS AS CSTCOFINS, P.CODCSTPIS_ENTRADA AS CSTPIS_ENTRADA,P.CODCSTPIS AS CSTPIS, "
                        + " P.CODCSTCOFINS_ENTRADA AS CSTCOFINS_ENTRADA, P.PERCCOFINS,P.PERCPIS,P.CODTIPOPRODUTO , P.PERCPIS_ENTRADA, P.PERCCOFINS_ENTRADA , "
                        + " COD_TIPO_CREDITO_PIS , COD_TIPO_CREDITO_COFINS, NAT_RECEITA_PIS, NAT_RECEITA_COFINS, COD_NAT_BC_CRED_PIS, COD_NAT_BC_CRED_COFINS , CODCFOP_ENTRADA,  "
                        + " P.DESCRICAO, P.DESCRNF, A.DESCRECF AS ALIQUOTA,P.CODIMP_REMOTA, P.UNIDADE, P.PRECOVEND AS PRECOVENDA, R.PRECOPROMO, R.PROMO_SEM_VENC, P.PRECOENTR AS PRECOENTR, PESAVEL, P.VALORWEB, P.PUBLICAWEB, "
                        + " U.PERMFRACIONAR AS PERM_FRACIONAR,E.QTDE AS ESTOATU, " 
                        + " P.CODGENERO,'' AS GENERO,P.CODGRUPO,P.CODSUBGRUPO,P.PRECOCUSTO,R.DATADE,R.DATAATE, "
                        + " P.PEGAR_PESO,P.EMBALAGEM,P.COMPOSICAO,P.COMISSAO,I.PORTA AS END_IMP_REMOTA, P.PRODAUX, P.PRODGERAAUX, P.PERM_VENDER, P.COMBUSTIVEL," 
                        + " P.ISS AS SERVICO,P.PERCREDUC,P.PERCREDUCST, P.PEDE_NRSERIE, P.PEDE_RECEITA, T.CODTRIB,T.SITTRIB,T.ORIGEM,TSN.ORIGEM AS ORIGEMSN, T.REDDENTRO,T.REDFORA,T.SUBTRIB, " 
                        + " T.SUBSAIDA,T.ICMSDENTRO,T.ICMSFORA, A.PERCENTUAL AS ICMS,C.PERCIPI AS IPI,P.CODCLASIPI, P.PERCTAXA_SERV, P.PERCALIQSUBTRIB, P.PERCALIQSUBTRIBNF, " 
                        + " P.CODCFOP, P.PESO_BRUTO, P.PESO_LIQUIDO, P.CODFABRIC, P.CORREDOR, P.UNIDADE, P.GARANTIA_QTDE, P.GARANTIA_PERIODO, P.DIMENSAO_LARGURA, P.DIMENSAO_ALTURA, P.DIMENSAO_PROFUND, "
                        + " P.DIFEREICMS, N.CODNCM AS NCM, N.PERCIMPOSTONACIONAL_IBPT AS PERCIBPTNACIONAL, N.PERCIMPOSTOIMPORTADO_IBPT AS PERCIBPTIMPORTADO, "
                        + " N.PERCIMPOSTOESTADUAL_IBPT AS PERCIBPTESTADUAL, N.PERCIMPOSTOMUNICIPAL_IBPT AS PERCIBPTMUNICIPAL, "
                        + " P.DIMENSAO_TIPOMEDIDA, P.DESCRICAO_TECNICA, P.EXIGE_IDENTIFICACAOCLI,SEPARA_UNIDADES, P.PONTOS, TSN.SITTRIB AS CSOSN, P.PERCICMSCR, P.OBS, EMP.REGIME_TRIBUTACAO"
                        + " FROM CDPRODUTOS P "
                        + " LEFT OUTER JOIN CDIMP_REMOTA I ON I.CODIMP_REMOTA = P.CODIMP_REMOTA " 
                        + " LEFT OUTER JOIN CDALIQUOTA A ON A.CODALIQ = P.CODALIQ " 
                        + " LEFT OUTER JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE "
                        + " LEFT OUTER JOIN CDPROMOCAOITEM R ON R.CODBARRA = P.CODBARRA AND (STATUS = 'AB' OR STATUS IS NULL) "
                        + " AND R.DATADE <= " + dtInBD + " AND R.DATAATE >= " + dtInBD 
                        + " LEFT OUTER JOIN CDTRIBUTACAO T ON T.CODTRIB = P.CODTRIB " 
                        + " LEFT OUTER JOIN CDTRIBUTACAO TSN ON TSN.CODTRIB = P.CODTRIBSN "
                        + " LEFT OUTER JOIN CDCLASSIFICACAO C ON C.CODCLASIPI = P.CODCLASIPI " 
                        + " LEFT OUTER JOIN CDESTOQUE E ON P.CODBARRA = E.CODBARRA " 
                        + " LEFT OUTER JOIN CDTIPOESTOQUE TE ON TE.IDCDTIPOESTOQUE = E.IDCDTIPOESTOQUE " 
                        + " LEFT OUTER JOIN CDNCM N ON N.IDNCM = P.IDNCM "
                        + " LEFT OUTER JOIN EMPRESA EMP ON EMP.CODLOJA = 1 "
                        + " WHERE P.CODBARRA = " + dbu.QuotedStr(CodBarra) 
                        + " AND TE.IDCDTIPOESTOQUE = " + dbu.QuotedStr(_idTipoEstoque.ToString());
                }
            }

            /// <summary>
            /// Existence query for an alternative code: offline it returns BARRA_PROD from
            /// CAD_ALTERNATIVO, online CODBARRA from CDALTERNATIVO. Neither form filters inactive
            /// products; the online data query applies that filter.
            /// </summary>
            public string Alternativo(String CodBarra)
            {
                if (PdvOff)
                {
                    return "SELECT BARRA_PROD FROM CAD_ALTERNATIVO WHERE BARRA_ALTERN = " + this.dbu.QuotedStr(CodBarra);
                }
                else
                {
                    return "SELECT CODBARRA FROM CDALTERNATIVO WHERE BARRA = " + this.dbu.QuotedStr(CodBarra);
                }
            }

            /// <summary>
            /// Full data query for an alternative code. It joins the alternative table to the
            /// product by the main code and filters on the alternative code, so the returned row
            /// describes the main product.
            /// </summary>
            public string DadosAlternativo(String CodBarra)
            {
                string sql = "";
                // The server date bounds the promotion join, as in DadosProdComum.
                System.DateTime dtServer = this.db.DateTimeServer();
                string dtInBD = this.dbu.QuotedStr(this.db.getDbDateValue(enmTypeDateField.Date, dtServer));

                // The offline form mirrors DadosProdComum's offline columns and promotion
                // ordering, adding an inner join to CAD_ALTERNATIVO.
                if (PdvOff)
                {
                    sql = " SELECT P.CODBARRA,  P.CODPROD, P.EX_IPI ,P.CSTCOFINS,P.CSTPIS,P.PERCCOFINS,P.PERCPIS, P.CODTIPOPRODUTO ,P.DESCRICAO,P.DESCRICAO AS DESCRNF,P.ALIQUOTA, P.UNIDADE, "
                        + " P.PRECOVENDA, R.PRECOPROMO,R.PROMO_SEM_VENC, P.PESAVEL,P.PERM_FRACIONAR, P.ESTOQUE, P.PEDE_NRSERIE, P.PEDE_RECEITA, P.SEPARA_UNIDADES, "
                        + " GENERO,0 AS CODGENERO,0 AS CODGRUPO,0 AS CODSUBGRUPO, PRECOCUSTO, R.DTDE AS DATADE, R.DTATE AS DATAATE,P.PEGAR_PESO,P.EMBALAGEM,'N' COMPOSICAO, P.COMISSAO,P.END_IMP_REMOTA, "
                        + " P.SERVICO,' ' AS PERCREDUC,' ' AS PERCREDUCST, ' ' AS CODTRIB, CSTICMS AS SITTRIB,' ' AS REDDENTRO,' ' AS REDFORA, " +
                        " ' ' AS SUBTRIB, P.ORIGEM, " +
                        " ' ' AS SUBSAIDA,' ' AS ICMSDENTRO,' ' AS ICMSFORA, PERCICMS AS ICMS, ' ' AS IPI,' ' AS CODCLASIPI, 0 AS PERCALIQSUBTRIB, 0 AS PERCALIQSUBTRIBNF, CODCFOP, "
                        + " 0 AS PESO_BRUTO, 0 AS PESO_LIQUIDO, P.PONTOS, " 
                        + " P.NAT_RECEITA_COFINS AS NAT_RECEITA_COFINS, P.NAT_RECEITA_PIS AS NAT_RECEITA_PIS, "
                        + " P.PERCPIS_ENTRADA, P.PERCCOFINS_ENTRADA, P.NCM, P.PERCIMPIBPTNACIONAL AS PERCIBPTNACIONAL, P.PERCIMPIBPTIMPORTADO AS PERCIBPTIMPORTADO, "
                        + " P.PERCIMPIBPTESTADUAL AS PERCIBPTESTADUAL, P.PERCIMPIBPTMUNICIPAL AS PERCIBPTMUNICIPAL "
                        + " FROM CAD_PRODUTOS P "
                        + " INNER JOIN CAD_ALTERNATIVO A ON A.BARRA_PROD = P.CODBARRA "
                        + " LEFT OUTER JOIN CAD_PROMOCAO R ON R.CODBARRA = P.CODBARRA AND R.DTDE <= " + dtInBD + " AND (R.DTATE >= " + dtInBD + " OR ((R.PROMO_SEM_VENC = 'S' AND R.DTATE IS NULL)))" 
                        + " WHERE A.BARRA_ALTERN = " + dbu.QuotedStr(CodBarra) + " ORDER BY R.DTDE";
                    return sql;
                }
                else
                {
                    // Online, stock type 0 reads P.ESTOATU as ESTOQUE, while the other branch
                    // takes ESTOQUE from CDESTOQUE. The active-only filter is part of the inner
                    // join, so an inactive product yields no row unless PermiteInativo is set.
                    if (_idTipoEstoque == 0)
                        sql = " SELECT P.CODBARRA,  P.CODPROD, P.EX_IPI ,P.CODCSTCOFINS AS CSTCOFINS,P.CODCSTPIS AS CSTPIS, " +
                            " P.CODCSTPIS_ENTRADA AS CSTPIS_ENTRADA,P.CODCSTCOFINS_ENTRADA AS CSTCOFINS_ENTRADA, P.PERCCOFINS,P.PERCPIS,P.CODTIPOPRODUTO , " +
                            " P.DESCRICAO,P.DESCRNF,AL.DESCRECF AS ALIQUOTA,P.CODIMP_REMOTA, P.UNIDADE, " +
                            " P.PRECOVEND AS PRECOVENDA, R.PRECOPROMO,P.PESAVEL, P.VALORWEB, P.PUBLICAWEB," +
                            " U.PERMFRACIONAR AS PERM_FRACIONAR,P.COMBUSTIVEL,P.ESTOATU AS ESTOQUE, " +
                            " P.CODGENERO,'' AS GENERO,P.CODGRUPO,P.CODSUBGRUPO,P.PRECOCUSTO,P.PEGAR_PESO,R.DATADE,R.DATAATE," +
                            " P.PRODAUX, P.PRODGERAAUX, P.PERM_VENDER, P.EMBALAGEM,P.COMPOSICAO,P.COMISSAO, P.PEDE_NRSERIE, P.PEDE_RECEITA, I.PORTA AS END_IMP_REMOTA," +
                            " P.ISS AS SERVICO,P.PERCREDUC,P.PERCREDUCST, " +
                            " T.CODTRIB,T.SITTRIB,T.ORIGEM,T.REDDENTRO,T.REDFORA,T.SUBTRIB,T.SUBSAIDA,T.ICMSDENTRO,T.ICMSFORA, " +
                            " AL.PERCENTUAL AS ICMS, C.PERCIPI AS IPI, P.CODCLASIPI, P.PERCALIQSUBTRIB, P.PERCALIQSUBTRIBNF, P.CODCFOP, " +
                            " P.PESO_BRUTO, P.PESO_LIQUIDO, P.SEPARA_UNIDADES, " +
                            " P.GARANTIA_QTDE, P.GARANTIA_PERIODO, P.DIMENSAO_LARGURA, P.DIMENSAO_ALTURA, P.DIMENSAO_PROFUND, " +
                            " P.DIMENSAO_TIPOMEDIDA, P.DESCRICAO_TECNICA, P.EXIGE_IDENTIFICACAOCLI, P.PONTOS ," +
                            " TSN.SITTRIB AS CSOSN, P.PERCICMSCR, " +
                            " P.DIFEREICMS, N.CODNCM AS NCM, N.PERCIMPOSTONACIONAL_IBPT AS PERCIBPTNACIONAL, N.PERCIMPOSTOIMPORTADO_IBPT AS PERCIBPTIMPORTADO, " +
                            " N.PERCIMPOSTOESTADUAL_IBPT AS PERCIBPTESTADUAL, N.PERCIMPOSTOMUNICIPAL_IBPT AS PERCIBPTMUNICIPAL " +
                            " FROM CDALTERNATIVO A" +
                            " INNER JOIN CDPRODUTOS P ON P.CODBARRA = A.CODBARRA " + (PermiteInativo ? "" : " AND P.INATIVO = 'N' ") +
                            " LEFT OUTER JOIN CDIMP_REMOTA I ON I.CODIMP_REMOTA = P.CODIMP_REMOTA " +
                            " LEFT OUTER JOIN CDALIQUOTA AL ON AL.CODALIQ = P.CODALIQ " +
                            " LEFT OUTER JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE" +
                            " LEFT OUTER JOIN CDPROMOCAOITEM R ON R.CODBARRA = A.CODBARRA AND (STATUS = 'AB' OR STATUS IS NULL) " +
                            " AND R.DATADE <= " + dtInBD + " AND R.DATAATE >= " + dtInBD + 
                            " LEFT OUTER JOIN CDTRIBUTACAO T ON T.CODTRIB = P.CODTRIB " +
                            " LEFT OUTER JOIN CDTRIBUTACAO TSN ON T.CODTRIB = P.CODTRIBSN " +
                            " LEFT OUTER JOIN CDCLASSIFICACAO C ON C.CODCLASIPI = P.CODCLASIPI LEFT OUTER JOIN CDNCM N ON N.IDNCM = P.IDNCM " +
                            " WHERE A.BARRA = " + dbu.QuotedStr(CodBarra) 
                            ;
                    else if (_idTipoEstoque != 0)
                        sql = " SELECT P.CODBARRA, P.DESCRICAO,P.DESCRNF,AL.DESCRECF AS ALIQUOTA,P.CODIMP_REMOTA, " +
                            " P.CODCSTPIS_ENTRADA AS CSTPIS_ENTRADA,P.CODCSTCOFINS_ENTRADA AS CSTCOFINS_ENTRADA,P.CODCSTPIS AS CSTPIS,P.CODCSTCOFINS AS CSTCOFINS, P.UNIDADE, " +
                            " P.PRECOVEND AS PRECOVENDA, R.PRECOPROMO,P.PESAVEL, P.VALORWEB, P.PUBLICAWEB," +
                            " U.PERMFRACIONAR AS PERM_FRACIONAR,P.COMBUSTIVEL,E.QTDE AS ESTOQUE, " +
                            " P.CODGENERO,'' AS GENERO,P.CODGRUPO,P.CODSUBGRUPO,P.PRECOCUSTO,P.PEGAR_PESO,R.DATADE,R.DATAATE," +
                            " P.PRODAUX, P.PRODGERAAUX, P.PERM_VENDER, P.EMBALAGEM,P.COMPOSICAO,P.COMISSAO, P.PEDE_NRSERIE, P.PEDE_RECEITA, I.PORTA AS END_IMP_REMOTA," +
                            " P.ISS AS SERVICO,P.PERCREDUC," +
                            " T.CODTRIB,T.SITTRIB,T.ORIGEM,T.REDDENTRO,T.REDFORA,T.SUBTRIB,T.SUBSAIDA,T.ICMSDENTRO,T.ICMSFORA, " +
                            " AL.PERCENTUAL AS ICMS, C.PERCIPI AS IPI, P.CODCLASIPI, P.PERCALIQSUBTRIB, P.PERCALIQSUBTRIBNF, P.CODCFOP, " +
                            " P.PESO_BRUTO, P.PESO_LIQUIDO, P.SEPARA_UNIDADES, " +
                            " P.GARANTIA_QTDE, P.GARANTIA_PERIODO, P.DIMENSAO_LARGURA, P.DIMENSAO_ALTURA, P.DIMENSAO_PROFUND, " +
                            " P.DIMENSAO_TIPOMEDIDA, P.DESCRICAO_TECNICA, P.EXIGE_IDENTIFICACAOCLI, TSN.SITTRIB AS CSOSN, " +
                            " P.DIFEREICMS, N.CODNCM AS NCM, N.PERCIMPOSTONACIONAL_IBPT AS PERCIBPTNACIONAL, N.PERCIMPOSTOIMPORTADO_IBPT AS PERCIBPTIMPORTADO, " +
                            " N.PERCIMPOSTOESTADUAL_IBPT AS PERCIBPTESTADUAL, N.PERCIMPOSTOMUNICIPAL_IBPT AS PERCIBPTMUNICIPAL " +
                            " FROM CDALTERNATIVO A" +
                            " INNER JOIN CDPRODUTOS P ON P.CODBARRA = A.CODBARRA " + (PermiteInativo ? "" : " AND P.INATIVO = 'N' ") +
                            " LEFT OUTER JOIN CDIMP_REMOTA I ON I.CODIMP_REMOTA = P.CODIMP_REMOTA " +
                            " LEFT OUTER JOIN CDALIQUOTA AL ON AL.CODALIQ = P.CODALIQ " +
                            " LEFT OUTER JOIN CDUNIDADES U ON U.UNIDADE = P.UNIDADE" +
                            " LEFT OUTER JOIN CDPROMOCAOITEM R ON R.CODBARRA = A.CODBARRA AND (STATUS = 'AB' OR STATUS IS NULL) " +
                            " LEFT OUTER JOIN CDESTOQUE E ON P.CODBARRA = E.CODBARRA " +
                            " LEFT OUTER JOIN CDTIPOESTOQUE TE ON TE.IDCDTIPOESTOQUE = E.IDCDTIPOESTOQUE " +
                            " AND R.DATADE <= " + dtInBD + " AND R.DATAATE >= " + dtInBD +
                            " LEFT OUTER JOIN CDTRIBUTACAO T ON T.CODTRIB = P.CODTRIB " +
                            " LEFT OUTER JOIN CDTRIBUTACAO TSN ON T.CODTRIB = P.CODTRIBSN " +
                            " LEFT OUTER JOIN CDCLASSIFICACAO C ON C.CODCLASIPI = P.CODCLASIPI LEFT OUTER JOIN CDNCM N ON N.IDNCM = P.IDNCM " +
                            " WHERE A.BARRA = " + dbu.QuotedStr(CodBarra) 
                            ;
                    return sql;
                }
            }
        }
    }
}
