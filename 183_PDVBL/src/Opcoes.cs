/*
 * Simple selectable option: an id, a description and an enabled flag.
 */
namespace PDV.BL {
    public class Opcoes {
        public int id { get; set; }
        public string descricao { get; set; }
        public bool habilitado { get; set; }
    }
}
