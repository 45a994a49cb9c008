/*
 * Collects column values as ready-made SQL literal text and turns them into INSERT, UPDATE, DELETE
 * or SELECT statements, either returned as strings or run through the DatabaseConnection. The
 * AddField overloads fill one ordered field list, keeping at most one entry per column name. The
 * public Insert, Update, Delete, Select and Build methods then set the key, filter, join, grouping
 * and ordering state, and CreateSQL empties a shared buffer and hands off to one builder. Fields
 * persist across calls until Clear, so the same values can feed several statements. The
 * unique-column overloads first count existing rows that already hold those values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Draberix.Database;
using System.Runtime.Serialization.Json;
using Draberix.Log_Events;
using System.Text;

namespace Draberix.Sql_Assistant
{
    [Serializable()]
    public class SqlAssistant
    {
        /// <summary>
        /// Helper built from db; the constructors and the Database setter recreate it, so both stay
        /// null with the parameterless constructor until Database is assigned.
        /// </summary>
        dbUtils dbu;
        DatabaseConnection db;
        /// <summary>
        /// strPrimaryKey is set by the Insert overloads, and strWhere and strInnerJoin are set by
        /// Update, Delete, Select and BuildSql before each statement is built.
        /// </summary>
        String strTable, strPrimaryKey, strInnerJoin, strWhere;
        String[] OrderBy;
        String[] GroupBy;
        /// <summary>
        /// Each entry holds the final SQL text of its value, and list order sets the column order
        /// in every generated statement.
        /// </summary>
        List<clsField> arrFields = new List<clsField>();
        bool autoIncrementPrimaryKey = false;
        /// <summary>
        /// One buffer shared by all builders; CreateSQL empties it before each statement, and the
        /// caller gets a separate string copy.
        /// </summary>
        StringBuilder strSql = new StringBuilder();
        LogEvents le = new LogEvents();

        /// <summary>
        /// Id chosen by the last CreateInsert; the Insert overloads copy it to their out parameter.
        /// </summary>
        private int intRetorno;

        private enum SqlType
        {
            Insert,
            Update,
            Delete,
            Select,
        }

        /// <summary>
        /// Leaves db and dbu null, so Database must be set before any AddField that quotes values
        /// or any execution.
        /// </summary>
        public SqlAssistant() { }

        public SqlAssistant(DatabaseConnection aDatabase)
        {
            db = aDatabase;
            dbu = new dbUtils(db);
        }

        public SqlAssistant(DatabaseConnection aDatabase, String aTable)
        {
            db = aDatabase;
            dbu = new dbUtils(db);
            strTable = aTable;
        }

        public DatabaseConnection Database
        {
            set { db = value; dbu = new dbUtils(db); }
            get { return db; }
        }

        public String Table
        {
            set { strTable = value; }
            get { return strTable; }
        }

        public bool AutoIncrementPrimaryKey
        {
            set { autoIncrementPrimaryKey = value; }
            get { return autoIncrementPrimaryKey; }
        }

        /// <summary>
        /// Removes only the first entry with that name; AddField always calls this before adding,
        /// so no name can appear twice.
        /// </summary>
        private void DeletaCampo(String aFieldName)
        {
            try
            {
                for (int aux = 0; aux < arrFields.Count; aux++)
                {
                    if (arrFields[aux].strFieldName == aFieldName)
                    {
                        arrFields.RemoveAt(aux);
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        public void AddField(String aFieldName, String aFieldValue)
        {
            DeletaCampo(aFieldName);
            // A null string is stored as the bare keyword NULL rather than a quoted value.
            if (aFieldValue == null)
            {
                arrFields.Add(new clsField(aFieldName, "NULL"));
            }
            else
            {
                arrFields.Add(new clsField(aFieldName, dbu.QuotedStr(aFieldValue)));
            }
        }

        public void AddField(String aFieldName, Int32 aFieldValue)
        {
            DeletaCampo(aFieldName);
            // Integers are stored unquoted.
            arrFields.Add(new clsField(aFieldName, aFieldValue.ToString()));
        }

        public void AddField(String aFieldName, Char aFieldValue)
        {
            DeletaCampo(aFieldName);
            arrFields.Add(new clsField(aFieldName, dbu.QuotedStr(aFieldValue.ToString())));
        }

        public void AddField(String aFieldName, Decimal aFieldValue)
        {
            DeletaCampo(aFieldName);
            // The format keeps two to four decimals and no group separator, so 1234.5 becomes
            // 1234.50; under a comma-decimal culture it first prints 1234,50, and the Replace
            // turns it into 1234.50.
            arrFields.Add(new clsField(aFieldName, aFieldValue.ToString("0.00##").Replace(",", ".")));
        }

        public void AddField(String aFieldName, Boolean aFieldValue)
        {
            DeletaCampo(aFieldName);
            // Stored as one of two quoted single-letter strings rather than a numeric or bit
            // value.
            arrFields.Add(new clsField(aFieldName, aFieldValue ? dbu.QuotedStr("S") : dbu.QuotedStr("N")));
        }

        public void AddField(String aFieldName, enmTypeDateField aTypeDateField, DateTime aFieldValue)
        {
            DeletaCampo(aFieldName);
            // The date text comes from the connection, formatted for the given date kind, and is
            // then quoted.
            arrFields.Add(new clsField(aFieldName, dbu.QuotedStr(db.getDbDateValue(aTypeDateField, aFieldValue))));
        }

        /// <summary>
        /// Resets all per-statement state except the table, connection and buffer.
        /// </summary>
        public void Clear()
        {
            strPrimaryKey = "";
            strInnerJoin = "";
            strWhere = "";
            OrderBy = new string[0];
            GroupBy = new string[0];
            intRetorno = 0;
            arrFields.Clear();
            autoIncrementPrimaryKey = false;
        }

        /// <summary>
        /// Used after each list item; the last item gets a space, so fields a, b, c render as "a,
        /// b, c ".
        /// </summary>
        static string AddSeparatorSql(bool aValue)
        {
            return aValue ? ", " : " ";
        }

        /// <summary>
        /// With key "id", auto-increment off and refId 0, GeneratorID picks, for example, 42. If
        /// fields name and age are present, the result is INSERT INTO t( name, age , id ) VALUES(
        /// v1, v2 , 42 ). An empty key adds no id column and leaves the returned id at refId.
        /// </summary>
        private void CreateInsert(ref Int32 refId)
        {
            var VolatilePrimaryKey = false;
            var novoId = refId;

            if (!String.IsNullOrEmpty(strPrimaryKey))
            {
                if (!autoIncrementPrimaryKey)
                {
                    // A nonzero refId is kept as the id. Only this branch writes the new id back
                    // to the caller's refId.
                    if (novoId == 0)
                    {//se o id é 0, então o banco de dados deverá escolher o id
                        novoId = dbu.GeneratorID(strTable, strPrimaryKey, enmTypeGenerator.genDelphi);
                        refId = novoId;
                    }
                }
                else
                {
                    // In auto-increment mode, the next id from the table overrides refId, but
                    // refId itself is left unchanged.
                    novoId = db.GetNextIdFromTable(strTable, strPrimaryKey);
                }
            }
            else
            {
                VolatilePrimaryKey = true;
            }

            intRetorno = novoId;

            strSql.Append("INSERT INTO " + strTable + "( ");
            for (int aux = 0; aux <= arrFields.Count - 1; aux++)
            {
                // When the caller already added the key column, it is listed once in place, and
                // its value is replaced by novoId in the VALUES loop.
                if (arrFields[aux].strFieldName == strPrimaryKey)
                {
                    VolatilePrimaryKey = true;
                }
                strSql.Append(arrFields[aux].strFieldName + AddSeparatorSql(aux < (arrFields.Count - 1)));
            }

            // Appends the key column after the fields, with a leading comma only when fields
            // precede it.
            if (!VolatilePrimaryKey)
            {
                if (arrFields.Count == 0)
                    strSql.Append(strPrimaryKey + " " );
                else
                    strSql.Append( ", " + strPrimaryKey + " " );
                
            }


            strSql.Append(") VALUES( ");
            // valores a serem gravados
            for (int aux = 0; aux <= arrFields.Count - 1; aux++)
            {
                if (arrFields[aux].strFieldName == strPrimaryKey)
                {
                    strSql.Append(novoId.ToString() + AddSeparatorSql(aux < (arrFields.Count - 1)));
                }
                else
                {
                    strSql.Append(arrFields[aux].strFieldValue + AddSeparatorSql(aux < (arrFields.Count - 1)));
                }
            }

            // Mirrors the column-list step so the value count matches the column count.
            if (!VolatilePrimaryKey)
            {
                if (arrFields.Count == 0)
                    strSql.Append(novoId.ToString() + " ");
                else
                    strSql.Append( ", " + novoId.ToString() + " ");
            }

            strSql.Append(")");
            
        }

        /// <summary>
        /// The where text is appended as given, right after the last field's trailing space, so it
        /// must include the WHERE keyword. An empty string adds nothing, so the statement has no
        /// filter.
        /// </summary>
        private void CreateUpdate()
        {
            strSql.Append("UPDATE " + strTable + " SET ");
            for (int aux = 0; aux <= arrFields.Count - 1; aux++)
            {
                strSql.Append(arrFields[aux].strFieldName + " = " + arrFields[aux].strFieldValue + AddSeparatorSql(aux < (arrFields.Count - 1)));
            }

            if (strWhere != null)
            {
                strSql.Append(strWhere.Trim());
            }

        }

        private void CreateDelete()
        {
            strSql.Append("DELETE FROM " + strTable + " ");
            // strWhere must be non-null here; the public Delete overloads always set it first, and
            // an empty string leaves the statement unfiltered.
            strSql.Append(strWhere.Trim());
        }

        /// <summary>
        /// Columns come from the added fields, and the values are ignored; with no fields it
        /// selects *. Join, where, group and order must all be non-null, because they are trimmed
        /// or measured without checks.
        /// </summary>
        private void CreateSelect()
        {
            strSql.Append("SELECT ");
            if (arrFields.Count > 0)
            {
                for (int aux = 0; aux <= arrFields.Count - 1; aux++)
                {
                    strSql.Append(arrFields[aux].strFieldName + AddSeparatorSql(aux < (arrFields.Count - 1)));
                }
            }
            else
            {
                strSql.Append(" * ");
            }

            strSql.Append(" FROM " + strTable + " ");

            strSql.Append(" " + strInnerJoin.Trim() + " ");

            strSql.Append(" " + strWhere.Trim() + " ");

            if (GroupBy.Length > 0)
            {
                strSql.Append(" GROUP BY ");
                for (int aux = 0; aux <= GroupBy.Length - 1; aux++)
                {
                    strSql.Append(GroupBy[aux] + AddSeparatorSql(aux < (GroupBy.Length - 1)));
                }
            }

            if (OrderBy.Length > 0)
            {
                strSql.Append(" ORDER BY ");
                for (int aux = 0; aux <= OrderBy.Length - 1; aux++)
                {
                    strSql.Append(" " + OrderBy[aux].Trim() + AddSeparatorSql(aux < (OrderBy.Length - 1)));
                }
            }
            
        }

        private String CreateSQL(SqlType aType, ref Int32 refId)
        {
            // Empties the shared buffer so text from the previous statement does not leak into
            // this one.
            strSql.Remove(0, strSql.Length);
            if (aType == SqlType.Insert)
            {
                CreateInsert(ref refId);
            }
            else if (aType == SqlType.Update)
            {
                CreateUpdate();
            }
            else if (aType == SqlType.Delete)
            {
                CreateDelete();
            }
            else if (aType == SqlType.Select)
            {
                CreateSelect();
            }

            return strSql.ToString();
        }

        public Boolean Insert()
        {
            // Calls Insert with an empty key, so no key column is added and the out id stays 0.
            return Insert("");
        }

        public Boolean Insert(String PrimaryKeyName)
        {
            strPrimaryKey = PrimaryKeyName;
            int teste = 0;
            return Insert(out teste, PrimaryKeyName);
        }

        public Boolean Insert(out Int32 codigo, String PrimaryKeyName)
        {
            int r = 0;
            try
            {
                strPrimaryKey = PrimaryKeyName;
                codigo = 0;
                int intId = 0;

                // Makes up to 100 attempts, each rebuilding the statement with intId reset to 0,
                // so a generated id is requested again on every try. After 100 failures it returns
                // false.
                while (r < 100)
                {
                    intId = 0;
                    string SqlInsert = CreateSQL(SqlType.Insert, ref intId);
                    bool returnNow = db.ToModify(SqlInsert);

                    codigo = intRetorno;
                    if (returnNow)
                    {
                        try
                        {
                            // The log entry is written only when a retry succeeded; a failure to
                            // log is swallowed so it cannot turn a successful insert into false.
                            if (r > 0)
                            {
                                le.Save("Gravação com sucesso no id = " + codigo);
                            }
                        }
                        catch { }

                        return returnNow;
                    }
                    r = r + 1;
                }
                return false;
            }
            catch
            {
                codigo = 0;
                return false;
            }
        }

        public Boolean Insert(out Int32 codigo, String PrimaryKeyName, List<string> colunasUnicas,out List<string> colunasDuplicadas)
        {
            int r = 0;
            try
            {
                strPrimaryKey = PrimaryKeyName;
                codigo = 0;
                bool SimilaridadesEncontradas = false;
                colunasDuplicadas = new List<string>();

                int intId = 0;

                while (r < 100)
                {
                    // The duplicate check runs before every attempt, and any hit ends the loop
                    // with false, leaving the found column names in colunasDuplicadas.
                    SimilaridadesEncontradas = existemSimilaridades(colunasUnicas,out colunasDuplicadas);
                    if (SimilaridadesEncontradas == false)
                    {
                        intId = 0;
                        string SqlInsert = CreateSQL(SqlType.Insert, ref intId);
                        bool returnNow = db.ToModify(SqlInsert);

                        codigo = intRetorno;
                        if (returnNow)
                        {
                             try
                            {
                                if (r > 0)
                                {
                                    le.Save("Gravação com sucesso no id = " + codigo);
                                }
                            }
                            catch { }

                            return returnNow;
                        }
                    }
                    else
                        break;
                    r = r + 1;
                }
                return false;
            }
            catch
            {
                // The catch path replaces the list, so duplicates found before the exception are
                // not returned.
                colunasDuplicadas = new List<string>();
                codigo = 0;
                return false;
            }
        }

        public Boolean Update()
        {
            return Update("");
        }

        public Boolean Update(String aWhere)
        {
            int i = 0;
            try
            {
                strWhere = aWhere;
                return db.ToModify(CreateSQL(SqlType.Update, ref i));
            }
            catch
            {
                return false;
            }
        }

        public Boolean Update(String aWhere, List<string> colunasUnicas,out List<string> colunasDuplicadas)
        {
            try
            {
                int intId = 0;
                bool SimilaridadesEncontradas =false;

                colunasDuplicadas = new List<string>();

                // The check receives aWhere, so rows matched by this update's own filter are not
                // counted as duplicates of themselves.
                SimilaridadesEncontradas = existemSimilaridades(colunasUnicas, out colunasDuplicadas, aWhere);

                strWhere = aWhere;

                // When a duplicate is found, nothing is executed and false is returned with the
                // duplicate list filled.
                if (!SimilaridadesEncontradas)
                {
                    string SqlUpdate = CreateSQL(SqlType.Update, ref intId);
                    bool returnNow = db.ToModify(SqlUpdate);
                    if (returnNow)
                    {
                        return returnNow;
                    }
                }   
                    

                return false;
            }
            catch
            {
                colunasDuplicadas = new List<string>();
                return false;
            }
        }

        public Boolean Delete()
        {
            // An empty filter produces a DELETE with no WHERE clause.
            return Delete("");
        }

        public Boolean Delete(String aWhere)
        {
            try
            {
                int i = 0;
                strWhere = aWhere;
                return db.ToModify(CreateSQL(SqlType.Delete, ref i));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The request object's field initializers supply empty arrays, so CreateSelect never sees
        /// null group or order lists.
        /// </summary>
        public DataSet Select()
        {
            ralmefenSelect st = new ralmefenSelect();
            st.aInnerJoin = "";
            st.aWhere = "";
            st.aOrderBy = new string[0];
            st.aGroupBy = new string[0];
            return Select(st);
        }

        public DataSet Select(String aWhere)
        {
            ralmefenSelect st = new ralmefenSelect();
            st.aInnerJoin = "";
            st.aWhere = aWhere;
            st.aFields = new String[0];
            st.aOrderBy = new string[0];
            st.aGroupBy = new string[0];
            return Select(st);
        }

        public DataSet Select(ralmefenSelect  aSelect)
        {
            int i = 0;
            strWhere = aSelect.aWhere;
            strInnerJoin = aSelect.aInnerJoin;
            GroupBy = aSelect.aGroupBy;
            OrderBy = aSelect.aOrderBy;
            // The table name is also passed to AsDataset along with the SQL.
            return db.AsDataset(CreateSQL(SqlType.Select, ref i),strTable);
        }

        /// <summary>
        /// Clears the key, join, group and order state but keeps the added fields. With the key
        /// empty, BuildInsert lists only the added fields.
        /// </summary>
        private String BuildSql(SqlType Tipo, String aWhere)
        {
            int idAux = 0;
            strPrimaryKey = "";
            strInnerJoin = "";
            strWhere = aWhere;
            OrderBy = new string[0];
            GroupBy = new string[0];
            return CreateSQL(Tipo, ref idAux);
        }

        public String BuildInsert()
        {
            return BuildSql(SqlType.Insert, "");
        }

        public String BuildUpdate()
        {
            return BuildUpdate("");
        }

        public String BuildUpdate(String aWhere)
        {
            return BuildSql(SqlType.Update, aWhere);
        }

        public String BuildDelete()
        {
            return BuildDelete("");
        }

        public String BuildDelete(String aWhere)
        {
            return BuildSql(SqlType.Delete, aWhere);
        }

        /// <summary>
        /// Only unique columns that were also added as fields are checked; other names are skipped.
        /// A null column list throws, and the calling overloads catch that and return false.
        /// </summary>
        private bool existemSimilaridades(List<string> colunasUnicas,out List<string> colunasDuplicadas, string aWhere = "")
        {
            colunasDuplicadas = new List<string>();
            int indexAux =-1;
            
            //Primeiro encontra todas as super-chaves candidatas (nao pode se nao ta errado).
            foreach (string coluna in colunasUnicas)
            {
                indexAux = arrFields.FindIndex(field => field.strFieldName == coluna);
                if (indexAux >= 0)
                {
                    // The stored field text is already a SQL literal, so the lookup compares
                    // against the same quoted rendering the insert or update would write.
                    if (existeNoBanco(coluna, arrFields[indexAux].strFieldValue, aWhere))
                        colunasDuplicadas.Add(coluna);
                }
            }

            return colunasDuplicadas.Count > 0;
        }

        private bool existeNoBanco(string coluna, string valor, string aWhere)
        {
            // Example: column code with stored value 'A1' gives SELECT COUNT(code) FROM t WHERE
            // code = 'A1'.
            string sqlExisteNoBanco = "SELECT COUNT(" + coluna + ") "
                                    + "FROM " + Table + " "
                                    + "WHERE " + coluna + " = " + valor;
            //na alteração, os registros do próprio filtro ("WHERE ...") não contam como duplicados
            if (!String.IsNullOrWhiteSpace(aWhere))
                sqlExisteNoBanco += " AND NOT (" + aWhere.Trim().Substring(5) + ")";

            return (db.SQL(sqlExisteNoBanco).ToInt() > 0);
        }


    }

    /// <summary>
    /// Carries the clauses for Select(ralmefenSelect). Every member starts empty rather than null,
    /// because CreateSelect trims and measures them without checks.
    /// </summary>
    public class ralmefenSelect
    {
        public String aWhere = "";
        public String aInnerJoin = "";
        public String[] aFields = new String[0];
        public String[] aGroupBy = new String[0];
        public String[] aOrderBy = new String[0];

        public ralmefenSelect() { }
    }

    public enum enmCrud
    {
        Insert,
        Update
    }
}
