/*
 * Holds the definition of one grid column: its header title, value type, source field name, a
 * column index and a size. It is marked serializable so instances can pass through .NET
 * serialization.
 */
using System;

namespace Draberix.Controls
{
    [Serializable()]
    public class DraberixColumn
    {
        private String _title;
        private enmDraberixTypeColumn _typeColumn;
        private String _dbField;
        private int _iColuna;
        private int _size;

        public String Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public enmDraberixTypeColumn TypeColumn
        {
            get { return _typeColumn; }
            set { _typeColumn = value; }
        }
        public String DbField
        {
            get { return _dbField; }
            set { _dbField = value; }
        }
        public int IdxColuna
        {
            get { return _iColuna; }
            set { _iColuna = value; }
        }
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }
        

        /// <summary>
        /// Title and DbField start as empty strings, while TypeColumn and Size keep their default
        /// values, the enum's zero value and 0.
        /// </summary>
        public DraberixColumn()
        {
            this.Title = "";
            this.DbField = "";
        }
        /// <summary>
        /// IdxColuna is not set here and keeps 0.
        /// </summary>
        public DraberixColumn(String title, enmDraberixTypeColumn typeColumn, String dbField, int size)
        {
            this.Title = title;
            this.TypeColumn = typeColumn;
            this.DbField = dbField;
            this.Size = size;
        }
    }
}
