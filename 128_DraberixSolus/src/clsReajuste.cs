/*
 * Writes one row into REAJUSTES_PRECOS holding the previous and current entry, cost, margin, sale
 * and average prices, and lets a caller delete that row by id. Precos first checks through
 * PodeIncluirReajuste that something relevant changed. It then builds the INSERT text with a {0}
 * slot and retries with freshly generated ids until the database accepts one. The caller gets that
 * id back, or -1 when no row was written, and apagaPrecos treats -1 as nothing to undo.
 */
using System;
using System.Linq;
using System.Text;
using Draberix.Database;
using Draberix.Params;
using Draberix.Class;

namespace Draberix.Solus
{
  public static class clsReajuste
  {
    /// <summary>
    /// This overload serves callers that do not need the new row's id, which is discarded.
    /// </summary>
    public static void Precos(string aCodBarra, int aIdRef, string aLancTelas, ralmefenReajustePrecosItem ri, bool aAlterarPrecoVenda, bool aAlterarPrecoCusto)
    {
      int IdReajustes_Precos;
      Precos(aCodBarra, aIdRef, aLancTelas, ri, aAlterarPrecoVenda, aAlterarPrecoCusto, out IdReajustes_Precos);
    }
      
    public static void Precos(string aCodBarra, int aIdRef, string aLancTelas, ralmefenReajustePrecosItem ri, bool aAlterarPrecoVenda, bool aAlterarPrecoCusto, out int IdReajustes_Precos)
    {
      // The value stays -1 when the change check fails or when every insert attempt fails.
      IdReajustes_Precos = -1;

      if (PodeIncluirReajuste(aCodBarra, ri, aAlterarPrecoVenda, aAlterarPrecoCusto))
      {
        StringBuilder SQL = new StringBuilder();

        // DTREAJUSTE and HRREAJUSTE take the database server's clock, while DTALTERACAO and
        // HRALTERACAO take the item's own DhAlteracao.
        DateTime dhServerNow = Global.Dados.db.DateTimeServer();
        string QPar_siData = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.Date, dhServerNow));
        string QPar_siHora = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.Time, dhServerNow));

        //regsitro atualizacoes de preco (pai)
        SQL.Append("INSERT INTO REAJUSTES_PRECOS(IDREAJUSTES_PRECOS, CODBARRA, IDREF, IDLANCTELAS, ");
        SQL.Append("PRECOENTRADA_ANTERIOR, PRECOENTRADA_ATUAL, PRECOCUSTO_ANTERIOR, PRECOCUSTO_ATUAL, ");
        SQL.Append("MARGEMBRUTA_ANTERIOR, MARGEMBRUTA_ATUAL, PRECOVENDA_ANTERIOR, PRECOVENDA_ATUAL, ");
        SQL.Append("MARGEMPARAM_ANTERIOR, MARGEMPARAM_ATUAL, PRECOMEDIO_ANTERIOR, PRECOMEDIO_ATUAL, DTREAJUSTE, ");
        SQL.Append("HRREAJUSTE, DTALTERACAO, HRALTERACAO, TIPOLANC, CODUSUARIO) ");
        // {0} stays in the text and is filled with a newly generated id on each attempt in the
        // loop below.
        SQL.Append("VALUES({0}, ");
        SQL.Append(Global.Dados.dbu.QuotedStr(aCodBarra) + ", ");
        SQL.Append(aIdRef.ToString() + ", ");
        SQL.Append(Global.Dados.dbu.QuotedStr(aLancTelas) + ", ");        
        // Values are rounded to the configured digit counts, and a comma decimal separator becomes
        // a dot for the SQL literal. For example, 12.5 under a comma culture prints as "12,5" and
        // is written as 12.5.
        SQL.Append(Math.Round(ri.PrecoEntrAnt, Global.Dados.par.Geral.DigitsValor).ToString().Replace(",",".") + ", ");
        SQL.Append(Math.Round(ri.PrecoEntr, Global.Dados.par.Geral.DigitsValor).ToString().Replace(",", ".") + ", ");
        SQL.Append(Math.Round(ri.PrecoCustoAnt, Global.Dados.par.Geral.DigitsPrecoCusto).ToString().Replace(",", ".") + ", ");
        // When aAlterarPrecoCusto is false, the current cost repeats the previous one, so the row
        // shows no cost change even if ri.PrecoCusto differs.
        SQL.Append(Math.Round((aAlterarPrecoCusto) ? ri.PrecoCusto : ri.PrecoCustoAnt, Global.Dados.par.Geral.DigitsPrecoCusto).ToString().Replace(",", ".") + ", ");
        SQL.Append(Math.Round(ri.MargBrutAnt, Global.Dados.par.Geral.DigitsPercentual).ToString().Replace(",", ".") + ", ");
        // The new margin is stored when either flag is set; otherwise the previous margin is
        // repeated.
        SQL.Append(Math.Round((aAlterarPrecoCusto || aAlterarPrecoVenda) ? ri.MargBrut : ri.MargBrutAnt, Global.Dados.par.Geral.DigitsPercentual).ToString().Replace(",", ".") + ", ");
        SQL.Append(Math.Round(ri.PrecoVendaAnt, Global.Dados.par.Geral.DigitsPrecoVenda).ToString().Replace(",", ".") + ", ");
        SQL.Append(Math.Round((aAlterarPrecoVenda) ? ri.PrecoVenda : ri.PrecoVendaAnt, Global.Dados.par.Geral.DigitsPrecoVenda).ToString().Replace(",", ".") + ", ");
        SQL.Append(Math.Round(ri.MargParamAnt, Global.Dados.par.Geral.DigitsPercentual).ToString().Replace(",", ".") + ", ");
        SQL.Append(Math.Round(ri.MargParam, Global.Dados.par.Geral.DigitsPercentual).ToString().Replace(",", ".") + ", ");
        SQL.Append(Math.Round(ri.PrecoMedioAnt, Global.Dados.par.Geral.DigitsValor).ToString().Replace(",", ".") + ", ");
        SQL.Append(Math.Round(ri.PrecoMedio, Global.Dados.par.Geral.DigitsValor).ToString().Replace(",", ".") + ", ");
        SQL.Append(QPar_siData + ", ");
        SQL.Append(QPar_siHora + ", ");
        SQL.Append(Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.Date, ri.DhAlteracao)) + ", ");
        SQL.Append(Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.Time, ri.DhAlteracao)) + ", ");
        // TIPOLANC gets OFF or ON depending on the alteration type, and SQL null for any other
        // value.
        if (ri.TipoAlteracao == enmTipoAlteracao.OffLine)
        {
          SQL.Append(Global.Dados.dbu.QuotedStr("OFF") + ", ");
        }
        else if (ri.TipoAlteracao == enmTipoAlteracao.OnLine)
        {
          SQL.Append(Global.Dados.dbu.QuotedStr("ON") + ", ");
        }
        else
        {
          SQL.Append("null,");
        }
        SQL.Append(Usr.Codigo.ToString() + ");");

        int i = 0;
        bool bRet = false;
        // The pre-increment gives exactly 100 attempts (i = 1 to 100). Each attempt asks for a new
        // id and the loop stops at the first statement ToModify reports as done.
        while (++i <= 100)
        {
          IdReajustes_Precos = Global.Dados.dbu.GeneratorID("REAJUSTES_PRECOS", "IDREAJUSTES_PRECOS", enmTypeGenerator.Writing);
          if (Global.Dados.db.ToModify(String.Format(SQL.ToString(), IdReajustes_Precos)))
          {
            bRet = true;
            break;
          }
        }

        // The last generated id was never stored, so -1 is restored for the caller.
        if (!bRet)
        {
          IdReajustes_Precos = -1;
        }
      }
    }

    /// <summary>
    /// Requires a non-empty barcode and at least one changed price, where cost and sale changes
    /// count only when their flags are set. For example, if only PrecoVenda changes from 10 to 11
    /// and aAlterarPrecoVenda is false, the result is false and no row is written.
    /// </summary>
    private static bool PodeIncluirReajuste(string aCodBarra, ralmefenReajustePrecosItem aItens, bool aAlterarPrecoVenda, bool aAlterarPrecoCusto)
    {
      bool bRet = ((aCodBarra != null) && (aCodBarra != ""));

      if (bRet)
      {
        bRet = ((aItens.PrecoEntr != aItens.PrecoEntrAnt) || 
          (aAlterarPrecoCusto && (aItens.PrecoCusto != aItens.PrecoCustoAnt)) ||
          (aItens.PrecoMedio != aItens.PrecoMedioAnt) ||
          (aAlterarPrecoVenda && (aItens.PrecoVenda != aItens.PrecoVendaAnt)));
      }

      return bRet;
    }

    public static bool apagaPrecos(int IdReajustes_Precos)
    {
      try
      {
        // -1 means Precos wrote nothing, so there is nothing to delete and success is reported.
        if (IdReajustes_Precos != -1)
        {
          return Global.Dados.db.ToModify("DELETE FROM REAJUSTES_PRECOS WHERE IDREAJUSTES_PRECOS = " + IdReajustes_Precos.ToString());
        }
        else
        {
          return true;
        }
      }
      catch (Exception err)
      {
        // Any exception is logged with the id and turned into a false result instead of
        // propagating.
        Global.logEv.Save("Ocorreu um erro enquanto o sistema tentava apagar a alteração de preços do id = " + IdReajustes_Precos.ToString() + ".", err);
        return false;
      }
    }
  }
}
