/*
 * Static helpers for a point-of-sale terminal. They shorten messages for the reduced keyboard
 * display, build a phone-recharge transaction and reverse a TEF card transaction. They also purge
 * sale, cash and NFC-e tables in the local database (optionally backing it up first), resolve the
 * local NFP and CFe folders, and move SWEDA printer files into year/month folders. The rest hand
 * out sequential ids through SYS_TABLE_CONTROL, keep flags and load timestamps in param_local, and
 * collect a CPF from the PIN pad on a worker thread. Almost everything reads or changes shared
 * state on bsPdv, and most failures are caught and turned into false, null, 0 or an empty string.
 */
using Akavache;
using Draberix.Automacao.Balanca;
using Draberix.Automacao.ECF;
using Draberix.Automacao.Teclado;
using Draberix.Automacao.TEF;
using Draberix.Automacao.TEF.Classes;
using Draberix.Database;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Log;
using Draberix.Framework.Windows.Management;
using Draberix.ElsaVo.Business;
using Draberix.Solus.Entity;
using Draberix.Srv.Imp;
using PDV.DL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using DataTable = System.Data.DataTable;
using Formatting = System.Xml.Formatting;
using PDV.BL.SqlLiteModels;
using Point = System.Drawing.Point;

namespace PDV.BL
{
  public partial class FNC
  {
    #region Funções Genericas

    /// <summary>
    /// Funcao reduz um texto para Display
    /// Caso seja passado 'true' no segundo parametro , retorn com ponto final
    /// </summary>
    public static string ReduzTexto(string texto, bool exibePonto)
    {
      // Shortens a message so it fits the small keyboard display by running a fixed chain of
      // substring replacements. In each call the shorter form comes first and the phrases it
      // stands for are in the array. Matching is on substrings, not whole words. For example, with
      // exibePonto true, "Insira o cartao na leitora" becomes "insira cartao na leitora", then
      // "insira cartao no leitora", then "ins. cartao no leitor".
      try
      {
        // Every abbreviation built as prefix + ponto ends in a dot only when exibePonto is true;
        // otherwise "cod", "ex", "n" and the rest are bare.
        string ponto = (exibePonto ? "." : "");
        string textoOut = texto;

        // Lowercasing first lets the lowercase patterns below match text typed in capitals, such
        // as the ECF prompts passed in by ExibirErroEcfDisplayTec.
        textoOut = textoOut.ToLower();

        // The articles are only matched with a space on both sides, so an article at the very
        // start or end of the text is kept.
        textoOut = textoOut.Replace(" ", " a ", " o ", " as ", " os ");
        textoOut = textoOut.Replace(" no ", new[] { " na " });
        textoOut = textoOut.Replace(" ", new[] { " de " });
        textoOut = textoOut.Replace(" ", new[] { " da " });
        textoOut = textoOut.Replace(" ", new[] { " do " });
        // The order of this chain matters, because each step works on the output of the step
        // before it.
        textoOut = textoOut.Replace("ins" + ponto, new[] { "insira" });
        textoOut = textoOut.Replace("leitor", new[] { "leitora" });
        textoOut = textoOut.Replace("pagto", new[] { "forma de pagamento" });
        textoOut = textoOut.Replace("processando", new[] { "em processamento" });
        textoOut = textoOut.Replace("cod" + ponto, new[] { "codigo" });
        textoOut = textoOut.Replace("abrev" + ponto, new[] { "abreviatura" });
        textoOut = textoOut.Replace("adm" + ponto, new[] { "administração" });
        textoOut = textoOut.Replace("arit" + ponto, new[] { "aritmética" });
        textoOut = textoOut.Replace("assoc" + ponto, new[] { "associação" });
        textoOut = textoOut.Replace("c/c", new[] { "conta-corrente" });
        textoOut = textoOut.Replace("cap" + ponto, new[] { "capital" });
        textoOut = textoOut.Replace("cf" + ponto, new[] { "confira" });
        textoOut = textoOut.Replace("cf" + ponto, new[] { "confronte" });
        textoOut = textoOut.Replace("cód" + ponto, new[] { "código" });
        textoOut = textoOut.Replace("col" + ponto, new[] { "coleção" });
        textoOut = textoOut.Replace("col" + ponto, new[] { "coluna" });
        textoOut = textoOut.Replace("cols" + ponto, new[] { "coleções" });
        textoOut = textoOut.Replace("cols" + ponto, new[] { "colunas" });
        textoOut = textoOut.Replace("compl" + ponto, new[] { "complemento" });
        textoOut = textoOut.Replace("cons" + ponto, new[] { "consulta" });
        textoOut = textoOut.Replace("c/a", new[] { "conta aberta" });
        textoOut = textoOut.Replace("créd" + ponto, new[] { "crédito" });
        textoOut = textoOut.Replace("déb" + ponto, new[] { "débito" });
        textoOut = textoOut.Replace("cx" + ponto, new[] { "caixa(s)" });
        textoOut = textoOut.Replace("cx" + ponto, new[] { "caixa" });
        // Longer forms come before their shorter stems. If "desconto" were replaced first,
        // "descontos" would already have become "desc.s" and the later rule would never match it.
        textoOut = textoOut.Replace("desc" + ponto, new[] { "desconto(s)" });
        textoOut = textoOut.Replace("desc" + ponto, new[] { "descontos" });
        textoOut = textoOut.Replace("desc" + ponto, new[] { "desconto" });
        textoOut = textoOut.Replace("acrés" + ponto, new[] { "acréscimo(s)" });
        textoOut = textoOut.Replace("doc" + ponto, new[] { "documento" });
        textoOut = textoOut.Replace("docs" + ponto, new[] { "documentos" });
        textoOut = textoOut.Replace("elem" + ponto, new[] { "elemento" });
        // The four "ex" rules also go from longest to shortest phrase. "por exemplo" is handled
        // before the bare "exemplo" that it contains.
        textoOut = textoOut.Replace("ex" + ponto, new[] { "por exemplo" });
        textoOut = textoOut.Replace("ex" + ponto, new[] { "exemplar(es)" });
        textoOut = textoOut.Replace("ex" + ponto, new[] { "exemplo(s)" });
        textoOut = textoOut.Replace("ex" + ponto, new[] { "exemplo" });
        textoOut = textoOut.Replace("gen" + ponto, new[] { "genero" });
        textoOut = textoOut.Replace("hrs" + ponto, new[] { "hora(s)" });
        textoOut = textoOut.Replace("hr" + ponto, new[] { "hora" });
        textoOut = textoOut.Replace("dt" + ponto, new[] { "data" });
        textoOut = textoOut.Replace("índ" + ponto, new[] { "índice" });
        textoOut = textoOut.Replace("inform" + ponto, new[] { " informação" });
        textoOut = textoOut.Replace("kg" + ponto, new[] { "quilograma(s)" });
        textoOut = textoOut.Replace("un" + ponto, new[] { "unidade" });
        textoOut = textoOut.Replace("kg" + ponto, new[] { "quilograma" });
        // Only the literal "número(s)" matches here; plain "número" is left for the "num" rule
        // below.
        textoOut = textoOut.Replace("n" + ponto, new[] { "número(s)" });
        textoOut = textoOut.Replace("num" + ponto, new[] { "número" });
        textoOut = textoOut.Replace("nac" + ponto, new[] { "nacional" });
        textoOut = textoOut.Replace("obs" + ponto, new[] { "observação" });
        textoOut = textoOut.Replace("p/", new[] { "para" });
        textoOut = textoOut.Replace("págs" + ponto, new[] { "página(s)" });
        textoOut = textoOut.Replace("pág" + ponto, new[] { "página" });
        textoOut = textoOut.Replace("pct" + ponto, new[] { "pacote(s)" });
        textoOut = textoOut.Replace("pct" + ponto, new[] { "pacote" });
        textoOut = textoOut.Replace("pq", new[] { "porque" });
        textoOut = textoOut.Replace("proc" + ponto, new[] { "processo" });
        textoOut = textoOut.Replace("R" + ponto, new[] { "Rua" });
        textoOut = textoOut.Replace("ref" + ponto, new[] { "referência" });
        textoOut = textoOut.Replace("ref" + ponto, new[] { "referente" });
        textoOut = textoOut.Replace("rel" + ponto, new[] { "relatório" });
        textoOut = textoOut.Replace("reg" + ponto, new[] { "registro" });
        textoOut = textoOut.Replace("ret" + ponto, new[] { "retorno" });
        textoOut = textoOut.Replace("tb" + ponto, new[] { "também" });
        textoOut = textoOut.Replace("tít" + ponto, new[] { "título" });
        textoOut = textoOut.Replace("tel" + ponto, new[] { "telefone" });
        textoOut = textoOut.Replace("tel" + ponto, new[] { "fone" });
        textoOut = textoOut.Replace("trad" + ponto, new[] { "tradução" });
        textoOut = textoOut.Replace("transp" + ponto, new[] { "transporte" });
        textoOut = textoOut.Replace("vc", new[] { "você" });
        textoOut = textoOut.Replace("sel" + ponto, new[] { "selecione" });
        textoOut = textoOut.Replace("sel" + ponto, new[] { "seleciona" });
        textoOut = textoOut.Replace("sel" + ponto, new[] { "selecionado" });
        textoOut = textoOut.Replace("seg" + ponto, new[] { "segurança" });
        textoOut = textoOut.Replace("tx" + ponto, new[] { "taxa" });
        textoOut = textoOut.Replace("dig" + ponto, new[] { "digite" });
        textoOut = textoOut.Replace("trans" + ponto, new[] { "transação" });
        textoOut = textoOut.Replace("press" + ponto, new[] { "pressione" });
        textoOut = textoOut.Replace("inf" + ponto, new[] { "informados" });
        textoOut = textoOut.Replace("inf" + ponto, new[] { "informe" });
        textoOut = textoOut.Replace("pagtos" + ponto, new[] { "pagamentos" });
        textoOut = textoOut.Replace("pagto" + ponto, new[] { "pagamento" });
        textoOut = textoOut.Replace("cred" + ponto, new[] { "credito" });
        textoOut = textoOut.Replace("deb" + ponto, new[] { "debito" });
        textoOut = textoOut.Replace("num" + ponto, new[] { "numero" });
        textoOut = textoOut.Replace("venc" + ponto, new[] { "vencimento" });
        textoOut = textoOut.Replace("seg" + ponto, new[] { "seguranca" });
        textoOut = textoOut.Replace("identif" + ponto, new[] { "identificação" });
        // This last step removes the space in front of a question mark.
        textoOut = textoOut.Replace("?", new[] { " ?" });

        return textoOut;
      }
      catch
      {
        // A null text throws at ToLower and ends up here, so callers always get a string back,
        // never an exception.
        return "erro de supressão de texto";
      }
    }

    /// <summary>
    /// Fills a clsProdutoTransacao for the recharge in VendaPdv and also writes the new purchase
    /// code back into VendaPdv.codCompraRV. On any failure it shows message 114/14 and returns
    /// null, so callers must check for null.
    /// </summary>
    public static clsProdutoTransacao ConverteProdutoTransacaoRecarga()
    {
      clsProdutoTransacao infraTeste = new clsProdutoTransacao();

      try
      {
        // Busca ultimo código de recarga, e soma 1 para pegar o proximo
        String numRecarga = "select max(num_recarga) from elsavo_venda";
        // The highest num_recarga is read from the server database (dbServer), not the local one.
        // The next code is that value plus one, so a maximum of 57 gives 58.
        DataSet retorno = bsPdv.dbServer.GetDataSet(numRecarga);
        bsPdv.VendaPdv.codCompraRV = retorno.GetCell<Int32>(0) + 1;

        infraTeste.codCompra = bsPdv.VendaPdv.codCompraRV;
        infraTeste.codigoProduto = bsPdv.VendaPdv.produtoRecarga.codigoProduto;

        // utiliza a hora do servidor para gravação da transação
        infraTeste.dataHoraOperacao = bsPdv.dbLocal.GetDateTimeServer().ToString();
        // The DDD and phone number are copied as they are from the sale; nothing here validates
        // them.
        infraTeste.DDD = bsPdv.VendaPdv.dddRecarga;
        infraTeste.fone = bsPdv.VendaPdv.telefoneRecarga;

        // Verifica se possui preço no item que será lançado na venda 
        infraTeste.valorProduto = bsPdv.VendaPdv.produtoRecarga.vlrPrecoVenda.ToDecimal() > 0
          ? bsPdv.VendaPdv.produtoRecarga.vlrPrecoVenda
          : bsPdv.VendaPdv.valorRecarga.ToDecimalFormat(2);

        // For valorProduto above, a product price above zero wins; otherwise the value typed for
        // the recharge is used, formatted to two decimals.
        return infraTeste;
      }
      catch
      {
        bsPdv.ExibirTelaMsg(114, 14);
        return null;
      }
    }

    /// <summary>
    /// METODO FEDERADO
    /// Tratar cancelamento de tef apenas do caixa logado
    /// </summary>
    public static Boolean EstornarTransTef()
    {
      // This stays false unless the reversal is confirmed and the pending-transaction check
      // reports the transaction as not confirmed.
      bool tefExecutado = false;

      try
      {
        // Only the first payment that carries a TEF transaction is handled. A sale without one
        // returns false and makes no TEF call.
        _FormaPGTO transTef = bsPdv.VendaPdv.FormasList.Find(x => x.TransacaoTef != null);


        if (transTef != null)
        {

          //Estornar TEF executou na venda anterior
          long CodigoDaVenda = 0;

          //Se é impressão de NFP ou NFCe (SaT)
          if (bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE)
          {
            // With SAT or NFC-e there is no printer COO number, so the number kept for TEF on the
            // sale is used to identify the document instead.
            CodigoDaVenda = bsPdv.VendaPdv.transacaoTefSatNFCe;
          }
          //Else é ECF (Impressora Fiscal)
          else
          {
            CodigoDaVenda = bsPdv.VendaPdv.coo;
          }

          // Closes the transaction with the error-confirmed closing type, which asks the TEF layer
          // to undo it for this document and the current system time.
          RetornoTEF retorno = bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef((short)TEF.CONST_TEF_ENUM.TIPO_FECH_ERRO_CONFIRMADA, CodigoDaVenda, RetornaDataHoraSistema());

          if (retorno.Retorno.Codigo == (int)RetornoIF.enmRetornos.ESTORNOOK)
          {
            Int32 ind = 0;
            // Reassigning retorno means the error check below looks at this pending query when the
            // reversal succeeded, and at the FinalizaTransacaoTef result otherwise.
            retorno = bsPdv.TEFBLO.It_tef.RetornaTransacoesPendentes(transTef.TransacaoTef.Data, CodigoDaVenda.ToInt32(), out ind);

            if (ind == (int)TEF.CONST_TEF_ENUM.TEF_ERR_NAO_CONFIRMADA)
            {
              tefExecutado = true;
            }
          }

          // A TEF error is both shown to the operator and logged. The method then still returns
          // false.
          if (retorno.Retorno.Codigo == (int)RetornoIF.enmRetornos.ERRO)
          {
            bsPdv.REFERENCIA_ExibirTelaMsgTef(bsPdv.MSG_TITULO_TEF, retorno.Erros);
            GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.RetornaTransacoesPendentes", retorno.Erros);

          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions are logged as warnings and never reach the caller; the result is false.
        GravaLogAviso("Erro ao estornar a Transação Tef, método EstornarTransTef " + ex?.ToString());
        tefExecutado = false;
      }
      return tefExecutado;
    }

    /// <summary>
    /// Keeps NFC-e rows authorized since the day before the cash opening date with status R or O,
    /// and deletes every other row from both NFC-e sale tables. It returns true only when
    /// ExecuteNonQuery reports affected rows, and false on any exception.
    /// </summary>
    public static bool LimpaTabelasNFCe()
    {
      try
      {
        var data = bsPdv.AberturaCx.DataMovto;
        // One day is taken off so that notes authorized on the day before the opening survive too.
        // An opening on the 10th keeps everything from the 9th on.
        data = data.AddDays(-1);
        // The date is written month first inside the SQL literal.
        var dataFiltro = data.ToString("MM/dd/yyyy");
        var filtro = $"select n.id_pdv_venda_cf from pdv_nfce p" +
               $"  inner join " +
               $"  pdv_venda_cf_nfce n on n.numero = p.numero and n.serie = p.serie where n.datahora_autorizacao >= '{dataFiltro}' and (status = 'R' or status = 'O');";
        var data1 = new System.Data.DataTable();
        data1 = bsPdv.dbLocal.GetDataTable(filtro);
        if (data1.Rows.Count > 0)
        {
          string ids = "";
          for (int y = 0; y < data1.Rows.Count; y++)
          {
            // The ids are joined with commas and no trailing comma; rows 7 and 9 give "7,9" for
            // the NOT IN lists.
            ids += data1.Rows[y]["id_pdv_venda_cf"].ToString();
            if (y < data1.Rows.Count - 1)
              ids += ",";
          }

          // The execute block sends both deletes in one call. The emitente detail table is cleared
          // before the table whose ids it refers to.
          string sqlDel = $"execute block as begin " +
                          $" delete from pdv_venda_cf_nfce_emitente where id_pdv_venda_cf not in ({ids}); " +
                          $"delete from pdv_venda_cf_nfce where id_pdv_venda_cf not in ({ids});" +
                          " end";
          var delRetorno = bsPdv.dbLocal.ExecuteNonQuery(sqlDel);

          if (delRetorno > 0)
            return true;
        }
        else
        {
          // When no recent note qualifies, both tables are emptied completely.
          string sqlDel = $"execute block as begin " +
                          $" delete from pdv_venda_cf_nfce_emitente; " +
                          $"delete from pdv_venda_cf_nfce;" +
                          " end";
          var delRetorno = bsPdv.dbLocal.ExecuteNonQuery(sqlDel);

          if (delRetorno > 0)
            return true;
        }
        return false;

      }
      catch (Exception e)
      {
        return false;
      }
    }

    /// <summary>
    /// Copies the local database file into a "backup" folder next to it. The copy is named
    /// &lt;name&gt;_&lt;3-digit PDV&gt;_&lt;ddMMyyyy&gt;-&lt;HHmm&gt;&lt;extension&gt;, all
    /// lowercased. For example, DBPDV.FDB on PDV 7 becomes dbpdv_007_&lt;day&gt;-&lt;time&gt;.fdb.
    /// Any error goes to TratarErro and is not rethrown.
    /// </summary>
    public static void BackupDBLocal()
    {
      try
      {
        // Going through double and the "000" format pads the PDV code to three digits, so "7"
        // becomes "007".
        var codPdv = Convert.ToDouble(bsPdv.Pdv.CodPdv);
        var pdvFormatado = codPdv.ToString("000");
        var souceLocalDbName = bsPdv.ArqConfigPdv.LocalDbName;
        FileInfo info = new FileInfo(souceLocalDbName);
        // This removes each occurrence of the extension text from the file name, which leaves the
        // bare name to build the backup name on.
        string name = info.Name.Replace(info.Extension, "");
        string directory = info.DirectoryName + @"\backup\";

        if (!System.IO.Directory.Exists(directory))
        {
          System.IO.Directory.CreateDirectory(directory);
        }
        var dirinfo = new DirectoryInfo(directory);
        var arquivos = dirinfo.GetFiles("*.*");
        var listaArquivos = new List<string>();
        var data = System.DateTime.Now;
        var dia = data.ToString("ddMMyyyy");
        var hora = data.ToString("HHmm");
        var targetLocalBackup = $@"{directory}{(name + "_" + pdvFormatado + "_" + dia + $"-" + hora + info.Extension).ToLower()}";
   

        FileHelper.Copy(souceLocalDbName, targetLocalBackup, true, true);
      }
      catch (Exception e)
      {

        FNC.TratarErro(e);
      }
    }



    /// <summary>
    /// Wipes the sales, cash opening and closing, reduction, withdrawal, supply and tip tables of
    /// the local database. The backup is optional and runs before anything is deleted, so the copy
    /// holds the data as it was before the cleanup.
    /// </summary>
    public static bool LimpaTabelasEventosPDV()
    {
      var config = FNC.LerObjetoSqlLite<ConfiguracaoGeral>("ConfiguracaoGeral");
      // A missing configuration object counts as backup disabled.
      if (config?.BackupDbHabilitado ?? false)
      {
        BackupDBLocal();
      }

      bool sucesso = false;
      // The NFC-e result is kept as the return value unless the big delete below reports affected
      // rows. So the method returns true when either step deleted something.
      sucesso = LimpaTabelasNFCe();

      // Within each group, child tables (payment conditions, payments, item taxes, items) are
      // deleted before their header tables.
      string sql = "execute block as begin " +
                   "delete from pdv_venda_cf_pgto_cond;" +
                   "delete from pdv_venda_cf_pgto;" +
                   "delete from pdv_venda_cf_item_tributacao;" +
                   "delete from pdv_venda_cf_item;" +
                   "delete from pdv_venda_cf; " +
                   "delete from pdv_venda_cnf_pgto_cond; " +
                   "delete from pdv_venda_cnf_pgto; " +
                   "delete from pdv_venda_cnf_item; " +
                   "delete from pdv_venda_cnf; " +
                   "delete from pdv_abertura_caixa; " +
                   "delete from pdv_fech_caixa_tipo; " +
                   "delete from pdv_fech_caixa_produto; " +
                   "delete from pdv_fech_caixa_pgto; " +
                   "delete from pdv_fech_caixa; " +
                   "delete from pdv_rz_totalizador; " +
                   "delete from pdv_rz_crg; " +
                   "delete from pdv_rz_contador; " +
                   "delete from pdv_rz_con; " +
                   "delete from pdv_rz; " +
                   "delete from pdv_sangria_pgto; " +
                   "delete from pdv_sangria; " +
                   "delete from pdv_suprimento_pgto; " +
                   "delete from pdv_suprimento; " +
                   "delete from pdv_venda_vendedores_gorjeta; " + "end";

      // A failure of the bulk delete is swallowed, and the result from LimpaTabelasNFCe stands.
      try
      {
        int iRet = bsPdv.dbLocal.ExecuteNonQuery(sql);

        if (iRet > 0)
          sucesso = true;
      }
      catch
      {
      }
      return sucesso;
    }

    /// <summary>
    /// Deletes the financial, general and PDV parameters, the PDV record and the company record. It
    /// does this only when the fifth column of the first param_local row is null or empty.
    /// </summary>
    public static void LimpaParamDBLocal()
    {
      string sql = "select * from param_local";
      DataTable tbl = bsPdv.dbLocal.GetDataTable(sql);

      //Deleta todos os parametros
      string sqlDel = "execute block as begin " +
                  "delete from param_financeiro; " +
                  "delete from param_geral; " +
                  "delete from cad_pdv; " +
                  "delete from param_pdv; " +
                  "delete from cad_empresa; " + "end";

      try
      {
        // An empty param_local makes Rows[0] throw. The exception is swallowed, so nothing is
        // deleted in that case.
        if (tbl.Rows[0][4].ToString().IsNullOrEmpty())
        {
          bsPdv.dbLocal.ExecuteNonQuery(sqlDel);
        }

      }
      catch
      {
      }
    }

    /// <summary>
    /// Posiciona o ponteiro no passwordBox
    /// </summary>
    public static void PosicionarCursor(PasswordBox passwordBox, int start)
    {
      // PasswordBox exposes no public caret API, so its non-public instance method "Select" is
      // invoked through reflection, with start passed for both arguments. If the method cannot be
      // found, GetMethod returns null and the Invoke call throws to the caller.
      passwordBox.GetType().GetMethod("Select",
          System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
          .Invoke(passwordBox, new object[] { start, start });
    }

    // Captura caminho base da pasta NFP Local
    public static string TrataDirNfpLocal()
    {
      // The NFP folder is derived from the local database path by swapping the exact,
      // case-sensitive text "DB\DBPDV.FDB" for "NFP\". For example, "C:\PDV\DB\DBPDV.FDB" becomes
      // "C:\PDV\NFP\".
      string diretorioNfpLocal = "";
      try
      {
        diretorioNfpLocal = bsPdv.ArqConfigPdv.LocalDbName.Replace(@"DB\DBPDV.FDB", @"NFP\");

        if (!System.IO.Directory.Exists(diretorioNfpLocal))
        {
          System.IO.Directory.CreateDirectory(diretorioNfpLocal);
        }

        // The folder is checked again after CreateDirectory. If it is still missing, the operator
        // is told and the application is closed.
        if (!System.IO.Directory.Exists(diretorioNfpLocal))
        {
          bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<String> { "O caminho da pasta local para geração de arquivos sintegra não está acessível.\nFavor corrigir para iniciar a aplicação." });
          FecharAplicacao();
        }
      }
      catch
      {
        // Any exception also logs, warns and closes the application. If execution continues past
        // FecharAplicacao, an empty string is returned.
        GravaLogInfo("Erro na função TrataDirNfpLocal, Não foi possivel criar a pasta ou o caminho da pasta local de arquivos sintegra não está acessível");
        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<String> { "O caminho da pasta local para geração de arquivos sintegra não está acessível.\nFavor corrigir para iniciar a aplicação." });
        FecharAplicacao();
      }

      return diretorioNfpLocal;
    }

    /// <summary>
    /// An empty dir defaults to the root of the drive holding the system folder plus
    /// DADOS\LOCALFILES\. For example, "C:\Windows\system32" gives "C:\DADOS\LOCALFILES\". If that
    /// lookup fails, dir stays empty and is returned as it is.
    /// </summary>
    public static string TrataDirArqLocal(string dir)
    {
      if (string.IsNullOrEmpty(dir))
      {
        try
        {
          var sysFolder = Environment.SystemDirectory;

          // ROOT DO SISTEMA
          var root = System.IO.Directory.GetDirectoryRoot(sysFolder);

          dir = root + "DADOS\\LOCALFILES\\";
        }
        catch { }
      }

      //Verificando se é pra tratar a propriedade de diretório
      if (!string.IsNullOrEmpty(dir))
        VerificaBarraDir(ref dir);

      // A non-empty path has been passed by ref through VerificaBarraDir, so the value returned
      // here may differ from the one built above.
      return dir;
    }
    // Captura caminho base da pasta CFe Local
    public static string TrataDirCFeLocal()
    {
      // The CFe folder is built from the database file's directory with each "DB" removed, a
      // trailing backslash ensured and "CFe\" appended. For example, "C:\PDV\DB" becomes
      // "C:\PDV\", then "C:\PDV\CFe\".
      string diretorioCFeLocal = "";
      try
      {
        FileInfo info = new FileInfo(bsPdv.ArqConfigPdv.LocalDbName);
        diretorioCFeLocal = info.DirectoryName.Replace("DB", "");

        if (!(diretorioCFeLocal.LastIndexOf(@"\") == diretorioCFeLocal.Length - 1))
        {
          diretorioCFeLocal = diretorioCFeLocal + @"\";
        }

        diretorioCFeLocal = diretorioCFeLocal + @"CFe\";

        if (!System.IO.Directory.Exists(diretorioCFeLocal))
        {
          System.IO.Directory.CreateDirectory(diretorioCFeLocal);
        }

        // As with the NFP folder, a folder still missing after creation, or any exception, ends
        // the application after a message.
        if (!System.IO.Directory.Exists(diretorioCFeLocal))
        {
          bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<String> { "O caminho da pasta local para geração de arquivos CFe não está acessível.\nFavor corrigir para iniciar a aplicação." });
          FecharAplicacao();
        }
      }
      catch
      {
        GravaLogInfo("Erro na função TrataDirCFeLocal, Não foi possivel criar a pasta ou o caminho da pasta local de arquivos CFe não está acessível");
        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<String> { "O caminho da pasta local para geração de arquivos CFe não está acessível.\nFavor corrigir para iniciar a aplicação." });
        FecharAplicacao();
      }

      return diretorioCFeLocal;
    }

    /// <summary>
    /// Looks in the fixed SWEDA RFD folder. If it has subfolders, only the first one whose name
    /// contains "S E F A Z" is processed; if none matches, nothing is sent. If there are no
    /// subfolders, the files of the root itself are sent. A missing root does nothing.
    /// </summary>
    public static void EncontraDiretorioSwedaNFP()
    {
      try
      {
        string diretorioArquivos = @"C:\SWEDA\RFD";

        if (Directory.Exists(diretorioArquivos))
        {
          string[] diretorios = Directory.GetDirectories(diretorioArquivos);

          if (diretorios.Length > 0)
          {
            foreach (string dir in diretorios)
            {
              if (dir.Contains("S E F A Z"))
              {
                EnviaArquivosSwedaNFP(dir);
                break;
              }
            }
          }
          else
          {
            EnviaArquivosSwedaNFP(diretorioArquivos);
          }
        }
      }
      catch (Exception e)
      {
        GravaLogInfo("Erro ao enviar arquivos Cotepe do ECF SWEDA para pasta local do PDV. exc:" + e.Message);
        return;
      }
    }

    /// <summary>
    /// Moves every file in diretorioLocal into DirArqNfpLocal plus a year/month/PDV subfolder built
    /// by CriaEstruturaPastasNFP. A blank target parameter only logs. A null one throws at Trim and
    /// is logged by the catch.
    /// </summary>
    private static void EnviaArquivosSwedaNFP(string diretorioLocal)
    {
      try
      {
        if (bsPdv.Parametros.DirArqNfpLocal.Trim() != "")
        {
          DirectoryInfo info = new DirectoryInfo(diretorioLocal);
          FileInfo[] arquivos;

          arquivos = info.GetFiles();

          if (bsPdv.Parametros.DirArqNfpLocal.IsNotNullOrEmpty())
          {
            foreach (FileInfo file in arquivos)
            {
              String fileLocal = file.FullName;
              string diretorioSintegraNFP = "";

              // The full path, not just the file name, is passed in. So the folder depends on the
              // last two characters of the path.
              diretorioSintegraNFP = bsPdv.Parametros.DirArqNfpLocal + CriaEstruturaPastasNFP(fileLocal, bsPdv.ArqConfigPdv.CodigoPdv);


              if (!System.IO.Directory.Exists(diretorioSintegraNFP))
                System.IO.Directory.CreateDirectory(diretorioSintegraNFP);

              diretorioSintegraNFP = diretorioSintegraNFP + "\\";

              //Move o arquivo atual do RZ para a pasta Sintegra local NFP 
              FileHelper.Move(file.FullName, diretorioSintegraNFP);
            }
          }
        }
        else
        {
          GravaLogInfo("Erro ao enviar arquivos Cotepe do ECF SWEDA para pasta NFPlocal do PDV.");
          return;
        }


      }
      catch (Exception e)
      {
        GravaLogInfo("Erro ao enviar arquivos Cotepe do ECF SWEDA para pasta NFPlocal do PDV. exc:" + e.Message);
        return;
      }
    }

    /// <summary>
    /// FEDERADO
    /// Gera o ID de acordo com a tabela passada no parâmetro
    /// </summary>
    /// <param name="aTable">Qual tabela deverá gerar o ID</param>
    /// <param name="aPrimaryKey">Qual campo da tabela conterá o ID gerado</param>
    /// <returns>ID sequencial para inserir no banco de dados</returns>
    public static int GenerateID(string aTable, string aPrimaryKey)
    {
      // Reading mode only returns the next id and writes nothing. Two calls in a row therefore
      // return the same number.
      return GenerateID(aTable, aPrimaryKey, Draberix.Database.enmTypeGenerator.Reading);
    }

    /// <summary>
    /// FEDERADO
    /// Gera o ID de acordo com a tabela passada no parâmetro
    /// </summary>
    /// <param name="aTable">Qual tabela deverá gerar o ID</param>
    /// <param name="aPrimaryKey">Qual campo da tabela conterá o ID gerado</param>
    /// <returns>ID sequencial para inserir no banco de dados</returns>
    public static int GenerateID(string aTable, string aPrimaryKey, Draberix.Database.enmTypeGenerator tipoOperacao)
    {
      // A result of 0 always means that no id was produced, whether from an exception or from an
      // update or insert that affected no rows.
      int lGenerateID;

      try
      {
        //Verifica se já existe a tabela de controle
        DataTable lDt = bsPdv.dbLocal.GetDataTable("SELECT TABLE_NAME, CURRENT_ID " +
                                                   "FROM SYS_TABLE_CONTROL " +
                                                   "WHERE TABLE_NAME = " + aTable.ToQuoted());
        if (lDt != null && lDt.Rows.Count > 0)
        {
          //Caso contrário, cria o identificador
          lGenerateID = lDt.Rows[0]["CURRENT_ID"].ConvertTo<int>();
          lGenerateID++;

          // The UPDATE also requires CURRENT_ID to still equal the value read. If another writer
          // moved it in between, no row matches and 0 is returned instead of a duplicate id.
          if (tipoOperacao == Draberix.Database.enmTypeGenerator.Writing)
          {
            //Atualiza o último ID gerado
            if (bsPdv.dbLocal.TryExecuteNonQuery("UPDATE SYS_TABLE_CONTROL " +
                                          "SET CURRENT_ID = " + lGenerateID + " " +
                                          "WHERE TABLE_NAME = " + aTable.ToQuoted() + " " +
                                          "AND CURRENT_ID = " + (lGenerateID - 1)) < 1)
            {
              //Se tiver algum erro, retorna zero pro ID 
              lGenerateID = 0;
            }
          }
        }
        else
        {
          if (lDt != null)
            lDt.Clear();

          //Pega o último código
          lDt = bsPdv.dbLocal.GetDataTable("SELECT MAX( " + aPrimaryKey + " ) AS MAXIMO " +
                                           "FROM " + aTable);
          if (lDt != null && (lDt.Rows.Count > 0 && lDt.GetCell<int>("MAXIMO") > 0))
          {
            lGenerateID = lDt.GetCell<int>("MAXIMO");
            lGenerateID++;
          }
          else
          {
            //Caso não exista nenhum código, inicia o processo pelo código 1
            lGenerateID = 1;
          }

          // In Writing mode the control row is created with the id being handed out. Later calls
          // then take the UPDATE branch above.
          if (tipoOperacao == Draberix.Database.enmTypeGenerator.Writing)
          {
            //Cria a tabela de controle
            if (bsPdv.dbLocal.TryExecuteNonQuery("INSERT INTO SYS_TABLE_CONTROL(TABLE_NAME, CURRENT_ID) "
                                 + "VALUES(" + aTable.ToQuoted() + "," + lGenerateID + ")") < 1)
            {
              //Se tiver algum erro, retorna zero pro ID 
              lGenerateID = 0;
            }
          }
        }
      }
      catch
      {
        //Se tiver algum erro, retorna zero pro ID 
        return 0;
      }

      return lGenerateID;
    }

    /// <summary>
    /// Emite um beep sonoro
    /// </summary>
    public static void Beep()
    {
      try
      {
        // Any failure of the native beep is swallowed, so the caller always continues.
        NativeMethods.Beep(880, 200);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Emite um beep no PC
    /// </summary>
    public static void MessageBeep()
    {
      try
      {
        NativeMethods.MessageBeep(NativeMethods.OldBeepTypes.SimpleBeep);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Exibe erro do ECF na tela e no display do teclado reduzido
    /// </summary>
    public static void ExibirErroEcfTelaDisplayTec(RetornoIF retorno)
    {
      // The error messages are joined without separators before they are shortened for the
      // display. The full error list is always shown on screen, whether or not the reduced
      // keyboard exists.
      System.Text.StringBuilder mensagem = new System.Text.StringBuilder();

      //Exibir mensagem no teclado reduzido, se existir
      if (bsPdv.Pdv.UsaTecladoReduzido)
      {
        foreach (MensagemIF _erro in retorno.Erros)
          mensagem.Append(_erro.Mensagem);

        ExibirErroEcfDisplayTec(mensagem.ToString());
      }

      bsPdv.REFERENCIA_ExibirTelaMsg6(bsPdv.MSG_TITULO_ECF, retorno.Erros);
    }

    /// <summary>
    /// Exibe mensagem no display do teclado reduzido
    /// </summary>
    public static void ExibirErroEcfDisplayTec(string mensagem)
    {
      //Exibir mensagem no teclado reduzido, se existir
      if (bsPdv.Pdv.UsaTecladoReduzido)
      {
        // The display is cleared so the shortened error does not mix with earlier text. The prompt
        // goes to row 2, column 0, and shortens to "press. <esc> p/ continuar".
        bsPdv.TECBLO.LimpaDisplay();
        bsPdv.TECBLO.ExibirTexto(ReduzTexto(mensagem, true));
        bsPdv.TECBLO.ExibirTexto(ReduzTexto("PRESSIONE <ESC> PARA CONTINUAR", true), 2, 0);
      }


    }

    public static Boolean AtualizaSrvAtivo(bool ativo)
    {
      try
      {
        // If counting fails, i stays 0, and the insert branch below is taken.
        Int32 i = 0;
        try
        {
          i = bsPdv.dbLocal.GetDataSet("select count(*) from param_local").GetCell<Int32>(0);
        }
        catch { }
        if (i > 0)
        {
          // This update has no WHERE clause, so every param_local row gets the same flag.
          if (ativo)
            bsPdv.dbLocal.ExecuteNonQuery("update param_local set SRV_ATIVO = 1;");
          else
            bsPdv.dbLocal.ExecuteNonQuery("update param_local set SRV_ATIVO = 0;");
        }
        else
        {
          // With no row yet, a row holding only SRV_ATIVO is inserted. False is returned only when
          // this update or insert throws.
          if (ativo)
            bsPdv.dbLocal.ExecuteNonQuery("insert into param_local (SRV_ATIVO) values (1);");
          else
            bsPdv.dbLocal.ExecuteNonQuery("insert into param_local (SRV_ATIVO) values (0);");
        }
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static Boolean LeSrvAtivo()
    {
      try
      {
        Int32 i = 0;
        // Only the first row counts. A value above zero means active; no table, no rows, zero or
        // an error all mean inactive.
        DataSet ds = bsPdv.dbLocal.GetDataSet("select SRV_ATIVO from PARAM_LOCAL");
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
          i = ds.GetCell<Int32>(0);
          if (i > 0)
          {
            return true;
          }
        }
        return false;
      }
      catch
      {
        return false;
      }
    }

    public static Boolean AtualizaHoraCargaRecebida(string tipoCarga, DateTime dataHoraRecebido)
    {
      try
      {
        string campoCarga = "";

        // Only "parametros", "produtos" and "dados" map to a column. Any other value returns false
        // without touching the database.
        if (tipoCarga == "parametros")
          campoCarga = "data_carga_parametro_recebido";
        else if (tipoCarga == "produtos")
          campoCarga = "data_carga_produto_recebido";
        else if (tipoCarga == "dados")
          campoCarga = "data_carga_dados_recebido";
        else
          return false;

        // DateTime.ToString uses the current culture, and its slashes become dots before quoting.
        // A day-first culture gives "dd.MM.yyyy HH:mm:ss". The update has no WHERE clause and sets
        // every row.
        bsPdv.dbLocal.ExecuteNonQuery("Update Param_Local set " + campoCarga + " = " + dataHoraRecebido.ToString().Replace("/", ".").ToQuoted());

        return true;
      }
      catch
      {
        return false;
      }
    }

    public static Boolean RetornaUltimasCargas(out string parametros, out string dados, out string produtos)
    {
      // The outputs start as empty strings, so callers get "" for all three when the query fails.
      parametros = "";
      dados = "";
      produtos = "";


      try
      {
        DataSet ds = new DataSet();

        // "first 1" reads a single param_local row, the one the database returns first.
        ds = bsPdv.dbLocal.GetDataSet("select first 1 data_carga_produto_recebido, data_carga_dados_recebido, data_carga_parametro_recebido from param_local");

        parametros = ds.GetCell<string>("data_carga_parametro_recebido");
        dados = ds.GetCell<string>("data_carga_dados_recebido");
        produtos = ds.GetCell<string>("data_carga_produto_recebido");

        return true;

      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Builds "&lt;year&gt; - &lt;month&gt;\PDV&lt;code&gt;\", where codPdv is passed through
    /// FillToLeft('0', 3). The month comes from the second-to-last character of nomeArquivo and the
    /// year from the last one. For example, a name ending in "AK" gives "2020 - Outubro\PDV"
    /// followed by the filled code and a backslash.
    /// </summary>
    public static string CriaEstruturaPastasNFP(string nomeArquivo, string codPdv)
    {
      string diretorioNFP = "";

      string ultimosDigitosDiretorio = "";

      string digitoMes = "";
      string digitoAno = "";

      ultimosDigitosDiretorio = nomeArquivo.GetRight(2);

      // An unmapped character returns "" from ConverteDigitoNFP, which leaves that part of the
      // folder name empty.
      digitoMes = ConverteDigitoNFP(ultimosDigitosDiretorio.GetLeft(1), false);
      digitoAno = ConverteDigitoNFP(ultimosDigitosDiretorio.GetRight(1), true);

      diretorioNFP = digitoAno + " - " + digitoMes + "\\PDV" + codPdv.FillToLeft('0', 3) + "\\";

      return diretorioNFP;
    }

    private static string ConverteDigitoNFP(string digito, bool ano)
    {
      // Input is uppercased, so "a" and "A" map alike. Digits 1–9 and A–C serve both as months and
      // as the years 2001–2012. The letters D–V only ever produce the years 2013–2031. Anything
      // else returns "".
      string digitoRetorno = "";
      switch (digito.ToUpper())
      {
        case "1":
          digitoRetorno = ano == true ? "2001" : "Janeiro"; break;
        case "2":
          digitoRetorno = ano == true ? "2002" : "Fevereiro"; break;
        case "3":
          digitoRetorno = ano == true ? "2003" : "Marco"; break;
        case "4":
          digitoRetorno = ano == true ? "2004" : "Abril"; break;
        case "5":
          digitoRetorno = ano == true ? "2005" : "Maio"; break;
        case "6":
          digitoRetorno = ano == true ? "2006" : "Junho"; break;
        case "7":
          digitoRetorno = ano == true ? "2007" : "Julho"; break;
        case "8":
          digitoRetorno = ano == true ? "2008" : "Agosto"; break;
        case "9":
          digitoRetorno = ano == true ? "2009" : "Setembro"; break;
        case "A":
          digitoRetorno = ano == true ? "2010" : "Outubro"; break;
        case "B":
          digitoRetorno = ano == true ? "2011" : "Novembro"; break;
        case "C":
          digitoRetorno = ano == true ? "2012" : "Dezembro"; break;
        case "D":
          digitoRetorno = "2013"; break;
        case "E":
          digitoRetorno = "2014"; break;
        case "F":
          digitoRetorno = "2015"; break;
        case "G":
          digitoRetorno = "2016"; break;
        case "H":
          digitoRetorno = "2017"; break;
        case "I":
          digitoRetorno = "2018"; break;
        case "J":
          digitoRetorno = "2019"; break;
        case "K":
          digitoRetorno = "2020"; break;
        case "L":
          digitoRetorno = "2021"; break;
        case "M":
          digitoRetorno = "2022"; break;
        case "N":
          digitoRetorno = "2023"; break;
        case "O":
          digitoRetorno = "2024"; break;
        case "P":
          digitoRetorno = "2025"; break;
        case "Q":
          digitoRetorno = "2026"; break;
        case "R":
          digitoRetorno = "2027"; break;
        case "S":
          digitoRetorno = "2028"; break;
        case "T":
          digitoRetorno = "2029"; break;
        case "U":
          digitoRetorno = "2030"; break;
        case "V":
          digitoRetorno = "2031"; break;
      }
      return digitoRetorno;

    }

    public static string ConverteDigitoDataArquivos(string digito)
    {
      string digitoRetorno = "";
      // Only two-digit months "01" to "12" are mapped, so "1" or "13" returns an empty string.
      switch (digito.ToUpper())
      {
        case "01":
          digitoRetorno = "Janeiro"; break;
        case "02":
          digitoRetorno = "Fevereiro"; break;
        case "03":
          digitoRetorno = "Marco"; break;
        case "04":
          digitoRetorno = "Abril"; break;
        case "05":
          digitoRetorno = "Maio"; break;
        case "06":
          digitoRetorno = "Junho"; break;
        case "07":
          digitoRetorno = "Julho"; break;
        case "08":
          digitoRetorno = "Agosto"; break;
        case "09":
          digitoRetorno = "Setembro"; break;
        case "10":
          digitoRetorno = "Outubro"; break;
        case "11":
          digitoRetorno = "Novembro"; break;
        case "12":
          digitoRetorno = "Dezembro"; break;

      }
      return digitoRetorno;
    }

    public static Boolean SolicitaCPFPinPad(out string CPF)
    {
      // The capture object is shared with the worker thread. Its cpf, retorno and continua fields
      // are read here after the thread has written them.
      CapturaCpfPinPad solicitaCPF = new CapturaCpfPinPad();
      solicitaCPF.retorno = false;
      solicitaCPF.continua = true;
      solicitaCPF.cpf = "";
      CPF = "";

      System.Threading.Thread executaComando = new System.Threading.Thread(solicitaCPF.Executar);
      executaComando.Start();
      // The calling thread blocks, checking once a second, until the worker ends or clears
      // continua. The result can therefore come up to a second after the capture finishes.
      while (executaComando.IsAlive & solicitaCPF.continua)
      {
        System.Threading.Thread.Sleep(1000);
      }

      // If the loop ended because continua was cleared while the worker still runs, the values
      // read here are whatever the worker had stored so far.
      CPF = solicitaCPF.cpf;
      return solicitaCPF.retorno;
    }
    #endregion

  }
}
