/*
 * Maps one row of the NFFATITEM table onto an object whose private fields back plain get/set
 * properties. Each field starts at zero, an empty string or the current time. Open runs a text
 * query by key and copies each column into the properties through ConvertValue. Save passes the
 * same properties, minus the key, to a SqlAssistant bound to the table and finishes with an
 * insert. The fields are the only state the two methods share, so values must be set or loaded
 * before Save is called, and nothing here updates an existing row.
 */
using System;
using Draberix.Sql_Assistant;
using Draberix.Database;
using System.Data;
using Draberix.Class;

namespace Draberix.Solus.Data
{
    /// <summary>
    /// Every field is an int, decimal, DateTime or string, so the serializable attribute covers the
    /// whole state with no extra handling.
    /// </summary>
    [Serializable]
    public class clsNFFATITEM
    {
        #region Campo

        /// <summary>
        /// Stays zero on a new instance until Open finds a row, and Save never reads it.
        /// </summary>
        private int _IDNFFATITEM = 0;
        private int _IDNFFAT = 0;
        private int _CODVEND = 0;
        /// <summary>
        /// The initialiser runs per instance at construction, so a new item carries its creation
        /// time until Open or a caller replaces it.
        /// </summary>
        private DateTime _DTEMISSAO = DateTime.Now;
        /// <summary>
        /// String fields start empty rather than null, so Save passes empty text for any value a
        /// caller never set.
        /// </summary>
        private String _CODBARRA = "";
        private String _DESCRICAO = "";
        private String _UNIDADE = "";
        /// <summary>
        /// Quantity, prices and total are independent values: nothing in this class derives
        /// VLRTOTAL from QTDE and PRECOVEND. For example, setting QTDE to 3 with PRECOVEND 10
        /// leaves VLRTOTAL at whatever it held, 0 on a new instance, so a caller changing one must
        /// update the others itself.
        /// </summary>
        private decimal _QTDE = 0;
        private decimal _PRECOCUSTO = 0;
        private decimal _PRECOVEND = 0;
        private decimal _VLRTOTAL = 0;
        private String _SITTRIB = "";
        private String _CODCFOP = "";
        /// <summary>
        /// CODCLASIPI and CODCLASSIPI further down are separate fields read from and written to
        /// separate columns, and setting one never changes the other.
        /// </summary>
        private int _CODCLASIPI = 0;
        private int _CODCLI = 0;
        private int _CODPROD = 0;
        private int _CODTRIB = 0;
        /// <summary>
        /// Each rate, base and value group from here down is stored exactly as supplied, and no
        /// code in this class multiplies a base by a rate or checks that the three agree.
        /// </summary>
        private decimal _ALIQICMS = 0;
        private decimal _BASEICMS = 0;
        private decimal _VLRICMS = 0;
        private decimal _ALIQIPI = 0;
        private decimal _BASEIPI = 0;
        private decimal _VLRIPI = 0;
        private decimal _ALIQISS = 0;
        private decimal _BASEISS = 0;
        private decimal _VLRISS = 0;
        private decimal _ALIQSUBST = 0;
        private decimal _BASESUBST = 0;
        private decimal _VLRSUBST = 0;
        private decimal _PERCACRESUNIT = 0;
        private decimal _VLRACRESUNIT = 0;
        private decimal _PERCDESCUNIT = 0;
        private decimal _VLRDESCUNIT = 0;
        private decimal _VLRLIQUNIT = 0;
        private decimal _PERCREDUC = 0;
        private decimal _PESOBRUTOUNIT = 0;
        private decimal _PESOLIQUNIT = 0;
        private decimal _PESOBRUTOTOTAL = 0;
        private decimal _PESOLIQTOTAL = 0;
        private String _ISS = "";
        private String _REDDENTRO = "";
        private String _REDFORA = "";
        private String _SUBSAIDA = "";
        private String _SUBTRIB = "";
        /// <summary>
        /// Free text with no allowed set of values enforced here, so whatever a caller assigns is
        /// saved as is.
        /// </summary>
        private String _STATUS = "";
        private int _PAGINA = 0;
        private String _IDTELA = "";
        private int _IDREF = 0;
        private int _CODCLASSIPI = 0;
        private int _NRPAGINA = 0;
        /// <summary>
        /// Loaded and saved like the other decimals, and this class never compares it with QTDE, so
        /// a value above the quantity is accepted.
        /// </summary>
        private decimal _QTD_DEVOLVIDA = 0;
        private int _IDITEM = 0;
        private string _NRSERIE = "";
        private string _RECEITA = "";

        #endregion Campo

        #region Propriedade

        /// <summary>
        /// Setting this has no effect on Save, which omits the key column and names it only as the
        /// argument to Insert.
        /// </summary>
        public int IDNFFATITEM
        {
            get { return _IDNFFATITEM; }
            set { _IDNFFATITEM = value; }
        }
        /// <summary>
        /// Save does not read this property: its parameter shares the backing field's name and
        /// hides it, so the argument is written instead.
        /// </summary>
        public int IDNFFAT
        {
            get { return _IDNFFAT; }
            set { _IDNFFAT = value; }
        }
        public int CODVEND
        {
            get { return _CODVEND; }
            set { _CODVEND = value; }
        }
        public DateTime DTEMISSAO
        {
            get { return _DTEMISSAO; }
            set { _DTEMISSAO = value; }
        }
        public String CODBARRA
        {
            get { return _CODBARRA; }
            set { _CODBARRA = value; }
        }
        public String DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }
        public String UNIDADE
        {
            get { return _UNIDADE; }
            set { _UNIDADE = value; }
        }
        public decimal QTDE
        {
            get { return _QTDE; }
            set { _QTDE = value; }
        }
        public decimal PRECOCUSTO
        {
            get { return _PRECOCUSTO; }
            set { _PRECOCUSTO = value; }
        }
        public decimal PRECOVEND
        {
            get { return _PRECOVEND; }
            set { _PRECOVEND = value; }
        }
        public decimal VLRTOTAL
        {
            get { return _VLRTOTAL; }
            set { _VLRTOTAL = value; }
        }
        public String SITTRIB
        {
            get { return _SITTRIB; }
            set { _SITTRIB = value; }
        }
        public String CODCFOP
        {
            get { return _CODCFOP; }
            set { _CODCFOP = value; }
        }
        public int CODCLASIPI
        {
            get { return _CODCLASIPI; }
            set { _CODCLASIPI = value; }
        }
        public int CODCLI
        {
            get { return _CODCLI; }
            set { _CODCLI = value; }
        }
        public int CODPROD
        {
            get { return _CODPROD; }
            set { _CODPROD = value; }
        }
        public int CODTRIB
        {
            get { return _CODTRIB; }
            set { _CODTRIB = value; }
        }
        public decimal ALIQICMS
        {
            get { return _ALIQICMS; }
            set { _ALIQICMS = value; }
        }
        public decimal BASEICMS
        {
            get { return _BASEICMS; }
            set { _BASEICMS = value; }
        }
        public decimal VLRICMS
        {
            get { return _VLRICMS; }
            set { _VLRICMS = value; }
        }
        public decimal ALIQIPI
        {
            get { return _ALIQIPI; }
            set { _ALIQIPI = value; }
        }
        public decimal BASEIPI
        {
            get { return _BASEIPI; }
            set { _BASEIPI = value; }
        }
        public decimal VLRIPI
        {
            get { return _VLRIPI; }
            set { _VLRIPI = value; }
        }
        public decimal ALIQISS
        {
            get { return _ALIQISS; }
            set { _ALIQISS = value; }
        }
        public decimal BASEISS
        {
            get { return _BASEISS; }
            set { _BASEISS = value; }
        }
        public decimal VLRISS
        {
            get { return _VLRISS; }
            set { _VLRISS = value; }
        }
        public decimal ALIQSUBST
        {
            get { return _ALIQSUBST; }
            set { _ALIQSUBST = value; }
        }
        public decimal BASESUBST
        {
            get { return _BASESUBST; }
            set { _BASESUBST = value; }
        }
        public decimal VLRSUBST
        {
            get { return _VLRSUBST; }
            set { _VLRSUBST = value; }
        }
        public decimal PERCACRESUNIT
        {
            get { return _PERCACRESUNIT; }
            set { _PERCACRESUNIT = value; }
        }
        public decimal VLRACRESUNIT
        {
            get { return _VLRACRESUNIT; }
            set { _VLRACRESUNIT = value; }
        }
        public decimal PERCDESCUNIT
        {
            get { return _PERCDESCUNIT; }
            set { _PERCDESCUNIT = value; }
        }
        public decimal VLRDESCUNIT
        {
            get { return _VLRDESCUNIT; }
            set { _VLRDESCUNIT = value; }
        }
        public decimal VLRLIQUNIT
        {
            get { return _VLRLIQUNIT; }
            set { _VLRLIQUNIT = value; }
        }
        public decimal PERCREDUC
        {
            get { return _PERCREDUC; }
            set { _PERCREDUC = value; }
        }
        public decimal PESOBRUTOUNIT
        {
            get { return _PESOBRUTOUNIT; }
            set { _PESOBRUTOUNIT = value; }
        }
        public decimal PESOLIQUNIT
        {
            get { return _PESOLIQUNIT; }
            set { _PESOLIQUNIT = value; }
        }
        public decimal PESOBRUTOTOTAL
        {
            get { return _PESOBRUTOTOTAL; }
            set { _PESOBRUTOTOTAL = value; }
        }
        public decimal PESOLIQTOTAL
        {
            get { return _PESOLIQTOTAL; }
            set { _PESOLIQTOTAL = value; }
        }
        public String ISS
        {
            get { return _ISS; }
            set { _ISS = value; }
        }
        public String REDDENTRO
        {
            get { return _REDDENTRO; }
            set { _REDDENTRO = value; }
        }
        public String REDFORA
        {
            get { return _REDFORA; }
            set { _REDFORA = value; }
        }
        public String SUBSAIDA
        {
            get { return _SUBSAIDA; }
            set { _SUBSAIDA = value; }
        }
        public String SUBTRIB
        {
            get { return _SUBTRIB; }
            set { _SUBTRIB = value; }
        }
        public String STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }
        public int PAGINA
        {
            get { return _PAGINA; }
            set { _PAGINA = value; }
        }
        public String IDTELA
        {
            get { return _IDTELA; }
            set { _IDTELA = value; }
        }
        public int IDREF
        {
            get { return _IDREF; }
            set { _IDREF = value; }
        }
        public int CODCLASSIPI
        {
            get { return _CODCLASSIPI; }
            set { _CODCLASSIPI = value; }
        }
        public int NRPAGINA
        {
            get { return _NRPAGINA; }
            set { _NRPAGINA = value; }
        }
        public decimal QTD_DEVOLVIDA
        {
            get { return _QTD_DEVOLVIDA; }
            set { _QTD_DEVOLVIDA = value; }
        }
        public int IDITEM
        {
            get { return _IDITEM; }
            set { _IDITEM = value; }
        }
        public String NRSERIE
        {
            get { return _NRSERIE; }
            set { _NRSERIE = value; }
        }
        /// <summary>
        /// Last mapped column, so a new column needs a field, a property, a line in Open and a line
        /// in Save to round-trip.
        /// </summary>
        public String RECEITA
        {
            get { return _RECEITA; }
            set { _RECEITA = value; }
        }

        #endregion Propriedade
        #region Metodo
        /// <summary>
        /// Leaves every field at its initialiser value, and no database access happens until Open
        /// or Save is called.
        /// </summary>
        public clsNFFATITEM()
        {

        }
        /// <summary>
        /// Loads the item whose key equals id into this object, overwriting every property only
        /// when a matching row comes back.
        /// </summary>
        public void Open(int id, DatabaseConnection db)
        {
            // The integer is appended as text, so id 15 gives " Select * from NFFATITEM where
            // IDNFFATITEM = 15"; any exception thrown by AsDataset is not caught here and leaves
            // Open.
            DataSet ds = db.AsDataset(" Select * from NFFATITEM where IDNFFATITEM = " + id.ToString());
            // With no table or no row the whole block is skipped and every property keeps its
            // previous value, so an unknown id leaves a reused object holding the last item it
            // had, or the defaults on a fresh instance.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // Each ConvertValue call gets a column name and the whole DataSet rather than a
                // row, so which row is read is decided inside ConvertValue; the names are the same
                // strings Save writes.
                IDNFFATITEM = ConvertValue.ToInt("IDNFFATITEM", ds);
                IDNFFAT = ConvertValue.ToInt("IDNFFAT", ds);
                CODVEND = ConvertValue.ToInt("CODVEND", ds);
                DTEMISSAO = ConvertValue.ToDateTime("DTEMISSAO", ds);
                CODBARRA = ConvertValue.ToString("CODBARRA", ds);
                DESCRICAO = ConvertValue.ToString("DESCRICAO", ds);
                UNIDADE = ConvertValue.ToString("UNIDADE", ds);
                QTDE = ConvertValue.ToDecimal("QTDE", ds);
                PRECOCUSTO = ConvertValue.ToDecimal("PRECOCUSTO", ds);
                PRECOVEND = ConvertValue.ToDecimal("PRECOVEND", ds);
                VLRTOTAL = ConvertValue.ToDecimal("VLRTOTAL", ds);
                SITTRIB = ConvertValue.ToString("SITTRIB", ds);
                CODCFOP = ConvertValue.ToString("CODCFOP", ds);
                // Reads the single-S column; the double-S one is read separately further down and
                // neither fills the other.
                CODCLASIPI = ConvertValue.ToInt("CODCLASIPI", ds);
                CODCLI = ConvertValue.ToInt("CODCLI", ds);
                CODPROD = ConvertValue.ToInt("CODPROD", ds);
                CODTRIB = ConvertValue.ToInt("CODTRIB", ds);
                ALIQICMS = ConvertValue.ToDecimal("ALIQICMS", ds);
                BASEICMS = ConvertValue.ToDecimal("BASEICMS", ds);
                VLRICMS = ConvertValue.ToDecimal("VLRICMS", ds);
                ALIQIPI = ConvertValue.ToDecimal("ALIQIPI", ds);
                BASEIPI = ConvertValue.ToDecimal("BASEIPI", ds);
                VLRIPI = ConvertValue.ToDecimal("VLRIPI", ds);
                ALIQISS = ConvertValue.ToDecimal("ALIQISS", ds);
                BASEISS = ConvertValue.ToDecimal("BASEISS", ds);
                VLRISS = ConvertValue.ToDecimal("VLRISS", ds);
                ALIQSUBST = ConvertValue.ToDecimal("ALIQSUBST", ds);
                BASESUBST = ConvertValue.ToDecimal("BASESUBST", ds);
                VLRSUBST = ConvertValue.ToDecimal("VLRSUBST", ds);
                PERCACRESUNIT = ConvertValue.ToDecimal("PERCACRESUNIT", ds);
                VLRACRESUNIT = ConvertValue.ToDecimal("VLRACRESUNIT", ds);
                PERCDESCUNIT = ConvertValue.ToDecimal("PERCDESCUNIT", ds);
                VLRDESCUNIT = ConvertValue.ToDecimal("VLRDESCUNIT", ds);
                VLRLIQUNIT = ConvertValue.ToDecimal("VLRLIQUNIT", ds);
                PERCREDUC = ConvertValue.ToDecimal("PERCREDUC", ds);
                PESOBRUTOUNIT = ConvertValue.ToDecimal("PESOBRUTOUNIT", ds);
                PESOLIQUNIT = ConvertValue.ToDecimal("PESOLIQUNIT", ds);
                PESOBRUTOTOTAL = ConvertValue.ToDecimal("PESOBRUTOTOTAL", ds);
                PESOLIQTOTAL = ConvertValue.ToDecimal("PESOLIQTOTAL", ds);
                ISS = ConvertValue.ToString("ISS", ds);
                REDDENTRO = ConvertValue.ToString("REDDENTRO", ds);
                REDFORA = ConvertValue.ToString("REDFORA", ds);
                SUBSAIDA = ConvertValue.ToString("SUBSAIDA", ds);
                SUBTRIB = ConvertValue.ToString("SUBTRIB", ds);
                STATUS = ConvertValue.ToString("STATUS", ds);
                PAGINA = ConvertValue.ToInt("PAGINA", ds);
                IDTELA = ConvertValue.ToString("IDTELA", ds);
                IDREF = ConvertValue.ToInt("IDREF", ds);
                // Double-S counterpart of CODCLASIPI above, kept in its own field and column.
                CODCLASSIPI = ConvertValue.ToInt("CODCLASSIPI", ds);
                NRPAGINA = ConvertValue.ToInt("NRPAGINA", ds);
                QTD_DEVOLVIDA = ConvertValue.ToDecimal("QTD_DEVOLVIDA", ds);
                IDITEM = ConvertValue.ToInt("IDITEM", ds);
                NRSERIE = ConvertValue.ToString("NRSERIE", ds);
                RECEITA = ConvertValue.ToString("RECEITA", ds);
            }
        }
        /// <summary>
        /// Inserts a new NFFATITEM row from the current properties, tying it to the parent given as
        /// the first argument, and returns the bool result of the insert.
        /// </summary>
        public bool Save(int _IDNFFAT, DatabaseConnection db)
        {
            // The assistant is tied to the table name and collects column/value pairs through
            // AddField until Insert uses them.
            SqlAssistant sql = new SqlAssistant(db, "NFFATITEM");
            // For example, Save(7, db) stores 7 here even when the IDNFFAT property holds 3, and
            // the property stays 3 afterwards.
            sql.AddField("IDNFFAT", _IDNFFAT);
            sql.AddField("CODVEND", CODVEND);
            // The only field added with a date-type marker, while every other column goes through
            // the overloads picked by the value's C# type.
            sql.AddField("DTEMISSAO", enmTypeDateField.Date, DTEMISSAO);
            sql.AddField("CODBARRA", CODBARRA);
            sql.AddField("DESCRICAO", DESCRICAO);
            sql.AddField("UNIDADE", UNIDADE);
            sql.AddField("QTDE", QTDE);
            sql.AddField("PRECOCUSTO", PRECOCUSTO);
            sql.AddField("PRECOVEND", PRECOVEND);
            sql.AddField("VLRTOTAL", VLRTOTAL);
            sql.AddField("SITTRIB", SITTRIB);
            sql.AddField("CODCFOP", CODCFOP);
            // Both IPI class columns are written, each from its own property, so a caller must set
            // whichever ones the row needs.
            sql.AddField("CODCLASIPI", CODCLASIPI);
            sql.AddField("CODCLI", CODCLI);
            sql.AddField("CODPROD", CODPROD);
            sql.AddField("CODTRIB", CODTRIB);
            sql.AddField("ALIQICMS", ALIQICMS);
            sql.AddField("BASEICMS", BASEICMS);
            sql.AddField("VLRICMS", VLRICMS);
            sql.AddField("ALIQIPI", ALIQIPI);
            sql.AddField("BASEIPI", BASEIPI);
            sql.AddField("VLRIPI", VLRIPI);
            sql.AddField("ALIQISS", ALIQISS);
            sql.AddField("BASEISS", BASEISS);
            sql.AddField("VLRISS", VLRISS);
            sql.AddField("ALIQSUBST", ALIQSUBST);
            sql.AddField("BASESUBST", BASESUBST);
            sql.AddField("VLRSUBST", VLRSUBST);
            sql.AddField("PERCACRESUNIT", PERCACRESUNIT);
            sql.AddField("VLRACRESUNIT", VLRACRESUNIT);
            sql.AddField("PERCDESCUNIT", PERCDESCUNIT);
            sql.AddField("VLRDESCUNIT", VLRDESCUNIT);
            sql.AddField("VLRLIQUNIT", VLRLIQUNIT);
            sql.AddField("PERCREDUC", PERCREDUC);
            sql.AddField("PESOBRUTOUNIT", PESOBRUTOUNIT);
            sql.AddField("PESOLIQUNIT", PESOLIQUNIT);
            sql.AddField("PESOBRUTOTOTAL", PESOBRUTOTOTAL);
            sql.AddField("PESOLIQTOTAL", PESOLIQTOTAL);
            sql.AddField("ISS", ISS);
            sql.AddField("REDDENTRO", REDDENTRO);
            sql.AddField("REDFORA", REDFORA);
            sql.AddField("SUBSAIDA", SUBSAIDA);
            sql.AddField("SUBTRIB", SUBTRIB);
            sql.AddField("STATUS", STATUS);
            sql.AddField("PAGINA", PAGINA);
            sql.AddField("IDTELA", IDTELA);
            sql.AddField("IDREF", IDREF);
            sql.AddField("CODCLASSIPI", CODCLASSIPI);
            sql.AddField("NRPAGINA", NRPAGINA);
            sql.AddField("QTD_DEVOLVIDA", QTD_DEVOLVIDA);
            sql.AddField("IDITEM", IDITEM);
            sql.AddField("NRSERIE", NRSERIE);
            sql.AddField("RECEITA", RECEITA);
            // Insert receives the key column name separately because the key was never added as a
            // field; its result is returned unchanged and IDNFFATITEM on this object is not
            // updated by Save.
            return sql.Insert("IDNFFATITEM");
        }
        #endregion

    }
}
