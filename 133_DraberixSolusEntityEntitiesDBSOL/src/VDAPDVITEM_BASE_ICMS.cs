/*
 * Adds five auto-properties to VDAPDVITEM_BASE whose names and types match fields of VDAPDVITEM
 * and VDAPDV.
 */
namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class VDAPDVITEM_BASE_ICMS : VDAPDVITEM_BASE
    {
        public string CODBARRA { get; set; }
        public string EX_IPI { get; set; }
        public decimal? BASEICMS { get; set; }
        public decimal? VLRICMS { get; set; }
        public string MODELO_DOC { get; set; }
    }
}
