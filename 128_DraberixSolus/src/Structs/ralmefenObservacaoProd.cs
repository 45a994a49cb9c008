/*
 * Holds one product-observation entry as a mutable struct of a code, a description and a form
 * status, each property passing straight through to its field. A default instance has code 0, a
 * null Descricao and the status enum's zero value.
 */
namespace Draberix.Solus.Structs
{
    public struct ralmefenObservacaoProd
    {
        #region Private Fields
        private int _CodObs;
        private string _Descricao;
        private Draberix.Models.enmStatusForm _Status;
        #endregion Private Fields

        #region Public Properties

        public int CodObs
        {
            get { return _CodObs; }
            set { _CodObs = value; }
        }

        public string Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }

        public Draberix.Models.enmStatusForm Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        #endregion
    }
}
