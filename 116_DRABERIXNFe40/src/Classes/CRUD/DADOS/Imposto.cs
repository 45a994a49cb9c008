/*
 * Two field-only holders: ImpostoDevolucao keeps PercentualDevolucao and a nested IpiDevolucao
 * with ValorIpiDevolucao, and that nested object stays null until assigned.
 */
namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class IpiDevolucao
    {
        public IpiDevolucao()
        {

        }
        public decimal ValorIpiDevolucao;
    }
    public class ImpostoDevolucao
    {
        public ImpostoDevolucao()
        {

        }
        public decimal PercentualDevolucao;
        public IpiDevolucao IpiDevolucao;
    }
}
