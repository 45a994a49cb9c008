using System.Collections.Generic;

namespace Draberix.Automacao.Balanca.Toledo
{
    public partial class TLEXE
    {
        /// <summary>
        /// A porta é aberta e fechada pelo próprio Draberix.Automacao.Balanca.ToledoExe a cada pesagem.
        /// </summary>
        public RetornoBP EncerraComunicacao()
        {
            _porta = null;
            return new RetornoBP() { Retorno = RetornoBP.RetornaMensagem(1) };
        }

        /// <summary>
        /// O arquivo de produtos Toledo é o mesmo do TLP05BP.
        /// </summary>
        public RetornoBP ExportaTXT(string diretorio, List<ProdutoArquivoTxt> produtos)
        {
            return new TLP05BP().ExportaTXT(diretorio, produtos);
        }
    }
}
