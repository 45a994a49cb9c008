/*
 * Applies stock changes for a product barcode and logs them. A caller builds an AlterarEstoque
 * with a connection, the dbUtils used for quoting, and a stock type. The public Alterar_Estoque
 * expands composite or packaged products into their components by recursion, and calls Start for
 * each plain product. Start normalizes the inputs, reads the balance before the change, then
 * either updates or creates the CDESTOQUE row for a positive stock type, or updates ESTOATU in
 * CDPRODUTOS for type 0. It writes a MOV_ESTOQUE record when that change succeeds, stamping the
 * user code and login held on the instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;
using Draberix.Solus.Utils;
using Draberix.Solus.Param;

namespace Draberix.Solus.MovEstoque
{
   /// <summary>
   /// Entrada adds the quantity, Saida subtracts it and Atribuicao replaces the balance with it;
   /// the movement log stores them as E, S and A.
   /// </summary>
   public enum TipoMovimentacao {Entrada = 0, Saida = 1, Atribuicao = 2}

   public class AlterarEstoque
   {
     private bsInventario bsInventario;
     private string loginUsuario = string.Empty;
     private int codigoUsuario = 0;
     private int tipoEstoque = 0;
     /// <summary>
     /// When false, Start still changes the balance but writes no MOV_ESTOQUE row.
     /// </summary>
     private bool blnGravaMovimentacao = true;
     private DatabaseConnection db = null;
     private dbUtils dbu = null;

     public AlterarEstoque(DatabaseConnection aDatabase, dbUtils aDbUtils, int aTipoEstoque)
     {
       this.db = aDatabase;
       this.dbu = aDbUtils;
       this.tipoEstoque = aTipoEstoque;
       // The inventory helper is used only by Start when the stock type is 0 or less.
       this.bsInventario = new bsInventario(aDatabase);
     }

     public AlterarEstoque(DatabaseConnection aDatabase, dbUtils aDbUtils, int aTipoEstoque, int aCodigoUsuario, string aLoginUsuario) : this(aDatabase, aDbUtils, aTipoEstoque)
     {
       this.codigoUsuario = aCodigoUsuario;
       // The login is cut to at most 8 characters and trimmed, the same rule the LoginUsuario
       // setter applies.
       this.loginUsuario = ConvertValue.ToString(aLoginUsuario, 8).Trim();
     }

     public AlterarEstoque(DatabaseConnection aDatabase, dbUtils aDbUtils, int aTipoEstoque, int aCodigoUsuario, string aLoginUsuario, bool aGeraMovimentacaoEstoque) : this(aDatabase, aDbUtils, aTipoEstoque, aCodigoUsuario, aLoginUsuario)
     {
        this.blnGravaMovimentacao = aGeraMovimentacaoEstoque;
     }

     public string LoginUsuario
     {
       get { return this.loginUsuario; }
       set { this.loginUsuario = ConvertValue.ToString(value, 8).Trim(); }
     }

     public int CodigoUsuario
     {
       get { return this.codigoUsuario; }
       set { this.codigoUsuario = value; }
     }

     public int TipoEstoque
     {
       get { return this.tipoEstoque; }
       set { this.tipoEstoque = value; }
     }

     /// <summary>
     /// Pesquisar o estoque atual para determinado produto, de acordo com o código de tipo de estoque informado.
     /// Se tipo de estoque = 00. Pesquisa no estoque principal, da tabela CDPRODUTOS.
     /// </summary>
     public static decimal PesquisaEstoque(DatabaseConnection aDatabase, dbUtils aDbUtils, string aCodBarra, int aTipoEstoque)
     {
       try
       {
         // Any positive type reads the per-type row in CDESTOQUE; 0 or a negative value reads the
         // main balance ESTOATU in CDPRODUTOS.
         if (aTipoEstoque > 0)
         {
           return aDatabase.SQL("SELECT QTDE FROM CDESTOQUE WHERE CODBARRA = " + aDbUtils.QuotedStr(aCodBarra) + 
                                " AND IDCDTIPOESTOQUE = " + aTipoEstoque.ToString()).ToDecimal();
         }

         return aDatabase.SQL("SELECT ESTOATU FROM CDPRODUTOS WHERE CODBARRA = " + aDbUtils.QuotedStr(aCodBarra)).ToDecimal();
       }
       catch
       {
         // Any failure of the query or of the conversion is reported as a balance of zero, so a
         // caller cannot tell a failed lookup from an empty stock.
         return 0.00M;
       }
     }

     /// <summary>
     /// Verifica se existe tipo de estoque informado
     /// </summary>
     /// <param name="aDatabase">variável tipo DatabaseConnection</param>
     /// <param name="aDbUtils">variável tipo dbUtils</param>
     /// <param name="aCodBarra">Código de Barra</param>
     /// <param name="aTipoEstoque">Tipo de Estoque</param>
     public static bool TipoEstoqueExiste(DatabaseConnection aDatabase, dbUtils aDbUtils, string aCodBarra, int aTipoEstoque)
     {
       // Returns true only when the lookup yields a non-empty barcode, meaning a CDESTOQUE row
       // exists for this barcode and type.
       return !(string.IsNullOrEmpty(aDatabase.SQL("SELECT CODBARRA FROM CDESTOQUE WHERE CODBARRA = " + aDbUtils.QuotedStr(aCodBarra) +
                                                   " AND IDCDTIPOESTOQUE = " + aTipoEstoque.ToString()).ToString()));
     }

     /// <summary>
     /// Grava movimentação na tabela MOV_ESTOQUE.
     /// </summary>
     private void MovimentacaoEstoque(string aCodBarra, decimal aQtde, string aObservacao, TipoMovimentacao aTipoMovimentacao, decimal aEstoqueAnterior, int aIdTelas, DateTime? dataMovimento, int idRef = 0)
     {
         DateTime dtMovimento;
         // With no date given, the database server clock is used; the same instant supplies both
         // the date column and the HRMOVIMENTO time-of-day text.
         dtMovimento = (dataMovimento.HasValue) ? dataMovimento.GetValueOrDefault() : this.db.DateTimeServer();
       SqlAssistant sqlAssistant = new SqlAssistant(this.db, "MOV_ESTOQUE");
       sqlAssistant.AddField("DTMOVIMENTO", enmTypeDateField.Date, dtMovimento);
       sqlAssistant.AddField("CODBARRA", aCodBarra);

       if (aTipoMovimentacao == TipoMovimentacao.Entrada)
         sqlAssistant.AddField("TIPO", "E");
       else if (aTipoMovimentacao == TipoMovimentacao.Saida)
         sqlAssistant.AddField("TIPO", "S");
       else
         sqlAssistant.AddField("TIPO", "A");

       sqlAssistant.AddField("QTDE", aQtde);
       sqlAssistant.AddField("LOGINUSUARIO", this.loginUsuario);
       sqlAssistant.AddField("OBS", aObservacao);
       sqlAssistant.AddField("HRMOVIMENTO", dtMovimento.TimeOfDay.ToString());
       // ESTOATU here receives the balance read before the change, not the new balance.
       sqlAssistant.AddField("ESTOATU", aEstoqueAnterior);
       sqlAssistant.AddField("IDTELAS", aIdTelas);
       // The stock type comes from the instance, so the log row matches the type that Start
       // changed.
       sqlAssistant.AddField("IDCDTIPOESTOQUE", this.tipoEstoque);
       sqlAssistant.AddField("IdRef", idRef);

       sqlAssistant.Insert("CODMOV_ESTOQUE");
     }

     /// <summary>
     /// Insere movimentação para tipo estoque informado.
     /// </summary>
     private bool InserirEstoque(string aCodBarra, decimal aQtde)
     {
       // Called only when no CDESTOQUE row exists yet for the barcode and type; the caller passes
       // the final quantity already computed.
       SqlAssistant sqlAssistant = new SqlAssistant(this.db, "CDESTOQUE");
       sqlAssistant.AddField("IDCDTIPOESTOQUE", this.tipoEstoque);
       sqlAssistant.AddField("CODBARRA", aCodBarra);
       sqlAssistant.AddField("QTDE", aQtde);
       sqlAssistant.AddField("DHALTER", enmTypeDateField.DateTime, System.DateTime.Now);
       sqlAssistant.AddField("CODUSUARIO", this.codigoUsuario);

       return sqlAssistant.Insert("IDCDESTOQUE");
     }

     /// <summary>
     /// Alterar saldo de estoque para tipo de estoque informado, por meio de código de barra.
     /// </summary>
     private bool Alterar_Estoque(string aCodBarra, decimal aQtde, TipoMovimentacao aTipo_Movimentacao)
     {
       string comando = "UPDATE CDESTOQUE SET QTDE = ";
       DateTime atual = this.db.DateTimeServer();
       string atualStr = this.dbu.QuotedStr(this.db.getDbDateValue(enmTypeDateField.DateTime, atual));

       // For Atribuicao neither branch appends, so the command becomes QTDE = aQtde and the
       // balance is overwritten; a Saida of 2.5 yields QTDE = QTDE - 2.5.
       if (aTipo_Movimentacao == TipoMovimentacao.Entrada)
       {
         comando += "QTDE + ";
       }
       else if (aTipo_Movimentacao == TipoMovimentacao.Saida)
       {
         comando += "QTDE - ";
       }
       
       // decimal.ToString follows the current culture, so a comma separator is replaced to give a
       // SQL literal such as 1.5 instead of 1,5.
       comando += aQtde.ToString().Replace(",",".") + 
         ", DHALTER = " + atualStr +
         ", CODUSUARIO = " + this.codigoUsuario.ToString() +
         " WHERE CODBARRA = " + this.dbu.QuotedStr(aCodBarra) +
         " AND IDCDTIPOESTOQUE = " + this.tipoEstoque.ToString() + ";";

       return this.db.ToModify(comando);
     }

     /// <summary>
     /// Alterar estoque
     /// </summary>
     /// <param name="aCodBarra">Código de Barra</param>
     /// <param name="aQtde">Quantidade a ser modificada</param>
     /// <param name="aObs">Observação</param>
     /// <param name="nomeTabela">Nome da tabela, em local onde este método é chamado.</param>
     public void Alterar_Estoque(string aCodBarra, decimal aQtde, string aObs, TipoMovimentacao aTipoMovimentacao, string nomeTabela, int codUser, string nomeUser, DateTime dataMovimento)
     {
       // The screen id is looked up from the caller's table name and is stored on every movement
       // row this call produces, components included.
       int idTela = this.db.SQL("SELECT IDTELAS FROM CDTELAS WHERE NOME_TABELA = " + this.dbu.QuotedStr(nomeTabela)).ToInt();
       DataSet proddt = this.db.AsDataset("SELECT COMPOSICAO, EMBALAGEM FROM CDPRODUTOS WHERE CODBARRA = " + this.dbu.QuotedStr(aCodBarra));
       if ((proddt != null) && (proddt.Tables.Count > 0) && (proddt.Tables[0].Rows.Count > 0) && ((ConvertValue.ToBool("COMPOSICAO", proddt)) || (ConvertValue.ToBool("EMBALAGEM", proddt))))
       {
         string strComponentesCmd = string.Empty;
         // When a product is flagged both ways, COMPOSICAO wins and the CDEMBALAGEM recipe is not
         // read.
         if (ConvertValue.ToBool("COMPOSICAO", proddt))
         {
           strComponentesCmd = "SELECT CODBARRA_PROD, QTDE FROM CDCOMPOSICAO WHERE CODBARRA_COMP = " + this.dbu.QuotedStr(aCodBarra);
         }
         else
         {
           strComponentesCmd = "SELECT CODBARRA_PROD, QTDE FROM CDEMBALAGEM WHERE CODBARRA_EMBAL = " + this.dbu.QuotedStr(aCodBarra);
         }
         
         DataSet ds = this.db.AsDataset(strComponentesCmd);

         // An empty recipe throws ArgumentException; inside a recursive call this happens after
         // earlier sibling components were already moved, and those moves are not reversed.
         if ((ds != null) && (ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
         {
           // The outer loop runs once and each recipe QTDE is scaled by aQtde, so fractional,
           // zero or negative quantities move components in proportion.
           for (int a = 0; a < 1; a++)
           {
             for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
             {
               // The caller's user code and login overwrite the instance values before each
               // component is moved. For example, a package whose recipe lists one item with QTDE
               // 12, moved with aQtde 2, moves 24 of that item.
               this.CodigoUsuario = codUser;
               this.LoginUsuario = nomeUser;
               // Each component is moved by its own recipe QTDE through this same method, so a
               // component that is itself composite or packaged is broken down again; the recipe
               // QTDE is multiplied by aQtde.
               this.Alterar_Estoque(ConvertValue.ToString("CODBARRA_PROD", i, ds), ConvertValue.ToDecimal("QTDE", i, ds) * aQtde, aObs, aTipoMovimentacao, nomeTabela, codUser, nomeUser, dataMovimento);
             }
           }
         }
         else
           throw new ArgumentException("O produto composto (embalagem / composição) não possui itens");
       }
       else
       {
         this.CodigoUsuario = codUser;
         this.LoginUsuario = nomeUser;
         // dataMovimento is a non-nullable DateTime here, so movements made through this path
         // always use the caller's date and never the server clock.
         this.Start(aCodBarra, aQtde, aObs, aTipoMovimentacao, idTela, dataMovimento);
       }
     }

     /// <summary>
     /// Confere no cadastro de parâmetros, quantidade de dígitos de quantidade de estoque.
     /// </summary>
     private int DigitsQtde()
     {
       Parametros param = new Parametros(this.db);
       // Open is outside the try, so a failure there propagates; only a failure reading DigitsQtde
       // falls back to 4 decimal places.
       param.Geral.Open();

       try
       {
         return param.Geral.DigitsQtde;
       }
       catch
       {
         return 4;
       }
     }
     public bool Start(string aCodBarra, decimal aQtde, string aObservacao, TipoMovimentacao aTipoMovimentacao, int aIdTelas, int idRef = 0)
     {
         // Overload without a movement date; passing null makes the log use the server clock.
         return this.Start(aCodBarra, aQtde, aObservacao, aTipoMovimentacao, aIdTelas, null, idRef);
     }
     /// <summary>
     /// Inicializa o processamento da alteração de estoque.
     /// </summary>
     public bool Start(string aCodBarra, decimal aQtde, string aObservacao, TipoMovimentacao aTipoMovimentacao, int aIdTelas, DateTime? dataMovimento, int idRef = 0)
     {
       bool flag = false;
       // The barcode is cut to 20 characters and the observation to 250, both trimmed, before any
       // query uses them.
       aCodBarra = ConvertValue.ToString(aCodBarra, 20).Trim();
       aObservacao = ConvertValue.ToString(aObservacao, 250).Trim();
       // The quantity is rounded to the configured decimal places before any use. With 4 places,
       // 2.34567 becomes 2.3457, and that rounded value is both applied and logged.
       aQtde = Math.Round(aQtde, this.DigitsQtde());
       // The balance is read before any change so the movement log can record the prior value.
       decimal estoqueAnterior = AlterarEstoque.PesquisaEstoque(this.db, this.dbu, aCodBarra, this.tipoEstoque);

       if (this.tipoEstoque > 0)
       {
         bool existeEstoque = AlterarEstoque.TipoEstoqueExiste(this.db, this.dbu, aCodBarra, this.tipoEstoque);
         if (!existeEstoque)
         {
           // With no row yet, the new row gets a computed balance: the prior value read above plus
           // or minus aQtde, or aQtde itself for Atribuicao.
           if (aTipoMovimentacao == TipoMovimentacao.Entrada)
             flag = this.InserirEstoque(aCodBarra, estoqueAnterior + aQtde);
           else if (aTipoMovimentacao == TipoMovimentacao.Saida)
             flag = this.InserirEstoque(aCodBarra, estoqueAnterior - aQtde);
           else
             flag = this.InserirEstoque(aCodBarra, aQtde);
         }
         else
           flag = this.Alterar_Estoque(aCodBarra, aQtde, aTipoMovimentacao);
       }
       else
       {
           bool invgerado = false;
          // For the main stock, gerarInventario reports through invgerado. While it is true, the
          // loop polls getStatusInventario every 500 ms and blocks the thread until it returns
          // false.
          this.bsInventario.gerarInventario(out invgerado);
          while (invgerado)
          {
              invgerado = this.bsInventario.getStatusInventario();
              System.Threading.Thread.Sleep(500);
          }
          // COALESCE treats a null ESTOATU as 0, so adding or subtracting still gives a number.
          if (aTipoMovimentacao == TipoMovimentacao.Entrada)
           flag = this.db.ToModify("UPDATE CDPRODUTOS SET ESTOATU = COALESCE(ESTOATU, 0) + " + aQtde.ToString().Replace(",", ".") +
                                   " WHERE CODBARRA = " + this.dbu.QuotedStr(aCodBarra) + ";");
         else if (aTipoMovimentacao == TipoMovimentacao.Saida)
           flag = this.db.ToModify("UPDATE CDPRODUTOS SET ESTOATU = COALESCE(ESTOATU, 0) - " + aQtde.ToString().Replace(",", ".") +
                                   " WHERE CODBARRA = " + this.dbu.QuotedStr(aCodBarra) + ";");
         else
           flag = this.db.ToModify("UPDATE CDPRODUTOS SET ESTOATU = " + aQtde.ToString().Replace(",", ".") + " WHERE CODBARRA = " + this.dbu.QuotedStr(aCodBarra) + ";");
       }

       // The log is written only after a successful change and only when logging is enabled; its
       // outcome does not affect the returned flag.
       if (flag && this.blnGravaMovimentacao)
           this.MovimentacaoEstoque(aCodBarra, aQtde, aObservacao, aTipoMovimentacao, estoqueAnterior, aIdTelas, dataMovimento, idRef);

       return flag;
     }
   }
}
