/*
 * DadosIcms holds one field per variant class, keyed by icmsId and impostoId; each field starts
 * null until the variant in use is filled, and DadosIcms00 is one such variant.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosIcms
    {
        public int icmsId;
        public int impostoId;
        public DadosIcms00 icms00;
        public DadosIcms10 icms10;
        public DadosIcms20 icms20;
        public DadosIcms30 icms30;
        /// <summary>
        /// Some fields cover several variants at once, as the names icms40_41_50,
        /// icms102_103_300_400 and icmsSn202_203 show.
        /// </summary>
        public DadosIcmsIsentaNT icms40_41_50;
        public DadosIcms51 icms51;
        public DadosIcms60 icms60;
        public DadosIcms70 icms70;
        public DadosIcms90 icms90;
        public DadosIcmsPart icmsPart;
        public DadosIcmsSt icmsST;
        public DadosIcmsSN101 icms101;
        public DadosIcmsSNSemCredNTImune icms102_103_300_400;
        public DadosIcmsSN201 icmsSn201;
        public DadosIcmsSNSubsTrib icmsSn202_203;
        public DadosIcmsSN500 icmsSn500;
        public DadosIcmsSN900 icmsSn900;
        public DadosICMSInterestadual icmsInterestadual;
    }

    public class DadosIcms00
    {
        /// <summary>
        /// origemMercadoria is an enum and modalidadeBaseCalculo an int, while amounts and rates,
        /// including percFCP and valorFCP, are strings.
        /// </summary>
        public OrigemMercadoria origemMercadoria;
        public string codigosTributacaoICMS;
        public int modalidadeBaseCalculo;
        public string vlrBaseCalculo;
        public string aliqImposto;
        public string vlrIcms;
        public int icmsId;
        public string percFCP;
        public string valorFCP;
    }
}
