using Draberix.Solus;

namespace Draberix.Solus.EnviaProdPDV
{
    /// <summary>Opens the product register screen of the ERP (128 frmCadProdutos) on one product.</summary>
    public class CadProdutos
    {
        public static void Alterar(ref int Code)
        {
            using (frmCadProdutos f = new frmCadProdutos())
                Global.TelaDados(ref Code, "Primeiro selecione um registro para alterar", f);
        }
    }
}
