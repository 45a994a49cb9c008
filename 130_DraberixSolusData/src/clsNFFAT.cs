/*
 * Keeps one row of the NFFAT table and its NFFATITEM rows in memory, with a way to load them and a
 * way to insert them. Open reads the header row by IDNFFAT and copies each column into the
 * property of the same name through the ConvertValue helpers. It then reads the item rows with
 * that same id, and each clsNFFATITEM loads itself by its own IDNFFATITEM. Save builds an insert
 * through SqlAssistant from every column except IDNFFAT. If that insert succeeds and items exist,
 * it stores the generated key and saves each item against it. Both methods work on the shared
 * NfItens list, which Open appends to and Save walks in order.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Data
{
    /// <summary>
    /// Serializable covers the backing fields as they stand, so the NfItens list travels with the
    /// header; formatter-based serialization then needs clsNFFATITEM to be serializable too.
    /// </summary>
    [Serializable()]
    public class clsNFFAT
    {

		//Propriedades da tabela NFFAT. 
        private Int32 _IDNFFAT = 0;
        /// <summary>
        /// The key starts at 0 and changes only in Open, or in Save after a successful insert with
        /// at least one item; Save never sends it as a column.
        /// </summary>
        public Int32 IDNFFAT { get { return _IDNFFAT; } set { _IDNFFAT = value; } }

        /// <summary>
        /// Unlike its neighbours this field has no initializer, but an Int32 field still starts at
        /// 0, so the effect is the same.
        /// </summary>
        private Int32 _CODNOTA;
        public Int32 CODNOTA { get { return _CODNOTA; } set { _CODNOTA = value; } }

        private Int32 _CODFORM = 0;
        public Int32 CODFORM { get { return _CODFORM; } set { _CODFORM = value; } }

        private string _SERIE = "";
        public string SERIE { get { return _SERIE; } set { _SERIE = value; } }

        private string _SUBSERIE = "";
        public string SUBSERIE { get { return _SUBSERIE; } set { _SUBSERIE = value; } }

        private string _TIPOES = "";
        public string TIPOES { get { return _TIPOES; } set { _TIPOES = value; } }

        private Int32 _TIPONF = 0;
        public Int32 TIPONF { get { return _TIPONF; } set { _TIPONF = value; } }

        private string _DESCRTIPONF = "";
        public string DESCRTIPONF { get { return _DESCRTIPONF; } set { _DESCRTIPONF = value; } }

        private string _MODELOFORM = "";
        public string MODELOFORM { get { return _MODELOFORM; } set { _MODELOFORM = value; } }

        /// <summary>
        /// Defaults to the moment the object is constructed, so a new note that is saved without
        /// setting this gets its creation time rather than a blank date.
        /// </summary>
        private DateTime _DTEMISSAO = DateTime.Now;
        public DateTime DTEMISSAO { get { return _DTEMISSAO; } set { _DTEMISSAO = value; } }		// data de emissao

        private DateTime _DTSAIDA = DateTime.Now;
        /// <summary>
        /// Save sends this with the Date field type and HRSAIDA with the Time type, so departure
        /// date and departure time are separate columns fed from two independent DateTime values.
        /// </summary>
        public DateTime DTSAIDA { get { return _DTSAIDA; } set { _DTSAIDA = value; } }		// data de saida ou entrada

        private DateTime _HRSAIDA = DateTime.Now;
        /// <summary>
        /// A full DateTime like DTSAIDA; setting DTSAIDA does not change it, so a caller who moves
        /// the departure must update both.
        /// </summary>
        public DateTime HRSAIDA { get { return _HRSAIDA; } set { _HRSAIDA = value; } }		// hora de saida ou entrada

        private Int32 _CODCLI = 0;
        public Int32 CODCLI { get { return _CODCLI; } set { _CODCLI = value; } }

        private string _NOMECLI = "";
        public string NOMECLI { get { return _NOMECLI; } set { _NOMECLI = value; } }

        private Int32 _CODFORMA = 0;
        /// <summary>
        /// Payment method code and its description are stored side by side; nothing here keeps
        /// DESCRFORMAPGTO in step with CODFORMA, and both are saved exactly as held.
        /// </summary>
        public Int32 CODFORMA { get { return _CODFORMA; } set { _CODFORMA = value; } }

        private string _DESCRFORMAPGTO = "";
        public string DESCRFORMAPGTO { get { return _DESCRFORMAPGTO; } set { _DESCRFORMAPGTO = value; } }

        private Int32 _CODCOND = 0;
        public Int32 CODCOND { get { return _CODCOND; } set { _CODCOND = value; } }

        private string _DESCRCONDPGTO = "";
        public string DESCRCONDPGTO { get { return _DESCRCONDPGTO; } set { _DESCRCONDPGTO = value; } }

        private string _CODBANCO = "";
        public string CODBANCO { get { return _CODBANCO; } set { _CODBANCO = value; } }

        private string _DESCRBANCO = "";
        public string DESCRBANCO { get { return _DESCRBANCO; } set { _DESCRBANCO = value; } }

        private string _OBSNOTA = "";
        public string OBSNOTA { get { return _OBSNOTA; } set { _OBSNOTA = value; } }

        private string _ENDENTRG = "";
        public string ENDENTRG { get { return _ENDENTRG; } set { _ENDENTRG = value; } }

        private string _COMPLENTRG = "";
        public string COMPLENTRG { get { return _COMPLENTRG; } set { _COMPLENTRG = value; } }

        private string _BAIRROENTRG = "";
        public string BAIRROENTRG { get { return _BAIRROENTRG; } set { _BAIRROENTRG = value; } }

        private string _CIDADEENTRG = "";
        public string CIDADEENTRG { get { return _CIDADEENTRG; } set { _CIDADEENTRG = value; } }

        private string _UFENTRG = "";
        public string UFENTRG { get { return _UFENTRG; } set { _UFENTRG = value; } }

        private string _CEPENTRG = "";
        public string CEPENTRG { get { return _CEPENTRG; } set { _CEPENTRG = value; } }

        private string _TELENTRG = "";
        public string TELENTRG { get { return _TELENTRG; } set { _TELENTRG = value; } }

        private string _OBSENTRG = "";
        public string OBSENTRG { get { return _OBSENTRG; } set { _OBSENTRG = value; } }

        private Int32 _CODTRANS = 0;
        /// <summary>
        /// The carrier block from here to RGTRANS is a flat copy stored on the note itself, so
        /// later edits to the carrier elsewhere do not reach a saved note.
        /// </summary>
        public Int32 CODTRANS { get { return _CODTRANS; } set { _CODTRANS = value; } }

        private string _PLACATRANS = "";
        public string PLACATRANS { get { return _PLACATRANS; } set { _PLACATRANS = value; } }

        private string _RAZAOTRANS = "";
        public string RAZAOTRANS { get { return _RAZAOTRANS; } set { _RAZAOTRANS = value; } }

        private string _FANTASIATRANS = "";
        public string FANTASIATRANS { get { return _FANTASIATRANS; } set { _FANTASIATRANS = value; } }

        private string _ENDTRANS = "";
        public string ENDTRANS { get { return _ENDTRANS; } set { _ENDTRANS = value; } }

        private string _BAIRROTRANS = "";
        public string BAIRROTRANS { get { return _BAIRROTRANS; } set { _BAIRROTRANS = value; } }

        private string _CIDADETRANS = "";
        public string CIDADETRANS { get { return _CIDADETRANS; } set { _CIDADETRANS = value; } }

        private string _UFTRANS = "";
        public string UFTRANS { get { return _UFTRANS; } set { _UFTRANS = value; } }

        private string _CEPTRANS = "";
        public string CEPTRANS { get { return _CEPTRANS; } set { _CEPTRANS = value; } }

        private string _TELTRANS = "";
        public string TELTRANS { get { return _TELTRANS; } set { _TELTRANS = value; } }

        private string _CNPJTRANS = "";
        public string CNPJTRANS { get { return _CNPJTRANS; } set { _CNPJTRANS = value; } }

        private string _IETRANS = "";
        public string IETRANS { get { return _IETRANS; } set { _IETRANS = value; } }

        private string _CPFTRANS = "";
        public string CPFTRANS { get { return _CPFTRANS; } set { _CPFTRANS = value; } }

        private string _RGTRANS = "";
        public string RGTRANS { get { return _RGTRANS; } set { _RGTRANS = value; } }

        private string _CONTAFRETE = "";
        public string CONTAFRETE { get { return _CONTAFRETE; } set { _CONTAFRETE = value; } }

        private decimal _TOTVLRFRETE = 0;
        /// <summary>
        /// Freight amounts and weights are decimal and default to 0, so a note with no freight data
        /// saves zeros rather than nulls.
        /// </summary>
        public decimal TOTVLRFRETE { get { return _TOTVLRFRETE; } set { _TOTVLRFRETE = value; } }

        private string _DESTFRETE = "";
        public string DESTFRETE { get { return _DESTFRETE; } set { _DESTFRETE = value; } }

        private decimal _PESOBRUTOFRETE = 0;
        public decimal PESOBRUTOFRETE { get { return _PESOBRUTOFRETE; } set { _PESOBRUTOFRETE = value; } }

        private decimal _PESOLIQFRETE = 0;
        public decimal PESOLIQFRETE { get { return _PESOLIQFRETE; } set { _PESOLIQFRETE = value; } }

        private decimal _QTDEFRETE = 0;
        public decimal QTDEFRETE { get { return _QTDEFRETE; } set { _QTDEFRETE = value; } }

        private string _ESPECIEFRETE = "";
        public string ESPECIEFRETE { get { return _ESPECIEFRETE; } set { _ESPECIEFRETE = value; } }

        private string _MARCAFRETE = "";
        public string MARCAFRETE { get { return _MARCAFRETE; } set { _MARCAFRETE = value; } }

        private string _NRFRETE = "";
        public string NRFRETE { get { return _NRFRETE; } set { _NRFRETE = value; } }

        private Int32 _CODLOJASAIDA = 0;
        /// <summary>
        /// Departure store code and address are copied into the note like the carrier data; they
        /// are saved as held, not looked up.
        /// </summary>
        public Int32 CODLOJASAIDA { get { return _CODLOJASAIDA; } set { _CODLOJASAIDA = value; } }

        private string _ENDSAIDA = "";
        public string ENDSAIDA { get { return _ENDSAIDA; } set { _ENDSAIDA = value; } }

        private string _BAIRROSAIDA = "";
        public string BAIRROSAIDA { get { return _BAIRROSAIDA; } set { _BAIRROSAIDA = value; } }

        private string _CIDADESAIDA = "";
        public string CIDADESAIDA { get { return _CIDADESAIDA; } set { _CIDADESAIDA = value; } }

        private string _UFSAIDA = "";
        public string UFSAIDA { get { return _UFSAIDA; } set { _UFSAIDA = value; } }

        private string _CEPSAIDA = "";
        public string CEPSAIDA { get { return _CEPSAIDA; } set { _CEPSAIDA = value; } }

        private string _TELSAIDA = "";
        public string TELSAIDA { get { return _TELSAIDA; } set { _TELSAIDA = value; } }

        private string _CNPJSAIDA = "";
        public string CNPJSAIDA { get { return _CNPJSAIDA; } set { _CNPJSAIDA = value; } }

        private string _IESAIDA = "";
        public string IESAIDA { get { return _IESAIDA; } set { _IESAIDA = value; } }

        private decimal _ALIQISS;
        /// <summary>
        /// The decimal fields from here have no initializer; the language starts them at 0m, the
        /// same as the explicit 0 on the freight fields above.
        /// </summary>
        public decimal ALIQISS { get { return _ALIQISS; } set { _ALIQISS = value; } }

        private decimal _PERCACRESGERAL;
        public decimal PERCACRESGERAL { get { return _PERCACRESGERAL; } set { _PERCACRESGERAL = value; } }

        private decimal _VLRACRESGERAL;
        public decimal VLRACRESGERAL { get { return _VLRACRESGERAL; } set { _VLRACRESGERAL = value; } }

        private decimal _PERCDESCGERAL;
        public decimal PERCDESCGERAL { get { return _PERCDESCGERAL; } set { _PERCDESCGERAL = value; } }

        private decimal _VLRDESCGERAL;
        public decimal VLRDESCGERAL { get { return _VLRDESCGERAL; } set { _VLRDESCGERAL = value; } }

        private decimal _TOTVLRSEGURO;
        public decimal TOTVLRSEGURO { get { return _TOTVLRSEGURO; } set { _TOTVLRSEGURO = value; } }

        private string _DESTSEGURO = "";
        public string DESTSEGURO { get { return _DESTSEGURO; } set { _DESTSEGURO = value; } }

        private decimal _TOTVLROUTRASDESP;
        public decimal TOTVLROUTRASDESP { get { return _TOTVLROUTRASDESP; } set { _TOTVLROUTRASDESP = value; } }

        private string _DESTOUTRASDESP = "";
        public string DESTOUTRASDESP { get { return _DESTOUTRASDESP; } set { _DESTOUTRASDESP = value; } }

        private decimal _TOTBASEICMS;
        /// <summary>
        /// Each tax has a base and a value field; this class computes neither, so both hold
        /// whatever Open read or the caller assigned.
        /// </summary>
        public decimal TOTBASEICMS { get { return _TOTBASEICMS; } set { _TOTBASEICMS = value; } }

        private decimal _TOTVLRICMS;
        public decimal TOTVLRICMS { get { return _TOTVLRICMS; } set { _TOTVLRICMS = value; } }

        private decimal _TOTBASEICMSSUBST;
        public decimal TOTBASEICMSSUBST { get { return _TOTBASEICMSSUBST; } set { _TOTBASEICMSSUBST = value; } }

        private decimal _TOTVLRICMSSUBST;
        public decimal TOTVLRICMSSUBST { get { return _TOTVLRICMSSUBST; } set { _TOTVLRICMSSUBST = value; } }

        private decimal _TOTBASEIPI;
        public decimal TOTBASEIPI { get { return _TOTBASEIPI; } set { _TOTBASEIPI = value; } }

        private decimal _TOTVLRIPI;
        public decimal TOTVLRIPI { get { return _TOTVLRIPI; } set { _TOTVLRIPI = value; } }

        private decimal _TOTBASEISS;
        public decimal TOTBASEISS { get { return _TOTBASEISS; } set { _TOTBASEISS = value; } }

        private decimal _TOTVLRISS;
        public decimal TOTVLRISS { get { return _TOTVLRISS; } set { _TOTVLRISS = value; } }

        private decimal _TOTVLRACRES;
        public decimal TOTVLRACRES { get { return _TOTVLRACRES; } set { _TOTVLRACRES = value; } }

        private decimal _TOTVLRDESC;
        public decimal TOTVLRDESC { get { return _TOTVLRDESC; } set { _TOTVLRDESC = value; } }

        private decimal _TOTVLRSERVICOS;
        public decimal TOTVLRSERVICOS { get { return _TOTVLRSERVICOS; } set { _TOTVLRSERVICOS = value; } }

        private decimal _TOTVLRMERCADORIAS;
        public decimal TOTVLRMERCADORIAS { get { return _TOTVLRMERCADORIAS; } set { _TOTVLRMERCADORIAS = value; } }

        private decimal _TOTVLRNOTA;
        /// <summary>
        /// Not derived from the other totals anywhere in this class; e.g. setting TOTVLRMERCADORIAS
        /// to 100 leaves TOTVLRNOTA unchanged until the caller sets it.
        /// </summary>
        public decimal TOTVLRNOTA { get { return _TOTVLRNOTA; } set { _TOTVLRNOTA = value; } }

        private string _STATUS = "";
        public string STATUS { get { return _STATUS; } set { _STATUS = value; } }

        private Int32 _NRPAGINAS = 0;
        public Int32 NRPAGINAS { get { return _NRPAGINAS; } set { _NRPAGINAS = value; } }

        private string _IMPRIMIDA = "";
        /// <summary>
        /// Stored as a string, not a bool; this class gives it no meaning and copies it through as
        /// is, like STATUS and APURAR.
        /// </summary>
        public string IMPRIMIDA { get { return _IMPRIMIDA; } set { _IMPRIMIDA = value; } }

        private Int32 _REIMPRESSOES = 0;
        public Int32 REIMPRESSOES { get { return _REIMPRESSOES; } set { _REIMPRESSOES = value; } }

        private string _APURAR = "";
        public string APURAR { get { return _APURAR; } set { _APURAR = value; } }

        private string _CLI_CNPJ = "";
        public string CLI_CNPJ { get { return _CLI_CNPJ; } set { _CLI_CNPJ = value; } }

        private string _CLI_IE = "";
        public string CLI_IE { get { return _CLI_IE; } set { _CLI_IE = value; } }

        private string _CLI_CPF = "";
        public string CLI_CPF { get { return _CLI_CPF; } set { _CLI_CPF = value; } }

        private string _CLI_RG = "";
        public string CLI_RG { get { return _CLI_RG; } set { _CLI_RG = value; } }

        private DateTime _DTENTRADA = DateTime.Now;
        /// <summary>
        /// Entry date and time default to construction time and are saved as a Date/Time pair, the
        /// same way as the departure pair.
        /// </summary>
        public DateTime DTENTRADA { get { return _DTENTRADA; } set { _DTENTRADA = value; } }

        private DateTime _HRENTRADA = DateTime.Now;
        public DateTime HRENTRADA { get { return _HRENTRADA; } set { _HRENTRADA = value; } }


        private List<clsNFFATITEM> _NfItens = new List<clsNFFATITEM>();
        /// <summary>
        /// Starts as an empty list so Open can Add and Save can read Count without a null check;
        /// assigning null through the setter makes both methods throw there.
        /// </summary>
        public List<clsNFFATITEM> NfItens { get { return _NfItens; } set { _NfItens = value; } }

        #region "Métodos"

        /// <summary>
        /// Every default comes from the field initializers, so a new instance is an unsaved note
        /// dated now with an empty item list.
        /// </summary>
        public clsNFFAT()
        {
        
        }

        /// <summary>
        /// Loads the header with id into this instance, then appends one clsNFFATITEM per item row
        /// carrying that id. The caller supplies the connection, which is also passed down to each
        /// item. Open returns nothing, so a caller can only tell a missing note from the properties
        /// left unchanged.
        /// </summary>
        public void Open(int id, Draberix.Database.DatabaseConnection db)
        {
            
            // The id is an int, so the concatenated text is only digits with an optional minus
            // sign.
            System.Data.DataSet ds = db.AsDataset(" Select * from NFFAT where IDNFFAT = " + id.ToString());
                        
            // When the table is missing or has no rows, no header property is touched: a new
            // instance keeps its defaults, such as dates set to now. The item query below still
            // runs.
            if (ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                // These calls pass only the column name and the DataSet; the item loop below uses
                // an overload that also takes a row index.
                this.IDNFFAT = Class.ConvertValue.ToInt("IDNFFAT", ds);
                this.CODNOTA = Class.ConvertValue.ToInt("CODNOTA", ds);
                this.CODFORM = Class.ConvertValue.ToInt("CODFORM", ds);
                this.SERIE = Class.ConvertValue.ToString("SERIE", ds);
                this.SUBSERIE = Class.ConvertValue.ToString("SUBSERIE", ds);
                this.TIPOES = Class.ConvertValue.ToString("TIPOES", ds);
                this.TIPONF = Class.ConvertValue.ToInt("TIPONF", ds);
                this.DESCRTIPONF = Class.ConvertValue.ToString("DESCRTIPONF", ds);
                this.MODELOFORM = Class.ConvertValue.ToString("MODELOFORM", ds);
                // The three DateTime reads replace the construction-time defaults with stored
                // values.
                this.DTEMISSAO = Class.ConvertValue.ToDateTime("DTEMISSAO", ds);
                this.DTSAIDA = Class.ConvertValue.ToDateTime("DTSAIDA", ds);
                this.HRSAIDA = Class.ConvertValue.ToDateTime("HRSAIDA", ds);
                this.CODCLI = Class.ConvertValue.ToInt("CODCLI", ds);
                this.NOMECLI = Class.ConvertValue.ToString("NOMECLI", ds);
                this.CODFORMA = Class.ConvertValue.ToInt("CODFORMA", ds);
                this.DESCRFORMAPGTO = Class.ConvertValue.ToString("DESCRFORMAPGTO", ds);
                this.CODCOND = Class.ConvertValue.ToInt("CODCOND", ds);
                this.DESCRCONDPGTO = Class.ConvertValue.ToString("DESCRCONDPGTO", ds);
                this.CODBANCO = Class.ConvertValue.ToString("CODBANCO", ds);
                this.DESCRBANCO = Class.ConvertValue.ToString("DESCRBANCO", ds);
                this.OBSNOTA = Class.ConvertValue.ToString("OBSNOTA", ds);
                this.ENDENTRG = Class.ConvertValue.ToString("ENDENTRG", ds);
                this.COMPLENTRG = Class.ConvertValue.ToString("COMPLENTRG", ds);
                this.BAIRROENTRG = Class.ConvertValue.ToString("BAIRROENTRG", ds);
                this.CIDADEENTRG = Class.ConvertValue.ToString("CIDADEENTRG", ds);
                this.UFENTRG = Class.ConvertValue.ToString("UFENTRG", ds);
                this.CEPENTRG = Class.ConvertValue.ToString("CEPENTRG", ds);
                this.TELENTRG = Class.ConvertValue.ToString("TELENTRG", ds);
                this.OBSENTRG = Class.ConvertValue.ToString("OBSENTRG", ds);

                // Carrier columns follow, read in the same order Save writes them.
                this.CODTRANS = Class.ConvertValue.ToInt("CODTRANS", ds);
                this.PLACATRANS = Class.ConvertValue.ToString("PLACATRANS", ds);
                this.RAZAOTRANS = Class.ConvertValue.ToString("RAZAOTRANS", ds);
                this.FANTASIATRANS = Class.ConvertValue.ToString("FANTASIATRANS", ds);
                this.ENDTRANS = Class.ConvertValue.ToString("ENDTRANS", ds);
                this.BAIRROTRANS = Class.ConvertValue.ToString("BAIRROTRANS", ds);
                this.CIDADETRANS = Class.ConvertValue.ToString("CIDADETRANS", ds);
                this.UFTRANS = Class.ConvertValue.ToString("UFTRANS", ds);
                this.CEPTRANS = Class.ConvertValue.ToString("CEPTRANS", ds);
                this.TELTRANS = Class.ConvertValue.ToString("TELTRANS", ds);
                this.CNPJTRANS = Class.ConvertValue.ToString("CNPJTRANS", ds);
                this.IETRANS = Class.ConvertValue.ToString("IETRANS", ds);
                this.CPFTRANS = Class.ConvertValue.ToString("CPFTRANS", ds);
                this.RGTRANS = Class.ConvertValue.ToString("RGTRANS", ds);
                this.CONTAFRETE = Class.ConvertValue.ToString("CONTAFRETE", ds);
                // Freight money and weight columns go through ToDecimal, matching the decimal
                // properties.
                this.TOTVLRFRETE = Class.ConvertValue.ToDecimal("TOTVLRFRETE", ds);
                this.DESTFRETE = Class.ConvertValue.ToString("DESTFRETE", ds);
                this.PESOBRUTOFRETE = Class.ConvertValue.ToDecimal("PESOBRUTOFRETE", ds);
                this.PESOLIQFRETE = Class.ConvertValue.ToDecimal("PESOLIQFRETE", ds);
                this.QTDEFRETE = Class.ConvertValue.ToDecimal("QTDEFRETE", ds);
                this.ESPECIEFRETE = Class.ConvertValue.ToString("ESPECIEFRETE", ds);
                this.MARCAFRETE = Class.ConvertValue.ToString("MARCAFRETE", ds);
                this.NRFRETE = Class.ConvertValue.ToString("NRFRETE", ds);

                // Departure store and address columns.
                this.CODLOJASAIDA = Class.ConvertValue.ToInt("CODLOJASAIDA", ds);
                this.ENDSAIDA = Class.ConvertValue.ToString("ENDSAIDA", ds);
                this.BAIRROSAIDA = Class.ConvertValue.ToString("BAIRROSAIDA", ds);
                this.CIDADESAIDA = Class.ConvertValue.ToString("CIDADESAIDA", ds);
                this.UFSAIDA = Class.ConvertValue.ToString("UFSAIDA", ds);
                this.CEPSAIDA = Class.ConvertValue.ToString("CEPSAIDA", ds);
                this.TELSAIDA = Class.ConvertValue.ToString("TELSAIDA", ds);
                this.CNPJSAIDA = Class.ConvertValue.ToString("CNPJSAIDA", ds);
                this.IESAIDA = Class.ConvertValue.ToString("IESAIDA", ds);

                // Rate, surcharge and discount columns are read as decimals; nothing here checks
                // that a percentage and its value agree.
                this.ALIQISS = Class.ConvertValue.ToDecimal("ALIQISS", ds);
                this.PERCACRESGERAL = Class.ConvertValue.ToDecimal("PERCACRESGERAL", ds);
                this.VLRACRESGERAL = Class.ConvertValue.ToDecimal("VLRACRESGERAL", ds);
                this.PERCDESCGERAL = Class.ConvertValue.ToDecimal("PERCDESCGERAL", ds);
                this.VLRDESCGERAL = Class.ConvertValue.ToDecimal("VLRDESCGERAL", ds);
                this.TOTVLRSEGURO = Class.ConvertValue.ToDecimal("TOTVLRSEGURO", ds);
                this.DESTSEGURO = Class.ConvertValue.ToString("DESTSEGURO", ds);

                this.TOTVLROUTRASDESP = Class.ConvertValue.ToDecimal("TOTVLROUTRASDESP", ds);
                this.DESTOUTRASDESP = Class.ConvertValue.ToString("DESTOUTRASDESP", ds);

                // Tax bases, tax values and note totals are loaded as stored; none are
                // recalculated from the items.
                this.TOTBASEICMS = Class.ConvertValue.ToDecimal("TOTBASEICMS", ds);
                this.TOTVLRICMS = Class.ConvertValue.ToDecimal("TOTVLRICMS", ds);
                this.TOTBASEICMSSUBST = Class.ConvertValue.ToDecimal("TOTBASEICMSSUBST", ds);
                this.TOTVLRICMSSUBST = Class.ConvertValue.ToDecimal("TOTVLRICMSSUBST", ds);
                this.TOTBASEIPI = Class.ConvertValue.ToDecimal("TOTBASEIPI", ds);
                this.TOTVLRIPI = Class.ConvertValue.ToDecimal("TOTVLRIPI", ds);
                this.TOTBASEISS = Class.ConvertValue.ToDecimal("TOTBASEISS", ds);
                this.TOTVLRISS = Class.ConvertValue.ToDecimal("TOTVLRISS", ds);
                this.TOTVLRACRES = Class.ConvertValue.ToDecimal("TOTVLRACRES", ds);
                this.TOTVLRDESC = Class.ConvertValue.ToDecimal("TOTVLRDESC", ds);
                this.TOTVLRSERVICOS = Class.ConvertValue.ToDecimal("TOTVLRSERVICOS", ds);
                this.TOTVLRMERCADORIAS = Class.ConvertValue.ToDecimal("TOTVLRMERCADORIAS", ds);
                this.TOTVLRNOTA = Class.ConvertValue.ToDecimal("TOTVLRNOTA", ds);
                // STATUS is copied verbatim; this class attaches no states to its values.
                this.STATUS = Class.ConvertValue.ToString("STATUS", ds);
                this.NRPAGINAS = Class.ConvertValue.ToInt("NRPAGINAS", ds);
                this.IMPRIMIDA = Class.ConvertValue.ToString("IMPRIMIDA", ds);
                this.REIMPRESSOES = Class.ConvertValue.ToInt("REIMPRESSOES", ds);
                this.APURAR = Class.ConvertValue.ToString("APURAR", ds);
                this.CLI_CNPJ = Class.ConvertValue.ToString("CLI_CNPJ", ds);
                this.CLI_IE = Class.ConvertValue.ToString("CLI_IE", ds);
                this.CLI_CPF = Class.ConvertValue.ToString("CLI_CPF", ds);
                this.CLI_RG = Class.ConvertValue.ToString("CLI_RG", ds);
                // Assignment order does not matter here, since each setter only stores its value.
                this.DTENTRADA = Class.ConvertValue.ToDateTime("DTENTRADA", ds);
                this.HRENTRADA = Class.ConvertValue.ToDateTime("HRENTRADA", ds);
            }

            // itens
            System.Data.DataSet ds2 = db.AsDataset(" Select * from NFFATITEM where IDNFFAT = " + id.ToString());
            // This query runs whether or not the header row was found, so items can load for an id
            // whose header row is absent.
            if (ds2.Tables.Count>0 && ds2.Tables[0].Rows.Count > 0)
            {
            
                // Loops once per returned item row, in the order the database returned them.
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    // This relies on NfItens being empty when Open starts. With 2 items already
                    // present, i = 0 opens the first old item again, and the newly added item
                    // stays blank.
                    this.NfItens.Add(new clsNFFATITEM());
                    // Each item loads itself from its IDNFFATITEM using the same connection, so
                    // each item row adds at least one call to clsNFFATITEM.Open beyond the two
                    // queries in this method.
                    this.NfItens[i].Open(Class.ConvertValue.ToInt("IDNFFATITEM", i, ds2), db);


                }
            
            }



        }


        /// <summary>
        /// Writes this note as a new NFFAT row and, if the insert succeeds, its items under the
        /// generated key. It builds an INSERT and never an UPDATE, so saving an already loaded note
        /// creates another row. The return value reflects the header insert only.
        /// </summary>
        public bool Save(Draberix.Database.DatabaseConnection db)
        {
            // Set by Insert through its out parameter; it is used only when the insert reports
            // success.
            int newId = 0;

            // SqlAssistant is bound to this connection and the NFFAT table; AddField calls queue
            // columns and Insert sends them.
            Draberix.Sql_Assistant.SqlAssistant sqlAss = new Draberix.Sql_Assistant.SqlAssistant(db,"NFFAT");

            // IDNFFAT is left out of the field list, so the key is generated on insert and comes
            // back through newId.
            sqlAss.AddField("CODNOTA", this.CODNOTA);
            sqlAss.AddField("CODFORM", this.CODFORM);
            sqlAss.AddField("SERIE", this.SERIE);
            sqlAss.AddField("SUBSERIE", this.SUBSERIE);
            sqlAss.AddField("TIPOES", this.TIPOES);
            sqlAss.AddField("TIPONF", this.TIPONF);
            sqlAss.AddField("DESCRTIPONF", this.DESCRTIPONF);
            sqlAss.AddField("MODELOFORM", this.MODELOFORM);
            // DateTime values go through the overload that takes a field type, so the column is
            // written as a date.
            sqlAss.AddField("DTEMISSAO", Draberix.Database.enmTypeDateField.Date, this.DTEMISSAO);
            sqlAss.AddField("DTSAIDA", Draberix.Database.enmTypeDateField.Date, this.DTSAIDA);
            // The Time type is used for the hour columns, so this one uses only the time part of
            // HRSAIDA.
            sqlAss.AddField("HRSAIDA", Draberix.Database.enmTypeDateField.Time, this.HRSAIDA);
            sqlAss.AddField("CODCLI", this.CODCLI);
            sqlAss.AddField("NOMECLI", this.NOMECLI);
            sqlAss.AddField("CODFORMA", this.CODFORMA);
            sqlAss.AddField("DESCRFORMAPGTO", this.DESCRFORMAPGTO);
            sqlAss.AddField("CODCOND", this.CODCOND);
            sqlAss.AddField("DESCRCONDPGTO", this.DESCRCONDPGTO);
            sqlAss.AddField("CODBANCO", this.CODBANCO);
            sqlAss.AddField("DESCRBANCO", this.DESCRBANCO);
            sqlAss.AddField("OBSNOTA", this.OBSNOTA);
            sqlAss.AddField("ENDENTRG", this.ENDENTRG);
            sqlAss.AddField("COMPLENTRG", this.COMPLENTRG);
            sqlAss.AddField("BAIRROENTRG", this.BAIRROENTRG);
            sqlAss.AddField("CIDADEENTRG", this.CIDADEENTRG);
            sqlAss.AddField("UFENTRG", this.UFENTRG);
            sqlAss.AddField("CEPENTRG", this.CEPENTRG);
            sqlAss.AddField("TELENTRG", this.TELENTRG);
            sqlAss.AddField("OBSENTRG", this.OBSENTRG);
            // Carrier fields are sent from the copy held on the note, in the same order Open reads
            // them.
            sqlAss.AddField("CODTRANS", this.CODTRANS);
            sqlAss.AddField("PLACATRANS", this.PLACATRANS);
            sqlAss.AddField("RAZAOTRANS", this.RAZAOTRANS);
            sqlAss.AddField("FANTASIATRANS", this.FANTASIATRANS);


            sqlAss.AddField("ENDTRANS", this.ENDTRANS);
            sqlAss.AddField("BAIRROTRANS", this.BAIRROTRANS);
            sqlAss.AddField("CIDADETRANS", this.CIDADETRANS);
            sqlAss.AddField("UFTRANS", this.UFTRANS);
            sqlAss.AddField("CEPTRANS", this.CEPTRANS);
            sqlAss.AddField("TELTRANS", this.TELTRANS);

            sqlAss.AddField("CNPJTRANS", this.CNPJTRANS);
            sqlAss.AddField("IETRANS", this.IETRANS);
            sqlAss.AddField("CPFTRANS", this.CPFTRANS);
            sqlAss.AddField("RGTRANS", this.RGTRANS);

            sqlAss.AddField("CONTAFRETE", this.CONTAFRETE);
            // Decimal amounts use the same untyped AddField form as ints and strings; only
            // DateTime values take an explicit field type.
            sqlAss.AddField("TOTVLRFRETE", this.TOTVLRFRETE);
            sqlAss.AddField("DESTFRETE", this.DESTFRETE);
            sqlAss.AddField("PESOBRUTOFRETE", this.PESOBRUTOFRETE);
            sqlAss.AddField("PESOLIQFRETE", this.PESOLIQFRETE);
            sqlAss.AddField("QTDEFRETE", this.QTDEFRETE);
            sqlAss.AddField("ESPECIEFRETE", this.ESPECIEFRETE);
            sqlAss.AddField("MARCAFRETE", this.MARCAFRETE);
            sqlAss.AddField("NRFRETE", this.NRFRETE);
          
            // Departure store and address columns are written next, from the values held on the
            // note.
            sqlAss.AddField("CODLOJASAIDA", this.CODLOJASAIDA);
            sqlAss.AddField("ENDSAIDA", this.ENDSAIDA);
            sqlAss.AddField("BAIRROSAIDA", this.BAIRROSAIDA);
            sqlAss.AddField("CIDADESAIDA", this.CIDADESAIDA);
            sqlAss.AddField("UFSAIDA", this.UFSAIDA);
            sqlAss.AddField("CEPSAIDA", this.CEPSAIDA);
            sqlAss.AddField("TELSAIDA", this.TELSAIDA);
            sqlAss.AddField("CNPJSAIDA", this.CNPJSAIDA);
            sqlAss.AddField("IESAIDA", this.IESAIDA);
            
            // Rates, surcharges, discounts, insurance and other charges are written as held; this
            // method computes none of them.
            sqlAss.AddField("ALIQISS", this.ALIQISS);
            sqlAss.AddField("PERCACRESGERAL", this.PERCACRESGERAL);
            sqlAss.AddField("VLRACRESGERAL", this.VLRACRESGERAL);
            sqlAss.AddField("PERCDESCGERAL", this.PERCDESCGERAL);
            sqlAss.AddField("VLRDESCGERAL", this.VLRDESCGERAL);
            sqlAss.AddField("TOTVLRSEGURO", this.TOTVLRSEGURO);
            sqlAss.AddField("DESTSEGURO", this.DESTSEGURO);
            
            sqlAss.AddField("TOTVLROUTRASDESP", this.TOTVLROUTRASDESP);
            sqlAss.AddField("DESTOUTRASDESP", this.DESTOUTRASDESP);
            // Tax totals and note totals are written from the properties without being summed from
            // NfItens, so the caller keeps them in step with the items.
            sqlAss.AddField("TOTBASEICMS", this.TOTBASEICMS);
            
            sqlAss.AddField("TOTVLRICMS", this.TOTVLRICMS);
            sqlAss.AddField("TOTBASEICMSSUBST", this.TOTBASEICMSSUBST);
            sqlAss.AddField("TOTVLRICMSSUBST", this.TOTVLRICMSSUBST);
            sqlAss.AddField("TOTBASEIPI", this.TOTBASEIPI);
            sqlAss.AddField("TOTVLRIPI", this.TOTVLRIPI);
            sqlAss.AddField("TOTBASEISS", this.TOTBASEISS);
            sqlAss.AddField("TOTVLRISS", this.TOTVLRISS);
            sqlAss.AddField("TOTVLRACRES", this.TOTVLRACRES);
            
            sqlAss.AddField("TOTVLRDESC", this.TOTVLRDESC);
            sqlAss.AddField("TOTVLRSERVICOS", this.TOTVLRSERVICOS);
            sqlAss.AddField("TOTVLRMERCADORIAS", this.TOTVLRMERCADORIAS);
            sqlAss.AddField("TOTVLRNOTA", this.TOTVLRNOTA);
            sqlAss.AddField("STATUS", this.STATUS);
            sqlAss.AddField("NRPAGINAS", this.NRPAGINAS);
            sqlAss.AddField("IMPRIMIDA", this.IMPRIMIDA);
            sqlAss.AddField("REIMPRESSOES", this.REIMPRESSOES);
            
            sqlAss.AddField("APURAR", this.APURAR);
            sqlAss.AddField("CLI_CNPJ", this.CLI_CNPJ);
            sqlAss.AddField("CLI_IE", this.CLI_IE);
            sqlAss.AddField("CLI_CPF", this.CLI_CPF);
            sqlAss.AddField("CLI_RG", this.CLI_RG);
            // The entry pair is written with the same Date/Time split as the departure pair.
            sqlAss.AddField("DTENTRADA", Draberix.Database.enmTypeDateField.Date, this.DTENTRADA);
            sqlAss.AddField("HRENTRADA", Draberix.Database.enmTypeDateField.Time, this.HRENTRADA);




            // The second argument names the key column whose generated value is returned in newId.
            bool inserted = sqlAss.Insert(out newId, "IDNFFAT");
            // On failure nothing else happens: no items are saved, IDNFFAT keeps its old value and
            // false is returned.
            if (inserted)
            {
            
                // IDNFFAT is updated only inside this branch, so a note saved with no items keeps
                // its old key. For example, a new object inserted as id 57 still reports IDNFFAT
                // 0.
                if (this.NfItens.Count > 0)
                {
                    // salvar itens
                    this.IDNFFAT = newId;
                                        
                    // Items are saved in list order, each getting the new header id. This method
                    // opens no transaction of its own, so if one item fails the header and earlier
                    // items stay written.
                    for (int i = 0; i < this.NfItens.Count; i++)
                    {


                        // Any result from the item save is not checked here and has no effect on
                        // the value Save returns.
                        this.NfItens[i].Save(newId, db);


                    }
                }



            }

        


            // The result returned tells whether the header insert succeeded.
            return inserted;
        }

    


        #endregion



    }
}
