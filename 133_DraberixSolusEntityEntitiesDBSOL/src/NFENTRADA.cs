/*
 * Holds one record of forty-three values as a mutable object, with each public property reading
 * and writing its own private field. Every setter stores what it receives unchanged. Every getter
 * but one returns the stored value unchanged; the exception is CHAVEACESSO, whose getter turns
 * empty text or the word NULL in any letter case into a real null. No member computes one value
 * from another or checks one against another. Clone gives a field-by-field copy that can be
 * changed without touching the source object.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    // Classe de entidade para tabela: NFENTRADA 
    public class NFENTRADA : ICloneable
    {
        /// <summary>
        /// IDENF, CODNOTA and CODFORN are plain ints, so unlike the nullable members they can never
        /// be null and read as 0 on a fresh instance; code reading them cannot tell an unset value
        /// from a real 0.
        /// </summary>
        public int IDENF
        {
            get { return _IDENF; }
            set { _IDENF = value; }
        }

        public int CODNOTA
        {
            get { return _CODNOTA; }
            set { _CODNOTA = value; }
        }

        public int CODFORN
        {
            get { return _CODFORN; }
            set { _CODFORN = value; }
        }

        /// <summary>
        /// From here on the numeric and date members are nullable, so null, not 0, marks a value
        /// that was never assigned.
        /// </summary>
        public Int32? CODLOJA
        {
            get { return _CODLOJA; }
            set { _CODLOJA = value; }
        }

        /// <summary>
        /// CODCFOP is kept as a string rather than a number, so leading zeros and any formatting
        /// are preserved exactly as given and no format check is made.
        /// </summary>
        public string CODCFOP
        {
            get { return _CODCFOP; }
            set { _CODCFOP = value; }
        }

        public DateTime? DTEMISSAO
        {
            get { return _DTEMISSAO; }
            set { _DTEMISSAO = value; }
        }

        public DateTime? DTENTRADA
        {
            get { return _DTENTRADA; }
            set { _DTENTRADA = value; }
        }

        public string DESTACES
        {
            get { return _DESTACES; }
            set { _DESTACES = value; }
        }

        public string DESTFIN
        {
            get { return _DESTFIN; }
            set { _DESTFIN = value; }
        }

        public string DESTFRETE
        {
            get { return _DESTFRETE; }
            set { _DESTFRETE = value; }
        }

        public string DESTSEGUR
        {
            get { return _DESTSEGUR; }
            set { _DESTSEGUR = value; }
        }

        /// <summary>
        /// The TOT and VLR values are stored independently. Nothing here sums them or compares them
        /// with TOTNOTA, so they only agree if the code that sets them keeps them in agreement.
        /// </summary>
        public decimal? TOTBASEICMS
        {
            get { return _TOTBASEICMS; }
            set { _TOTBASEICMS = value; }
        }

        public decimal? TOTICMS
        {
            get { return _TOTICMS; }
            set { _TOTICMS = value; }
        }

        public decimal? TOTIPI
        {
            get { return _TOTIPI; }
            set { _TOTIPI = value; }
        }

        public decimal? TOTNOTA
        {
            get { return _TOTNOTA; }
            set { _TOTNOTA = value; }
        }

        public decimal? TOTSERVICO
        {
            get { return _TOTSERVICO; }
            set { _TOTSERVICO = value; }
        }

        public decimal? TOTSUBSTRIB
        {
            get { return _TOTSUBSTRIB; }
            set { _TOTSUBSTRIB = value; }
        }

        public decimal? VLRDESC
        {
            get { return _VLRDESC; }
            set { _VLRDESC = value; }
        }

        public decimal? VLRDESPACES
        {
            get { return _VLRDESPACES; }
            set { _VLRDESPACES = value; }
        }

        public decimal? VLRDESPFIN
        {
            get { return _VLRDESPFIN; }
            set { _VLRDESPFIN = value; }
        }

        public decimal? VLRFRETE
        {
            get { return _VLRFRETE; }
            set { _VLRFRETE = value; }
        }

        public decimal? VLRSEGURO
        {
            get { return _VLRSEGURO; }
            set { _VLRSEGURO = value; }
        }

        public decimal? VLRISS
        {
            get { return _VLRISS; }
            set { _VLRISS = value; }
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
        /// STATUS_NF is free text; no allowed set of values is enforced here, and it may be null.
        /// </summary>
        public string STATUS_NF
        {
            get { return _STATUS_NF; }
            set { _STATUS_NF = value; }
        }

        public string OBS
        {
            get { return _OBS; }
            set { _OBS = value; }
        }

        public string CNPJFORN
        {
            get { return _CNPJFORN; }
            set { _CNPJFORN = value; }
        }

        public decimal? TOTBASESUBST
        {
            get { return _TOTBASESUBST; }
            set { _TOTBASESUBST = value; }
        }

        public Int32? CODFORM
        {
            get { return _CODFORM; }
            set { _CODFORM = value; }
        }
        public string CHAVEACESSO
        {
            // Returns null when the stored text is null or empty, or when it equals NULL after
            // ToUpper, so "null", "Null" and "NULL" all read as null. Any other text, e.g. "abc",
            // comes back exactly as stored, not upper-cased. The empty check runs first, so
            // ToUpper is never called on null. Whitespace such as " " is not caught and is
            // returned as is.
            get { return string.IsNullOrEmpty(_CHAVEACESSO) ? null : _CHAVEACESSO.ToUpper() == "NULL" ? null : _CHAVEACESSO; }
            // The setter keeps the raw text, so the field can hold "NULL" while the getter reports
            // null. A copy made by Clone carries that raw text too.
            set { _CHAVEACESSO = value; }
        }

        /// <summary>
        /// Unlike the rest of the class, these members use lower-case names. C# is case-sensitive,
        /// so code that refers to them must use the names exactly as written.
        /// </summary>
        public Nullable<int> id_fis_doc_icms
        {
            get { return _id_fis_doc_icms; }
            set { _id_fis_doc_icms = value; }
        }
        public Nullable<int> IDINFOCOMPLEMENTAR
        {
            get { return _IDINFOCOMPLEMENTAR; }
            set { _IDINFOCOMPLEMENTAR = value; }
        }

        public Nullable<decimal> TOTCOFINS
        {
            get { return _TOTCOFINS; }
            set { _TOTCOFINS = value; }
        }

        public Nullable<decimal> TOTPIS
        {
            get { return _TOTPIS; }
            set { _TOTPIS = value; }
        }

        /// <summary>
        /// id_nf_agrupamento is a nullable int and bloco_efd_pis_cofins is free text; neither is
        /// checked or limited to a set of values.
        /// </summary>
        public Nullable<int> id_nf_agrupamento
        {
            get { return _id_nf_agrupamento; }
            set { _id_nf_agrupamento = value; }
        }

        public string bloco_efd_pis_cofins
        {
            get { return _bloco_efd_pis_cofins; }
            set { _bloco_efd_pis_cofins = value; }
        }

        /// <summary>
        /// TOTPISCRED and TOTCOFINSCRED are stored apart from TOTPIS and TOTCOFINS, and nothing
        /// keeps these pairs related.
        /// </summary>
        public Nullable<decimal> TOTPISCRED
        {
            get { return _TOTPISCRED; }
            set { _TOTPISCRED = value; }
        }

        public Nullable<decimal> TOTCOFINSCRED
        {
            get { return _TOTCOFINSCRED; }
            set { _TOTCOFINSCRED = value; }
        }

        public Nullable<int> CONTAFRETE
        {
            get { return _CONTAFRETE; }
            set { _CONTAFRETE = value; }
        }

        public Nullable<int> CODCLASSE_CONSUMO_AGUA
        {
            get { return _CODCLASSE_CONSUMO_AGUA; }
            set { _CODCLASSE_CONSUMO_AGUA = value; }
        }

        public string COD_DOC_ICMS
        {
            get { return _COD_DOC_ICMS; }
            set { _COD_DOC_ICMS = value; }
        }

        public string TIPOOPERACAO
        {
            get { return _TIPOOPERACAO; }
            set { _TIPOOPERACAO = value; }
        }
        /// <summary>
        /// The only constructor takes no arguments and sets nothing, so every field starts at its
        /// type's default and is filled through the setters. Because no property depends on
        /// another, the setters can be called in any order.
        /// </summary>
        public NFENTRADA()
        {
        }
        #region ICloneable Members

        public object Clone()
        {
            // MemberwiseClone copies each field as stored, including the raw _CHAVEACESSO text
            // rather than the normalised getter value.
            return this.MemberwiseClone();
        }

        #endregion
        #region Atributos

        /// <summary>
        /// Backing fields for the properties above; each is reached only through its own property
        /// and by MemberwiseClone in Clone.
        /// </summary>
        private int _IDENF;
        private int _CODNOTA;
        private int _CODFORN;
        private Nullable<Int32> _CODLOJA;
        private string _CODCFOP;
        private Nullable<DateTime> _DTEMISSAO;
        private Nullable<DateTime> _DTENTRADA;
        private string _DESTACES;
        private string _DESTFIN;
        private string _DESTFRETE;
        private string _DESTSEGUR;
        private Nullable<decimal> _TOTBASEICMS;
        private Nullable<decimal> _TOTICMS;
        private Nullable<decimal> _TOTIPI;
        private Nullable<decimal> _TOTNOTA;
        private Nullable<decimal> _TOTSERVICO;
        private Nullable<decimal> _TOTSUBSTRIB;
        private Nullable<decimal> _VLRDESC;
        private Nullable<decimal> _VLRDESPACES;
        private Nullable<decimal> _VLRDESPFIN;
        private Nullable<decimal> _VLRFRETE;
        private Nullable<decimal> _VLRSEGURO;
        private Nullable<decimal> _VLRISS;
        private string _SERIE;
        private string _SUBSERIE;
        private string _STATUS_NF;
        private string _OBS;
        private string _CNPJFORN;
        private Nullable<decimal> _TOTBASESUBST;
        private Nullable<Int32> _CODFORM;
        /// <summary>
        /// Holds exactly the text passed to the setter; only reading it through CHAVEACESSO applies
        /// the null normalisation.
        /// </summary>
        private string _CHAVEACESSO;
        private Nullable<int> _id_fis_doc_icms;
        private Nullable<int> _IDINFOCOMPLEMENTAR;
        private Nullable<decimal> _TOTCOFINS;
        private Nullable<decimal> _TOTPIS;
        private Nullable<int> _id_nf_agrupamento;
        private string _bloco_efd_pis_cofins;
        private Nullable<decimal> _TOTPISCRED;
        private Nullable<decimal> _TOTCOFINSCRED;
        private Nullable<Int32> _CONTAFRETE;
        private Nullable<Int32> _CODCLASSE_CONSUMO_AGUA;
        private string _COD_DOC_ICMS;
        private string _TIPOOPERACAO;
        #endregion
    }
}
