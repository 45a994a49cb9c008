/*
 * Keeps one field's previous and current text so callers can tell whether it changed; only the
 * previous value is set by the constructor.
 */
using System;

namespace Draberix.Solus
{
    public class Controle
    {
        
        public string campo;
        public string vlrAtual;
        public string vlrAnterior;

        /// <summary>
        /// True when exactly one value is null or the trimmed values differ. For example, " A" and
        /// "A " count as unchanged, and two nulls count as unchanged.
        /// </summary>
        public bool Gravar
        {
            get
            {
                if (vlrAnterior == null && vlrAtual == null)
                    return false;

                if (vlrAnterior == null || vlrAtual == null)
                    return true;

               return  vlrAnterior.TrimStart().TrimEnd() != vlrAtual.TrimStart().TrimEnd();
            }
        }

        public Controle(string field, string valorAnterior)
        {            
            this.vlrAnterior = valorAnterior;
            campo = field;
        }
    }
}
