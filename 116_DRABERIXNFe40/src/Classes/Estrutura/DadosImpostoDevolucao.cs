/*
 * pDevol is a string but vIPIDevol in the nested IPI class is a decimal; IPI starts null.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosImpostoIpiDevolucao
    {
        public int impostoDevolId;
        public decimal vIPIDevol;
    }

    public class DadosImpostoDevolucao
    {
        public int Id;
        public int detId;
        public string pDevol;
        public DadosImpostoIpiDevolucao IPI;
    }
}
