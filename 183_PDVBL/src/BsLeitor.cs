/*
 * Creates the reader driver that matches a code string. Only "MLMS7320L" is recognized, and any
 * other code, including null, leaves It_leitor null after the call.
 */
using Draberix.Automacao.Leitor;

using Draberix.Automacao.Leitor.Metrologic;

namespace PDV.BL
{
    public class BsLeitor
    {
        ILTR it_leitor;
        public ILTR It_leitor
        {
            get { return it_leitor; }
        }

        public void CarregarDriver(string it)
        {
            it_leitor = null;
            switch (it)
            {
                case "MLMS7320L":
                    it_leitor = new MLMS7320LTR();
                    break;
            }
        }
    }
}
