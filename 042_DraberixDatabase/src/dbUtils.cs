/*
 * Produces next ids for a table through an IDCONTROL table that stores the last value per table
 * name, and runs every query through the wrapped DatabaseConnection. GeneratorID reads the stored
 * value and steps past any ids already used in the target table. In writing mode it then saves the
 * chosen id back, or inserts the first row for that table.
 */
using System.Data;
using Draberix.Class;

namespace Draberix.Database
{
    [System.Serializable]
    public class dbUtils
    {
        private DatabaseConnection _Connection;

        public dbUtils(DatabaseConnection aConnection)
        {
            _Connection = aConnection;
        }

        /// <summary>
        /// Doubles each single quote and wraps the value, e.g. it's becomes 'it''s'; a null value
        /// throws.
        /// </summary>
        public string QuotedStr(string aValue)
        {
            return ("'" + aValue.Replace("'", "''") + "'");
        }

        public int GeneratorID(string aTable, string aPrimaryKey)
        {
            return GeneratorID(aTable, aPrimaryKey, enmTypeGenerator.Reading);
        }


        public int GeneratorID(string aTable, string aPrimaryKey, enmTypeGenerator aRW)
        {
            int aLastID = 0;
            int nMaximo;
            DataSet oTable = new DataSet("GENERATOR_ID");

            oTable = _Connection.AsDataset("SELECT NOMETABELA, VALORID FROM IDCONTROL WHERE NOMETABELA = " + QuotedStr(aTable));
            if (oTable.Tables.Count > 0 && oTable.Tables[0].Rows.Count > 0)
            {
                aLastID = ConvertValue.ToInt(oTable.Tables[0].Rows[0]["VALORID"].ToString());
                aLastID = aLastID + 1;

                // Probes up to 100 further ids, e.g. stored 10 with 11 and 12 taken gives 13. If
                // all 100 are taken, the loop ends on the 101st candidate without checking it.
                for (int i = 0; i < 100; i++)
                {
                    DataSet oDs = _Connection.AsDataset("SELECT 1 FROM " + aTable + " WHERE " + aPrimaryKey + " = " + aLastID.ToString());
                    if (oDs.Tables[0].Rows.Count == 0) break;
                    aLastID++;
                }

                // Reading returns the candidate without storing it, so two readers can get the
                // same value.
                if (aRW == enmTypeGenerator.Reading)
                {
                    return aLastID;
                }
                else
                {
                    if (_Connection.ToModify("UPDATE IDCONTROL SET VALORID = " + aLastID.ToString() + " WHERE NOMETABELA = " + QuotedStr(aTable)))
                    {
                        return aLastID;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            else
            {
                oTable.Tables.Clear();
                // With no IDCONTROL row, the key's maximum plus one is used, e.g. 7 gives 8, and
                // only writing mode inserts it; a failed write returns 0.
                oTable = _Connection.AsDataset("SELECT MAX( " + aPrimaryKey + " ) AS MAXIMO FROM " + aTable);
                if (oTable.Tables.Count > 0 && oTable.Tables[0].Rows.Count > 0)
                {
                    nMaximo = ConvertValue.ToInt("MAXIMO", oTable);
                    nMaximo = (int)nMaximo;
                    nMaximo = nMaximo + 1;
                }
                else
                {
                    nMaximo = 1;
                }

                if (aRW == enmTypeGenerator.Reading)
                {
                    return nMaximo;
                }
                else
                {
                    if (_Connection.ToModify("INSERT INTO IDCONTROL(NOMETABELA, VALORID) VALUES(" + QuotedStr(aTable) + "," + nMaximo.ToString() + ")"))
                    {
                        return nMaximo;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }


}
