/*
 * Holds one item record made of many nullable decimals, integers and strings, mostly plain
 * pass-through properties. The exception is BASEICMS, whose getter filters the stored value
 * against SITTRIBSAIDA and PERCICMSCR on every read and can return 0 where a different value was
 * stored; its setter stores whatever it is given. Because the filter runs at read time and never
 * rewrites the field, properties may be assigned in any order. Changing SITTRIBSAIDA or PERCICMSCR
 * later changes what BASEICMS returns. Clone copies the raw stored fields.
 */
using System;
using Draberix.Log_Events;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class NFENTRADAITEM : ICloneable
    {
        /// <summary>
        /// IDENFITENS and IDENF are non-nullable Int32 and read 0 until assigned. Every other
        /// numeric field is Nullable, so null there means unset and is distinct from 0.
        /// </summary>
        private Int32 _IDENFITENS;
        private Int32 _IDENF;
        private String _CODBARRA;
        private String _DESCRNF;
        /// <summary>
        /// Decimal values are kept exactly as assigned, with no rounding or scale checks. No
        /// property recomputes a total such as VLRTOTAL from the others.
        /// </summary>
        private Nullable<Decimal> _ALIQICMS;
        private Nullable<Decimal> _ALIQIPI;
        /// <summary>
        /// Holds the raw value as set. The BASEICMS getter may report 0 instead of it, so the field
        /// and the property can differ.
        /// </summary>
        private Nullable<Decimal> _BASEICMS;
        private Nullable<Decimal> _BASEIPI;
        private Nullable<Decimal> _BASESUBS;
        private Nullable<Decimal> _PERCICMSCR;
        private Nullable<Decimal> _PERCOFINS;
        private Nullable<Decimal> _PERCPIS;
        private Nullable<Decimal> _QTDE;
        private Nullable<Decimal> _PRECOVENDA;
        private Nullable<Decimal> _QTDETOTAL;
        private String _UNIDADE;
        private Nullable<Decimal> _VLRCOFINS;
        private Nullable<Decimal> _VLRDESC;
        private Nullable<Decimal> _VLRDESPACES;
        private Nullable<Decimal> _VLRDESPFIN;
        private Nullable<Decimal> _VLRFRETE;
        private Nullable<Decimal> _VLRICMS;
        private Nullable<Decimal> _VLRIPI;
        private Nullable<Decimal> _VLRPIS;
        private Nullable<Decimal> _VLRSEGUR;
        private Nullable<Decimal> _VLRTOTAL;
        private Nullable<Decimal> _VLRTOTIPI;
        private Nullable<Decimal> _VLRTOTSUBS;
        /// <summary>
        /// SITTRIB is separate from SITTRIBSAIDA and takes no part in the BASEICMS filter.
        /// </summary>
        private String _SITTRIB;
        private String _CODNCM;
        private Nullable<Decimal> _BASECOFINS;
        private Nullable<Decimal> _BASEPIS;
        private String _COD_NAT_BC_CRED_COFINS;
        private String _COD_NAT_BC_CRED_PIS;
        private String _COD_TIPO_CREDITO_COFINS;
        private String _COD_TIPO_CREDITO_PIS;
        private Nullable<Int32> _CODPROD;
        private Nullable<Int32> _CSTCOFINS;
        private Nullable<Int32> _CSTPIS;
        private String _EX_IPI;
        private Nullable<Int32> _CODTIPOPRODUTO;
        private Nullable<Int32> _CFOP_ENTRADA;
        private Nullable<Decimal> _PERCICMSREDUC;
        private Nullable<Decimal> _BASEPISCRED;
        /// <summary>
        /// The credit bases and values (BASEPISCRED, VLRPISCRED and the COFINS pair) are plain
        /// stored values. Nothing here derives any of them from a base and a percentage.
        /// </summary>
        private Nullable<Decimal> _VLRPISCRED;
        private Nullable<Decimal> _BASECOFINSCRED;
        private Nullable<Decimal> _VLRCOFINSCRED;
        private Nullable<Decimal> _PERCPISCRED;
        private Nullable<Decimal> _PERCCOFINSCRED;
        private Nullable<Decimal> _VL_OPR;
        private Nullable<Decimal> _VLRTOTDESPACES;
        private Nullable<Decimal> _VLRTOTDESPFIN;
        private Nullable<Decimal> _VLRTOTFRETE;
        private Nullable<Decimal> _VLRTOTSEGUR;
        private String _TIPOOPERACAO;
        /// <summary>
        /// The integer CODTRIBSAIDA is not consulted by the BASEICMS getter; only the string
        /// SITTRIBSAIDA is.
        /// </summary>
        private Nullable<Int32> _CODTRIBSAIDA;
        private String _SITTRIBSAIDA;
        private Nullable<Decimal> _PERCSUBSNF;

        public Int32 IDENFITENS
        {
            get { return _IDENFITENS; }
            set { _IDENFITENS = value; }
        }

        public Int32 IDENF
        {
            get { return _IDENF; }
            set { _IDENF = value; }
        }

        public String CODBARRA
        {
            get { return _CODBARRA; }
            set { _CODBARRA = value; }
        }

        public String DESCRNF
        {
            get { return _DESCRNF; }
            set { _DESCRNF = value; }
        }

        public Nullable<Decimal> ALIQICMS
        {
            get { return _ALIQICMS; }
            set { _ALIQICMS = value; }
        }

        public Nullable<Decimal> ALIQIPI
        {
            get { return _ALIQIPI; }
            set { _ALIQIPI = value; }
        }

        public Nullable<Decimal> BASEICMS
        {
            get
            {
                // A null or empty SITTRIBSAIDA skips all filtering, and the raw stored value is
                // returned as is, including null.
                if (!string.IsNullOrEmpty(SITTRIBSAIDA))
                {
                    string cstIcms = null;
                    // The two-digit code is taken from SITTRIBSAIDA. A 2-character value is used
                    // whole, a 3-character value drops its first character, and any other length
                    // leaves cstIcms null.
                    if (SITTRIBSAIDA.Length == 2)
                    {
                        cstIcms = SITTRIBSAIDA;
                    }
                    else if (SITTRIBSAIDA.Length == 3)
                    {
                        // Substring(1, 2) takes the characters at index 1 and 2, so "060" gives
                        // "60" and "110" gives "10".
                        cstIcms = SITTRIBSAIDA.Substring(1, 2);
                    }
                    if (!string.IsNullOrEmpty(cstIcms))
                    {
                        // Only these four codes are filtered, by exact string comparison.
                        if (cstIcms == "10"
                            || cstIcms == "60"
                                || cstIcms == "70"
                                    || cstIcms == "90")
                        {
                            // A positive PERCICMSCR keeps the stored base. Example: SITTRIBSAIDA
                            // "110" with PERCICMSCR 12 gives code "10", and since 12 > 0 the
                            // stored value is returned, even if that value is null.
                            if (PERCICMSCR != null && PERCICMSCR.Value > 0)
                            {
                                return this._BASEICMS;
                            }
                            else
                            {
                                // new decimal() is 0m, so this branch returns 0 rather than null,
                                // even when nothing was ever stored. Example: SITTRIBSAIDA "060"
                                // with PERCICMSCR null or 0 gives code "60", and BASEICMS reads 0.
                                return new decimal();
                            }
                        }
                        else
                        {
                            // Codes outside the four, such as "00" or "20", return the stored
                            // value untouched, whatever PERCICMSCR holds.
                            return this._BASEICMS;
                        }
                    }
                    else
                    {
                        // Reached when SITTRIBSAIDA has 1 character or 4 or more, for example
                        // "0600". No code is extracted, and the raw value is returned.
                        return this._BASEICMS;
                    }
                }
                else
                {
                    return this._BASEICMS;
                }
            }
            // The setter stores the value unfiltered. Writing a value and reading it back can
            // therefore yield 0 when the filter applies, while the field keeps the original.
            set { _BASEICMS = value; }
        }

        public Nullable<Decimal> BASEIPI
        {
            get { return _BASEIPI; }
            set { _BASEIPI = value; }
        }

        public Nullable<Decimal> BASESUBS
        {
            get { return _BASESUBS; }
            set { _BASESUBS = value; }
        }

        /// <summary>
        /// Read by the BASEICMS getter. Only a non-null value greater than 0 lets one of the four
        /// filtered codes keep its stored base, so 0, negatives and null all behave alike.
        /// </summary>
        public Nullable<Decimal> PERCICMSCR
        {
            get { return _PERCICMSCR; }
            set { _PERCICMSCR = value; }
        }

        public Nullable<Decimal> PERCOFINS
        {
            get { return _PERCOFINS; }
            set { _PERCOFINS = value; }
        }

        public Nullable<Decimal> PERCPIS
        {
            get { return _PERCPIS; }
            set { _PERCPIS = value; }
        }

        public Nullable<Decimal> QTDE
        {
            get { return _QTDE; }
            set { _QTDE = value; }
        }

        public Nullable<Decimal> PRECOVENDA
        {
            get { return _PRECOVENDA; }
            set { _PRECOVENDA = value; }
        }

        public Nullable<Decimal> QTDETOTAL
        {
            get { return _QTDETOTAL; }
            set { _QTDETOTAL = value; }
        }

        public String UNIDADE
        {
            get { return _UNIDADE; }
            set { _UNIDADE = value; }
        }

        public Nullable<Decimal> VLRCOFINS
        {
            get { return _VLRCOFINS; }
            set { _VLRCOFINS = value; }
        }

        public Nullable<Decimal> VLRDESC
        {
            get { return _VLRDESC; }
            set { _VLRDESC = value; }
        }

        public Nullable<Decimal> VLRDESPACES
        {
            get { return _VLRDESPACES; }
            set { _VLRDESPACES = value; }
        }

        public Nullable<Decimal> VLRDESPFIN
        {
            get { return _VLRDESPFIN; }
            set { _VLRDESPFIN = value; }
        }

        public Nullable<Decimal> VLRFRETE
        {
            get { return _VLRFRETE; }
            set { _VLRFRETE = value; }
        }

        public Nullable<Decimal> VLRICMS
        {
            get { return _VLRICMS; }
            set { _VLRICMS = value; }
        }

        public Nullable<Decimal> VLRIPI
        {
            get { return _VLRIPI; }
            set { _VLRIPI = value; }
        }

        public Nullable<Decimal> VLRPIS
        {
            get { return _VLRPIS; }
            set { _VLRPIS = value; }
        }

        public Nullable<Decimal> VLRSEGUR
        {
            get { return _VLRSEGUR; }
            set { _VLRSEGUR = value; }
        }

        public Nullable<Decimal> VLRTOTAL
        {
            get { return _VLRTOTAL; }
            set { _VLRTOTAL = value; }
        }

        public Nullable<Decimal> VLRTOTIPI
        {
            get { return _VLRTOTIPI; }
            set { _VLRTOTIPI = value; }
        }

        public Nullable<Decimal> VLRTOTSUBS
        {
            get { return _VLRTOTSUBS; }
            set { _VLRTOTSUBS = value; }
        }

        public String SITTRIB
        {
            get { return _SITTRIB; }
            set { _SITTRIB = value; }
        }

        public String CODNCM
        {
            get { return _CODNCM; }
            set { _CODNCM = value; }
        }

        public Nullable<Decimal> BASECOFINS
        {
            get { return _BASECOFINS; }
            set { _BASECOFINS = value; }
        }

        public Nullable<Decimal> BASEPIS
        {
            get { return _BASEPIS; }
            set { _BASEPIS = value; }
        }

        public String COD_NAT_BC_CRED_COFINS
        {
            get { return _COD_NAT_BC_CRED_COFINS; }
            set { _COD_NAT_BC_CRED_COFINS = value; }
        }

        public String COD_NAT_BC_CRED_PIS
        {
            get { return _COD_NAT_BC_CRED_PIS; }
            set { _COD_NAT_BC_CRED_PIS = value; }
        }

        public String COD_TIPO_CREDITO_COFINS
        {
            get { return _COD_TIPO_CREDITO_COFINS; }
            set { _COD_TIPO_CREDITO_COFINS = value; }
        }

        public String COD_TIPO_CREDITO_PIS
        {
            get { return _COD_TIPO_CREDITO_PIS; }
            set { _COD_TIPO_CREDITO_PIS = value; }
        }

        public Nullable<Int32> CODPROD
        {
            get { return _CODPROD; }
            set { _CODPROD = value; }
        }

        public Nullable<Int32> CSTCOFINS
        {
            get { return _CSTCOFINS; }
            set { _CSTCOFINS = value; }
        }

        public Nullable<Int32> CSTPIS
        {
            get { return _CSTPIS; }
            set { _CSTPIS = value; }
        }

        public String EX_IPI
        {
            get { return _EX_IPI; }
            set { _EX_IPI = value; }
        }

        public Nullable<Int32> CODTIPOPRODUTO
        {
            get { return _CODTIPOPRODUTO; }
            set { _CODTIPOPRODUTO = value; }
        }

        public Nullable<Int32> CFOP_ENTRADA
        {
            get { return _CFOP_ENTRADA; }
            set { _CFOP_ENTRADA = value; }
        }

        public Nullable<Decimal> PERCICMSREDUC
        {
            get { return _PERCICMSREDUC; }
            set { _PERCICMSREDUC = value; }
        }

        public Nullable<Decimal> BASEPISCRED
        {
            get { return _BASEPISCRED; }
            set { _BASEPISCRED = value; }
        }

        public Nullable<Decimal> VLRPISCRED
        {
            get { return _VLRPISCRED; }
            set { _VLRPISCRED = value; }
        }

        public Nullable<Decimal> BASECOFINSCRED
        {
            get { return _BASECOFINSCRED; }
            set { _BASECOFINSCRED = value; }
        }

        public Nullable<Decimal> VLRCOFINSCRED
        {
            get { return _VLRCOFINSCRED; }
            set { _VLRCOFINSCRED = value; }
        }

        public Nullable<Decimal> PERCPISCRED
        {
            get { return _PERCPISCRED; }
            set { _PERCPISCRED = value; }
        }

        public Nullable<Decimal> PERCCOFINSCRED
        {
            get { return _PERCCOFINSCRED; }
            set { _PERCCOFINSCRED = value; }
        }

        public Nullable<Decimal> VL_OPR
        {
            get { return _VL_OPR; }
            set { _VL_OPR = value; }
        }

        public Nullable<Decimal> VLRTOTDESPACES
        {
            get { return _VLRTOTDESPACES; }
            set { _VLRTOTDESPACES = value; }
        }

        public Nullable<Decimal> VLRTOTDESPFIN
        {
            get { return _VLRTOTDESPFIN; }
            set { _VLRTOTDESPFIN = value; }
        }

        public Nullable<Decimal> VLRTOTFRETE
        {
            get { return _VLRTOTFRETE; }
            set { _VLRTOTFRETE = value; }
        }

        public Nullable<Decimal> VLRTOTSEGUR
        {
            get { return _VLRTOTSEGUR; }
            set { _VLRTOTSEGUR = value; }
        }

        public String TIPOOPERACAO
        {
            get { return _TIPOOPERACAO; }
            set { _TIPOOPERACAO = value; }
        }

        public Nullable<Int32> CODTRIBSAIDA
        {
            get { return _CODTRIBSAIDA; }
            set { _CODTRIBSAIDA = value; }
        }

        /// <summary>
        /// The BASEICMS getter re-derives its code from this value on every read. Changing it after
        /// BASEICMS was set changes the next result, and a null or empty value turns the filter
        /// off.
        /// </summary>
        public String SITTRIBSAIDA
        {
            get { return _SITTRIBSAIDA; }
            set { _SITTRIBSAIDA = value; }
        }

        public Nullable<Decimal> PERCSUBSNF
        {
            get { return _PERCSUBSNF; }
            set { _PERCSUBSNF = value; }
        }

        /// <summary>
        /// MemberwiseClone copies the raw _BASEICMS, not the filtered value, so the copy's BASEICMS
        /// getter re-applies the filter using its own SITTRIBSAIDA and PERCICMSCR. All fields are
        /// strings or value types, so later edits to the copy do not reach the original.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }

    }
}
