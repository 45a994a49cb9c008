/*
 * Loads and saves the financial installments (LANC_FIN rows) of one referenced record, together
 * with the cost allocations (rateios) and cheques attached to each installment. Open reads the
 * installments for an IDREF, and for each one runs one query for its allocations and one for its
 * cheques, tagging every child with the installment's position in Lanc. Save inserts each
 * installment, takes the IDLANCFIN the database generates, and saves the children whose stored
 * position matches against that new id. Until Save runs, that list position is the only link
 * between parent and child. Open appends to the three lists and does not clear them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Draberix.Sql_Assistant;
using Draberix.Database;

namespace Draberix.Solus.Data
{
    /// <summary>
    /// Holds one record's installments plus a flat list of allocations and a flat list of cheques;
    /// children are tied to their installment by index, not by reference.
    /// </summary>
    [Serializable]
    public class clsLANC_FIN
    {
        /// <summary>
        /// Installments in query order; an entry's position here is the value copied into IDXRAT
        /// and IDXCHQ, so reordering or removing entries changes which children Save attaches to
        /// them.
        /// </summary>
        private List<clslancamento> lanc = new List<clslancamento>();
        public List<clslancamento> Lanc { get { return lanc; } set { lanc = value; } }

        /// <summary>
        /// Allocations for every installment in one list; IDXRAT tells which installment each
        /// belongs to.
        /// </summary>
        private List<clsLANC_FIN_RATEIOS> rateios = new List<clsLANC_FIN_RATEIOS>();
        public List<clsLANC_FIN_RATEIOS> Rateios { get { return rateios; } set { rateios = value; } }

        /// <summary>
        /// Cheques for every installment in one list; IDXCHQ tells which installment each belongs
        /// to.
        /// </summary>
        private List<clsLANC_CHEQUES> cheques = new List<clsLANC_CHEQUES>();
        public List<clsLANC_CHEQUES> Cheques { get { return cheques; } set { cheques = value; } }

        public clsLANC_FIN()
        {

        }

        /// <summary>
        /// Fills Lanc, Rateios and Cheques from the database for idNota, running two extra queries
        /// per installment row; if no rows match, the lists are left as they were.
        /// </summary>
        public void Open(int idNota, DatabaseConnection db)
        {
            DataSet ds = new DataSet();
            // Only rows whose IDREF equals idNota and whose IDLANCTELAS is 'F' are loaded.
            ds = db.AsDataset("SELECT * FROM LANC_FIN WHERE IDREF = " + idNota + " AND IDLANCTELAS = 'F'");
            // Rt and Ch count the allocations and cheques added in this call and double as indexes
            // into rateios and cheques, so those lists must be empty when Open starts.
            int Rt = 0;
            int Ch = 0;
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // The new entry is read back as lanc[i], which points at it only while lanc
                    // started empty.
                    lanc.Add(new clslancamento());

                    lanc[i]._IDLANCFIN = Draberix.Class.ConvertValue.ToInt("IDLANCFIN", i, ds);
                    lanc[i]._IDREF = Draberix.Class.ConvertValue.ToInt("IDREF", i, ds);
                    lanc[i]._IDLANCTELAS = Draberix.Class.ConvertValue.ToString("IDLANCTELAS", i, ds);
                    lanc[i]._IDLANCPREVISOES = Draberix.Class.ConvertValue.ToInt("IDLANCPREVISOES", i, ds);
                    lanc[i]._IDLANCCONTAS = Draberix.Class.ConvertValue.ToInt("IDLANCCONTAS", i, ds);
                    lanc[i]._CODLOJA = Draberix.Class.ConvertValue.ToInt("CODLOJA", i, ds);
                    lanc[i]._CODFORN = Draberix.Class.ConvertValue.ToInt("CODFORN", i, ds);
                    lanc[i]._CODVENDEDOR = Draberix.Class.ConvertValue.ToInt("CODVENDEDOR", i, ds);
                    lanc[i]._CODCLI = Draberix.Class.ConvertValue.ToInt("CODCLI", i, ds);
                    lanc[i]._CODOPERACAO = Draberix.Class.ConvertValue.ToInt("CODOPERACAO", i, ds);
                    lanc[i]._CODFORMA = Draberix.Class.ConvertValue.ToInt("CODFORMA", i, ds);
                    lanc[i]._NRSEQPARC = Draberix.Class.ConvertValue.ToInt("NRSEQPARC", i, ds);
                    lanc[i]._NRTITULO = Draberix.Class.ConvertValue.ToString("NRTITULO", i, ds);
                    lanc[i]._HISTORICO = Draberix.Class.ConvertValue.ToString("HISTORICO", i, ds);
                    lanc[i]._TIPOTRANS = Draberix.Class.ConvertValue.ToString("TIPOTRANS", i, ds);
                    lanc[i]._STATUS = Draberix.Class.ConvertValue.ToString("STATUS", i, ds);
                    lanc[i]._DTENTRADA = Draberix.Class.ConvertValue.ToDateTime("DTENTRADA", i, ds);
                    lanc[i]._DTEMISSAO = Draberix.Class.ConvertValue.ToDateTime("DTEMISSAO", i, ds);
                    lanc[i]._DTVENC_INICIAL = Draberix.Class.ConvertValue.ToDateTime("DTVENC_INICIAL", i, ds);
                    lanc[i]._DTVENC = Draberix.Class.ConvertValue.ToDateTime("DTVENC", i, ds);
                    lanc[i]._DTPGTO = Draberix.Class.ConvertValue.ToDateTime("DTPGTO", i, ds);
                    lanc[i]._DTCANCEL = Draberix.Class.ConvertValue.ToDateTime("DTCANCEL", i, ds);
                    lanc[i]._VLRTITULO = Draberix.Class.ConvertValue.ToDecimal("VLRTITULO", i, ds);
                    lanc[i]._VLRINICIAL = Draberix.Class.ConvertValue.ToDecimal("VLRINICIAL", i, ds);
                    lanc[i]._VLRPAGO = Draberix.Class.ConvertValue.ToDecimal("VLRPAGO", i, ds);
                    lanc[i]._VLRRESTANTE = Draberix.Class.ConvertValue.ToDecimal("VLRRESTANTE", i, ds);
                    lanc[i]._PERJUROS = Draberix.Class.ConvertValue.ToDecimal("PERJUROS", i, ds);
                    lanc[i]._VLRJUROS = Draberix.Class.ConvertValue.ToDecimal("VLRJUROS", i, ds);
                    lanc[i]._CODSIT_TITULO = Draberix.Class.ConvertValue.ToInt("CODSIT_TITULO", i, ds);
                    lanc[i]._PERCDESC = Draberix.Class.ConvertValue.ToDecimal("PERCDESC", i, ds);
                    lanc[i]._VLRDESC = Draberix.Class.ConvertValue.ToDecimal("VLRDESC", i, ds);
                    lanc[i]._PERCACRES = Draberix.Class.ConvertValue.ToDecimal("PERCACRES", i, ds);
                    lanc[i]._VLRACRES = Draberix.Class.ConvertValue.ToDecimal("VLRACRES", i, ds);
                    lanc[i]._DTALTER = Draberix.Class.ConvertValue.ToDateTime("DTALTER", i, ds);
                    lanc[i]._HRALTER = Draberix.Class.ConvertValue.ToDateTime("HRALTER", i, ds);
                    lanc[i]._IDSERVER = Draberix.Class.ConvertValue.ToInt("IDSERVER", i, ds);
                    lanc[i]._ENVIADO = Draberix.Class.ConvertValue.ToString("ENVIADO", i, ds);
                    lanc[i]._CODADMINISTRADORA = Draberix.Class.ConvertValue.ToInt("CODADMINISTRADORA", i, ds);
                    lanc[i]._VINC_TIT_PAGAR = Draberix.Class.ConvertValue.ToInt("VINC_TIT_PAGAR", i, ds);
                    lanc[i]._EMITIU_BOLETO = Draberix.Class.ConvertValue.ToString("EMITIU_BOLETO", i, ds);
			        // Records the installment's position so its allocations and cheques can be
			        // matched back in Save, e.g. the third installment gets 2.
			        Lanc[i]._IDX_RAT_CHQ = i;


                    // The nested joins run from the installment through its payment form F (on
                    // CODFORMA) to F's chart-of-accounts entry P and cost centre C, so the
                    // allocation comes from the payment form's settings; only rows with INATIVO =
                    // 'N' are returned.
                    DataSet ds_rt = db.AsDataset("SELECT L.IDLANCFIN, L.IDREF, L.IDLANCTELAS, L.CODFORMA,  " +
                                                "P.IDPLANOCONTAS, P.DESCRICAO AS DESCRPLANO,  " +
                                                "C.IDCENTROCUSTO, C.DESCRICAO AS DESCRCENTRO  " +
                                                "FROM LANC_FIN L  " +
                                                "INNER JOIN CDFORMAPGTO F  " +
                                                "INNER JOIN PLANO_CONTAS P  " +
                                                "INNER JOIN CDCENTROCUSTO C  " +
                                                "ON C.IDCENTROCUSTO = F.IDCENTROCUSTO  " +
                                                "ON P.IDPLANOCONTAS = F.IDPLANOCONTAS  " +
                                                "ON L.CODFORMA = F.CODFORMA  " +
                                                "WHERE L.IDLANCFIN = " + lanc[i]._IDLANCFIN +
                                                        " AND IDLANCTELAS = 'F' " +
                                                        " AND INATIVO = 'N' ");
                    if (ds_rt.Tables.Count > 0 && ds_rt.Tables[0].Rows.Count > 0)
                    {
                        for (int j = 0; j < ds_rt.Tables[0].Rows.Count; j++)
                        {
                            // Rt, not j, indexes the new entry because rateios collects
                            // allocations from every installment: with two rows for the first
                            // installment and one for the second, the second installment's row
                            // lands at index 2.
                            rateios.Add(new clsLANC_FIN_RATEIOS());
                            rateios[Rt].IDLANCRATEIOS = Draberix.Class.ConvertValue.ToInt("IDLANCRATEIOS", j, ds_rt);
                            rateios[Rt].IDLANCFIN = Draberix.Class.ConvertValue.ToInt("IDLANCFIN", j, ds_rt);
                            rateios[Rt].IDCUSTO = Draberix.Class.ConvertValue.ToInt("IDCENTROCUSTO", j, ds_rt);
                            rateios[Rt].IDPLANOCONTAS = Draberix.Class.ConvertValue.ToInt("IDPLANOCONTAS", j, ds_rt);
                            // Each allocation takes the installment's full VLRTITULO rather than a
                            // share: an installment of 150.00 with one matching row gives one
                            // allocation of 150.00.
                            rateios[Rt].VLRRATEIO = lanc[i]._VLRTITULO;
                            rateios[Rt].DTALTER = Draberix.Class.ConvertValue.ToDateTime("DTALTER", j, ds_rt);
                            rateios[Rt].HRALTER = Draberix.Class.ConvertValue.ToDateTime("HRALTER", j, ds_rt);
                            rateios[Rt].IDSERVER = Draberix.Class.ConvertValue.ToInt("IDSERVER", j, ds_rt);
                            rateios[Rt].ENVIADO = Draberix.Class.ConvertValue.ToString("ENVIADO", j, ds_rt);

                            rateios[Rt].DESCRCENTRO = Draberix.Class.ConvertValue.ToString("DESCRCENTRO", j, ds_rt);
                            rateios[Rt].DESCRPLANO = Draberix.Class.ConvertValue.ToString("DESCRPLANO", j, ds_rt);
                            // Links the allocation to its installment by position for Save's
                            // IDXRAT match.
                            rateios[Rt].IDXRAT = Lanc[i]._IDX_RAT_CHQ;
                            Rt++;
                        }
                    }

                    // Cheques are read straight from LANC_CHEQUES by the installment's database
                    // id, with no extra filter.
                    DataSet ds_ch = db.AsDataset("SELECT * FROM LANC_CHEQUES WHERE IDLANCFIN = " + lanc[i]._IDLANCFIN);
                    if (ds_ch.Tables.Count > 0 && ds_ch.Tables[0].Rows.Count > 0)
                    {
                        for (int j = 0; j < ds_ch.Tables[0].Rows.Count; j++)
                        {
                            // As with allocations, Ch indexes across all installments, so cheque
                            // positions keep growing from one installment to the next.
                            cheques.Add(new clsLANC_CHEQUES());
                            cheques[Ch].IDLANCCHEQUES = Draberix.Class.ConvertValue.ToInt("IDLANCCHEQUES", j, ds_ch);
                            cheques[Ch].IDLANCFIN = Draberix.Class.ConvertValue.ToInt("IDLANCFIN", j, ds_ch);
                            cheques[Ch].CODBANCO = Draberix.Class.ConvertValue.ToString("CODBANCO", j, ds_ch);
                            cheques[Ch].AGENCIA = Draberix.Class.ConvertValue.ToString("AGENCIA", j, ds_ch);
                            cheques[Ch].CTACORRENTE = Draberix.Class.ConvertValue.ToString("CTACORRENTE", j, ds_ch);
                            cheques[Ch].NRCHEQUE = Draberix.Class.ConvertValue.ToString("NRCHEQUE", j, ds_ch);
                            cheques[Ch].DTALTER = Draberix.Class.ConvertValue.ToDateTime("DTALTER", j, ds_ch);
                            cheques[Ch].HRALTER = Draberix.Class.ConvertValue.ToDateTime("HRALTER", j, ds_ch);
                            cheques[Ch].IDSERVER = Draberix.Class.ConvertValue.ToInt("IDSERVER", j, ds_ch);
                            cheques[Ch].ENVIADO = Draberix.Class.ConvertValue.ToString("ENVIADO", j, ds_ch);
                            // Links the cheque to its installment by position for Save's IDXCHQ
                            // match.
                            cheques[Ch].IDXCHQ = Lanc[i]._IDX_RAT_CHQ;
                            Ch++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts every installment under idref and then its matched allocations and cheques;
        /// returns false if any insert or child save reports failure, but keeps going through the
        /// remaining installments.
        /// </summary>
        public bool Save(int idref, DatabaseConnection db)
        {
            int id_gerado = 0;
            int Rt = 0;
            bool retorno = true;
            bool retorno_ch = true;
            bool retorno_rt = true;
            // With no installments nothing is written, not even allocations or cheques, and the
            // result is true.
            if (lanc.Count > 0)
            {
                // One SqlAssistant for the LANC_FIN table serves every installment in the loop.
                SqlAssistant sql = new SqlAssistant(db, "LANC_FIN");
                for (int i = 0; i < lanc.Count; i++)
                {
                    // The idref argument replaces each installment's own _IDREF, so loaded
                    // installments can be saved under a different parent; _IDLANCFIN is not sent
                    // because the insert returns a new one.
                    sql.AddField("IDREF", idref);
                    sql.AddField("IDLANCTELAS", lanc[i]._IDLANCTELAS);
                    sql.AddField("IDLANCPREVISOES", lanc[i]._IDLANCPREVISOES);
                    sql.AddField("IDLANCCONTAS", lanc[i]._IDLANCCONTAS);
                    sql.AddField("CODLOJA", lanc[i]._CODLOJA);
                    sql.AddField("CODFORN", lanc[i]._CODFORN);
                    sql.AddField("CODVENDEDOR", lanc[i]._CODVENDEDOR);
                    sql.AddField("CODCLI", lanc[i]._CODCLI);
                    sql.AddField("CODOPERACAO", lanc[i]._CODOPERACAO);
                    sql.AddField("CODFORMA", lanc[i]._CODFORMA);
                    sql.AddField("NRSEQPARC", lanc[i]._NRSEQPARC);
                    sql.AddField("NRTITULO", lanc[i]._NRTITULO);
                    sql.AddField("HISTORICO", lanc[i]._HISTORICO);
                    sql.AddField("TIPOTRANS", lanc[i]._TIPOTRANS);
                    sql.AddField("STATUS", lanc[i]._STATUS);
                    // Dates go in with the Date field type, while HRALTER below uses Time.
                    sql.AddField("DTENTRADA", enmTypeDateField.Date, lanc[i]._DTENTRADA );
                    sql.AddField("DTEMISSAO", enmTypeDateField.Date, lanc[i]._DTEMISSAO );
                    sql.AddField("DTVENC_INICIAL", enmTypeDateField.Date, lanc[i]._DTVENC_INICIAL);
                    sql.AddField("DTVENC", enmTypeDateField.Date, lanc[i]._DTVENC);
                    sql.AddField("DTPGTO", enmTypeDateField.Date, lanc[i]._DTPGTO);
                    sql.AddField("DTCANCEL", enmTypeDateField.Date, lanc[i]._DTCANCEL);
                    sql.AddField("VLRTITULO", lanc[i]._VLRTITULO);
                    sql.AddField("VLRINICIAL", lanc[i]._VLRINICIAL);
                    sql.AddField("VLRPAGO", lanc[i]._VLRPAGO);
                    sql.AddField("VLRRESTANTE", lanc[i]._VLRRESTANTE);
                    sql.AddField("PERJUROS", lanc[i]._PERJUROS);
                    sql.AddField("VLRJUROS", lanc[i]._VLRJUROS);
                    sql.AddField("CODSIT_TITULO", lanc[i]._CODSIT_TITULO);
                    sql.AddField("PERCDESC", lanc[i]._PERCDESC);
                    sql.AddField("VLRDESC", lanc[i]._VLRDESC);
                    sql.AddField("PERCACRES", lanc[i]._PERCACRES);
                    sql.AddField("VLRACRES", lanc[i]._VLRACRES);
                    sql.AddField("DTALTER", enmTypeDateField.Date, lanc[i]._DTALTER);
                    sql.AddField("HRALTER", enmTypeDateField.Time, lanc[i]._HRALTER);
                    sql.AddField("IDSERVER", lanc[i]._IDSERVER);
                    sql.AddField("ENVIADO", lanc[i]._ENVIADO);
                    sql.AddField("CODADMINISTRADORA", lanc[i]._CODADMINISTRADORA);
                    sql.AddField("VINC_TIT_PAGAR", lanc[i]._VINC_TIT_PAGAR);
                    sql.AddField("EMITIU_BOLETO", lanc[i]._EMITIU_BOLETO);
                    // The generated IDLANCFIN comes back in id_gerado and is passed to this
                    // installment's children; retorno goes false if any insert reports failure.
                    retorno &= sql.Insert(out id_gerado, "IDLANCFIN");

                    // Rateios and cheques are paired with installments by IDXRAT and IDXCHQ, the
                    // position of the owning installment in Lanc. Every entry whose index matches
                    // this installment is saved against its new id.
                    for (int r = 0; r < rateios.Count; r++)
                        if (rateios[r].IDXRAT == i)
                            retorno_rt &= rateios[r].Save(id_gerado, db);

                    // Cheques are matched the same way through IDXCHQ and saved against the i-th
                    // installment's new id.
                    for (int c = 0; c < cheques.Count; c++)
                        if (cheques[c].IDXCHQ == i)
                            retorno_ch &= cheques[c].Save(id_gerado, db);

                    Rt++;
                }

            }
            // All three flags must hold: one failed installment, allocation or cheque makes the
            // whole result false.
            return (retorno && retorno_ch && retorno_rt);
        }
    }

    /// <summary>
    /// One LANC_FIN row as plain public fields named after its columns, plus the position used to
    /// pair it with allocations and cheques.
    /// </summary>
    [Serializable]
    public class clslancamento
    {
        /// <summary>
        /// Database id; Save does not send it, and its new value is not written back into this
        /// field.
        /// </summary>
        public int _IDLANCFIN = 0;
        public int _IDREF = 0;
        public string _IDLANCTELAS = "";
        public int _IDLANCPREVISOES = 0;
        public int _IDLANCCONTAS = 0;
        public int _CODLOJA = 0;
        public int _CODFORN = 0;
        public int _CODVENDEDOR = 0;
        public int _CODCLI = 0;
        public int _CODOPERACAO = 0;
        public int _CODFORMA = 0;
        public int _NRSEQPARC = 0;
        public string _NRTITULO = "";
        public string _HISTORICO = "";
        public string _TIPOTRANS = "";
        public string _STATUS = "";
        /// <summary>
        /// Every DateTime field defaults to the moment the object is created, so a new installment
        /// saved without setting them stores that time, including DTPGTO and DTCANCEL.
        /// </summary>
        public DateTime _DTENTRADA = DateTime.Now;
        public DateTime _DTEMISSAO = DateTime.Now;
        public DateTime _DTVENC_INICIAL = DateTime.Now;
        public DateTime _DTVENC = DateTime.Now;
        public DateTime _DTPGTO = DateTime.Now;
        public DateTime _DTCANCEL = DateTime.Now;
        public decimal _VLRTITULO = 0m;
        public decimal _VLRINICIAL = 0m;
        public decimal _VLRPAGO = 0m;
        public decimal _VLRRESTANTE = 0m;
        public decimal _PERJUROS = 0m;
        public decimal _VLRJUROS = 0m;
        public int _CODSIT_TITULO = 0;
        public decimal _PERCDESC = 0m;
        public decimal _VLRDESC = 0m;
        public decimal _PERCACRES = 0m;
        public decimal _VLRACRES = 0m;
        public DateTime _DTALTER = DateTime.Now;
        public DateTime _HRALTER = DateTime.Now;
        public int _IDSERVER = 0;
        public string _ENVIADO = "";
        public int _CODADMINISTRADORA = 0;
        public int _VINC_TIT_PAGAR = 0;
        public string _EMITIU_BOLETO = "";

        /// <summary>
        /// Position of this installment in clsLANC_FIN.Lanc, set by Open and compared with IDXRAT
        /// and IDXCHQ in Save; it is not stored in LANC_FIN. New installments must have it set to
        /// their own position, or their children will be saved with another installment or with
        /// none.
        /// </summary>
        public int _IDX_RAT_CHQ = 0;
    }
}
