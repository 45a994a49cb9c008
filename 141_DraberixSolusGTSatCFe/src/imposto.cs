/*
 * Builds the per-item tax model from a DataSet: MdImposto finds the imposto row for an item's
 * det_Id, then builds ICMS, PIS and COFINS children from the same DataSet. MdPisCofins serves both
 * PIS and COFINS, with EnmPisCofins supplying the table and column names, and it in turn builds
 * all five variant objects (Aliq, Qtde, NT, SN, Outr) with its own row id. Each class fills itself
 * once in its constructor and exposes only getters. Any lookup that finds no table, no rows, or
 * other than exactly one matching row leaves that object's fields null, while the object itself
 * still exists.
 */
using System;
using System.Linq;

using System.Data;

namespace Draberix.Solus.GT.SatCFe
{
    /// <summary>
    /// One item's tax record, read from the imposto table by det_Id; ICMS, PIS and COFINS stay null
    /// unless exactly one imposto row matches.
    /// </summary>
    public class MdImposto
    {
        private int? _imposto_Id = null;
        private int? _det_Id = null;
        private decimal? _vItem12741 = null;

        private MdIcms _ICMS = null;
        private MdPisCofins _PIS = null;
        private MdPisCofins _COFINS = null;

        public MdImposto(DataSet dsCfe, int? fk)
        {
            preenche(dsCfe, fk);
        }

        public int? imposto_Id { get { return _imposto_Id; } }
        public int? det_Id { get { return _det_Id; } }
        public decimal? vItem12741 { get { return _vItem12741; } }

        public MdIcms ICMS { get { return _ICMS; } }
        public MdPisCofins PIS { get { return _PIS; } }
        public MdPisCofins COFINS { get { return _COFINS; } }

        /// <summary>
        /// Guards run in order: key present, any tables, imposto table with rows, then a single
        /// matching row; failing any leaves every field null, so a null det_Id marks a failed
        /// lookup.
        /// </summary>
        private void preenche(DataSet dsCfe, int? fk)
        {
            if ((fk != null) && (dsCfe.Tables.Count > 0))
            {
                DataTable Dt = dsCfe.Tables["imposto"];
                if ((Dt != null) && (Dt.Rows.Count > 0))
                {
                    // E.g. det_Id 3 gives the filter det_Id = 3; duplicates count as not found,
                    // just as no match does.
                    DataRow[] Rows = Dt.Select(String.Format("det_Id = {0}", fk.Value.ToString()));
                    if ((Rows != null) && (Rows.Length == 1))
                    {
                        _det_Id = fk;
                        _imposto_Id = bsData.getInteiro(Rows[0], "imposto_Id");
                        _vItem12741 = bsData.getDecimal(Rows[0], "vItem12741");

                        // Children are built only after the parent row is found, and each receives
                        // this item's det_Id as its key.
                        _ICMS = new MdIcms(dsCfe, _det_Id);
                        _PIS = new MdPisCofins(dsCfe, _det_Id, EnmPisCofins.Pis);
                        _COFINS = new MdPisCofins(dsCfe, _det_Id, EnmPisCofins.Cofins);
                    }
                }
            }
        }

    }

    #region PisCofins
    /// <summary>
    /// Member names double as table and column name parts through ToUpper and ToLower, e.g. Cofins
    /// becomes the COFINS table, the cofins_Id column and the COFINSAliq table, so renaming a
    /// member breaks every lookup.
    /// </summary>
    public enum EnmPisCofins
    {
        Pis = 0,
        Cofins = 1
    }
    /// <summary>
    /// Shared holder for PIS or COFINS, chosen by tipo; it locates its row in the PIS or COFINS
    /// table, then builds every variant object with that row's id.
    /// </summary>
    public class MdPisCofins
    {
        private int? _piscofins_Id = null;
        private int? _imposto_Id = null;

        private MdPisCofinsAliq _PISCOFINSAliq = null;
        private MdPisCofinsQtde _PISCOFINSQtde = null;
        private MdPisCofinsNT _PISCOFINSNT = null;
        private MdPisCofinsSN _PISCOFINSSN = null;
        private MdPisCofinsOutr _PISCOFINSOutr = null;

        public MdPisCofins(DataSet dsCfe, int? fk, EnmPisCofins tipo)
        {
            preenche(dsCfe, fk, tipo);
        }

        public int? piscofins_Id { get { return _piscofins_Id; } }
        public int? imposto_Id { get { return _imposto_Id; } }

        public MdPisCofinsAliq PISCOFINSAliq { get { return _PISCOFINSAliq; } }
        public MdPisCofinsQtde PISCOFINSQtde { get { return _PISCOFINSQtde; } }
        public MdPisCofinsNT PISCOFINSNT { get { return _PISCOFINSNT; } }
        public MdPisCofinsSN PISCOFINSSN { get { return _PISCOFINSSN; } }
        public MdPisCofinsOutr PISCOFINSOutr { get { return _PISCOFINSOutr; } }

        private void preenche(DataSet dsCfe, int? fk, EnmPisCofins tipo)
        {
            if ((fk != null) && (dsCfe.Tables.Count > 0))
            {
                // Table name is the enum text upper-cased, so Pis reads PIS and Cofins reads
                // COFINS.
                DataTable Dt = dsCfe.Tables[tipo.ToString().ToUpper()];
                if ((Dt != null) && (Dt.Rows.Count > 0))
                {
                    // The key passed in is matched against the imposto_Id column; exactly one row
                    // must match.
                    DataRow[] Rows = Dt.Select(String.Format("imposto_Id = {0}", fk.Value.ToString()));
                    if ((Rows != null) && (Rows.Length == 1))
                    {
                        _imposto_Id = fk;
                        // The id column uses the lower-cased name, e.g. pis_Id or cofins_Id,
                        // unlike the upper-case table name.
                        _piscofins_Id = bsData.getInteiro(Rows[0], tipo.ToString().ToLower() + "_Id");

                        // Every variant is built whichever one applies; only those with a row for
                        // this id get values, and the rest keep null fields.
                        _PISCOFINSAliq = new MdPisCofinsAliq(dsCfe, _piscofins_Id, tipo);
                        _PISCOFINSQtde = new MdPisCofinsQtde(dsCfe, _piscofins_Id, tipo);
                        _PISCOFINSNT = new MdPisCofinsNT(dsCfe, _piscofins_Id, tipo);
                        _PISCOFINSSN = new MdPisCofinsSN(dsCfe, _piscofins_Id, tipo);
                        _PISCOFINSOutr = new MdPisCofinsOutr(dsCfe, _piscofins_Id, tipo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads CST, vBC and the p and v value columns from the PISAliq or COFINSAliq row linked by
    /// PIS_Id or COFINS_Id.
    /// </summary>
    public class MdPisCofinsAliq
    {
        private int? _PISCOFINS_Id = null;
        private int? _PISCOFINSAliq_Id = null;
        private string _CST = null;
        private decimal? _vBC = null;
        private decimal? _pPISCOFINS = null;
        private decimal? _vPISCOFINS = null;

        public MdPisCofinsAliq(DataSet dsCfe, int? fk, EnmPisCofins tipo)
        {
            preenche(dsCfe, fk, tipo);
        }

        public int? PISCOFINS_Id { get { return _PISCOFINS_Id; } }
        public int? PISCOFINSAliq_Id { get { return _PISCOFINSAliq_Id; } }
        public string CST { get { return _CST; } }
        public decimal? vBC { get { return _vBC; } }
        public decimal? pPISCOFINS { get { return _pPISCOFINS; } }
        public decimal? vPISCOFINS { get { return _vPISCOFINS; } }

        private void preenche(DataSet dsCfe, int? fk, EnmPisCofins tipo)
        {
            if ((fk != null) && (dsCfe.Tables.Count > 0))
            {
                // sTipo is PIS or COFINS and prefixes the table name, the filter column and the p
                // and v value columns.
                string sTipo = tipo.ToString().ToUpper();
                string AliqName = sTipo + "Aliq";

                DataTable Dt = dsCfe.Tables[AliqName];
                if ((Dt != null) && (Dt.Rows.Count > 0))
                {
                    // E.g. Cofins with key 12 filters COFINSAliq by COFINS_Id = 12.
                    DataRow[] Rows = Dt.Select(String.Format("" + sTipo + "_Id = {0}", fk.Value.ToString()));
                    if ((Rows != null) && (Rows.Length == 1))
                    {
                        _PISCOFINS_Id = fk;
                        // The row's own id column is the table name plus _Id, e.g. PISAliq_Id.
                        _PISCOFINSAliq_Id = bsData.getInteiro(Rows[0], AliqName + "_Id");
                        _vBC = bsData.getDecimal(Rows[0], "vBC");
                        _CST = bsData.getString(Rows[0], "CST");
                        // For Pis these read the columns pPIS and vPIS; for Cofins, pCOFINS and
                        // vCOFINS.
                        _pPISCOFINS = bsData.getDecimal(Rows[0], "p" + sTipo);
                        _vPISCOFINS = bsData.getDecimal(Rows[0], "v" + sTipo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds only a CST, read from PISNT or COFINSNT by the parent id, with the same single-match
    /// rule as the other variants.
    /// </summary>
    public class MdPisCofinsNT
    {
        private int? _PISCOFINS_Id = null;
        private int? _PISCOFINSNT_Id = null;
        private string _CST = null;

        public MdPisCofinsNT(DataSet dsCfe, int? fk, EnmPisCofins tipo)
        {
            preenche(dsCfe, fk, tipo);
        }

        public int? PISCOFINS_Id { get { return _PISCOFINS_Id; } }
        public int? PISCOFINSNT_Id { get { return _PISCOFINSNT_Id; } }
        public string CST { get { return _CST; } }

        private void preenche(DataSet dsCfe, int? fk, EnmPisCofins tipo)
        {
            if ((fk != null) && (dsCfe.Tables.Count > 0))
            {
                string sTipo = tipo.ToString().ToUpper();
                string NTName = sTipo + "NT";

                DataTable Dt = dsCfe.Tables[NTName];
                if ((Dt != null) && (Dt.Rows.Count > 0))
                {
                    DataRow[] Rows = Dt.Select(String.Format("" + sTipo + "_Id = {0}", fk.Value.ToString()));
                    if ((Rows != null) && (Rows.Length == 1))
                    {
                        _PISCOFINS_Id = fk;
                        // The id column follows the table name, e.g. COFINSNT_Id.
                        _PISCOFINSNT_Id = bsData.getInteiro(Rows[0], NTName + "_Id");
                        _CST = bsData.getString(Rows[0], "CST");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Carries both the vBC and p pair and the qBCProd and vAliqProd pair, read from PISOutr or
    /// COFINSOutr by the parent id.
    /// </summary>
    public class MdPisCofinsOutr
    {
        private int? _PISCOFINS_Id = null;
        private int? _PISCOFINSOutr_Id = null;
        private string _CST = null;
        private decimal? _vBC = null;
        private decimal? _pPISCOFINS = null;
        private decimal? _vAliqProd = null;
        private decimal? _qBCProd = null;
        private decimal? _vPISCOFINS = null;

        public MdPisCofinsOutr(DataSet dsCfe, int? fk, EnmPisCofins tipo)
        {
            preenche(dsCfe, fk, tipo);
        }

        public int? PISCOFINS_Id { get { return _PISCOFINS_Id; } }
        public int? PISCOFINSOutr_Id { get { return _PISCOFINSOutr_Id; } }
        public string CST { get { return _CST; } }
        public decimal? vBC { get { return _vBC; } }
        public decimal? pPISCOFINS { get { return _pPISCOFINS; } }
        public decimal? vAliqProd { get { return _vAliqProd; } }
        public decimal? qBCProd { get { return _qBCProd; } }
        public decimal? vPISCOFINS { get { return _vPISCOFINS; } }

        private void preenche(DataSet dsCfe, int? fk, EnmPisCofins tipo)
        {
            if ((fk != null) && (dsCfe.Tables.Count > 0))
            {
                string sTipo = tipo.ToString().ToUpper();
                string OutrName = sTipo + "Outr";

                DataTable Dt = dsCfe.Tables[OutrName];
                if ((Dt != null) && (Dt.Rows.Count > 0))
                {
                    DataRow[] Rows = Dt.Select(String.Format("" + sTipo + "_Id = {0}", fk.Value.ToString()));
                    if ((Rows != null) && (Rows.Length == 1))
                    {
                        _PISCOFINS_Id = fk;
                        _PISCOFINSOutr_Id = bsData.getInteiro(Rows[0], OutrName + "_Id");
                        _vBC = bsData.getDecimal(Rows[0], "vBC");
                        _CST = bsData.getString(Rows[0], "CST");
                        // Same prefixing as the Aliq variant: pPIS and vPIS, or pCOFINS and
                        // vCOFINS.
                        _pPISCOFINS = bsData.getDecimal(Rows[0], "p" + sTipo);
                        _vAliqProd = bsData.getDecimal(Rows[0], "vAliqProd");
                        _qBCProd = bsData.getDecimal(Rows[0], "qBCProd");
                        _vPISCOFINS = bsData.getDecimal(Rows[0], "v" + sTipo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds qBCProd and vAliqProd in place of a base and percentage, read from PISQtde or
    /// COFINSQtde by the parent id.
    /// </summary>
    public class MdPisCofinsQtde
    {
        private int? _PISCOFINS_Id = null;
        private int? _PISCOFINSQtde_Id = null;
        private string _CST = null;
        private decimal? _vAliqProd = null;
        private decimal? _qBCProd = null;
        private decimal? _vPISCOFINS = null;

        public MdPisCofinsQtde(DataSet dsCfe, int? fk, EnmPisCofins tipo)
        {
            preenche(dsCfe, fk, tipo);
        }

        public int? PISCOFINS_Id { get { return _PISCOFINS_Id; } }
        public int? PISCOFINSQtde_Id { get { return _PISCOFINSQtde_Id; } }
        public string CST { get { return _CST; } }
        public decimal? vAliqProd { get { return _vAliqProd; } }
        public decimal? qBCProd { get { return _qBCProd; } }
        public decimal? vPISCOFINS { get { return _vPISCOFINS; } }

        private void preenche(DataSet dsCfe, int? fk, EnmPisCofins tipo)
        {
            if ((fk != null) && (dsCfe.Tables.Count > 0))
            {
                string sTipo = tipo.ToString().ToUpper();
                string QtdeName = sTipo + "Qtde";

                DataTable Dt = dsCfe.Tables[QtdeName];
                if ((Dt != null) && (Dt.Rows.Count > 0))
                {
                    DataRow[] Rows = Dt.Select(String.Format("" + sTipo + "_Id = {0}", fk.Value.ToString()));
                    if ((Rows != null) && (Rows.Length == 1))
                    {
                        _PISCOFINS_Id = fk;
                        _PISCOFINSQtde_Id = bsData.getInteiro(Rows[0], QtdeName + "_Id");
                        _vAliqProd = bsData.getDecimal(Rows[0], "vAliqProd");
                        _CST = bsData.getString(Rows[0], "CST");
                        _qBCProd = bsData.getDecimal(Rows[0], "qBCProd");
                        // Only the v-prefixed value column is read here, e.g. vCOFINS; there is no
                        // p column.
                        _vPISCOFINS = bsData.getDecimal(Rows[0], "v" + sTipo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds only a CST, read from PISSN or COFINSSN; it matches MdPisCofinsNT except for the table
    /// name and id column.
    /// </summary>
    public class MdPisCofinsSN
    {
        private int? _PISCOFINS_Id = null;
        private int? _PISCOFINSSN_Id = null;
        private string _CST = null;

        public MdPisCofinsSN(DataSet dsCfe, int? fk, EnmPisCofins tipo)
        {
            preenche(dsCfe, fk, tipo);
        }

        public int? PISCOFINS_Id { get { return _PISCOFINS_Id; } }
        public int? PISCOFINSSN_Id { get { return _PISCOFINSSN_Id; } }
        public string CST { get { return _CST; } }

        private void preenche(DataSet dsCfe, int? fk, EnmPisCofins tipo)
        {
            if ((fk != null) && (dsCfe.Tables.Count > 0))
            {
                string sTipo = tipo.ToString().ToUpper();
                string SNName = sTipo + "SN";

                DataTable Dt = dsCfe.Tables[SNName];
                if ((Dt != null) && (Dt.Rows.Count > 0))
                {
                    DataRow[] Rows = Dt.Select(String.Format("" + sTipo + "_Id = {0}", fk.Value.ToString()));
                    if ((Rows != null) && (Rows.Length == 1))
                    {
                        _PISCOFINS_Id = fk;
                        // E.g. the id column is PISSN_Id or COFINSSN_Id.
                        _PISCOFINSSN_Id = bsData.getInteiro(Rows[0], SNName + "_Id");
                        _CST = bsData.getString(Rows[0], "CST");
                    }
                }
            }
        }
    }
    #endregion
}
