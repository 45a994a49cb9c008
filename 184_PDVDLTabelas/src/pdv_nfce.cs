/*
 * Plain data object for numero, serie and a one-character status, where status holds '\0' until
 * set.
 */
namespace PDV.DL.Tabelas
{
    public class pdv_nfce
    {
        public int id_pdv_nfce { get; set; }

        public int numero { get; set; }

        public int serie { get; set; }

        public char status { get; set; }
    }
}
