/*
 * Holds a dialog's yes/no outcome and its returned value; starts false and null.
 */
namespace PDV.BL
{
    public class RetornoPedeObjeto
    {
        public bool DialogResult { get; set; }
        public object ValorRetorno { get; set; }

        public RetornoPedeObjeto()
        {
            DialogResult = false;
            ValorRetorno = null;
        }
    }
}
