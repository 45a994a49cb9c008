namespace Draberix.KDS
{
    /// <summary>
    /// Classe que define o relacionamento de um item a um monitor
    /// </summary>
    public class mdItemMonitor
    {
        public int id_kds_item_monitor; // Id da tabela kds_item_monitor
        public int id_kds_item;         // Id do item referente ao relacionamento
        public int cod_monitor;         // Código do monitor no Kds

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public mdItemMonitor()
        {
        }

        /// <summary>
        /// Leaves id_kds_item_monitor at -1 as the "not yet stored" marker; InsereItemMonitor never
        /// reads it, and the database assigns the row id.
        /// </summary>
        public mdItemMonitor(int idItem, int codMonitor)
        {
            id_kds_item_monitor = -1;
            id_kds_item = idItem;
            cod_monitor = codMonitor;
        }
    }
}
