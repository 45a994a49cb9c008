
using System;

namespace ZENNETOR
{
    /// <summary>
    /// Contract for a customer display driver; every operation reports success as a bool instead of
    /// throwing, so callers must check the result.
    /// </summary>
    public abstract class DLL_TEC
    {
        /// <summary>
        /// Limpa o Display do TEC
        /// </summary>
        public abstract bool Limpar();

        /// <summary>
        /// Limpa uma determinada linha do Display Tec
        /// </summary>
        /// <param name="Linha">Número da Linha a ser Limpada</param>
        public abstract bool Limpar(int Linha);

        /// <summary>
        /// Escreve no display
        /// </summary>
        /// <param name="Texto">texto para Linha</param>
        /// <param name="Linha">número da ligna a ser escrito</param>
        /// <param name="Coluna">número da coluna a ser colocado o inicio da escrita</param>
        public abstract bool ExibirTexto(string Texto, int Linha, int Coluna);

        /// <summary>
        /// Escreve no display
        /// </summary>
        /// <param name="Texto">texto a ser escrito na linha 1</param>
        public abstract bool ExibirTexto(String Texto);

        /// <summary>
        /// Apaga o display do Tec
        /// </summary>
        public abstract bool Apagar();


        /// <summary>
        /// Posicionar que sera escrito no proximo comando
        /// </summary>
        /// <param name="Linha">Linha a ser posicionada</param>
        /// <param name="Coluna">Coluna a ser posicionada</param>
        public abstract bool Posicionar(int Linha, int Coluna);

        /// <summary>
        /// Protected internal so only subclasses, or code in this assembly, can construct a driver;
        /// callers obtain a concrete display instead of the base.
        /// </summary>
        protected internal DLL_TEC()
        {
        }
    }

}
