/*
 * Three string fields for export shipping places, plus infNFeId.
 */
namespace DRABERIX.NFe31.Classes
{
    public class DadosExporta
    {
        public string ufEmbarque;
        public string localEmbarque;
        public string localDespacho;
        public int infNFeId;
    }
}
