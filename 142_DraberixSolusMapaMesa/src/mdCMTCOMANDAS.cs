/*
 * Plain record of one CMTCOMANDAS row: code, HABILITADO flag and status, defaulting to 0, "" and
 * 0. dtCMTCOMANDAS.Open fills one instance, and Assign copies all three values from another
 * instance, which must not be null.
 */
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.MapaMesa
{
    class mdCMTCOMANDAS
    {
        private int _CODCOMANDA = 0;
        public int CODCOMANDA
        {
            get { return _CODCOMANDA; }
            set { _CODCOMANDA = value; }
        }
        private string _HABILITADO = "";
        public string HABILITADO
        {
            get { return _HABILITADO; }
            set { _HABILITADO = value; }
        }
        private int _STATUS = 0;
        public int STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        public void Assign(mdCMTCOMANDAS tb)
        {
            this.CODCOMANDA = tb.CODCOMANDA;
            this.HABILITADO = tb.HABILITADO;
            this.STATUS = tb.STATUS;
        }


    }
}
