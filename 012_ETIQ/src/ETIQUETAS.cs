/*
 * Puts one of five printer-specific label backends behind a single class, picked once by the
 * constructor from the enum. The settings properties pass straight through to that backend, labels
 * are queued in its list by Adicionar and Limpar, and Imprime hands off to the backend.
 */
namespace ETIQ
{
    public class Etiquetas
    {

        public enum _TipoEtiqueta
        {
            DataMax,
            Eltron,
            Eltron2,
            Zebra,
            TSC
        };



        private ETIQ_ABS Eti = null;

        /// <summary>
        /// Any enum value outside the five listed leaves Eti null, so every later member would then
        /// throw.
        /// </summary>
        public Etiquetas(_TipoEtiqueta Tipo)
        {
            if (Tipo == _TipoEtiqueta.DataMax) { Eti = new ETIQ_DATAMAX(); }
            else if (Tipo == _TipoEtiqueta.Eltron) { Eti = new ETIQ_ELTRON(); }
            else if (Tipo == _TipoEtiqueta.Eltron2) { Eti = new ETIQ_ELTRON2(); }
            else if (Tipo == _TipoEtiqueta.Zebra) { Eti = new ETIQ_ZEBRA(); }
            else if (Tipo == _TipoEtiqueta.TSC) { Eti = new ETIQ_TSC(); }
        }

        /// <summary>
        /// This class keeps no copy of any setting; each read or write goes to the backend.
        /// </summary>
        public string Porta { get { return Eti.Porta; } set { Eti.Porta = value; } }
        public string Extencao { get { return Eti.Extencao; } set { Eti.Extencao = value; } }

        public int Temperatura { get { return Eti.Temperatura; } set { Eti.Temperatura = value; } }
        public int Velocidade { get { return Eti.Velocidade; } set { Eti.Velocidade = value; } }
        public int TimeOut { get { return Eti.TimeOut; } set { Eti.TimeOut = value; } }
        public string Script { get { return Eti.Script; } set { Eti.Script = value; } }

        public bool Imprime() { return Eti.Imprime(); }
        public bool Limpar() { return (Eti.ListaEtiquetas.Limpar()); }

        /// <summary>
        /// Adds the same configuration Qtde times, so zero or a negative count adds nothing and
        /// returns true. A false result from a single add is ignored. An exception returns false
        /// but leaves the entries already added in the list.
        /// </summary>
        public bool Adicionar(int Qtde, ETIQ_MOD.CfgEtiqueta C)
        {
            try
            {
                for (int i = 0; i < Qtde; i++) { Adicionar(C); }
                return true;
            }
            catch { return false; }
        }
        public bool Adicionar(ETIQ_MOD.CfgEtiqueta C)
        {
            return (Eti.ListaEtiquetas.Adicionar(C));
        }



    }
}
