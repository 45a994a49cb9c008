/*
 * Loads the rows of one parameter table into a DataSet. Subclasses read fields from that cache and
 * stage changes that Save writes back. Open must run first: it keeps the row filter, builds a
 * fresh SqlAssistant for Table, runs SELECT * with the filter, and uses the row count to decide
 * whether Save will insert or update. Each InsereCampo overload hands its value to the assistant
 * and mirrors it into the first cached row, so getters see the change before saving.
 */
using System;
using Draberix.Sql_Assistant;
using System.Data;

namespace Draberix.Solus.Param
{
    public class BasicParam
    {
        /// <summary>
        /// Rebuilt and cleared on each Open, so fields staged before a reopen are dropped. It is
        /// null until the first Open, so InsereCampo does nothing and Save returns false.
        /// </summary>
        private SqlAssistant Ast;
        protected DataSet Source;
        private string Condicao = "";
        /// <summary>
        /// True when Open found no rows; it makes Save call Insert instead of Update.
        /// </summary>
        private Boolean NewReg=false;
        /// <summary>
        /// Set by subclass constructors and read by Open for both the query and the assistant, so
        /// it must be set before Open.
        /// </summary>
        protected string Table = "";

        public bool Open()
        {
            return Open("");
        }

        public bool Open(string aCondicao)
        {
            try
            {
                // Kept even when not connected, and Save reuses it as the Update filter. It is
                // appended as raw SQL after the table name: "WHERE ID = 1" gives SELECT * FROM
                // PARAM_GERAL WHERE ID = 1.
                this.Condicao = aCondicao;
                if ((Dados.db != null) && (Dados.db.Status == Draberix.Database.enmDatabaseStatus.Connected))
                {

                    Ast = new SqlAssistant(Dados.db);
                    Ast.Table = this.Table;
                    Ast.Clear();

                    this.Source = Dados.db.AsDataset("SELECT * FROM " + this.Table + " " + this.Condicao);
                    if (this.Source.Tables.Count > 0)
                    {
                        // If the query returns no table, NewReg keeps its earlier value.
                        NewReg = (this.Source.Tables[0].Rows.Count == 0);
                    }
                    return true;
                }
                else return false;
            }
            catch
            {
                return false;
            }
        }

        protected void InsereCampo(String Campo, String Valor)
        {
            try
            {
                Ast.AddField(Campo, Valor);
                AtuSource(Campo, Valor);
            }
            catch { }
        }

        protected void InsereCampo(String Campo, Boolean Valor)
        {
            try
            {
                Ast.AddField(Campo, Valor);
                AtuSource(Campo, Valor);
            }
            catch { }
        }

        protected void InsereCampo(String Campo, Int32 Valor)
        {
            try
            {
                Ast.AddField(Campo, Valor);
                AtuSource(Campo, Valor);
            }
            catch { }
        }

        protected void InsereCampo(String Campo, Char Valor)
        {
            try
            {
                Ast.AddField(Campo, Valor);
                AtuSource(Campo, Valor);
            }
            catch { }
        }

        protected void InsereCampo(String Campo, Decimal Valor)
        {
            try
            {
                Ast.AddField(Campo, Valor);
                AtuSource(Campo, Valor);
            }
            catch { }
        }

        protected void InsereCampo(String Campo, Draberix.Database.enmTypeDateField TipoData, DateTime Valor)
        {
            try
            {
                Ast.AddField(Campo, TipoData, Valor);
                AtuSource(Campo, Valor);
            }
            catch { }
        }

        private void AtuSource(String Campo, Object Valor)
        {
            try
            {
                try
                {
                    // IndexOf gives -1 for an unknown column, which throws here. Nothing is
                    // written when the cache has no row, as for a new record.
                    this.Source.Tables[0].Rows[0][this.Source.Tables[0].Columns.IndexOf(Campo)] = Valor;
                }
                catch
                {
                    // Retries with the value's text for columns whose type rejects the boxed
                    // value. A second failure is dropped by the outer catch.
                    this.Source.Tables[0].Rows[0][this.Source.Tables[0].Columns.IndexOf(Campo)] = Valor.ToString();
                }
            }
            catch { }
        }

        public Boolean Save()
        {
            try
            {
                if ((Dados.db != null) && (Dados.db.Status == Draberix.Database.enmDatabaseStatus.Connected) && (Ast != null))
                {
                    Boolean Sucesso = false;

                    // NewReg is not reset after saving, so it still reflects the row count of the
                    // last Open.
                    if (NewReg == true)
                    {
                        Sucesso = this.Ast.Insert();
                    }
                    else
                    {
                        Sucesso = this.Ast.Update(this.Condicao);
                    }

                    return Sucesso;
                }
                else return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
