/*
 * Holds one item's full tax data: scalar bases, rates and amounts for several taxes, plus nested
 * objects for the import amounts and for the PIS and COFINS blocks. The constructor creates the
 * three nested objects. Assign copies another instance's values into this one and hands the nested
 * blocks to their own Assign methods, so the two instances never end up sharing nested objects.
 * bsTRIBUTACAO fills it from the database and writes it back.
 */
namespace DRABERIX.NFe2
{
    public class TRIBUTACAO
    {
        /// <summary>
        /// The nested objects must exist before Assign runs, because Assign copies into them rather
        /// than replacing them. If a nested property is later set to null, Assign throws.
        /// </summary>
        public TRIBUTACAO()
        {
            IMPORTACAO = new TRIBUTACAO_IMPORTACAO();
            PIS = new TRIBUTACAO_PIS_COFINS();
            COFINS = new TRIBUTACAO_PIS_COFINS();
        }

        public int IDITEM { get; set; }
        public int ORIGEM { get; set; }
        public int CST { get; set; }
        public int MODALIDADE { get; set; }
        /// <summary>
        /// The BASE, ALIQ and VLR properties form a base, rate and amount triple for each tax, such
        /// as BASEICMS, ALIQICMS and VLRICMS. Nothing here computes one of them from the others.
        /// </summary>
        public decimal BASEICMS { get; set; }
        public decimal BASEST { get; set; }
        public decimal BASEIPI { get; set; }
        public decimal BASEISS { get; set; }
        public decimal ALIQICMS { get; set; }
        public decimal ALIQST { get; set; }
        public decimal ALIQIPI { get; set; }
        public decimal ALIQISS { get; set; }
        public decimal VLRICMS { get; set; }
        public decimal VLRST { get; set; }
        public decimal VLRIPI { get; set; }
        public decimal VLRISS { get; set; }
        public decimal PERCREDBASEICMS { get; set; }
        public int MODALIDADEST { get; set; }
        public decimal PERCMARGVLRADICST { get; set; }
        public decimal PERCREDBASEST { get; set; }
        /// <summary>
        /// The string properties here and below are not initialized, so they start as null until
        /// they are set or loaded.
        /// </summary>
        public string CODSELOCONTROLE { get; set; }
        public int QTDESELOCONTROLE { get; set; }
        public string CLASSEENQUAD { get; set; }
        public string CODENQUAD { get; set; }
        public string CNPJPRODUTOR { get; set; }
        public string TIPOCALCIPI { get; set; }
        public decimal VLRUNPADRAOIPI { get; set; }
        public decimal QTDEUNPADRAOIPI { get; set; }
        public int SITTRIBIPI { get; set; }
        public string UF_DEVIDO_ICMSST { get; set; }
        public decimal PERCBCOPERPROPRIA { get; set; }
        public decimal BASEICMSRET { get; set; }
        public decimal VLRICMSRET { get; set; }
        public int MOTIVODESONERACAO { get; set; }
        public decimal BASEICMSSTUFDESTINO { get; set; }
        public decimal VLRICMSSTUFDESTINO { get; set; }
        public decimal PERCCREDITOSN { get; set; }
        public decimal VLRCREDITOSN { get; set; }
        public int CSTPARTILHA { get; set; }
        /// <summary>
        /// The setters are public, so these objects can be replaced or set to null. Assign only
        /// copies into them and never swaps the instances.
        /// </summary>
        public TRIBUTACAO_IMPORTACAO IMPORTACAO { get; set; }
        public TRIBUTACAO_PIS_COFINS PIS { get; set; }
        public TRIBUTACAO_PIS_COFINS COFINS { get; set; }

        public decimal VLRTOTIMPOSTO { get; set; }
        public decimal PERCIBPT { get; set; }
        public string CSTREPASSE { get; set; }
        public decimal VLRICMSDIF { get; set; }
        public decimal PERCDIF { get; set; }
        public decimal VLRICMSOP { get; set; }
        public decimal VLRICMSDESON { get; set; }
        /// <summary>
        /// Of the FCP fields, bsTRIBUTACAO reads and writes only PERCFCP and PERCFCPST. VALORFCP,
        /// VALORBCFCPST, VALORFCPST, VALORBCFCP, PERCST and the three STRET fields are neither
        /// loaded nor saved there.
        /// </summary>
        public decimal PERCFCP { get; set; }
        public decimal VALORFCP { get; set; }
        public decimal VALORBCFCPST { get; set; }
        public decimal PERCFCPST { get; set; }
        public decimal VALORFCPST { get; set; }
        public decimal VALORBCFCP { get; set; }
        public decimal PERCST { get; set; }
        public decimal VALORBASECALCULOFCPSTRET { get; set; }
        public decimal PERCFCPSTRET { get; set; }
        public decimal VALORFCPSTRET { get; set; }

        /// <summary>
        /// Copies field by field, so tb must not be null. Value types and string references are
        /// copied, so later changes to tb do not reach this object.
        /// </summary>
        public void Assign(TRIBUTACAO tb)
        {
            this.IDITEM = tb.IDITEM;
            this.ORIGEM = tb.ORIGEM;
            this.CST = tb.CST;
            this.MODALIDADE = tb.MODALIDADE;
            this.BASEICMS = tb.BASEICMS;
            this.BASEST = tb.BASEST;
            this.BASEIPI = tb.BASEIPI;
            this.BASEISS = tb.BASEISS;
            this.ALIQICMS = tb.ALIQICMS;
            this.ALIQST = tb.ALIQST;
            this.ALIQIPI = tb.ALIQIPI;
            this.ALIQISS = tb.ALIQISS;
            this.VLRICMS = tb.VLRICMS;
            this.VLRST = tb.VLRST;
            this.VLRIPI = tb.VLRIPI;
            this.VLRISS = tb.VLRISS;
            this.PERCREDBASEICMS = tb.PERCREDBASEICMS;
            this.MODALIDADEST = tb.MODALIDADEST;
            this.PERCMARGVLRADICST = tb.PERCMARGVLRADICST;
            this.PERCREDBASEST = tb.PERCREDBASEST;
            this.CODSELOCONTROLE = tb.CODSELOCONTROLE;
            this.QTDESELOCONTROLE = tb.QTDESELOCONTROLE;
            this.CODENQUAD = tb.CODENQUAD;
            this.CNPJPRODUTOR = tb.CNPJPRODUTOR;
            this.TIPOCALCIPI = tb.TIPOCALCIPI;
            this.VLRUNPADRAOIPI = tb.VLRUNPADRAOIPI;
            this.QTDEUNPADRAOIPI = tb.QTDEUNPADRAOIPI;
            this.SITTRIBIPI = tb.SITTRIBIPI;
            this.UF_DEVIDO_ICMSST = tb.UF_DEVIDO_ICMSST;
            this.PERCBCOPERPROPRIA = tb.PERCBCOPERPROPRIA;
            this.BASEICMSRET = tb.BASEICMSRET;
            this.VLRICMSRET = tb.VLRICMSRET;
            this.MOTIVODESONERACAO = tb.MOTIVODESONERACAO;
            this.BASEICMSSTUFDESTINO = tb.BASEICMSSTUFDESTINO;
            this.VLRICMSSTUFDESTINO = tb.VLRICMSSTUFDESTINO;
            this.PERCCREDITOSN = tb.PERCCREDITOSN;
            this.VLRCREDITOSN = tb.VLRCREDITOSN;
            this.CSTPARTILHA = tb.CSTPARTILHA;

            // Copies into the existing nested objects instead of taking tb's references. If one of
            // tb's nested objects is null, its Assign skips the copy and this object keeps its old
            // nested values.
            this.IMPORTACAO.Assign(tb.IMPORTACAO);
            this.PIS.Assign(tb.PIS);
            this.COFINS.Assign(tb.COFINS);

            this.VLRTOTIMPOSTO = tb.VLRTOTIMPOSTO;
            this.PERCIBPT = tb.PERCIBPT;
            this.CSTREPASSE = tb.CSTREPASSE;
            this.VLRICMSDIF = tb.VLRICMSDIF;
            this.PERCDIF = tb.PERCDIF;
            this.VLRICMSOP = tb.VLRICMSOP;
            this.VLRICMSDESON = tb.VLRICMSDESON;
            this.PERCFCP = tb.PERCFCP;
            this.VALORFCP = tb.VALORFCP;
            this.VALORBCFCPST = tb.VALORBCFCPST;
            this.PERCFCPST = tb.PERCFCPST;
            this.VALORFCPST = tb.VALORFCPST;
            this.VALORBCFCP = tb.VALORBCFCP;
            this.PERCST = tb.PERCST;
            this.VALORBASECALCULOFCPSTRET = tb.VALORBASECALCULOFCPSTRET;
            this.PERCFCPSTRET = tb.PERCFCPSTRET;
            this.VALORFCPSTRET = tb.VALORFCPSTRET;

        }
    }
}
