/*
 * Handles one LANC_FIN entry, a payable or receivable. It loads a row into a LANC_FIN record,
 * works out the amount due on a payment date and settles the entry in full or in part. It writes
 * the record back through the shared SqlAssistant. The usual order is Open (or setting Tab), then
 * CalcBaixa to fill VlrPagar, then BaixaLancamento, which compares the amount paid with VlrPagar.
 * A partial payment updates this entry and inserts a new open entry for the rest. LANC_FIN_RATEIOS
 * adds key and sync fields to Lanc_Rateios, with a copy method.
 */
using System;
using System.Data;
using System.Linq;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;
using Draberix.Serialization;
using System.Windows.Forms;

namespace Draberix.Solus.Data
{
    public class bsLANC_FIN : mdlCrud
    {
        #region Variaveis privadas
        private bool _Selecionado = false;
        private LANC_FIN _Tab = new LANC_FIN();
        /// <summary>
        /// Amount due, set by CalcBaixa. BaixaLancamento treats a payment equal to this value as
        /// full and any other value as partial.
        /// </summary>
        private decimal _VlrPagar = 0;
        /// <summary>
        /// Replaced in the constructor by the database server's clock. It is the default payment
        /// date in CalcBaixa and the date that BaixaLancamento checks against the due date.
        /// </summary>
        private DateTime _DtServidor = DateTime.Now;
        #endregion

        #region Construtores
        public bsLANC_FIN(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            _DtServidor = adb.DateTimeServer();
        }
        #endregion

        #region Propriedades Publicas
        public Boolean Selecionado
        {
            get { return _Selecionado; }
            set { _Selecionado = value; }
        }
        public LANC_FIN Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }
        public decimal VlrPagar
        {
            get { return _VlrPagar; }
            set { _VlrPagar = value; }
        }
        #endregion

        #region Metodos de Calculo Financeiro

        /// <summary>
        /// Sets VlrPagar and updates Tab's VLRJUROS, VLRDESC and VLRACRES for payment on dtPgto, or
        /// on the server date when dtPgto is null. The grace periods are in days, and TipoTrans
        /// picks which one applies.
        /// </summary>
        public void CalcBaixa(int CarenciaJurosPagar, int CarenciaJurosReceber, enmTipoTrans TipoTrans, DateTime? dtPgto = null)
        {            
            DateTime dtPagamento = (dtPgto != null ? dtPgto.Value : _DtServidor);
            DateTime dtVenc = Tab.DTVENC;
            TimeSpan nrDias;
            // The gap is taken as an absolute value, so DiasAtraso is never negative.
            if (dtPagamento < dtVenc)
            {
                nrDias = dtVenc.Subtract(dtPagamento);
            }
            else
            {
                nrDias = dtPagamento.Subtract(dtVenc);
            }
            // Fractional days are dropped: a gap of 3.7 days counts as 3.
            int DiasAtraso = nrDias.TotalDays.ToDecimal().Trunc(0).ToInt();
            int CarenciaJuros = (TipoTrans == enmTipoTrans.Pagar ? CarenciaJurosPagar : CarenciaJurosReceber);
            VlrPagar = Tab.VLRTITULO;

            // Interest applies only once the payment is later than due date plus grace. The day
            // count still starts at the due date. Example: due on the 10th, grace 2, paid on the
            // 13th gives 3 days. With VLRTITULO 100 and PERJUROS 1, that is 100 * 1.01^3 =
            // 103.0301, rounded to 103.03, so VLRJUROS is 3.03. If PERJUROS is zero, the loaded
            // VLRJUROS is kept.
            if ((Tab.DTVENC.AddDays(CarenciaJuros)) < dtPagamento)
            {
                if (Tab.PERJUROS != 0)
                {
                    VlrPagar = (Tab.VLRTITULO * Convert.ToDecimal(
                        Math.Pow(Convert.ToDouble(1 + (Tab.PERJUROS / 100)), DiasAtraso))).ToDecimal(enmCalcType.Round, 2);
                    Tab.VLRJUROS = VlrPagar - Tab.VLRTITULO;
                }
            }
            else
            {
                // Inside the grace period any stored interest is cleared. VlrPagar stays at the
                // entry value.
                Tab.VLRJUROS = 0;
            }

            if (Tab.PERCDESC != 0)
            {
                // The discount is a percentage of VlrPagar, which already includes interest.
                // Example: 103.03 at 5% gives 108.1815, rounded to 108.18, so VLRDESC is 5.15.
                // When PERCDESC is zero, the loaded VLRDESC stays.
                decimal VlrDescontar = (VlrPagar * (1 + (Tab.PERCDESC / 100))).ToDecimal(enmCalcType.Round, 2);
                Tab.VLRDESC = VlrDescontar - VlrPagar;
            }

            if (Tab.PERCACRES != 0)
            {
                // The surcharge uses the same base as the discount: VlrPagar with interest but
                // without discount. When PERCACRES is zero, the loaded VLRACRES stays.
                decimal VlrAumentar = (VlrPagar * (1 + (Tab.PERCACRES / 100))).ToDecimal(enmCalcType.Round, 2);
                Tab.VLRACRES = VlrAumentar - VlrPagar;
            }

            // Final amount from the stored components. Continuing the example with no surcharge:
            // 100 + 0 + 3.03 - 5.15 = 97.88.
            VlrPagar = (Tab.VLRTITULO + Tab.VLRACRES + Tab.VLRJUROS - Tab.VLRDESC).ToDecimal(enmCalcType.Round, 2);
        }

        #endregion

        #region Metodos de Baixa
        //Metodo de Baixa
        public enum enmTipoTrans
        {
            /// <summary>
            /// Chooses between CarenciaJurosPagar and CarenciaJurosReceber in CalcBaixa.
            /// </summary>
            Pagar,
            Receber
        }

        /// <summary>
        /// Pays exactly VlrPagar, so this always takes the full-payment path. If CalcBaixa was
        /// never called, that amount is 0.
        /// </summary>
        public bool BaixaLancamento()
        {
            return BaixaLancamento(_VlrPagar);
        }

        /// <summary>
        /// Returns true only when every save it attempts succeeds. Any exception is caught and
        /// reported as false.
        /// </summary>
        public bool BaixaLancamento(decimal VlrBaixa, bool pedeNovoVcto = false)
        {
            try
            {
                if (VlrBaixa != this._VlrPagar) //pagto parcial
                {
                    // The copy is taken before this entry's number, status and paid value change,
                    // so the remainder starts from the original data.
                    bsLANC_FIN bsResto = new bsLANC_FIN(db, sa);
                    bsResto.Assign(this);

                    DateTime dataVcto = _DtServidor;

                    // The user is asked for a new due date only when pedeNovoVcto is set and the
                    // server date is past the due date. Otherwise the remainder keeps the original
                    // due date, so the value set just above is always overwritten.
                    if (_DtServidor > bsResto.Tab.DTVENC && pedeNovoVcto) //so pede novo vcto se o pgto for depois do vcto
                    {
                        // The dialog is seeded with the emission date, and its dataVcto is read
                        // after it closes.
                        mdfPedeVcto mdf = new mdfPedeVcto(bsResto.Tab.DTEMISSAO);
                        mdf.ShowDialog();
                        dataVcto = mdf.dataVcto;
                    }
                    else
                    {
                        dataVcto = bsResto.Tab.DTVENC;
                    }

                    // Appends "/" and the count of rows with the same TIPOTRANS whose NRTITULO
                    // starts with the current number. Quotes are doubled inside the SQL literals.
                    // Example: if rows "123" and "123/1" exist, this entry becomes "123/2".
                    this.Tab.NRTITULO = this.Tab.NRTITULO + "/" + db.SQL(" select count(idlancfin) from lanc_fin " +
                                                                 " where TIPOTRANS = '" + (this.Tab.TIPOTRANS ?? "").Replace("'", "''") + "' and nrtitulo like '" + (this.Tab.NRTITULO ?? "").Replace("'", "''") + "%'").ToInt();
                    this.Tab.VLRPAGO = VlrBaixa;
                    this.Tab.STATUS = "BP";

                    // The remainder is inserted only after this update succeeds. If the update
                    // fails, the method falls through and returns false.
                    if (this.Save(enmCrud.Update))
                    {
                        bsResto.Tab.STATUS = "AB";
                        bsResto.Tab.DTVENC = dataVcto; //atualiza com a nova data de vcto
                        bsResto.Tab.VLRACRES = 0 ;
                        bsResto.Tab.VLRDESC = 0;
                        bsResto.Tab.VLRJUROS = 0;
                        // The remainder's value is the computed amount due minus what was paid,
                        // for example 97.88 - 50 = 47.88. Interest, discount and surcharge are
                        // zeroed so the rest starts clean.
                        bsResto.Tab.VLRTITULO = this.VlrPagar - VlrBaixa;
                        // Insert assigns the new entry a fresh IDLANCFIN, replacing the one copied
                        // from this entry.
                        return bsResto.Save(enmCrud.Insert);                        
                    }
                }
                else //pagto total
                {
                    // A full payment stores the amount and marks the entry "BT". DTPGTO is not set
                    // here.
                    this.Tab.VLRPAGO = VlrBaixa;
                    this.Tab.STATUS = "BT";
                    return this.Save(enmCrud.Update);
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Sobrecarga de Metodos CRUD
        /// <summary>
        /// Fills _Tab field by field from the row with this id. If no row is found, _Tab is left
        /// unchanged. The CODUSUARIO column maps to CODUSER.
        /// </summary>
        public override void Open(int id)
        {
            DataSet ds = db.AsDataset(" Select * from LANC_FIN where IDLANCFIN = " + id.ToString());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                _Tab.IDLANCFIN = ConvertValue.ToInt("IDLANCFIN", ds);
                _Tab.IDREF = ConvertValue.ToInt("IDREF", ds);
                _Tab.IDLANCTELAS = ConvertValue.ToString("IDLANCTELAS", ds);
                _Tab.IDLANCPREVISOES = ConvertValue.ToInt("IDLANCPREVISOES", ds);
                _Tab.IDLANCCONTAS = ConvertValue.ToInt("IDLANCCONTAS", ds);
                _Tab.CODLOJA = ConvertValue.ToInt("CODLOJA", ds);
                _Tab.CODFORN = ConvertValue.ToInt("CODFORN", ds);
                _Tab.CODVENDEDOR = ConvertValue.ToInt("CODVENDEDOR", ds);
                _Tab.CODCLI = ConvertValue.ToInt("CODCLI", ds);
                _Tab.CODOPERACAO = ConvertValue.ToInt("CODOPERACAO", ds);
                _Tab.CODFORMA = ConvertValue.ToInt("CODFORMA", ds);
                _Tab.NRSEQPARC = ConvertValue.ToInt("NRSEQPARC", ds);
                _Tab.NRTITULO = ConvertValue.ToString("NRTITULO", ds);
                _Tab.HISTORICO = ConvertValue.ToString("HISTORICO", ds);
                _Tab.TIPOTRANS = ConvertValue.ToString("TIPOTRANS", ds);
                _Tab.STATUS = ConvertValue.ToString("STATUS", ds);
                _Tab.DTENTRADA = ConvertValue.ToDateTime("DTENTRADA", ds);
                _Tab.DTEMISSAO = ConvertValue.ToDateTime("DTEMISSAO", ds);
                _Tab.DTVENC_INICIAL = ConvertValue.ToDateTime("DTVENC_INICIAL", ds);
                _Tab.DTVENC = ConvertValue.ToDateTime("DTVENC", ds);
                _Tab.DTPGTO = ConvertValue.ToDateTime("DTPGTO", ds);
                _Tab.DTCANCEL = ConvertValue.ToDateTime("DTCANCEL", ds);
                _Tab.VLRTITULO = ConvertValue.ToDecimal("VLRTITULO", ds);
                _Tab.VLRINICIAL = ConvertValue.ToDecimal("VLRINICIAL", ds);
                _Tab.VLRPAGO = ConvertValue.ToDecimal("VLRPAGO", ds);
                _Tab.VLRRESTANTE = ConvertValue.ToDecimal("VLRRESTANTE", ds);
                _Tab.PERJUROS = ConvertValue.ToDecimal("PERJUROS", ds);
                _Tab.VLRJUROS = ConvertValue.ToDecimal("VLRJUROS", ds);
                _Tab.CODSIT_TITULO = ConvertValue.ToInt("CODSIT_TITULO", ds);
                _Tab.PERCDESC = ConvertValue.ToDecimal("PERCDESC", ds);
                _Tab.VLRDESC = ConvertValue.ToDecimal("VLRDESC", ds);
                _Tab.PERCACRES = ConvertValue.ToDecimal("PERCACRES", ds);
                _Tab.VLRACRES = ConvertValue.ToDecimal("VLRACRES", ds);
                _Tab.DTALTER = ConvertValue.ToDateTime("DTALTER", ds);
                _Tab.HRALTER = ConvertValue.ToDateTime("HRALTER", ds);
                _Tab.IDSERVER = ConvertValue.ToInt("IDSERVER", ds);
                _Tab.ENVIADO = ConvertValue.ToString("ENVIADO", ds);
                _Tab.CODADMINISTRADORA = ConvertValue.ToInt("CODADMINISTRADORA", ds);
                _Tab.VINC_TIT_PAGAR = ConvertValue.ToInt("VINC_TIT_PAGAR", ds);
                _Tab.EMITIU_BOLETO = ConvertValue.ToString("EMITIU_BOLETO", ds);
                _Tab.CODUSER = ConvertValue.ToInt("CODUSUARIO", ds);
            }
        }

        /// <summary>
        /// Delegates to LANC_FIN.Assign; BaixaLancamento uses this to build the remainder from the
        /// settled entry.
        /// </summary>
        public void Assign(bsLANC_FIN bs)
        {
            _Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// Builds the column list and runs an insert, or an update keyed on IDLANCFIN. IDLANCFIN
        /// itself is never written as a field.
        /// </summary>
        public override Boolean Save(enmCrud tp)
        {
            // The assistant comes from the constructor and is shared by copies such as the
            // remainder in BaixaLancamento. Clearing it drops fields left from a previous save.
            sa.Clear();
            sa.Table = "LANC_FIN";
            sa.AddField("IDREF", _Tab.IDREF);
            sa.AddField("IDLANCTELAS", _Tab.IDLANCTELAS);
            sa.AddField("IDLANCPREVISOES", _Tab.IDLANCPREVISOES);
            sa.AddField("IDLANCCONTAS", _Tab.IDLANCCONTAS);
            sa.AddField("CODLOJA", _Tab.CODLOJA);
            sa.AddField("CODFORN", _Tab.CODFORN);
            sa.AddField("CODVENDEDOR", _Tab.CODVENDEDOR);
            sa.AddField("CODCLI", _Tab.CODCLI);
            sa.AddField("CODOPERACAO", _Tab.CODOPERACAO);
            sa.AddField("CODFORMA", _Tab.CODFORMA);
            sa.AddField("NRSEQPARC", _Tab.NRSEQPARC);
            sa.AddField("NRTITULO", _Tab.NRTITULO);
            sa.AddField("HISTORICO", _Tab.HISTORICO);
            sa.AddField("TIPOTRANS", _Tab.TIPOTRANS);
            sa.AddField("STATUS", _Tab.STATUS);
            sa.AddField("DTENTRADA", enmTypeDateField.Date, _Tab.DTENTRADA);
            sa.AddField("DTEMISSAO", enmTypeDateField.Date, _Tab.DTEMISSAO);
            sa.AddField("DTVENC_INICIAL", enmTypeDateField.Date, _Tab.DTVENC_INICIAL);
            sa.AddField("DTVENC", enmTypeDateField.Date, _Tab.DTVENC);
            // DTPGTO and VLRPAGO are written only for status "BT" or "BP", and DTCANCEL only for
            // "CA". Otherwise those columns are left out of the statement.
            if (_Tab.STATUS == "BT" || _Tab.STATUS == "BP")
            {
                sa.AddField("DTPGTO", enmTypeDateField.Date, _Tab.DTPGTO);
                sa.AddField("VLRPAGO", _Tab.VLRPAGO);
            }
            if (_Tab.STATUS == "CA")
            {
                sa.AddField("DTCANCEL", enmTypeDateField.Date, _Tab.DTCANCEL);
            }
            sa.AddField("VLRTITULO", _Tab.VLRTITULO);
            sa.AddField("VLRINICIAL", _Tab.VLRINICIAL);
            sa.AddField("VLRRESTANTE", _Tab.VLRRESTANTE);
            sa.AddField("PERJUROS", _Tab.PERJUROS);
            sa.AddField("VLRJUROS", _Tab.VLRJUROS);
            sa.AddField("CODSIT_TITULO", _Tab.CODSIT_TITULO);
            sa.AddField("PERCDESC", _Tab.PERCDESC);
            sa.AddField("VLRDESC", _Tab.VLRDESC);
            sa.AddField("PERCACRES", _Tab.PERCACRES);
            sa.AddField("VLRACRES", _Tab.VLRACRES);
            sa.AddField("DTALTER", enmTypeDateField.Date, _Tab.DTALTER);
            sa.AddField("HRALTER", enmTypeDateField.DateTime, _Tab.HRALTER);
            sa.AddField("IDSERVER", _Tab.IDSERVER);
            sa.AddField("ENVIADO", _Tab.ENVIADO);
            sa.AddField("CODADMINISTRADORA", _Tab.CODADMINISTRADORA);
            sa.AddField("VINC_TIT_PAGAR", _Tab.VINC_TIT_PAGAR);
            sa.AddField("EMITIU_BOLETO", _Tab.EMITIU_BOLETO);
            sa.AddField("CODUSUARIO", _Tab.CODUSER);
            Boolean ret = false;

            if (tp == enmCrud.Insert)
            {
                int NewId = 0;
                // The key generated for IDLANCFIN is stored back so this object refers to the new
                // row.
                ret = sa.Insert(out NewId, "IDLANCFIN");
                _Tab.IDLANCFIN = NewId;
            }
            else
                ret = sa.Update(" where IDLANCFIN = " + _Tab.IDLANCFIN.ToString());

            return ret;

        }
        #endregion
    }

    /// <summary>
    /// IDCUSTO, IDPLANOCONTAS and VLRRATEIO come from the base class. This class adds the key to
    /// its LANC_FIN entry plus change and sync fields.
    /// </summary>
    public class LANC_FIN_RATEIOS : Lanc_Rateios
    {
        #region VARIAVEIS
        private Int32 _IDLANCRATEIOS = 0;
        private Int32 _IDLANCFIN = 0;
        private DateTime _DTALTER = DateTime.Now;
        private DateTime _HRALTER = DateTime.Now;
        private Int32 _IDSERVER = 0;
        private string _ENVIADO = "";
        #endregion

        #region PROPRIEDADES
        public Int32 IDLANCRATEIOS
        {
            get { return _IDLANCRATEIOS; }
            set { _IDLANCRATEIOS = value; }
        }
        public Int32 IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN = value; }
        }
        public DateTime DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }
        public DateTime HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }
        public Int32 IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }
        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }
        #endregion

        #region METODOS

        /// <summary>
        /// Copies all nine values, inherited ones included, from tb onto this object.
        /// </summary>
        public void Assign(LANC_FIN_RATEIOS tb)
        {
            this.IDLANCRATEIOS = tb.IDLANCRATEIOS;
            this.IDLANCFIN = tb.IDLANCFIN;
            this.IDCUSTO = tb.IDCUSTO;
            this.IDPLANOCONTAS = tb.IDPLANOCONTAS;
            this.VLRRATEIO = tb.VLRRATEIO;
            this.DTALTER = tb.DTALTER;
            this.HRALTER = tb.HRALTER;
            this.IDSERVER = tb.IDSERVER;
            this.ENVIADO = tb.ENVIADO;
        }
        #endregion
    }
}
