using System;

namespace Draberix.Automacao.Dual
{
    /// <summary>
    /// Classe que controla as mensagens de erros a serem retornadas
    /// </summary>
    public class MensagemDual
    {
        /// <summary>
        /// Código de erro
        /// </summary>
        public int Codigo
        {
            // Holds a TipoRetornoDual value as an int. RetornaMensagem sets it to Padrão for
            // unknown codes.
            get; set;
        }

        /// <summary>
        /// Mensagem de erro a ser retornada
        /// </summary>
        public String Mensagem
        {
            get; set;
        }
    }
}
