using System;
using Draberix.Models;

namespace Draberix.Solus.Structs
{
    /// <summary>
    /// Product family. Status follows the same form-status convention as ralmefenCondicao, and a default
    /// value has a null Descricao.
    /// </summary>
    public struct ralmefenFamilia
    {
        private Int32 _CodFamilia;
        private String _Descricao;
        private Boolean _Inativo;
        private enmStatusForm _Status;

        public Int32 CodFamilia
        {
            get { return _CodFamilia; }
            set { _CodFamilia = value; }
        }

        public String Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }

        public Boolean Inativo
        {
            get { return _Inativo; }
            set { _Inativo = value; }
        }

        public enmStatusForm Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
    }
}
