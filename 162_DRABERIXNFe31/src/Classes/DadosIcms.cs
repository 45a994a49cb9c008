/*
 * Container for the ICMS case objects of one tax record: nine regular cases, the Part and ST
 * groups, and six Simples Nacional cases, each null until set. Some case types are shared, for
 * example DadosIcmsIsentaNT backs icms40_41_50 and DadosIcmsSNSubsTrib backs icmsSn202_203.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe31.Classes
{
    public class DadosIcms
    {
        public int icmsId;
        public int impostoId;
        public DadosIcms00 icms00;
        public DadosIcms10 icms10;
        public DadosIcms20 icms20;
        public DadosIcms30 icms30;
        public DadosIcmsIsentaNT icms40_41_50;
        public DadosIcms51 icms51;
        public DadosIcms60 icms60;
        public DadosIcms70 icms70;
        public DadosIcms90 icms90;
        public DadosIcmsPart icmsPart;
        public DadosIcmsSt icmsST;

        /***********  ICMS DO SIMPLES NACIONAL  ***********/
        public DadosIcmsSN101 icms101;
        public DadosIcmsSNSemCredNTImune icms102_103_300_400;
        public DadosIcmsSN201 icmsSn201;
        public DadosIcmsSNSubsTrib icmsSn202_203;
        public DadosIcmsSN500 icmsSn500;
        public DadosIcmsSN900 icmsSn900;
    }
}
