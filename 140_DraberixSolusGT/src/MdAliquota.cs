/*
 * Plain mutable data holder whose seven properties each read and write a private backing field
 * directly, with no validation or change tracking.
 */
using System;
using Draberix.Framework;
using Draberix.Framework.Handling;
using Draberix.Framework.Handling.Data;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using Draberix.Solus.GT;

namespace Draberix.Solus.GT
{
    public class MdAliquota
    {
        int _IdEmpresa;
        public int IdEmpresa
        {
            get { return _IdEmpresa; }
            set { _IdEmpresa = value;  }
        }
        int _Id;
        public int Id
        {
            get { return _Id; }
            set { _Id = value;  }
        }
        /// <summary>
        /// Starts as null until assigned, and any string, including empty, is accepted.
        /// </summary>
        string _Descricao;
        public string Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value;  }
        }
        /// <summary>
        /// Stored exactly as given; no range, sign or scale check is applied.
        /// </summary>
        decimal _PercAliquota;
        public decimal PercAliquota
        {
            get { return _PercAliquota; }
            set { _PercAliquota = value;  }
        }
        bool _Inativo;
        public bool Inativo
        {
            get { return _Inativo; }
            set { _Inativo = value;  }
        }
        /// <summary>
        /// Both timestamps stay at DateTime.MinValue until assigned, since the setters never fill
        /// them in themselves.
        /// </summary>
        DateTime _DH_Insercao;
        public DateTime DH_Insercao
        {
            get { return _DH_Insercao; }
            set { _DH_Insercao = value;  }
        }
        DateTime _DH_Alteracao;
        public DateTime DH_Alteracao
        {
            get { return _DH_Alteracao; }
            set { _DH_Alteracao = value;  }
        }
    }
}
