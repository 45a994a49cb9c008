/*
 * Describes one destination table as a name plus a list of column mappings, and can build that
 * list from a DataTable's schema by mapping each column's .NET type to an enmTipoCampo.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DRABERIX.NFe40.Classes
{
    public class dsTabela
    {
        public dsTabela()
        {
            Nome = "";
            Campos = new List<dsCampo>();
        }

        public List<dsCampo> Campos { get; set; }

        public string Nome { get; set; }

        public void LoadDataTable(DataTable tbl)
        {
            // A null table leaves Nome and Campos unchanged.
            if (tbl == null)
            {
                return;
            }
            Nome = tbl.TableName;
            Campos.Clear();

            for (int col = 0; col < tbl.Columns.Count; col++)
            {
                dsCampo c = new dsCampo();
                // Only CampoDst and TipoCampo come from the column; CampoObj and Validacao stay
                // empty until they are set elsewhere.
                c.CampoDst = tbl.Columns[col].ColumnName;                
                c.TipoCampo = getTipoCampo(tbl.Columns[col].DataType);
                Campos.Add(c);
            }
        }

        /// <summary>
        /// The types are compared exactly, so any other type, such as Int64 or Double, falls back
        /// to String.
        /// </summary>
        private enmTipoCampo getTipoCampo(Type tp)
        {
            if (tp == typeof(String))
            {
                return enmTipoCampo.String;
            }
            else if (tp == typeof(Int32))
            {
                return enmTipoCampo.Int;
            }
            else if (tp == typeof(Decimal))
            {
                return enmTipoCampo.Decimal;
            }
            else if (tp == typeof(Boolean))
            {
                return enmTipoCampo.Bool;
            }
            else if (tp == typeof(DateTime))
            {
                return enmTipoCampo.DateTime;
            }
            else return enmTipoCampo.String;
        }
    }

    
}
