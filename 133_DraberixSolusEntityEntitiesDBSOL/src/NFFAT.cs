/*
 * Holds one record of sixty-six values as a mutable object, with each public property reading and
 * writing its own private field. Setters store values unchanged, and no member checks or derives
 * one value from another, so totals, codes and text stay exactly as the caller set them.
 * CHAVEACESSO is the one getter that alters what it returns: it maps empty text or NULL in any
 * letter case to null, the same rule NFENTRADA applies. Clone returns a field-by-field copy that
 * can be edited independently of the source.
 */
using System;
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    // Classe de entidade para tabela: NFFAT 
    public class NFFAT : ICloneable
    {
        /// <summary>
        /// IDNFFAT and CODNOTA are the only non-nullable members. They read as 0 on a new instance,
        /// while every other numeric, date and text member reads as null until set.
        /// </summary>
        public int IDNFFAT
        {
            get { return _IDNFFAT; }
            set { _IDNFFAT = value; }
        }

        public int CODNOTA
        {
            get { return _CODNOTA; }
            set { _CODNOTA = value; }
        }

        public Int32? CODFORM
        {
            get { return _CODFORM; }
            set { _CODFORM = value; }
        }

        public string SERIE
        {
            get { return _SERIE; }
            set { _SERIE = value; }
        }

        public string SUBSERIE
        {
            get { return _SUBSERIE; }
            set { _SUBSERIE = value; }
        }

        /// <summary>
        /// TIPOES is free text and TIPONF a nullable int. Nothing here limits either to a fixed set
        /// of values, and either may be null.
        /// </summary>
        public string TIPOES
        {
            get { return _TIPOES; }
            set { _TIPOES = value; }
        }

        public Int32? TIPONF
        {
            get { return _TIPONF; }
            set { _TIPONF = value; }
        }

        public DateTime? DTEMISSAO
        {
            get { return _DTEMISSAO; }
            set { _DTEMISSAO = value; }
        }

        public DateTime? DTSAIDA
        {
            get { return _DTSAIDA; }
            set { _DTSAIDA = value; }
        }

        /// <summary>
        /// CODCLI, NOMECLI, CLI_CNPJ and CLI_CPF are set independently. Nothing links the nullable
        /// code to the other three, so one can be filled while another stays null.
        /// </summary>
        public Int32? CODCLI
        {
            get { return _CODCLI; }
            set { _CODCLI = value; }
        }

        public string NOMECLI
        {
            get { return _NOMECLI; }
            set { _NOMECLI = value; }
        }

        public string OBSNOTA
        {
            get { return _OBSNOTA; }
            set { _OBSNOTA = value; }
        }

        public string ENDENTRG
        {
            get { return _ENDENTRG; }
            set { _ENDENTRG = value; }
        }

        public string CIDADEENTRG
        {
            get { return _CIDADEENTRG; }
            set { _CIDADEENTRG = value; }
        }

        public string PLACATRANS
        {
            get { return _PLACATRANS; }
            set { _PLACATRANS = value; }
        }

        public Int32? CONTAFRETE
        {
            get { return _CONTAFRETE; }
            set { _CONTAFRETE = value; }
        }

        /// <summary>
        /// TOTVLRFRETE, PESOBRUTOFRETE, PESOLIQFRETE and QTDEFRETE are nullable decimals with no
        /// range check, so zero, negative and null values are all stored as given.
        /// </summary>
        public decimal? TOTVLRFRETE
        {
            get { return _TOTVLRFRETE; }
            set { _TOTVLRFRETE = value; }
        }

        public decimal? PESOBRUTOFRETE
        {
            get { return _PESOBRUTOFRETE; }
            set { _PESOBRUTOFRETE = value; }
        }

        public decimal? PESOLIQFRETE
        {
            get { return _PESOLIQFRETE; }
            set { _PESOLIQFRETE = value; }
        }

        public decimal? QTDEFRETE
        {
            get { return _QTDEFRETE; }
            set { _QTDEFRETE = value; }
        }

        public Int32? CODLOJASAIDA
        {
            get { return _CODLOJASAIDA; }
            set { _CODLOJASAIDA = value; }
        }

        public string ENDSAIDA
        {
            get { return _ENDSAIDA; }
            set { _ENDSAIDA = value; }
        }

        public string CIDADESAIDA
        {
            get { return _CIDADESAIDA; }
            set { _CIDADESAIDA = value; }
        }

        /// <summary>
        /// CNPJSAIDA, IESAIDA and the other document numbers in this class are strings. Punctuation
        /// and leading zeros are kept exactly as assigned, and no format or length check is made.
        /// </summary>
        public string CNPJSAIDA
        {
            get { return _CNPJSAIDA; }
            set { _CNPJSAIDA = value; }
        }

        public string IESAIDA
        {
            get { return _IESAIDA; }
            set { _IESAIDA = value; }
        }

        public decimal? TOTVLRSEGURO
        {
            get { return _TOTVLRSEGURO; }
            set { _TOTVLRSEGURO = value; }
        }

        public decimal? TOTVLROUTRASDESP
        {
            get { return _TOTVLROUTRASDESP; }
            set { _TOTVLROUTRASDESP = value; }
        }

        public decimal? TOTBASEICMS
        {
            get { return _TOTBASEICMS; }
            set { _TOTBASEICMS = value; }
        }

        public decimal? TOTVLRICMS
        {
            get { return _TOTVLRICMS; }
            set { _TOTVLRICMS = value; }
        }

        public decimal? TOTBASEICMSSUBST
        {
            get { return _TOTBASEICMSSUBST; }
            set { _TOTBASEICMSSUBST = value; }
        }

        public decimal? TOTVLRICMSSUBST
        {
            get { return _TOTVLRICMSSUBST; }
            set { _TOTVLRICMSSUBST = value; }
        }

        public decimal? TOTVLRIPI
        {
            get { return _TOTVLRIPI; }
            set { _TOTVLRIPI = value; }
        }

        public decimal? TOTVLRACRES
        {
            get { return _TOTVLRACRES; }
            set { _TOTVLRACRES = value; }
        }

        public decimal? TOTVLRDESC
        {
            get { return _TOTVLRDESC; }
            set { _TOTVLRDESC = value; }
        }

        public decimal? TOTVLRSERVICOS
        {
            get { return _TOTVLRSERVICOS; }
            set { _TOTVLRSERVICOS = value; }
        }

        public decimal? TOTVLRMERCADORIAS
        {
            get { return _TOTVLRMERCADORIAS; }
            set { _TOTVLRMERCADORIAS = value; }
        }

        /// <summary>
        /// TOTVLRNOTA is stored, not computed. Nothing here adds TOTVLRMERCADORIAS, TOTVLRSERVICOS,
        /// TOTVLRFRETE or the tax totals into it, so it only matches them if the caller keeps it
        /// so.
        /// </summary>
        public decimal? TOTVLRNOTA
        {
            get { return _TOTVLRNOTA; }
            set { _TOTVLRNOTA = value; }
        }

        /// <summary>
        /// STATUS is a string and CODSTATUSNFE a separate nullable int; nothing here keeps the two
        /// in step.
        /// </summary>
        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        public string CLI_CNPJ
        {
            get { return _CLI_CNPJ; }
            set { _CLI_CNPJ = value; }
        }

        public string CLI_CPF
        {
            get { return _CLI_CPF; }
            set { _CLI_CPF = value; }
        }

        public DateTime? DTENTRADA
        {
            get { return _DTENTRADA; }
            set { _DTENTRADA = value; }
        }

        public string NRCASAENTRG
        {
            get { return _NRCASAENTRG; }
            set { _NRCASAENTRG = value; }
        }

        public string NRCASASAIDA
        {
            get { return _NRCASASAIDA; }
            set { _NRCASASAIDA = value; }
        }

        /// <summary>
        /// CODSTATUSNFE and CODFINALIDADENFE are nullable ints with no mapping to named values and
        /// no allowed range in this class.
        /// </summary>
        public Int32? CODSTATUSNFE
        {
            get { return _CODSTATUSNFE; }
            set { _CODSTATUSNFE = value; }
        }

        public Int32? CODFINALIDADENFE
        {
            get { return _CODFINALIDADENFE; }
            set { _CODFINALIDADENFE = value; }
        }

        public string CODCFOP
        {
            get { return _CODCFOP; }
            set { _CODCFOP = value; }
        }

        public string UFPLACATRANS
        {
            get { return _UFPLACATRANS; }
            set { _UFPLACATRANS = value; }
        }

        public string INFOADIC
        {
            get { return _INFOADIC; }
            set { _INFOADIC = value; }
        }
        public string CHAVEACESSO
        {
            // Same normalisation as in NFENTRADA: null or "" returns null, and "Null" becomes
            // "NULL" under ToUpper and returns null. Any other key, e.g. "abc", comes back exactly
            // as stored rather than upper-cased. string.IsNullOrEmpty is checked first, so ToUpper
            // is never called on null. Whitespace-only text such as " " is returned unchanged.
            get { return string.IsNullOrEmpty(_CHAVEACESSO) ? null : _CHAVEACESSO.ToUpper() == "NULL" ? null : _CHAVEACESSO; }
            // Stores the raw text, so after setting "NULL" the getter returns null, while Clone
            // copies the raw "NULL" into the new object.
            set { _CHAVEACESSO = value; }
        }

        public Nullable<int> IDINFOCOMPLEMENTAR
        {
            get { return _IDINFOCOMPLEMENTAR; }
            set { _IDINFOCOMPLEMENTAR = value; }
        }

        public Nullable<decimal> TOTVLRCOFINS
        {
            get { return _TOTVLRCOFINS; }
            set { _TOTVLRCOFINS = value; }
        }

        public Nullable<decimal> TOTVLRPIS
        {
            get { return _TOTVLRPIS; }
            set { _TOTVLRPIS = value; }
        }

        public string TIPOOPERACAO
        {
            get { return _TIPOOPERACAO; }
            set { _TIPOOPERACAO = value; }
        }

        /// <summary>
        /// IND_CARGA, INDFINAL, IDDEST and INDIE_CONTRIBUINTE are nullable ints with no allowed
        /// range enforced, and null is distinct from 0. Reading .Value on one that is unset throws
        /// InvalidOperationException, so readers must handle the null case.
        /// </summary>
        public Nullable<int> IND_CARGA
        {
            get { return _IND_CARGA; }
            set {_IND_CARGA = value;}
        }

        /// <summary>
        /// COD_MUN_COL and COD_MUN_ENTRG are strings rather than numbers, so leading zeros survive
        /// and no length is enforced.
        /// </summary>
        public string COD_MUN_COL
        {
            get { return _COD_MUN_COL; }
            set { _COD_MUN_COL = value; }
        }

        /// <summary>
        /// CNPJENTRG, IEENTRG and CPFENTRG are independent strings; nothing requires exactly one of
        /// CNPJENTRG or CPFENTRG to be filled, so both or neither may be set.
        /// </summary>
        public string CNPJENTRG
        {
            get { return _CNPJENTRG; }
            set { _CNPJENTRG = value; }
        }

        public string IEENTRG
        {
            get { return _IEENTRG; }
            set { _IEENTRG = value; }
        }

        public string CPFENTRG
        {
            get { return _CPFENTRG; }
            set { _CPFENTRG = value; }
        }

        public string COD_MUN_ENTRG
        {
            get { return _COD_MUN_ENTRG; }
            set { _COD_MUN_ENTRG = value; }
        }

        public string COD_DOC_ICMS
        {
            get { return _COD_DOC_ICMS; }
            set { _COD_DOC_ICMS = value; }
        }

        /// <summary>
        /// VFCPUFDEST, VICMSUFDEST and VICMSUFREMET are stored independently, with no check of
        /// their sign or of how they relate to TOTVLRICMS.
        /// </summary>
        public Nullable<decimal> VFCPUFDEST
        {
            get { return _VFCPUFDEST; }
            set { _VFCPUFDEST = value; }
        }

        public Nullable<decimal> VICMSUFDEST
        {
            get { return _VICMSUFDEST; }
            set { _VICMSUFDEST = value; }
        }

        public Nullable<decimal> VICMSUFREMET
        {
            get { return _VICMSUFREMET; }
            set { _VICMSUFREMET = value; }
        }

        public Nullable<int> INDFINAL
        {
            get { return _INDFINAL; }
            set { _INDFINAL = value; }
        }
        public Nullable<int> IDDEST
        {
            get { return _IDDEST; }
            set { _IDDEST = value; }
        }
        public Nullable<int> INDIE_CONTRIBUINTE
        {
            get { return _INDIE_CONTRIBUINTE; }
            set { _INDIE_CONTRIBUINTE = value; }
        }


        /// <summary>
        /// The only constructor takes no arguments, so an instance starts with every field at its
        /// default. It is built up through setters in any order, since no property depends on
        /// another.
        /// </summary>
        public NFFAT()
        {
        }

        #region ICloneable Members

        public object Clone()
        {
            // Callers must cast the returned object back to NFFAT. Every field is a value type, a
            // Nullable or an immutable string, so MemberwiseClone copies them all by value and
            // edits on the clone never reach the original.
            return this.MemberwiseClone();
        }

        #endregion

        #region Atributos

        /// <summary>
        /// Backing fields; a few appear in a different order from their properties, which has no
        /// effect because each is reached only by its own property and by MemberwiseClone.
        /// </summary>
        private int _IDNFFAT;
        private int _CODNOTA;
        private Nullable<Int32> _CODFORM;
        private string _SERIE;
        private string _SUBSERIE;
        private string _TIPOES;
        private Nullable<Int32> _TIPONF;
        private Nullable<DateTime> _DTEMISSAO;
        private Nullable<DateTime> _DTSAIDA;
        private Nullable<Int32> _CODCLI;
        private string _NOMECLI;
        private string _OBSNOTA;
        private string _ENDENTRG;
        private string _CIDADEENTRG;
        private string _PLACATRANS;
        private Nullable<Int32> _CONTAFRETE;
        private Nullable<decimal> _TOTVLRFRETE;
        private Nullable<decimal> _PESOBRUTOFRETE;
        private Nullable<decimal> _PESOLIQFRETE;
        private Nullable<decimal> _QTDEFRETE;
        private Nullable<Int32> _CODLOJASAIDA;
        private string _ENDSAIDA;
        private string _CIDADESAIDA;
        private string _CNPJSAIDA;
        private string _IESAIDA;
        private Nullable<decimal> _TOTVLRSEGURO;
        private Nullable<decimal> _TOTVLROUTRASDESP;
        private Nullable<decimal> _TOTBASEICMS;
        private Nullable<decimal> _TOTVLRICMS;
        private Nullable<decimal> _TOTBASEICMSSUBST;
        private Nullable<decimal> _TOTVLRICMSSUBST;
        private Nullable<decimal> _TOTVLRIPI;
        private Nullable<decimal> _TOTVLRACRES;
        private Nullable<decimal> _TOTVLRDESC;
        private Nullable<decimal> _TOTVLRSERVICOS;
        private Nullable<decimal> _TOTVLRMERCADORIAS;
        private Nullable<decimal> _TOTVLRNOTA;
        private string _STATUS;
        private string _CLI_CNPJ;
        private string _CLI_CPF;
        private Nullable<DateTime> _DTENTRADA;
        private string _NRCASAENTRG;
        private string _NRCASASAIDA;
        private Nullable<Int32> _CODSTATUSNFE;
        private Nullable<Int32> _CODFINALIDADENFE;
        private string _CODCFOP;
        private string _UFPLACATRANS;
        private string _INFOADIC;
        /// <summary>
        /// Keeps exactly what the CHAVEACESSO setter received, including empty text or NULL, which
        /// only the getter hides.
        /// </summary>
        private string _CHAVEACESSO;
        private Nullable<int> _IDINFOCOMPLEMENTAR;
        private Nullable<decimal> _TOTVLRCOFINS;
        private Nullable<decimal> _TOTVLRPIS;
        private string _TIPOOPERACAO;
        private Nullable<int> _IND_CARGA;
        private string _COD_MUN_COL;
        private string _CNPJENTRG;
        private string _IEENTRG;
        private string _CPFENTRG;
        private string _COD_MUN_ENTRG;
        private string _COD_DOC_ICMS;
        private Nullable<decimal> _VICMSUFDEST;
        private Nullable<decimal> _VFCPUFDEST;
        private Nullable<decimal> _VICMSUFREMET;
        private Nullable<int> _IDDEST;
        private Nullable<int> _INDFINAL;
        private Nullable<int> _INDIE_CONTRIBUINTE; 
        #endregion
    }
}
