/*
 * Holds one LANC_FIN entry: a link pair, a CODFORMA, a NRTITULO, three dates and an amount, as
 * pass-through properties with a shallow Clone.
 */
using System; 
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela LANC_FIN
    /// </summary>
    public class LANC_FIN : ICloneable
    {
        
        private int _IDLANCFIN;
        /// <summary>
        /// IDREF and IDLANCTELAS share names with the pair on CDDOCFISCALTRANSPORTE; no code here
        /// joins the two.
        /// </summary>
        private int? _IDREF;
        private string _IDLANCTELAS;
        private int? _CODFORMA;
        private string _NRTITULO;
        /// <summary>
        /// The three dates are nullable and unordered. Nothing checks that DTVENC or DTPGTO comes
        /// after DTENTRADA.
        /// </summary>
        private DateTime? _DTENTRADA;
        private DateTime? _DTVENC;
        private DateTime? _DTPGTO;
        /// <summary>
        /// A null VLRTITULO stays null; it is not turned into 0.
        /// </summary>
        private decimal? _VLRTITULO;

        #region Propriedades
        public int IDLANCFIN
        {
            get { return _IDLANCFIN; }
            set { _IDLANCFIN = value; }
        }

        public int? IDREF
        {
            get { return _IDREF; }
            set { _IDREF = value; }
        }

        public string IDLANCTELAS
        {
            get { return _IDLANCTELAS; }
            set { _IDLANCTELAS = value; }
        }

        public int? CODFORMA
        {
            get { return _CODFORMA; }
            set { _CODFORMA = value; }
        }

        public string NRTITULO
        {
            get { return _NRTITULO; }
            set { _NRTITULO = value; }
        }

        public DateTime? DTENTRADA
        {
            get { return _DTENTRADA; }
            set { _DTENTRADA = value; }
        }

        public DateTime? DTVENC
        {
            get { return _DTVENC; }
            set { _DTVENC = value; }
        }

        public DateTime? DTPGTO
        {
            get { return _DTPGTO; }
            set { _DTPGTO = value; }
        }

        public decimal? VLRTITULO
        {
            get { return _VLRTITULO; }
            set { _VLRTITULO = value; }
        }
        #endregion

        #region ICloneable Members
            /// <summary>
            /// Every field is a value type or a string, so the copy can be edited without affecting
            /// the original.
            /// </summary>
            public object Clone() 
            { 
                return this.MemberwiseClone(); 
            } 
        #endregion
    }
}
