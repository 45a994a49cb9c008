/*
 * Computes monthly stock tallies per barcode (purchased, sold and bonus quantities and values)
 * from the sale, invoice, entry and order tables, and writes one PRODUTOS_APURACAO row per barcode
 * and period. Every public ApuraProd overload first stores the connection and helper in static
 * fields and reads the server clock; all SQL building and writing below depends on that.
 * Single-product paths run one aggregate query per source for each period and then decide between
 * update and insert through an existence query. The multi-product path loads six grouped lists for
 * a whole month once, then matches each barcode against those lists in memory. Query failures are
 * appended to a local log file rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Class;
using Draberix.Models;

namespace Draberix.Solus
{
    /// <summary>
    /// Holds only static state and static methods, so concurrent runs share the same lists and
    /// connection fields.
    /// </summary>
    public class Apuracao
    {
      // valor,quantidade e codigo de barras do produto
      public struct _ProdQtdeVlr
      {
          /// <summary>
          /// Sales totals (QtdeVda, VlrVda) collect point-of-sale items, billed invoice items and
          /// orders; purchase totals come from entry invoices; bonus totals come from entries that
          /// have a bonus record.
          /// </summary>
          public string CodBarra;
          public decimal QtdeCmp;
          public decimal QtdeVda;
          public decimal QtdeBonif;
          public decimal VlrBonif;
          public decimal VlrCmp;
          public decimal VlrVda;

          /// <summary>
          /// Returns a fresh zeroed copy with an empty rather than null barcode, so later += sums
          /// start from zero. It does not change the instance it is called on.
          /// </summary>
          public _ProdQtdeVlr Start()
          {
              _ProdQtdeVlr P = new _ProdQtdeVlr();
              P.CodBarra = "";
              P.QtdeCmp = 0;
              P.QtdeVda = 0;
              P.QtdeBonif = 0;
              P.VlrBonif = 0;
              P.VlrCmp = 0;
              P.VlrVda = 0;
              return P;
          }        
      }

      // codigo de barras, quantidade e valor
      public struct _ItemApuracao
      {
          /// <summary>
          /// One grouped row from a source query: the barcode with that source's summed quantity
          /// and value for the month.
          /// </summary>
          public string CodBarra;
          public decimal Qtde;
          public decimal Valor;

          /// <summary>
          /// Gives a zeroed item with an empty barcode; RetornaItemApuracao then fills it from a
          /// DataSet row.
          /// </summary>
          public _ItemApuracao Start()
          {
              _ItemApuracao P = new _ItemApuracao();
              P.CodBarra = "";
              P.Qtde     = 0;
              P.Valor    = 0;
              return P;
          }
      }

      // Pk da apuração e codigo de barras
      public struct _ChaveApuracao
      {
          /// <summary>
          /// Primary key of an existing PRODUTOS_APURACAO row. ProcuraEmLista treats 0 as no row
          /// found.
          /// </summary>
          public int    PkApuracao;
          public string CodBarra;

          /// <summary>
          /// Zeroed key with an empty barcode, filled from a row by RetornaChaveApuracao.
          /// </summary>
          public _ChaveApuracao Start()
          {
              _ChaveApuracao P = new _ChaveApuracao();
              P.CodBarra = "";
              P.PkApuracao  = 0;
              return P;
          }
      }

      /// <summary>
      /// Set by every public ApuraProd overload before any query runs. Methods that reach
      /// gravanoBanco without one of those calls first, including the public AlterarApuracao, use
      /// whatever connection is stored here.
      /// </summary>
      static Draberix.Database.DatabaseConnection db;
      static dbUtils dbu;
      /// <summary>
      /// Server date and time captured at the start of each ApuraProd call; it defines the current
      /// month and the end of the month-by-month loop.
      /// </summary>
      static DateTime DtServidor = new DateTime();

      /// <summary>
      /// Month-level caches filled by CarregaListas, one per source table. They are cleared and
      /// reloaded together for a single month, so ProcuraEmLista is only meaningful after
      /// CarregaListas has run for the same Mes and Ano.
      /// </summary>
      static List<_ItemApuracao> ListaVdaPdv       = new List<_ItemApuracao>();
      static List<_ItemApuracao> ListaFaturamento  = new List<_ItemApuracao>();
      static List<_ItemApuracao> ListaPedido       = new List<_ItemApuracao>();
      static List<_ItemApuracao> ListaEntrada      = new List<_ItemApuracao>();
      static List<_ItemApuracao> ListaBonificacoes = new List<_ItemApuracao>();
      /// <summary>
      /// Existing tally rows whose DT_INICIO and DT_FIM exactly match the loaded month's first and
      /// last day.
      /// </summary>
      static List<_ChaveApuracao> ListaApuracao = new List<_ChaveApuracao>();


      /// <summary>
      ///  alter de uma apuração já existente
      /// </summary>
      /// <param name="Pk_Apuracao"> a chave primaria da apuração a ser alterada</param>
      /// <param name="P"> estrutura com dados para alteração</param>
      /// <param name="Mes"> Mês a ser alterado</param>
      /// <param name="Ano"> Ano a ser alterado</param>
      public static void AlterarApuracao(int Pk_Apuracao, _ProdQtdeVlr P, int Mes, int Ano)
      { 
            // Builds day/month/year strings and parses them with the current culture, so a
            // day-first culture is assumed. For month 2 of a leap year the range runs from day 1
            // to day 29.
            DateTime dtInicio = System.Convert.ToDateTime("01/"+Mes.ToString()+"/"+Ano.ToString());
            DateTime dtFinal  = System.Convert.ToDateTime(DateTime.DaysInMonth(Ano,Mes).ToString()+"/"+Mes.ToString()+"/"+Ano.ToString());
            AlterarApuracao(Pk_Apuracao, P, dtInicio, dtFinal);
      }


      /// <summary>
      /// alterar o apuração já existente
      /// </summary>
      /// <param name="Pk_Apuracao">a chave primaria a ser alterada</param>
      /// <param name="P">os dados a serem alterados</param>
      /// <param name="dtInicio">data inicial da apuração a ser alterada</param>
      /// <param name="dtFinal">data final da apuração a ser alterada</param>
      public static void AlterarApuracao(int Pk_Apuracao, _ProdQtdeVlr P, DateTime dtInicio, DateTime dtFinal)
      { 
            // Every update goes through gravanoBanco, which rewrites all value and date columns of
            // the row with this key.
            gravanoBanco(P, dtInicio, dtFinal, enmStatusForm.Alter, Pk_Apuracao);
      }


      /// <summary>
      /// verifica se a apuração do produto para um período já existe
      /// </summary>
      /// <param name="CodBarra">o codigo de barras do produto a ser verificado</param>
      /// <param name="dtInicial">a data inicial da apuração para verificar existência</param>
      /// <param name="Pk_Apuracao">a chave primária da apuração para poder fazer uso em um update</param>
      /// <returns>true se a apuração existe</returns>
      static bool ApuracaoExiste(string CodBarra, DateTime dtInicial, ref int Pk_Apuracao)
      {
          // Any exception raises a warning dialog, is logged and yields false. The caller then
          // inserts a new row instead of updating.
          try
          {
              string sqlE = "";
              // Month is zero-padded (month 3 gives "03") and quoted, so the database compares the
              // numeric MONTH/EXTRACT result with a quoted literal.
              string vMesInicio = Global.Dados.dbu.QuotedStr(dtInicial.Month.ToString("00"));
              string vAnoInicio = Global.Dados.dbu.QuotedStr(dtInicial.Year.ToString());

              // Only SQL Server and Interbase get a query. For any other BaseType, sqlE stays
              // empty and the method reports that no row exists.
              if (Global.Dados.db.BaseType == enmTypeDatabase.SqlServer.ToString())
                  sqlE = "SELECT IDPRODUTOS_APURACAO FROM PRODUTOS_APURACAO WHERE MONTH(DT_INICIO) = "+vMesInicio+" AND YEAR(DT_INICIO) = "+vAnoInicio;
              else if (Global.Dados.db.BaseType == enmTypeDatabase.Interbase.ToString())
                  sqlE = "SELECT IDPRODUTOS_APURACAO FROM PRODUTOS_APURACAO WHERE EXTRACT(MONTH FROM DT_INICIO) = "+vMesInicio+" AND EXTRACT(YEAR FROM DT_INICIO) = "+vAnoInicio;

              // Matches on the month and year of the start date only, not the end date, so a row
              // for a partial range in the same month is also found and reused.
              if (sqlE != "")
              {
                  sqlE = sqlE + " AND CODBARRA = " + dbu.QuotedStr(CodBarra);
                  String retorno = db.SQL(sqlE).ToString();
                  // Reset before conversion so a prior value passed by ref does not survive. An
                  // empty query result is mapped to "0", which means no row.
                  Pk_Apuracao = 0;
                  Pk_Apuracao = ConvertValue.ToInt(retorno == "" ? "0" : retorno);

                  return (Pk_Apuracao != 0); //se o registro existe
              }
              else
              {
                  return false;
              }
          }
          catch (Exception e)
          {
              String descErro = "Houve uma falha ao verificar a existência da apuração na tabela!";
              Msg.Warning (descErro);
              Global.logEv.Save(descErro + "\nSrc:" + e.Source, e);
              return false;
          }
      }

      
      /// <summary>
      /// efetua a apuração de estoque para um produto no periodo referente ao mes atual
      /// </summary>
      /// <param name="CodBarra">codigo de barras do produto</param>
      public static void ApuraProd(DatabaseConnection aDatabase, dbUtils aDbUtils, string CodBarra)
      {
          // These three assignments set the shared state used by BuscaValoresApuracao and
          // GravaApuracao for the current server month.
          db = aDatabase;
          dbu = aDbUtils;
          DtServidor = db.DateTimeServer();

          // Start gives a zeroed value, but BuscaValoresApuracao fully overwrites P through its
          // out parameter anyway.
          _ProdQtdeVlr P = new _ProdQtdeVlr().Start();            
          BuscaValoresApuracao(out P, CodBarra);
          GravaApuracao(P, DtServidor.Month, DtServidor.Year);
      }

      /// <summary>
      /// efetua a apuração de estoque para todos os produtos passados no periodo referente ao mes atual
      /// </summary>
      /// <param name="CodBarra">codigo de barras dos produtos</param>
      /// <param name="pb">uma barra de progresso</param>
      public static void ApuraProd(DatabaseConnection aDatabase, dbUtils aDbUtils, string[] CodBarra, ProgressBar pb)
      {
          // The state is assigned here and then assigned again in the overload called below, which
          // also reads the server clock a second time.
          db = aDatabase;
          dbu = aDbUtils;
          DtServidor = db.DateTimeServer();

          ApuraProd(aDatabase, aDbUtils, CodBarra, pb, DtServidor.Month, DtServidor.Year);          
      }

      /// <summary>
      /// efetua a apuração de estoque para todos os produtos passados no mês e ano informados
      /// </summary>
      /// <param name="CodBarra">codigo de barras dos produtos</param>
      /// <param name="pb">uma barra de progresso</param>
      /// <param name="Mes">mês da apuração</param>
      /// <param name="Ano">ano da apuração</param>
      public static void ApuraProd(DatabaseConnection aDatabase, dbUtils aDbUtils, string[] CodBarra, ProgressBar pb, int Mes, int Ano)
      {
          db = aDatabase;
          dbu = aDbUtils;
          DtServidor = db.DateTimeServer();

          // Loads all six month lists first, using the progress bar with a maximum of 6. The bar
          // is then rescaled to one step per barcode.
          CarregaListas(pb, Mes, Ano);
          pb.Maximum = CodBarra.Length;
          pb.Value = 0;
          pb.Update();
          pb.Parent.Update();
          Application.DoEvents();
          // The bar shows t, so it reaches Length - 1 and never the maximum. Application.DoEvents
          // keeps the form responsive during a long loop.
          for (int t = 0; t < CodBarra.Length; t++)
          {
              pb.Value = t;
              pb.Update();
              pb.Parent.Update();
              Application.DoEvents();
              // A new zeroed tally is created for each barcode. ProcuraEmLista accumulates into
              // its own copy and writes the row itself, so nothing comes back here.
              _ProdQtdeVlr P = new _ProdQtdeVlr().Start();
              ProcuraEmLista(P, CodBarra[t], Mes, Ano);
          }
      }

      /// <summary>
      /// efetua a apuração de estoque para um produto do mes inicial até o mês atual
      /// </summary>
      /// <param name="CodBarra">codigo de barras do produto</param>
      /// <param name="MesInicial">mês inicial a ser apurado</param>
      /// <param name="AnoInicial">ano inicial a ser apurado</param>
      public static void ApuraProd(DatabaseConnection aDatabase, dbUtils aDbUtils, string CodBarra, int MesInicial, int AnoInicial)
      {
          db = aDatabase;
          dbu = aDbUtils;
          DtServidor = db.DateTimeServer();

          _ProdQtdeVlr P = new _ProdQtdeVlr().Start();
          // Walks from the first day of the starting month up to the server time. Starting in
          // month 11 while the server is in month 2 of the next year gives four passes: months 11,
          // 12, 1 and 2, each written as a full month.
          DateTime dtInicial = ConvertValue.ToDateTime("01/" + MesInicial.ToString() + "/" + AnoInicial.ToString());
          while (dtInicial <= DtServidor)
          {
              BuscaValoresApuracao(out P, CodBarra, MesInicial, AnoInicial);
              GravaApuracao(P, MesInicial, AnoInicial);
              // Month 12 rolls over to month 1 of the next year; other months just increment.
              if (MesInicial == 12)
              {
                  MesInicial = 01;
                  AnoInicial++;
              }
              else
              {
                  MesInicial++;
              }
              dtInicial = ConvertValue.ToDateTime("01/" + MesInicial.ToString() + "/" + AnoInicial.ToString());
          }
      }

      /// <summary>
      /// efetua a apuração de estoque para um produto em um periodo determinado pelo parametro data
      /// </summary>
      /// <param name="CodBarra">codigo de barras do produto</param>
      /// <param name="dtInicial">data inicial</param>
      /// <param name="dtfinal">data final</param>
      public static void ApuraProd(DatabaseConnection aDatabase, dbUtils aDbUtils, string CodBarra, DateTime dtInicial, DateTime dtfinal)
      {
          db = aDatabase;
          dbu = aDbUtils;
          DtServidor = db.DateTimeServer();

          _ProdQtdeVlr P = new _ProdQtdeVlr().Start();
          DateTime vdataInicio = dtInicial;
          DateTime vdataFim = dtfinal;

          // Sets the end of the first slice. If start and end fall in the same month and year, the
          // caller's end date is kept. Otherwise the slice is cut at the last day of the start
          // month.
          if (vdataInicio.Month == dtfinal.Month)
          {
              if (vdataInicio.Year != dtfinal.Year)
                  vdataFim = ConvertValue.ToDateTime(DateTime.DaysInMonth(vdataInicio.Year, vdataInicio.Month).ToString() + "/" + vdataInicio.Month.ToString() + "/" + vdataInicio.Year.ToString());
          }
          else
              vdataFim = ConvertValue.ToDateTime(DateTime.DaysInMonth(vdataInicio.Year, vdataInicio.Month).ToString() + "/" + vdataInicio.Month.ToString() + "/" + vdataInicio.Year.ToString());


          // The first slice starts on the caller's exact day, and later slices start on day 1.
          // Example: start on day 15 of month 3, end on day 10 of month 5. The slices are 15–31 of
          // month 3, 1–30 of month 4 and 1–10 of month 5, then the loop stops once day 1 of month
          // 6 passes the end.
          while (vdataInicio <= dtfinal)
          {
              BuscaValoresApuracao(out P, CodBarra, vdataInicio, vdataFim);
              GravaApuracao(P, vdataInicio, vdataFim);

              // In December the year is incremented explicitly and the day is kept, since the
              // string builds month 01 of the next year. Other months use AddMonths.
              if (vdataInicio.Month == 12)
                  vdataInicio = ConvertValue.ToDateTime(vdataInicio.Day.ToString() + "/01/" + (vdataInicio.Year + 1).ToString());
              else
                  vdataInicio = vdataInicio.AddMonths(1);

              // Forces every slice after the first to begin on day 1 of its month.
              if (vdataInicio.Day != 1)
                  vdataInicio = ConvertValue.ToDateTime("01/" + vdataInicio.Month.ToString() + "/" + vdataInicio.Year.ToString());

              // Each later slice covers its whole month except the last one, which is clipped to
              // the caller's end date.
              vdataFim = ConvertValue.ToDateTime(DateTime.DaysInMonth(vdataInicio.Year, vdataInicio.Month).ToString() + "/" + vdataInicio.Month.ToString() + "/" + vdataInicio.Year.ToString());
              if (vdataFim > dtfinal)
                  vdataFim = dtfinal;
          }
      }

      /// <summary>
      ///  pega os valores pro mês atual
      /// </summary>
      /// <param name="P">estrutura de apuração</param>
      /// <param name="CodBarra">codigo de barras</param>
      static void BuscaValoresApuracao(out _ProdQtdeVlr P, string CodBarra)
      {
            // Uses DtServidor, so it depends on an ApuraProd overload having set it.
            BuscaValoresApuracao(out P, CodBarra, DtServidor.Month, DtServidor.Year);
      }

      /// <summary>
      ///  pega os valores para o mês passado e o ano atual
      /// </summary>
      /// <param name="P">estrutura de apuração</param>
      /// <param name="CodBarra">codigo de barras</param>
      /// <param name="Mes">mês da pesquisa</param>
      static void BuscaValoresApuracao(out _ProdQtdeVlr P, string CodBarra, int Mes)
      {
            // The year always comes from the server clock, whatever month is passed.
            BuscaValoresApuracao(out P, CodBarra, Mes, DtServidor.Year);
      }

      /// <summary>
      ///  pega os valores para um determinado mês e ano
      /// </summary>
      /// <param name="P">estrutura de apuração</param>
      /// <param name="CodBarra">codigo de barras</param>
      /// <param name="Mes">mês da pesquisa</param>
      /// <param name="Ano">ano da pesquisa</param>
      static void BuscaValoresApuracao(out _ProdQtdeVlr P, string CodBarra, int Mes, int Ano)
      {
          // Expands Mes and Ano to the full calendar month (for example day 1 to day 30 for month
          // 4) and delegates to the date-range overload.
          DateTime dataInicio = ConvertValue.ToDateTime("01/" + Mes.ToString() + "/" + Ano.ToString());
          DateTime dataFim  = ConvertValue.ToDateTime(DateTime.DaysInMonth(Ano, Mes).ToString() + "/" + Mes.ToString() + "/" + Ano.ToString());
          BuscaValoresApuracao(out P, CodBarra, dataInicio, dataFim);
      }

      /// <summary>
      ///  pega os valores para uma determinada data (inicial) e fim do mês
      /// </summary>
      /// <param name="P">estrutura de apuração</param>
      /// <param name="CodBarra">codigo de barras</param>
      /// <param name="data">data inicial da pesquisa</param>
      static void BuscaValoresApuracao(out _ProdQtdeVlr P, string CodBarra, DateTime data)
      {
          // The range runs from the given day to the last day of that month.
          DateTime dataFim = ConvertValue.ToDateTime(DateTime.DaysInMonth(data.Year, data.Month).ToString() + "/" + data.Month.ToString() + "/" + data.Year.ToString());
          BuscaValoresApuracao(out P, CodBarra, data, dataFim);
      }

      /// <summary>
      ///  pega os valores para entradas, vendas saidas por venda no pdv e no conferencia de saida e devoluções
      /// </summary>
      /// <param name="P">estrutura de apuração</param>
      /// <param name="CodBarra">codigo de barras</param>
      /// <param name="DtInicial">data inicial da pesquisa</param>
      /// <param name="DtFinal">data final da pesquisa</param>
      static void BuscaValoresApuracao(out _ProdQtdeVlr P, string CodBarra, DateTime DtInicial, DateTime DtFinal)
      {          
          // Runs five aggregate queries for one barcode over DtInicial..DtFinal inclusive and adds
          // each result into P. Point-of-sale sales, billed invoice items and orders all go into
          // the sales totals.
          string sql = "";

          DataSet ds = new DataSet();
          // All six totals are set here because P is an out parameter and must be fully assigned
          // before the queries add to it.
          P.CodBarra = CodBarra;

          P.QtdeCmp     = 0;
          P.QtdeVda     = 0;
          P.QtdeBonif   = 0;
          P.VlrBonif    = 0;
          P.VlrCmp      = 0;
          P.VlrVda      = 0;

          // Point-of-sale items count only for movement code 100, with neither sale nor item
          // cancelled. An imported item counts only when its sale has a CODCOMANDA; a non-imported
          // item always counts.
          sql =
              " SELECT " +
              "     SUM( I.QTDE ) AS QTDE, " +
              "     SUM( I.TOTALITEM ) AS TOTAL " +
              " FROM VDAPDVITEM I " +
              " INNER JOIN VDAPDV P " +
              " ON( P.IDVDAPDV = I.IDVDAPDV ) " +
              " WHERE " +
              "     ( P.DTEMISSAO BETWEEN " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, DtInicial)) + " " +
              "     AND " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, DtFinal)) + " ) " +
              "     AND P.CODMOVIMENTO = 100 AND P.CANCELADO = 'N' AND I.CANCELADO = 'N' AND (I.IMPORTADO = 'S' and P.CODCOMANDA is not null or I.IMPORTADO = 'N') " +
              "     AND I.CODBARRA = " + dbu.QuotedStr(CodBarra);

          // If the query throws, ds keeps the empty DataSet created above, so ds.Tables[0] throws
          // in the next block. That exception is caught and logged, and the totals stay unchanged.
          try
          {
              ds = db.AsDataset(sql, ("CODBARRA"));
          }
          catch
          {
              LogApuracao("Erro em SQL :" + sql);
          }
          // SUM with no matching rows still returns one row with nulls. The addition then depends
          // on how ConvertValue.ToDecimal reads a null column.
          try
          {
              if (ds.Tables[0].Rows.Count > 0) 
              { 
                  P.VlrVda   += ConvertValue.ToDecimal("TOTAL", ds);
                  P.QtdeVda  += ConvertValue.ToDecimal("QTDE", ds);
              }
          }
          catch
          {
              LogApuracao("Ultimo SQL : " + sql);
          }

          // Billed invoice items are filtered only by their own emission date and barcode, with no
          // cancellation filter.
          sql =
              " SELECT SUM(QTDE) AS QTDE, SUM(VLRTOTAL) AS TOTAL FROM NFFATITEM  " +
              "  WHERE (DTEMISSAO BETWEEN " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, DtInicial)) + " AND " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, DtFinal)) + " )" +
              "  AND CODBARRA = " + dbu.QuotedStr(CodBarra);

          // Resetting ds means a failed query cannot reuse the previous source's result.
          ds = new DataSet();
          try
          {
              ds = db.AsDataset(sql, ("CODBARRA"));
          }
          catch
          {
              LogApuracao("Erro em SQL :" + sql);
          }
          try
          {
              if (ds.Tables[0].Rows.Count > 0)
              {
                  P.VlrVda += ConvertValue.ToDecimal("TOTAL", ds);
                  P.QtdeVda += ConvertValue.ToDecimal("QTDE", ds);
              }
          }
          catch
          {
              LogApuracao("Ultimo SQL : " + sql);
          }  

          // Entry invoices in status 'CA' are excluded. QTDETOTAL and VLRTOTAL feed the purchase
          // totals.
          sql =
              " SELECT " +
              "     SUM( I.QTDETOTAL ) AS QTDE, " +
              "     SUM( I.VLRTOTAL ) AS TOTAL " +
              " FROM NFENTRADAITEM I, " +
              "     NFENTRADA E " +
              " WHERE E.IDENF = I.IDENF AND " +
              "     ( E.DTEMISSAO BETWEEN " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, DtInicial)) + " " +
              "     AND " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, DtFinal)) + " ) " +
              "     AND E.STATUS_NF <> 'CA' " +
              "     AND I.CODBARRA = " + dbu.QuotedStr(CodBarra);
          ds = new DataSet();
          try
          {
              ds = db.AsDataset(sql, ("CODBARRA"));
          }
          catch
          {
              LogApuracao("Erro em SQL :" + sql);
          }
          try
          {
              if(ds.Tables[0].Rows.Count > 0)
              { 
                  P.VlrCmp   += ConvertValue.ToDecimal("TOTAL", ds);
                  P.QtdeCmp  += ConvertValue.ToDecimal("QTDE", ds);
              }
          }
          catch
          {
              LogApuracao("Ultimo SQL : " + sql);
          }

          // The join to BONIFICACOES_PROD is by invoice id only, so an invoice with several bonus
          // records multiplies its items' bonus sums by that count.
          sql =
              "SELECT " +
              "     SUM( I.QTDEBONIF ) AS QTDE, " +
              "     SUM( I.VLRTOTBONIF ) AS TOTAL " +
              " FROM NFENTRADAITEM I " +
              " INNER JOIN NFENTRADA E ON (I.IDENF = E.IDENF) " +
              " INNER JOIN BONIFICACOES_PROD B ON (B.IDENF = E.IDENF) " +
              " WHERE (E.DTEMISSAO BETWEEN " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, DtInicial)) + " " +
              "     AND " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, DtFinal)) + ") " +
              "     AND E.STATUS_NF <> 'CA' " +
              "     AND I.CODBARRA = " + dbu.QuotedStr(CodBarra);
          ds = new DataSet();
          try
          {
              ds = db.AsDataset(sql, ("CODBARRA"));
          }
          catch
          {
              LogApuracao("Erro em SQL :" + sql);
          }
          try
          {
              if (ds.Tables[0].Rows.Count > 0)
              {
                  // Reads the first row by column name directly, unlike the other blocks, which
                  // pass the column name and DataSet to ConvertValue.
                  P.VlrBonif += ConvertValue.ToDecimal(ds.Tables[0].Rows[0]["TOTAL"].ToString());
                  P.QtdeBonif += ConvertValue.ToDecimal(ds.Tables[0].Rows[0]["QTDE"].ToString());
              }
          }
          catch
          {
              LogApuracao("Ultimo SQL : " + sql);
          }

          // Only orders with IMPORTACAO = 'N' are counted, and they add to the sales totals like
          // invoices and point-of-sale sales.
          sql =
              " SELECT " +
              "     SUM( I.QTDE ) AS QTDE, " +
              "     SUM( I.TOTALITEM ) AS TOTAL " +
              " FROM PEDIDOITEM I " +
              " INNER JOIN PEDIDO P " +
              " ON ( P.CODPEDIDO = I.CODPEDIDO ) " +
              " WHERE " +
              "     ( P.DTEMISSAO BETWEEN " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, DtInicial)) + " " +
              "     AND " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, DtFinal)) + " ) " +
              "     AND P.IMPORTACAO = 'N' " +
              "     AND I.CODBARRA = " + dbu.QuotedStr(CodBarra);

          ds = new DataSet();
          try
          {
              ds = db.AsDataset(sql, ("CODBARRA"));
          }
          catch
          {
              LogApuracao("Erro em SQL :" + sql);
          }
          try
          {
              if (ds.Tables[0].Rows.Count > 0)
              {
                  P.VlrVda += ConvertValue.ToDecimal("TOTAL", ds);
                  P.QtdeVda += ConvertValue.ToDecimal("QTDE", ds);
              }
          }
          catch
          {
              LogApuracao("Ultimo SQL : " + sql);
          }
      }

      /// <summary>
      /// Batch counterpart of BuscaValoresApuracao. It runs the same five source queries grouped by
      /// barcode for one whole month, plus a lookup of existing tally rows, so each barcode later
      /// needs only in-memory scans.
      /// </summary>
      static void CarregaListas(ProgressBar pb, int Mes, int Ano) 
      {
          string sql = "";
          DataSet ds = new DataSet();

          // Six steps, one per query. The bar advances before each query runs.
          pb.Maximum = 6;
          pb.Value = 0;
          pb.Update();
          pb.Parent.Update();

          // All lists are cleared first, so results from an earlier month never mix with this one.
          ListaApuracao.Clear();
          ListaEntrada.Clear();
          ListaBonificacoes.Clear();
          ListaFaturamento.Clear();
          ListaPedido.Clear();
          ListaVdaPdv.Clear();

          // Zero-padded day, month and year strings define the first and last day of the month.
          // These same two dates are matched exactly against DT_INICIO and DT_FIM in the final
          // query.
          DateTime dtInicial = ConvertValue.ToDateTime("01/" + Mes.ToString("00") + "/" + Ano.ToString("0000"));
          DateTime dtFinal   = ConvertValue.ToDateTime(DateTime.DaysInMonth(Ano, Mes).ToString("00") + "/" + Mes.ToString("00") + "/" + Ano.ToString("0000"));

          pb.Value = 1;
          pb.Update();
          pb.Parent.Update();
          Application.DoEvents();
          // Same filters as the single-barcode point-of-sale query, grouped by barcode so each row
          // becomes one list item.
          sql =
              " SELECT " +
              "     I.CODBARRA AS CODBARRA, " +
              "     SUM( I.QTDE ) AS QTDE, " +
              "     SUM( I.TOTALITEM ) AS TOTAL " +
              " FROM VDAPDVITEM I " +
              " INNER JOIN VDAPDV P " +
              " ON( P.IDVDAPDV = I.IDVDAPDV ) " +
              " WHERE " +
              "     ( P.DTEMISSAO BETWEEN " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dtInicial)) + " " +
              "     AND " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dtFinal)) + " ) AND P.CODMOVIMENTO = 100 AND P.CANCELADO = 'N' AND I.CANCELADO = 'N' AND (I.IMPORTADO = 'S' and P.CODCOMANDA is not null or I.IMPORTADO = 'N') " +
              " GROUP BY I.CODBARRA";

          try
          {
              ds = db.AsDataset(sql, ("CODBARRA"));
          }
          catch 
          {
              LogApuracao("Erro em SQL :" + sql);
          }
          try
          {
              // A failure while reading the rows stops this list where it is and logs the query,
              // leaving later lists unaffected.
              for (int t = 0; t < ds.Tables[0].Rows.Count; t++)
              {
                  ListaVdaPdv.Add(RetornaItemApuracao(t, ds));
              }
          }
          catch
          {
              LogApuracao("Ultimo SQL : " + sql);
          }

          pb.Value = 2;
          pb.Update();
          pb.Parent.Update();
          Application.DoEvents();
          sql =
              " SELECT " +
              "     CODBARRA,SUM( QTDE ) AS QTDE, " +
              "     SUM( VLRTOTAL ) AS TOTAL " +
              " FROM NFFATITEM " +
              " WHERE " +
              "     ( DTEMISSAO BETWEEN " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dtInicial)) + " " +
              "     AND " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dtFinal)) + " ) " +
              " GROUP BY CODBARRA";
          try
          {
              ds = db.AsDataset(sql, ("CODBARRA"));
          }
          catch
          {
              // A failed query leaves an empty DataSet. Reading its Tables[0] then throws, so this
              // list stays empty and the failure is logged twice.
              ds = new DataSet();
              LogApuracao("Erro em SQL :" + sql);
          }
          try
          {
              for (int t = 0; t < ds.Tables[0].Rows.Count; t++)
              {
                  ListaFaturamento.Add(RetornaItemApuracao(t, ds));
              }
          }
          catch
          {
              LogApuracao("Ultimo SQL : " + sql);
          }

          pb.Value = 3;
          pb.Update();
          pb.Parent.Update();
          Application.DoEvents();
          // Entry totals per barcode for non-cancelled invoices; they end up in QtdeCmp and
          // VlrCmp.
          sql =
              " SELECT " +
              "     I.CODBARRA AS CODBARRA," +
              "     SUM( I.QTDETOTAL ) AS QTDE, " +
              "     SUM( I.VLRTOTAL ) AS TOTAL " +
              " FROM NFENTRADAITEM I, " +
              "     NFENTRADA E " +
              " WHERE E.IDENF = I.IDENF AND " +
              "     ( E.DTEMISSAO BETWEEN " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dtInicial)) + " " +
              "     AND " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dtFinal)) + " ) " +
              "     AND E.STATUS_NF <> 'CA' " +
              " GROUP BY I.CODBARRA";
          try
          {
              ds = db.AsDataset(sql, ("CODBARRA"));
          }
          catch
          {
              ds = new DataSet();
              LogApuracao("Erro em SQL :" + sql);
          }
          try
          { 
          for (int t = 0; t < ds.Tables[0].Rows.Count; t++)
          {
              ListaEntrada.Add(RetornaItemApuracao(t, ds));
          }
          }
          catch
          {
               LogApuracao("Ultimo SQL : " + sql);
          }

          pb.Value = 4;
          pb.Update();
          pb.Parent.Update();
          Application.DoEvents();
          // Bonus totals per barcode, with the same invoice-level join to BONIFICACOES_PROD as the
          // single-barcode query.
          sql =
              "SELECT " +
              "     I.CODBARRA AS CODBARRA," +
              "     SUM( I.QTDEBONIF ) AS QTDE, " +
              "     SUM( I.VLRTOTBONIF ) AS TOTAL " +
              " FROM NFENTRADAITEM I " +
              " INNER JOIN NFENTRADA E ON (I.IDENF = E.IDENF) " +
              " INNER JOIN BONIFICACOES_PROD B ON (B.IDENF = E.IDENF) " +
              " WHERE (E.DTEMISSAO BETWEEN " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dtInicial)) + " " +
              "     AND " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dtFinal)) + ") " +
              "     AND E.STATUS_NF <> 'CA'" +
              " GROUP BY I.CODBARRA ";
          try
          {
              ds = db.AsDataset(sql, ("CODBARRA"));
          }
          catch
          {
              ds = new DataSet();
              LogApuracao("Erro em SQL : " + sql);
          }
          try
          { 
          for (int t = 0; t < ds.Tables[0].Rows.Count; t++)
          {
              ListaBonificacoes.Add(RetornaItemApuracao(t, ds));
          }
          }
          catch
          {
               LogApuracao("Ultimo SQL : " + sql);
          }

          pb.Value = 5;
          pb.Update();
          pb.Parent.Update();
          Application.DoEvents();
          // Order totals per barcode for orders with IMPORTACAO = 'N'.
          sql =
              " SELECT " +
              "     I.CODBARRA AS CODBARRA," +
              "     SUM( I.QTDE ) AS QTDE, " +
              "     SUM( I.TOTALITEM ) AS TOTAL " +
              " FROM PEDIDOITEM I " +
              " INNER JOIN PEDIDO P " +
              " ON ( P.CODPEDIDO = I.CODPEDIDO ) " +
              " WHERE " +
              "     ( P.DTEMISSAO BETWEEN " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dtInicial)) + " " +
              "     AND " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dtFinal)) + " ) " +
              "     AND P.IMPORTACAO = 'N' " +
              " GROUP BY I.CODBARRA";
          try
          {
              ds = db.AsDataset(sql, ("CODBARRA"));
          }
          catch
          {
              ds = new DataSet();
              LogApuracao("Erro em SQL :" + sql);
          }
          try
          { 
              for (int t = 0; t < ds.Tables[0].Rows.Count; t++)
              {
                  ListaPedido.Add(RetornaItemApuracao(t, ds));
              }
          }
          catch
          {
               LogApuracao("Ultimo SQL : " + sql);
          }

          pb.Value = 6;
          pb.Update();
          pb.Parent.Update();
          Application.DoEvents();
          // Unlike ApuracaoExiste, this matches both start and end dates exactly. A row covering
          // only part of the month is not found here, and ProcuraEmLista will insert a new row for
          // that barcode.
          sql =
              " SELECT " +
              "     IDPRODUTOS_APURACAO,CODBARRA " +
              " FROM PRODUTOS_APURACAO " +
              " WHERE DT_INICIO = " +
              "     " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dtInicial)) + " " +
              " AND DT_FIM = " + dbu.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dtFinal));
          try
          {
              ds = db.AsDataset(sql, ("CODBARRA"));
          }
          catch
          {
              ds = new DataSet();
              LogApuracao("Erro em SQL :" + sql);
          }
          try
          { 
              for (int t = 0; t < ds.Tables[0].Rows.Count; t++)
              {
                  ListaApuracao.Add(RetornaChaveApuracao(t, ds));
              }
          }
          catch
          {
               LogApuracao("Ultimo SQL : " + sql);
          }
      }

      /// <summary>
      /// Maps one result row to a barcode and key pair. The column names must match the final
      /// CarregaListas query.
      /// </summary>
      static _ChaveApuracao RetornaChaveApuracao(int linha, DataSet ds)
      {
          _ChaveApuracao P = new _ChaveApuracao().Start();
          P.CodBarra = ConvertValue.ToString("CODBARRA", linha, ds);
          P.PkApuracao = ConvertValue.ToInt("IDPRODUTOS_APURACAO", linha, ds);
          return P;
      }

      /// <summary>
      /// Every grouped query aliases its columns as CODBARRA, QTDE and TOTAL so this single mapper
      /// serves all five source lists.
      /// </summary>
      static _ItemApuracao RetornaItemApuracao(int linha, DataSet ds)
      {
          _ItemApuracao P = new _ItemApuracao().Start();
          P.CodBarra = ConvertValue.ToString("CODBARRA", linha, ds);
          P.Valor = ConvertValue.ToDecimal("TOTAL", linha, ds);
          P.Qtde = ConvertValue.ToDecimal("QTDE", linha, ds);
          return P;
      }

      /// <summary>
      /// Turns Mes and Ano into the full month range with a culture-dependent string parse, then
      /// writes that range.
      /// </summary>
      static void GravaApuracao(_ProdQtdeVlr P, int Mes, int Ano) 
      {
          DateTime dtInicio = System.Convert.ToDateTime("01/" + Mes.ToString() + "/" + Ano.ToString());
          DateTime dtFinal = System.Convert.ToDateTime(DateTime.DaysInMonth(Ano, Mes).ToString() + "/" + Mes.ToString() + "/" + Ano.ToString());
          GravaApuracao(P, dtInicio, dtFinal);
      }

      /// <summary>
      /// This is the upsert used by every single-product path. It looks up a row by barcode and
      /// start month, then updates or inserts.
      /// </summary>
      static void GravaApuracao(_ProdQtdeVlr P, DateTime dtInicio, DateTime dtFinal)
      { 
          int pk_Apuracao = 0;
          // ApuracaoExiste fills pk_Apuracao through ref, and only a nonzero key is treated as
          // existing.
          if (ApuracaoExiste(P.CodBarra, dtInicio, ref pk_Apuracao)) //se existe o registro, da um update
             AlterarApuracao(pk_Apuracao, P, dtInicio, dtFinal);
          else
             InserirApuracao(P, dtInicio, dtFinal);
      }

      /// <summary>
      /// Delegates as an insert with key 0, whatever status is passed.
      /// </summary>
      static void gravanoBanco(_ProdQtdeVlr P, DateTime dtInicio, DateTime dtFinal, enmStatusForm status)
      {
          gravanoBanco(P, dtInicio, dtFinal, enmStatusForm.Insert, 0);
      }

      /// <summary>
      /// Writes one tally row through the shared Global.Dados.sa builder. Insert lets the database
      /// assign IDPRODUTOS_APURACAO, and an update targets the row with the given key.
      /// </summary>
      static void gravanoBanco(_ProdQtdeVlr P, DateTime dtInicio, DateTime dtFinal, enmStatusForm status, int Pk_Apuracao)
      {
          // The modification date and time come from the server clock at write time, not from
          // DtServidor.
          DateTime dbNow = db.DateTimeServer();

          int iRetorno = 0;

          // The builder is shared, so it is cleared first to drop fields and the table name left
          // from any earlier statement.
          Global.Dados.sa.Clear();
          Global.Dados.sa.Table = "PRODUTOS_APURACAO";
          Global.Dados.sa.AddField("CODBARRA",    P.CodBarra);
          // Two decimals with the comma replaced by a dot, so a comma-decimal culture still yields
          // a SQL numeric literal. For example 3.456 becomes "3.46" in either culture. The "0.00"
          // format adds no thousands separator.
          Global.Dados.sa.AddField("QTD_COMPRA",  P.QtdeCmp.ToString("0.00").Replace(',', '.'));
          Global.Dados.sa.AddField("QTD_VENDA",   P.QtdeVda.ToString("0.00").Replace(',', '.'));
          Global.Dados.sa.AddField("VLR_COMPRA",  P.VlrCmp.ToString("0.00").Replace(',', '.'));
          Global.Dados.sa.AddField("VLR_VENDA",   P.VlrVda.ToString("0.00").Replace(',', '.'));
          Global.Dados.sa.AddField("QTD_BONIF",   P.QtdeBonif.ToString("0.00").Replace(',', '.'));
          Global.Dados.sa.AddField("VLR_BONIF",   P.VlrBonif.ToString("0.00").Replace(',', '.'));
          // Date and time of the change go into separate DT_ALTER and HR_ALTER columns, both taken
          // from the same server timestamp.
          Global.Dados.sa.AddField("DT_ALTER",    enmTypeDateField.Date, dbNow);
          Global.Dados.sa.AddField("HR_ALTER",    enmTypeDateField.Time, dbNow);
          Global.Dados.sa.AddField("DT_INICIO",   enmTypeDateField.Date, dtInicio);
          Global.Dados.sa.AddField("DT_FIM",      enmTypeDateField.Date, dtFinal);

          bool rValue = false;
          // A failed insert logs iRetorno and a failed update logs the key. Neither path throws or
          // tells the caller.
          if (status == enmStatusForm.Insert)
          {
              rValue = Global.Dados.sa.Insert(out iRetorno, "IDPRODUTOS_APURACAO");
              if (!rValue)
                  LogApuracao("Erro em SQL : " + iRetorno.ToString());
          }
          else if(status == enmStatusForm.Alter)
          {
              // The key is an int, so its string form can only be digits with an optional minus
              // sign.
              rValue = Global.Dados.sa.Update("WHERE IDPRODUTOS_APURACAO =" + Pk_Apuracao.ToString());
              if(!rValue)
                  LogApuracao("Erro em SQL : " + Pk_Apuracao.ToString());
          }
      }

      /// <summary>
      /// Builds the full month range the same way as GravaApuracao and then inserts without
      /// checking whether a row already exists.
      /// </summary>
      static void InserirApuracao(_ProdQtdeVlr P, int Mes, int Ano)
      {
          DateTime dtInicio = System.Convert.ToDateTime("01/" + Mes.ToString() + "/" + Ano.ToString());
          DateTime dtFinal = System.Convert.ToDateTime(DateTime.DaysInMonth(Ano, Mes).ToString() + "/" + Mes.ToString() + "/" + Ano.ToString()); 
          InserirApuracao(P, dtInicio, dtFinal);
      }

      /// <summary>
      /// Goes through the four-argument gravanoBanco, which always inserts.
      /// </summary>
      static void InserirApuracao(_ProdQtdeVlr P, DateTime dtInicio, DateTime dtFinal)
      { 
            gravanoBanco(P, dtInicio, dtFinal, enmStatusForm.Insert);
      }

      /// <summary>
      /// Public so other code can write to the same file. Each call opens the file in append mode,
      /// writes, and closes it.
      /// </summary>
      public static void LogApuracao(string MsgErro)
      {
          // The path is relative to the process's current directory, which may differ from the
          // executable's folder.
          string arquivo = Directory.GetCurrentDirectory() + "\\" + "Apuracao.log";
          StreamWriter escrever = new StreamWriter(arquivo, true);
          // Timestamped with the local clock in 12-hour "hh" format without AM/PM, followed by a
          // blank separator line.
          escrever.WriteLine(DateTime.Now.ToString("dd/MM/yyyy hh:mm") + " : " + MsgErro);
          escrever.WriteLine(" ");
          escrever.Close();
      }

      /// <summary>
      /// Adds every cached entry for the barcode into P with linear scans of each list, then writes
      /// the row. For a barcode with 5 units worth 50 in point-of-sale sales and 2 units worth 30
      /// in orders, QtdeVda ends at 7 and VlrVda at 80.
      /// </summary>
      static void ProcuraEmLista(_ProdQtdeVlr P, string CodBarra, int Mes, int Ano)
      {
          P.CodBarra = CodBarra;

          // Each list is scanned to the end and every match is summed, although grouping in
          // CarregaListas normally leaves one entry per barcode and source.
          for (int t = 0; t < ListaBonificacoes.Count; t++)
          {
              if (ListaBonificacoes[t].CodBarra == CodBarra)
              {
                  P.QtdeBonif += ListaBonificacoes[t].Qtde;
                  P.VlrBonif += ListaBonificacoes[t].Valor;
              }
          }

          for (int t = 0; t < ListaEntrada.Count; t++)
          {
              if (ListaEntrada[t].CodBarra == CodBarra)
              {
                  P.QtdeCmp += ListaEntrada[t].Qtde;
                  P.VlrCmp += ListaEntrada[t].Valor;
              }
          }

          // Point-of-sale sales, billed invoices and orders below all add into the same sales
          // totals, as in BuscaValoresApuracao.
          for (int t = 0; t < ListaVdaPdv.Count; t++)
          {
              if (ListaVdaPdv[t].CodBarra == CodBarra)
              {
                  P.QtdeVda += ListaVdaPdv[t].Qtde;
                  P.VlrVda += ListaVdaPdv[t].Valor;
              }
          }

          for (int t = 0; t < ListaFaturamento.Count; t++)
          {
              if (ListaFaturamento[t].CodBarra == CodBarra)
              {
                  P.QtdeVda += ListaFaturamento[t].Qtde;
                  P.VlrVda += ListaFaturamento[t].Valor;
              }
          }

          for (int t = 0; t < ListaPedido.Count; t++)
          {
              if (ListaPedido[t].CodBarra == CodBarra)
              {
                  P.QtdeVda += ListaPedido[t].Qtde;
                  P.VlrVda += ListaPedido[t].Valor;
              }
          }

          // If several existing rows share the barcode, the last one in the list wins.
          int pkApuracao = 0;
          for (int t = 0; t < ListaApuracao.Count; t++)
          {
              if (ListaApuracao[t].CodBarra == CodBarra)
                  pkApuracao = ListaApuracao[t].PkApuracao;
          }

          // Key 0 means no row exists for exactly this month, so a new row is inserted. A positive
          // key updates that row with the month's full range.
          if (pkApuracao == 0)
              InserirApuracao(P, Mes, Ano);
          else if (pkApuracao > 0)
              AlterarApuracao(pkApuracao, P, Mes, Ano);
      }
    }
}
