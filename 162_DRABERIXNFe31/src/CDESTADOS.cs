/*
 * Plain record for a state row with its ids, SIGLA, ESTADO and CODIBGE; Assign fills it field by
 * field from another instance.
 */
namespace DRABERIX.NFe31
{
    public class CDESTADOS
    {
        /// <summary>
        /// Strings begin empty rather than null; IDESTADO and IDPAIS keep their default 0 until
        /// set.
        /// </summary>
        public CDESTADOS() 
        { 
            SIGLA         = "";
            ESTADO        = "";
            CODIBGE       = "";
        }
        
        public int    IDESTADO      { get; set; }
        public int    IDPAIS        { get; set; }
        public string SIGLA         { get; set; }
        public string ESTADO        { get; set; }
        public string CODIBGE       { get; set; }

        #region Assign
        /// <summary>
        /// Overwrites all five fields from tb; a null tb throws NullReferenceException.
        /// </summary>
        public void Assign(CDESTADOS tb)               
        {                                                               
            IDESTADO                  = tb.IDESTADO;
            IDPAIS                    = tb.IDPAIS;
            SIGLA                     = tb.SIGLA;
            ESTADO                    = tb.ESTADO;
            CODIBGE       			  = tb.CODIBGE;
        }
        #endregion
    }
 }
