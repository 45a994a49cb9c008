/*
 * Three text fields plus the infNFeId integer key, with no behaviour.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosExporta
    {
        public string ufEmbarque;
        public string localEmbarque;
        public string localDespacho;
        public int infNFeId;
    }
}
