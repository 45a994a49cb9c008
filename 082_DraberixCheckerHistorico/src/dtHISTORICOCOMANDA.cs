/*
 * Inserts one history row into CMTCMDHIST from an MdHistorico model given at construction.
 * gravaHistorico builds the insert column by column through SqlAssistant and leaves out the
 * optional columns whose value is -1. It reports any failure by logging it and returning false.
 */
using System;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;
using Draberix.Log_Events;
using Draberix.Solus.Comanda.ML;

namespace Draberix.Checker.Historico
{
    public class dtHISTORICOCOMANDA
    {
        #region attr
        private MdHistorico _Tab;
        public MdHistorico Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }


        private DatabaseConnection db;
        private SqlAssistant sqa;
        private LogEvents le;
        #endregion attr

        #region metodos

        public dtHISTORICOCOMANDA(MdHistorico objModel, DatabaseConnection aDb)
        {
            _Tab = objModel;
            db = aDb;

            sqa = new SqlAssistant(aDb);
            le = new LogEvents();
        }


        #endregion metodos

        #region historico
        public bool gravaHistorico()
        {
            try
            {
                // Cleared before the table and fields are set, so each call starts from an empty
                // field list.
                sqa.Clear();
                sqa.Table = "CMTCMDHIST";
                sqa.AddField("CODCLI", _Tab.codCliente);
                sqa.AddField("CODCOMANDA", _Tab.codComanda);
                // -1 marks an absent value, here and for IDCATEGORIA and IDEVENTO, and leaves the
                // column out of the insert; any other value, including 0, is written.
                if (_Tab.codUser != -1)
                {
                    sqa.AddField("CODUSER", _Tab.codUser);
                }
                sqa.AddField("DATAHORA", enmTypeDateField.DateTime, _Tab.dataHora);
                sqa.AddField("DTMOVTO", enmTypeDateField.DateTime, _Tab.dtMovto);
                if (_Tab.idCategoria != -1)
                {
                    sqa.AddField("IDCATEGORIA", _Tab.idCategoria);
                }
                if (_Tab.idEvento != -1)
                {
                    sqa.AddField("IDEVENTO", _Tab.idEvento);
                }
                // Stores the first two characters of the enum member's name, not its numeric
                // value; a name shorter than two characters throws here and ends in the catch
                // below.
                string tipo = _Tab.tipo.ToString().Substring(0, 2);
                sqa.AddField("TIPOHISTORICO", tipo);
                sqa.AddField("VLRCONSUMACAO", _Tab.vlrConsumacao);
                sqa.AddField("VLRCOUVERT", _Tab.vlrCouvert);
                sqa.AddField("VLRLIMITE", _Tab.vlrLimite);

                return sqa.Insert("IDCMTCMDHIST");
            }
            catch (Exception ex)
            {
                // Every exception is logged with its source and turned into false, so callers see
                // a thrown error the same way as a false result from Insert.
                le.Save("Ocorreu uma falha ao gravar o histórico da comanda!" + "\nSrc:" + ex.Source, ex);
                return false;
            }
        }

        #endregion historico
    }
}
