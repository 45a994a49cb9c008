/*
 * Loads and saves single cost-split records of the LANC_FIN_RATEIOS table through the mdlCrud
 * base, using its database and SQL assistant. It also builds splits in memory on Lancamento.
 * setRateios checks the running total against the entry's net value plus fee, then appends a new
 * split with looked-up descriptions and a percentage. It then reports, through
 * totalRateioJaLancado, whether the splits now add up exactly to the net value.
 */
namespace Draberix.Solus.Financeiro.DAL {
    using System;
    using System.Data;
    using System.Linq;
    using Draberix.Database;
    using Draberix.Sql_Assistant;
    using Draberix.Class;
    using Draberix.Solus.Financeiro.ML;


    public class bsLANC_RATEIOS : mdlCrud {
        public bsLANC_RATEIOS(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa) { }
        //----------------------------------------------------------------
        // TABELA
        private LANC_RATEIOS _Tab = new LANC_RATEIOS();
        /// <summary>
        /// Holds the row read by Open and written by Save. Assign copies into it rather than
        /// replacing it.
        /// </summary>
        public LANC_RATEIOS Tab {
            get { return this._Tab; }
            set { this._Tab = value; }
        }
        //----------------------------------------------------------------

        public override void Open(int ID) {
            DataSet ds = this.db.AsDataset(" Select * from LANC_FIN_RATEIOS where IDLANCRATEIOS = " + ID.ToString());
            // If the query finds no row, Tab keeps whatever values it held before.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) {
                this._Tab.IDLANCRATEIOS = ConvertValue.ToInt("IDLANCRATEIOS", ds);
                this._Tab.IDLANCFIN = ConvertValue.ToInt("IDLANCFIN", ds);
                this._Tab.IDCUSTO = ConvertValue.ToInt("IDCUSTO", ds);
                this._Tab.IDPLANOCONTAS = ConvertValue.ToInt("IDPLANOCONTAS", ds);
                this._Tab.VLRRATEIO = ConvertValue.ToDecimal("VLRRATEIO", ds);
                this._Tab.DTALTER = ConvertValue.ToDateTime("DTALTER", ds);
                this._Tab.HRALTER = ConvertValue.ToDateTime("HRALTER", ds);
                this._Tab.IDSERVER = ConvertValue.ToInt("IDSERVER", ds);
                this._Tab.ENVIADO = ConvertValue.ToString("ENVIADO", ds);

        }
    }
        //----------------------------------------------------------------

        public void Assign(bsLANC_RATEIOS bs) {
            // Copies the other instance's row values into this instance's own Tab object.
            this._Tab.Assign(bs.Tab);
        }
        //----------------------------------------------------------------

        public override bool Save(enmCrud tp) {
            // The assistant is cleared first so that fields from an earlier Save are not sent
            // again.
            this.sa.Clear();
            this.sa.Table = "LANC_FIN_RATEIOS";

            // Only these six columns are written. The key, IDSERVER and ENVIADO are read by Open
            // but not set here.
            this.sa.AddField("IDLANCFIN", this._Tab.IDLANCFIN);
            this.sa.AddField("IDCUSTO", this._Tab.IDCUSTO);
            this.sa.AddField("IDPLANOCONTAS", this._Tab.IDPLANOCONTAS);
            this.sa.AddField("VLRRATEIO", this._Tab.VLRRATEIO);
            this.sa.AddField("DTALTER", enmTypeDateField.Date, this._Tab.DTALTER);
            this.sa.AddField("HRALTER", enmTypeDateField.Time, this._Tab.HRALTER);
            if (tp == enmCrud.Insert) {
                // The key column name is passed with the insert, so the database supplies the new
                // id.
                return this.sa.Insert("IDLANCRATEIOS");
            } else {
                // On update, the row is chosen by the key that is already in Tab.
                return this.sa.Update(" where IDLANCRATEIOS = " + this._Tab.IDLANCRATEIOS.ToString());
            }
        }
        //----------------------------------------------------------------

        public bool setRateios(int codCentroCusto, int codPlanoDeContas, decimal vlrRateio) {
            try {

                // Sums the splits already held on Lancamento before the new value is added.
                decimal totalJaLancado = 0;
                for (int cntRateios = 0; cntRateios < Lancamento.Rateios.Count; cntRateios++) {
                    totalJaLancado += Lancamento.Rateios[cntRateios].VlrRateio;
                }
                // The cap includes the fee and covers the splits already added plus this one, so the
                // total may exceed the net total, e.g. net 100 and fee 5 allows up to 105.
                if ((totalJaLancado + vlrRateio) > (Lancamento.VlrTotalLiquido + Lancamento.VlrTotalTaxa)) {
                    // Não permitir lançar Rateio em nenhum itens lançado se o valor confirmado deste for maior que o valor total lançado
                    return false;
                }

                // Refuses a new split once the existing splits already equal the net total. For
                // example, with net 100 and splits of 60 and 40, nothing more can be added.
                if (totalRateioJaLancado()) {
                    return false;
                }

                // Atribuir valores
                Lancamento.ObjRateios = new Rateios();
                Lancamento.ObjRateios.CodCentroCusto = codCentroCusto;
                Lancamento.ObjRateios.CodPlanoDeContas = codPlanoDeContas;
                // The codes are converted to quoted strings for the lookup, and the result is
                // turned into text for display next to the split.
                Lancamento.ObjRateios.DescricaoCentroCusto = Draberix.Solus.Global.Dados.db.SQL("SELECT DESCRICAO FROM CDCENTROCUSTO WHERE IDCENTROCUSTO = " + Draberix.Solus.Global.Dados.dbu.QuotedStr(codCentroCusto.ToString())).ToString();
                Lancamento.ObjRateios.DescricaoPlanoContas = Draberix.Solus.Global.Dados.db.SQL("SELECT DESCRICAO FROM PLANO_CONTAS WHERE IDPLANOCONTAS = " + Draberix.Solus.Global.Dados.dbu.QuotedStr(codPlanoDeContas.ToString())).ToString();
                Lancamento.ObjRateios.VlrRateio = vlrRateio;
                // The percentage is taken against the net total without the fee. For example, 25
                // of 100 gives 25. A net total of zero gives 0 and avoids a division by zero.
                if (Lancamento.VlrTotalLiquido > 0) {
                    Lancamento.ObjRateios.PercEmRelacaoAoTotal = (Lancamento.ObjRateios.VlrRateio * 100) / Lancamento.VlrTotalLiquido;
                } else {
                    Lancamento.ObjRateios.PercEmRelacaoAoTotal = 0;
                }
                Lancamento.Rateios.Add(Lancamento.ObjRateios);

                // The split is already in the list at this point. True means it completed the
                // allocation: with net 100, existing 60 and a new 40, it returns true, while a new
                // 30 still adds the split but returns false.
                return totalRateioJaLancado();
            } catch (Exception ex) {
                // Any error, including a failed description lookup, is logged and reported as
                // false.
                Draberix.Solus.Global.logEv.Save("Falha ao adicionar um rateio!", ex);
                return false;
            }
        }
        //----------------------------------------------------------------

        // Verificar se o total dos rateios é igual ao total líquido do Lançamento
        private bool totalRateioJaLancado() {
            try {
                decimal totalRateios;
                totalRateios = 0;
                for (int cntRateios = 0; cntRateios < Lancamento.Rateios.Count; cntRateios++) {
                    totalRateios += Lancamento.Rateios[cntRateios].VlrRateio;
                }
                // The decimal comparison is exact, with no tolerance. Three splits of 33.33 total
                // 99.99 and do not match a net total of 100.
                return totalRateios == Lancamento.VlrTotalLiquido;
            } catch (Exception ex) {
                Draberix.Solus.Global.logEv.Save("Falha ao verificar o total de rateio já lançado!", ex);
                return false;
            }
        }
    }
    //----------------------------------------------------------------

}
//----------------- Final do Namespace ---------------------------
