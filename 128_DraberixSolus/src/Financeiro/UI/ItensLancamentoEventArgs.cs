using System;
using System.Collections.Generic;
using Draberix.Solus.Financeiro.BLL;

namespace Draberix.Solus.Financeiro.UI
{
    //representa os itens de um determinado lancamento de financeiro 
    public class ItensLancamentoEventArgs : EventArgs
    {
        /// <summary>
        /// Never null; starts empty for every instance.
        /// </summary>
        public List<ralmefenLancItem> Itens = new List<ralmefenLancItem>();
    }
}
