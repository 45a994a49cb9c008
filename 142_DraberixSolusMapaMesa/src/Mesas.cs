/*
 * Carries one entry of the lists built in bsCMTCOMANDAS: a command code, a status number and, for
 * idle entries only, a preformatted elapsed-time text.
 */
namespace Draberix.Solus.MapaMesa
{
    public class Mesas
    {
        private int _codComanda;
        private int _status;
        private string _tempoMesaOciosa;

        public int codComanda
        {
            get { return this._codComanda; }
            set { this._codComanda = value; }
        }
        
        public int status
        {
            get { return this._status; }
            set { this._status = value; }
        }

         public string tempoMesaOciosa
        {
            get { return this._tempoMesaOciosa; }
            set { this._tempoMesaOciosa = value; }
        }
    }
}
