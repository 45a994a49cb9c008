/*
 * Reads and writes client block history in HISTORICOBLOQCLI. openHistorico lists one client's
 * entries ordered by block date. saveHistorico writes the attached mdHISTORICOBLOQCLI model
 * through the shared SqlAssistant, so ObjmdHistoricoBLoqCli must be set before saving.
 */
using System;
using Draberix.Functions;
using Draberix.Class;
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using mdDraberix.Checker.Portaria;

namespace dtDraberix.Checker
{
    public  class dtHISTORICOBLOQCLI
    {
        private mdHISTORICOBLOQCLI _objmdHistoricoBLoqCli;
        public mdHISTORICOBLOQCLI ObjmdHistoricoBLoqCli
        {
            get { return _objmdHistoricoBLoqCli; }
            set { _objmdHistoricoBLoqCli = value; }
        }

        public dtHISTORICOBLOQCLI() { 
        }

        public DataSet openHistorico(int ID)
        {
            DataSet ds = new DataSet();
            try
            {
                // Errors are swallowed and the empty DataSet is returned.
                ds = Global.dados.db.AsDataset(" Select * from HISTORICOBLOQCLI where CODCLI = '" + ID.ToString() + "' ORDER BY DTBLOQUEIO");
            }
            catch { }

            return ds;
        }

        public bool saveHistorico(enmCrud tipoCrud, int codCli)
        {
            bool resultado = false;

            Global.dados.sqa.Clear();
            Global.dados.sqa.Table = "HISTORICOBLOQCLI";
            Global.dados.sqa.AddField("CODCLI", codCli);
            // Each date column is added only when the model value is non-null, so a null date is
            // left out of the statement.
            if(_objmdHistoricoBLoqCli.DTBLOQUEIO != null)
            {
                DateTime dtBlq = ConvertValue.ToDateTime(_objmdHistoricoBLoqCli.DTBLOQUEIO);
                Global.dados.sqa.AddField("DTBLOQUEIO", enmTypeDateField.Date, dtBlq);
            }
            if (_objmdHistoricoBLoqCli.DTDESBLOQUEIO != null)
            {
                DateTime dtDesblq = ConvertValue.ToDateTime(_objmdHistoricoBLoqCli.DTDESBLOQUEIO);
                Global.dados.sqa.AddField("DTDESBLOQUEIO", enmTypeDateField.Date, dtDesblq);
            }
            Global.dados.sqa.AddField("MOTIVOBLOQUEIO", _objmdHistoricoBLoqCli.MOTIVOBLOQUEIO);
            // TIPOBLOQUEIO is always written as 1.
            Global.dados.sqa.AddField("TIPOBLOQUEIO", 1);

            // Any other enmCrud value returns false without touching the database. Unlike
            // dtCLIENTES, this method does not catch exceptions.
            if(tipoCrud == enmCrud.Insert)
                resultado = Global.dados.sqa.Insert("IDHISTORICOBLOQCLI");
            else if(tipoCrud == enmCrud.Update)
                resultado = Global.dados.sqa.Update(" WHERE IDHISTORICOBLOQCLI = '" + ObjmdHistoricoBLoqCli.IDHISTORICOBLOQCLI.ToString() + "'");

            return resultado;
        }
    }
}
