/*
 * One installment, with number, due date and value all as text, linked to a billing by cobr_Id.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosDuplicatas
    {
        public string NumeroDuplicatas;
        public string DataVencimento;
        public string ValorDuplicata;
        public int cobr_Id;
    }
}
