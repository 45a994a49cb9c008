/*
 * Holds a country code and name as a mutable struct. The two-argument constructor fills both
 * fields, while the implicit parameterless constructor leaves IDPAIS at 0 and NOME null.
 */
namespace Draberix.Solus.Structs
{
    public struct ralmefenPais
    {
        #region Private Fields
        private int _IDPAIS;
        private string _NOME;
        #endregion Private Fields

        #region Public Properties

        public int IDPAIS
        {
            get { return _IDPAIS; }
            set { _IDPAIS = value; }
        }

        public string NOME
        {
            get { return _NOME; }
            set { _NOME = value; }
        }
        #endregion Public Properties

        public ralmefenPais(int idpais, string nome)
        {
            _IDPAIS = idpais;
            _NOME = nome;
        }
    }
}
