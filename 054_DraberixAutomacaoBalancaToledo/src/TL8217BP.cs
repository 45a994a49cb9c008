/*
 * A serializable TLP05BP subclass in which every override forwards to the base, so it uses the P05
 * driver, the shared static port and the same message codes unchanged.
 */
using Draberix.Automacao.Balanca.Enumerados;
using Draberix.Framework.IO;
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace Draberix.Automacao.Balanca.Toledo
{
    [Serializable]
    public class TL8217BP : TLP05BP, IBP
    {
        public override RetornoBP AbreComunicacao(string porta)
        {
            return base.AbreComunicacao(porta);
        }

        public override RetornoBP EncerraComunicacao()
        {
            return base.EncerraComunicacao();
        }

        public override RetornoBP PegaPeso(ref decimal vlrPeso)
        {
            RetornoBP retorno = new RetornoBP();
            // The RetornoBP created just above is replaced by the base result.
            retorno = base.PegaPeso(ref vlrPeso);
            return retorno;
        }

        public override RetornoBP ExportaTXT(string diretorio, List<ProdutoArquivoTxt> produtos)
        {
            return base.ExportaTXT(diretorio, produtos);
        }
    }
}
