/*
 * Pairs an integer code with a description as a mutable struct, each property passing straight to
 * its field. A default instance has code 0 and a null Descricao.
 */
namespace Draberix.Solus.Structs
{
    public struct ralmefenResultadoPesquisa
    {
        #region Private Fields

        private int _Codigo;
        private string _Descricao;

        #endregion Private Fields

        #region Public Properties

        public int Codigo
        {
            get { return _Codigo; }
            set { _Codigo = value; }
        }

        public string Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }
        #endregion Public Properties
    }
}
