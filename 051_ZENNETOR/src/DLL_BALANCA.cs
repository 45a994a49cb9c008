
using System;

namespace ZENNETOR
{
    /// <summary>
    /// Contract for a scale driver; the port is opened with AbrirPorta before PegarPeso and
    /// released with FecharPorta.
    /// </summary>
    public abstract class DLL_BALANCA
    {
        /// <summary>
        /// Abre a propta para comunicação com a Balança
        /// </summary>
        /// <param name="PortaCom">Porta para comunicação com a balança</param>
        public abstract bool AbrirPorta(int PortaCom);

        /// <summary>
        /// Fecha a porta de comunicação com a Balança
        /// </summary>
        public abstract bool FecharPorta();

        /// <summary>
        /// Pega o peso da balança
        /// </summary>
        /// <param name="Peso">out da variável do peso</param>
        /// <param name="tentativasPesagem">Tempo de espera em Miliseconds para pegar o peso da balança</param>
        public abstract bool PegarPeso(out Decimal Peso, int tentativasPesagem);
    }
}
