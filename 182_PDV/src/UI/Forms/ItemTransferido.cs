namespace PDV.UI.Forms
{
    /// <summary>
    /// A tab item moved by the transfer screen (FrmTransfItemComanda), kept for its KDS update:
    /// the tab it left, the tab it went to and its index.
    /// </summary>
    public class ItemTransferido<T1, T2, T3>
    {
        public T1 MesaAtual { get; set; }
        public T2 MesaDestino { get; set; }
        public T3 Indice { get; set; }

        public ItemTransferido(T1 mesaAtual, T2 mesaDestino, T3 indice)
        {
            MesaAtual = mesaAtual;
            MesaDestino = mesaDestino;
            Indice = indice;
        }
    }
}
