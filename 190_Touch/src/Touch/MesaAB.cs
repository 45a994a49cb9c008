/*
 * Holds a comanda code and an integer status, both settable.
 */
namespace Touch
{
    public class MesaAB
    {
        public int codComanda { get; set; }
        public int status { get; set; }
    }
}
