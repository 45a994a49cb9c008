/*
 * Writes tab state changes for the gate: listing open items, blocking, moving items between tabs,
 * and opening a tab with a history entry. A second class, dtHISTORICOBLOQCLI, lists and saves
 * client block history rows from the model held in its ObjmdHistoricoBLoqCli property. Both use
 * Global.dados. saveHistorico builds its statement in the same shared SqlAssistant that dtCLIENTES
 * uses, clearing it first.
 */
using System;
using System.Linq;
using System.Data;
using Draberix.Solus.Comanda.ML;
using Draberix.Database;
using mdDraberix.Checker.Portaria;                   
using Draberix.Sql_Assistant;
using Draberix.Checker.Historico;

namespace dtDraberix.Checker.Portaria
{
    #region DatatableComanda
    public class dtCOMANDAS
    {
        public dtCOMANDAS()
        {

        }

        public DataSet listaItensComanda(int codComanda)
        {
            DataSet dsLocal = new DataSet();
            try
            {
                // Only items with STATUS 1 are returned. A query with no rows still returns that
                // DataSet; only an exception gives a new empty one.
                dsLocal = Global.dados.db.AsDataset(" SELECT * FROM CMTCOMANDAVDA  WHERE CODCOMANDA = '" + codComanda.ToString() + "' AND STATUS = '1'");
                if ((dsLocal.Tables.Count > 0) && (dsLocal.Tables[0].Rows.Count > 0))
                {
                    return dsLocal;
                }
            }
            catch (Exception exc)
            {
                return new DataSet();
            }
            return dsLocal;
        }
        public bool BloquearComanda(int codComanda, bool bloquear)
        {
            // bloquear true writes HABILITADO 'N' and false writes 'S'; either way, the tab's
            // STATUS becomes 2.
            string bloqueada = bloquear ? "N" : "S";

            string strSQL = " UPDATE CMTCOMANDAS SET HABILITADO = '" + bloqueada + "', STATUS = 2 WHERE CODCOMANDA = '" + codComanda.ToString() + "'";
            return Global.dados.db.ToModify(strSQL);
        }
        public bool transferirItens(int codCmdOrigem, int codCmdDestino)
        {
            // Only items with STATUS 3 or 1 move from the origin tab to the destination; items in
            // other states stay on the origin tab.
            return Global.dados.db.ToModify(" UPDATE CMTCOMANDAVDA SET CODCOMANDA = '" + Draberix.Class.ConvertValue.ToString(codCmdDestino) + "' WHERE CODCOMANDA = '" + codCmdOrigem.ToString() + "' AND (STATUS = '3' OR STATUS = '1')");
        }
        /// <summary>
        /// A tab is blocked when HABILITADO holds 'N', as written by BloquearComanda.
        /// </summary>
        public bool comandaBloqueada(int codComanda)
        {
            // Unlike the PESQUISAS version, this check does not filter on STATUS.
            return Global.dados.db.SQL(" SELECT HABILITADO FROM CMTCOMANDAS  WHERE CODCOMANDA = '" + codComanda.ToString() + "'").ToString() == "N";
        }
        public bool abrirComandaPortaria(MdHistorico historico)
        {
            dtHISTORICOCOMANDA hiscomanda = new dtHISTORICOCOMANDA(historico, Global.dados.db);
            string strSQL = " UPDATE CMTCOMANDAS SET STATUS = '1' , HABILITADO = 'S', DHENTRADA_PORTARIA = GETDATE()  WHERE CODCOMANDA = '" + historico.codComanda.ToString() + "'";
            
            // The && short-circuits, so the history entry is written only when the update returns
            // true; exceptions are not caught here.
            return (Global.dados.db.ToModify(strSQL) && hiscomanda.gravaHistorico());
        }
        /// <summary>
        /// Same mapping as dtCLIENTES.defineTipoHistorico: the six kinds map to two-letter codes,
        /// and any other value gives an empty string.
        /// </summary>
        public string defineTipoHistorico(enmTipoHistorico tipoHistorico)
        {
            switch (tipoHistorico)
            {
                case enmTipoHistorico.VINCULO: return "VI";
                case enmTipoHistorico.ENTRADA: return "EN";
                case enmTipoHistorico.SAIDA: return "SA";
                case enmTipoHistorico.BLOQUEIO: return "BL";
                case enmTipoHistorico.DESBLOQUEIO: return "DE";
                case enmTipoHistorico.TRANSFERENCIA: return "TR";
                default: return "";
            }
        }
    }
    #endregion

    #region DatatableClienteHistoricoBLoq
    public class dtHISTORICOBLOQCLI
    {
        /// <summary>
        /// The model whose fields saveHistorico writes. It must be set before saving, because
        /// saveHistorico reads it without a null check.
        /// </summary>
        private mdDraberix.Checker.Portaria.mdHISTORICOBLOQCLI _objmdHistoricoBLoqCli;

        public mdDraberix.Checker.Portaria.mdHISTORICOBLOQCLI ObjmdHistoricoBLoqCli
        {
            get { return _objmdHistoricoBLoqCli; }
            set { _objmdHistoricoBLoqCli = value; }
        }

        public dtHISTORICOBLOQCLI()
        {
        }

        public DataSet openHistorico(int ID) 
        {
            DataSet dslocal = new DataSet();
            try
            { 
                // Rows for client ID in DTBLOQUEIO order; any exception returns the empty DataSet
                // created first.
                string strSQL = " Select * from HISTORICOBLOQCLI where CODCLI = '" + ID.ToString() + "' ORDER BY DTBLOQUEIO";
                dslocal = Global.dados.db.AsDataset(strSQL);
            }
            catch { }
            return dslocal;
        }

        public bool saveHistorico(enmCrud tipoCrud, int codCli)
        {
            bool result = false;
            Global.dados.sqa.Clear();
            Global.dados.sqa.Table = "HISTORICOBLOQCLI";

            Global.dados.sqa.AddField("CODCLI",codCli);

            // Each date field is added only when set, so a missing date is left out of the
            // statement rather than written.
            if (_objmdHistoricoBLoqCli.DTBLOQUEIO != null)
            {
                DateTime dtBloq = Draberix.Class.ConvertValue.ToDateTime(this._objmdHistoricoBLoqCli.DTBLOQUEIO);
                Global.dados.sqa.AddField("DTBLOQUEIO", Draberix.Database.enmTypeDateField.Date, dtBloq);
            }
            if (_objmdHistoricoBLoqCli.DTDESBLOQUEIO != null)
            {
                DateTime dtBloq = Draberix.Class.ConvertValue.ToDateTime(this._objmdHistoricoBLoqCli.DTDESBLOQUEIO);
                Global.dados.sqa.AddField("DTDESBLOQUEIO", Draberix.Database.enmTypeDateField.Date, dtBloq);
            }

            Global.dados.sqa.AddField("MOTIVOBLOQUEIO", _objmdHistoricoBLoqCli.MOTIVOBLOQUEIO);
            // TIPOBLOQUEIO is always 1.
            Global.dados.sqa.AddField("TIPOBLOQUEIO", 1);

            // Any tipoCrud other than Insert or Update leaves the result false and runs no
            // statement.
            if (tipoCrud == enmCrud.Insert)
            {
                result = Global.dados.sqa.Insert("IDHISTORICOBLOQCLI");
            }
            else if (tipoCrud == enmCrud.Update)
            {
                result = Global.dados.sqa.Update(" WHERE IDHISTORICOBLOQCLI = '" + _objmdHistoricoBLoqCli.IDHISTORICOBLOQCLI.ToString() + "'");
            }
            return result;
        }
        
     }
    #endregion

}
