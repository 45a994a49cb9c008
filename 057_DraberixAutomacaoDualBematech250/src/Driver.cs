/*
 * Declares an internal Driver class that holds no state and has only an empty constructor.
 */
namespace Draberix.Automacao.Dual.Bematech2500
{
    internal class Driver
    {
        #region Construtor da Classe
        public Driver()
        {
                
        }
        #endregion
    }
}
