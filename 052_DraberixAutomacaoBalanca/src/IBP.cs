/*
 * Operations of a scale driver: open and close a port, read a weight into a ref argument, and
 * export products to a directory.
 */
using System.Collections.Generic;

namespace Draberix.Automacao.Balanca
{
    public interface IBP
    {
        RetornoBP AbreComunicacao(string porta);
        RetornoBP EncerraComunicacao();
        RetornoBP PegaPeso(ref decimal vlrPeso);
        RetornoBP ExportaTXT(string diretorio, List<ProdutoArquivoTxt> produtos);
    }
}
