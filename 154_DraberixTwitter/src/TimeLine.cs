/*
 * Holds one timeline message, with author, date, text and image address, as plain properties that
 * lerTimeLine fills and AddLinha copies into a table row.
 */
using System;

namespace Draberix.Twitter
{
    [Serializable]
    public class TimeLine
    {
        private string _URL_IMAGEM;
        private string _USUARIO;
        private DateTime _DATA;
        private string _TEXTO;

        public TimeLine()
        {
        }

        public string URL_IMAGEM
        {
            get => _URL_IMAGEM; set => _URL_IMAGEM = value;
        }
        public string USUARIO
        {
            get => _USUARIO; set => _USUARIO = value;
        }
        public DateTime DATA
        {
            get => _DATA; set => _DATA = value;
        }
        public string TEXTO
        {
            get => _TEXTO; set => _TEXTO = value;
        }
    }
}
