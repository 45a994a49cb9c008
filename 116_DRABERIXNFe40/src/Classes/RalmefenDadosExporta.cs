/*
 * Export boarding UF, boarding place and dispatch place of one infNFe record.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosExporta
    {
        public string UFEmbarque;
        public string LocalDeEmbarque;
        public string localDespacho;
        public int infNFe_Id;
    }
}
