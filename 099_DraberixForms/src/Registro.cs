/*
 * Wraps a BaseRegister dialog. The caller sets the query text, primary key column, extra filter,
 * title and grid columns through AddColumn, then calls Show. Show copies these onto the form, sets
 * up its fields and opens it modally. Form buttons and form events go to private handlers, which
 * read the selected row's key and raise the caller's event with it. When the event hands back a
 * nonzero key, that single row is queried again by appending a WHERE clause to SQL. Events must be
 * subscribed before Show, because Show wires handlers only for events that have subscribers at
 * that moment.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Draberix.Database;
using Draberix.Class;


namespace Draberix.Forms
{
    public class Register
    {
        /// <summary>
        /// Kept so Show can build a new form with the same setting when the field has been set to
        /// null.
        /// </summary>
        private bool _CaseSensitive;
        private BaseRegister _Form;
        private DatabaseConnection _Database;                

        /// <summary>
        /// LoadModified appends "WHERE key = code" straight onto this text, so the text is expected
        /// to end before any WHERE clause.
        /// </summary>
        private string _SQL;
        public string SQL
        {
            get { return _SQL; }
            set { _SQL = value; }
        }

        private string _PrimaryKey;
        public string PrimaryKey
        {
            get { return _PrimaryKey; }
            set { _PrimaryKey = value; }
        }

        private string _AditionalFilter;
        public string AditionalFilter
        {
            get { return _AditionalFilter; }
            set { _AditionalFilter = value; }
        }

        private String _Text;
        public String Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// Gives direct access to the same form instance that Show configures and opens.
        /// </summary>
        public BaseRegister FormConsult
        {
            get { return _Form; }
            set {_Form = value;}
        }

        public event InsertEventHandler OnInsert;
        public event UpdateConsultEventHandler OnUpdate;
        public event UpdateConsultEventHandler OnToConsult;
        public event UpdateConsultEventHandler OnToPrint;
        public event UpdateConsultEventHandler OnToCancel;        

        /// <summary>
        /// Case sensitivity defaults to false.
        /// </summary>
        public Register(DatabaseConnection aDatabase)
            : this(aDatabase, false)
        {
        }

        /// <summary>
        /// Handed to the form in Show as the same list object, not a copy.
        /// </summary>
        private List<clsInfoColumns> _Info = new List<clsInfoColumns>();
        
        public Register(DatabaseConnection aDatabase, bool CaseSensitive)
        {
            _CaseSensitive          = CaseSensitive;
            _Database               = aDatabase;
            // The form is created here, so FormConsult is non-null right after construction.
            _Form                   = new BaseRegister(_Database, CaseSensitive);                                                              
        }
        ~Register()
        {
            _Form.Dispose();
            _Form = null;
        }

        /// <summary>
        /// Looks up the PrimaryKey column of the form's current result and converts it to int. Any
        /// exception from the lookup or the conversion yields 0, which LoadModified treats as
        /// nothing to reload.
        /// </summary>
        public int SelectedCode()
        {
            try
            {
                return ConvertValue.ToInt(_Form.ResultField(PrimaryKey));
            }
            catch
            {
                return 0;
            }
        }

        public void Show()
        {
			// Keeps the appended WHERE from running into the last token. For example, "SELECT *
			// FROM t" becomes "SELECT * FROM t ". Each call to Show adds one more space.
			SQL += " ";

            // Rebuilds the form if the field has been set to null, whether through FormConsult or
            // by the finalizer.
            if (_Form == null)
            {
                _Form = new BaseRegister(_Database, _CaseSensitive);                                                              
            }

            _Form.Text                              = Text;
            _Form._Info                             = _Info;
            _Form.Sql                               = SQL;
            _Form.AditionalFilter                   = AditionalFilter;
            // Runs after the column list, SQL and filter assignments above, so it works with the
            // values set by this call.
            _Form.ConfiguraCampos();                   
            // Removing the handler before adding it keeps exactly one subscription when Show is
            // called again on the same form; removing a handler that is not attached does nothing.
            // The button Click and the form's own OnInsert both lead to InsertClick.
            if (OnInsert != null)
            {
                _Form.btnIncluir.Click  -= new EventHandler(InsertClick);
                _Form.OnInsert          -= new EventHandler(InsertClick);
                _Form.btnIncluir.Click  += new EventHandler(InsertClick);     
                _Form.OnInsert          += new EventHandler(InsertClick);
            }
            if (OnUpdate != null)
            {
                _Form.btnAlterar.Click  -= new EventHandler(UpdateClick);
                _Form.OnUpdate          -= new EventHandler(UpdateClick);
                _Form.btnAlterar.Click  += new EventHandler(UpdateClick);
                _Form.OnUpdate          += new EventHandler(UpdateClick);
            }
            if (OnToConsult != null)
            {
                _Form.btnConsultar.Click    -= new EventHandler(ToConsultClick);
                _Form.OnToConsult           -= new EventHandler(ToConsultClick);
                _Form.btnConsultar.Click    += new EventHandler(ToConsultClick);
                _Form.OnToConsult           += new EventHandler(ToConsultClick);
            }
            if (OnToCancel != null)
            {
                _Form.btnCancelar.Click     -= new EventHandler(ToCancelClick);
                _Form.OnToCancel            -= new EventHandler(ToCancelClick);
                _Form.btnCancelar.Click     += new EventHandler(ToCancelClick);
                _Form.OnToCancel            += new EventHandler(ToCancelClick);
            }
            if (OnToPrint != null)
            {
                _Form.btnImprimir.Click     -= new EventHandler(ToPrintClick);
                _Form.OnToPrint             -= new EventHandler(ToPrintClick);
                _Form.btnImprimir.Click     += new EventHandler(ToPrintClick);
                _Form.OnToPrint             += new EventHandler(ToPrintClick);
            }

            // Blocks until the dialog closes; every handler wired above runs during this call.
            _Form.ShowDialog();                       
        }

        /// <summary>
        /// The shorter overloads fill in defaults: width 100, left alignment, empty format and null
        /// text, visible and read-only.
        /// </summary>
        public void AddColumn(string aTitle, string aFieldname)
        {
            AddColumn(aTitle, aFieldname, 100, HorizontalAlignment.Left, "", true, true, "");
        }

        public void AddColumn(string aTitle, string aFieldname, int aWidth)
        {
            AddColumn(aTitle, aFieldname, aWidth, HorizontalAlignment.Left, "", true, true, "");
        }

        public void AddColumn(string aTitle, string aFieldname, int aWidth, HorizontalAlignment aAlignment)
        {
            AddColumn(aTitle, aFieldname, aWidth, aAlignment, "", true, true, "");
        }

        public void AddColumn(string aTitle, string aFieldname, int aWidth, HorizontalAlignment aAlignment, string aFormat)
        {
            AddColumn(aTitle, aFieldname, aWidth, aAlignment, aFormat, true, true, "");
        }

        public void AddColumn(string aTitle, string aFieldname, int aWidth, HorizontalAlignment aAlignment, string aFormat, bool aVisible)
        {
            AddColumn(aTitle, aFieldname, aWidth, aAlignment, aFormat, aVisible, true, "");
        }

        public void AddColumn(string aTitle, string aFieldname, int aWidth, HorizontalAlignment aAlignment, string aFormat, bool aVisible, bool aReadonly)
        {
            AddColumn(aTitle, aFieldname, aWidth, aAlignment, aFormat, aVisible, aReadonly, "");
        }

        /// <summary>
        /// Appends one column description in call order; duplicate field names are not checked.
        /// </summary>
        public void AddColumn(string aTitle, string aFieldname, int aWidth, HorizontalAlignment aAlignment, string aFormat, bool aVisible, bool aReadonly, string aNullText)
        {
            clsInfoColumns aInfo    = new clsInfoColumns();

            aInfo.Alignment     = aAlignment;
            aInfo.Fieldname     = aFieldname;
            aInfo.Format        = aFormat;
            aInfo.NullText      = aNullText;
            aInfo.Readonly      = aReadonly;
            aInfo.Title         = aTitle;
            aInfo.Visible       = aVisible;
            aInfo.Width         = aWidth;

            _Info.Add(aInfo);
        }

        private void Query(string SQL)
        {
            _Form.Consult_Base(SQL);
        }

        /// <summary>
        /// With SQL "SELECT * FROM t ", key "ID" and code 5, the query becomes "SELECT * FROM t
        /// WHERE ID = 5". It is passed to the form's Consult_Base, and the grid's current row is
        /// selected if one exists. A code of 0 does nothing.
        /// </summary>
        private void LoadModified(int aCode)
        {
            if (aCode != 0)
            {
                string aSql = SQL + "WHERE " + PrimaryKey + " = " + aCode.ToString();

                Query(aSql);

                if (_Form.GridDados.CurrentRowIndex >= 0)
                {
                    _Form.GridDados.Select(_Form.GridDados.CurrentRowIndex);
                }
            }
        }

        /// <summary>
        /// OnInsert takes an out parameter, so the subscriber reports the new record's key. If it
        /// leaves 0, nothing is reloaded. With several subscribers, the value from the last one
        /// wins.
        /// </summary>
        private void InsertClick(object sender, EventArgs e)
        {
            if (OnInsert != null)
            {
                int aCode = 0;
                
                OnInsert.Invoke(out aCode);                                
                LoadModified(aCode);                
            }                        
        }

        /// <summary>
        /// Passes the selected key by ref. The subscriber may change it, and whatever value comes
        /// back is reloaded.
        /// </summary>
        private void UpdateClick(object sender, EventArgs e)
        {
            if (OnUpdate != null)
            {
                int aCode = SelectedCode();
                
                OnUpdate.Invoke(ref aCode);
                LoadModified(aCode);                
            }
        }


        private void ToConsultClick(object sender, EventArgs e)
        {
            if (OnToConsult != null)
            {
                int aCode = SelectedCode();
                
                OnToConsult.Invoke(ref aCode);
                LoadModified(aCode);                
            }
        }

        /// <summary>
        /// Follows the same pattern as update: the key is passed by ref, and the returned key is
        /// reloaded when it is nonzero.
        /// </summary>
        private void ToCancelClick(object sender, EventArgs e)
        {
            if (OnToCancel != null)
            {
                int aCode = SelectedCode();
                OnToCancel.Invoke(ref aCode);
                LoadModified(aCode);                
            }
        }

        /// <summary>
        /// Passes the selected key by ref, but nothing is reloaded afterwards.
        /// </summary>
        private void ToPrintClick(object sender, EventArgs e)
        {
            if (OnToPrint != null)
            {
                int aCode = SelectedCode();
                
                OnToPrint.Invoke(ref aCode);                
            }
        }
    }

    /// <summary>
    /// Describes one grid column for the form. The field initializers give width 0 and Readonly
    /// false, while Start sets width 100 and Readonly true.
    /// </summary>
    public class clsInfoColumns
    {
        private string _Title               = "";
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _NullText            = "";
        public string NullText
        {
            get { return _NullText; }
            set { _NullText = value; }
        }

        private string _Fieldname           = "";
        public string Fieldname
        {
            get { return _Fieldname; }
            set { _Fieldname = value; }
        }

        private HorizontalAlignment _Alignment  = HorizontalAlignment.Left;
        public HorizontalAlignment Alignment
        {
            get { return _Alignment; }
            set { _Alignment = value; }
        }

        private string _Format                  = "";
        public string Format
        {
            get { return _Format; }
            set { _Format = value; }
        }

        private int _Width                      = 0;
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        private bool _Readonly                  = false;
        public bool Readonly
        {
            get { return _Readonly; }
            set { _Readonly = value; }
        }

        private bool _Visible                   = true;
        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        /// <summary>
        /// AddColumn never sets this, so it stays false unless assigned directly.
        /// </summary>
        private bool _IsNumeric                 = false;
        public bool IsNumeric
        {
            get { return _IsNumeric; }
            set { _IsNumeric = value; }
        }

        /// <summary>
        /// Puts every property back to the Start values listed here, which are not the same as the
        /// field initializers.
        /// </summary>
        public void Start()
        {
            _Title              = "";
            _NullText           = "";
            _Fieldname          = "";
            _Alignment          = HorizontalAlignment.Left;
            _Format             = "";
            _Width              = 100;
            _Readonly           = true;
            _Visible            = true;
            _IsNumeric          = false;
        }
    }    
}
