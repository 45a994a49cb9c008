/*
 * Holds one financial-operation record as a mutable struct whose three properties read and write
 * their private fields directly.
 */
namespace Draberix.Solus.Structs
{
    public struct ralmefenOperacaoFin
    {
        #region Private Fields

        private int _CodOperacao;
        private string _Descricao;
        private bool _Inativo;

        #endregion Private Fields

        #region Public Properties

        public int CodOperacao
        {
            get { return _CodOperacao; }
            set { _CodOperacao = value; }
        }

        public string Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }

        public bool Inativo
        {
            get { return _Inativo; }
            set { _Inativo = value; }
        }

        /// <summary>
        /// Returns a new record rather than changing the instance it is called on, so the result
        /// must be assigned. Only Descricao differs from a default instance, being empty instead of
        /// null.
        /// </summary>
        public ralmefenOperacaoFin Start()
        {
            return new ralmefenOperacaoFin()
            {
                CodOperacao = 0,
                Descricao = string.Empty,
                Inativo = false
            };
        }

        #endregion Public Properties
    }
}
