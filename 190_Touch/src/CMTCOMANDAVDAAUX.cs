/*
 * Maps one row of CMTCOMANDAVDAAUX, keyed by the integer ID, to a property object and reads or
 * writes it through a CRUD wrapper. The wrapper keeps one record in Tab. Open fills it from a
 * select on ID, and callers change its properties. Save then sends them back either as an insert
 * that names ID as the key or as an update filtered on the current ID. Assign copies values
 * between two wrappers or two records without a database call.
 */
using System;

public class CMTCOMANDAVDAAUX {
        private int _ID = 0;
        private int _CODCOMANDA = 0;
        private String _CODBARRA = "";
        private int _CODOPERADOR = 0;
        private int _CODCLIENTE = 0;
        /// <summary>
        /// DATA and HORA start at construction time. Save writes DATA as culture-formatted text but
        /// sends HORA through a time-typed field, so the two leave in different forms.
        /// </summary>
        private DateTime _DATA = DateTime.Now;
        private DateTime _HORA = DateTime.Now;
        private int _TERMINAL = 0;
        private int _STATUS = 0;
        private decimal _QTDE = 0;
        private decimal _PRECOVENDA = 0;
        /// <summary>
        /// Nothing here derives VLRTOTAL from QTDE and PRECOVENDA. Whatever a caller sets is what
        /// Save writes, so QTDE 3 at PRECOVENDA 2.50 is stored with VLRTOTAL 7.50 only if that
        /// value was assigned.
        /// </summary>
        private decimal _VLRTOTAL = 0;
        private String _BAIXADO = "";
        private int _CODVENDEDOR = 0;
        public int ID{
            get { return _ID;  }
            set { _ID = value;  }
        }
        public int CODCOMANDA{
            get { return _CODCOMANDA;  }
            set { _CODCOMANDA = value;  }
        }
        public String CODBARRA{
            get { return _CODBARRA;  }
            set { _CODBARRA = value;  }
        }
        public int CODOPERADOR{
            get { return _CODOPERADOR;  }
            set { _CODOPERADOR = value;  }
        }
        public int CODCLIENTE{
            get { return _CODCLIENTE;  }
            set { _CODCLIENTE = value;  }
        }
        public DateTime DATA{
            get { return _DATA;  }
            set { _DATA = value;  }
        }
        public DateTime HORA{
            get { return _HORA;  }
            set { _HORA = value;  }
        }
        public int TERMINAL{
            get { return _TERMINAL;  }
            set { _TERMINAL = value;  }
        }
        public int STATUS{
            get { return _STATUS;  }
            set { _STATUS = value;  }
        }
        public decimal QTDE{
            get { return _QTDE;  }
            set { _QTDE = value;  }
        }
        public decimal PRECOVENDA{
            get { return _PRECOVENDA;  }
            set { _PRECOVENDA = value;  }
        }
        public decimal VLRTOTAL{
            get { return _VLRTOTAL;  }
            set { _VLRTOTAL = value;  }
        }
        public String BAIXADO{
            get { return _BAIXADO;  }
            set { _BAIXADO = value;  }
        }
        public int CODVENDEDOR{
            get { return _CODVENDEDOR;  }
            set { _CODVENDEDOR = value;  }
        }
        /// <summary>
        /// Copies all fourteen properties, ID included. A record assigned from another and then
        /// saved as an update therefore targets the source row's ID.
        /// </summary>
        public void Assign( CMTCOMANDAVDAAUX tb ){
            ID = tb.ID;
            CODCOMANDA = tb.CODCOMANDA;
            CODBARRA = tb.CODBARRA;
            CODOPERADOR = tb.CODOPERADOR;
            CODCLIENTE = tb.CODCLIENTE;
            DATA = tb.DATA;
            HORA = tb.HORA;
            TERMINAL = tb.TERMINAL;
            STATUS = tb.STATUS;
            QTDE = tb.QTDE;
            PRECOVENDA = tb.PRECOVENDA;
            VLRTOTAL = tb.VLRTOTAL;
            BAIXADO = tb.BAIXADO;
            CODVENDEDOR = tb.CODVENDEDOR;
        }
    }
public class bsCMTCOMANDAVDAAUX : Draberix.Sql_Assistant.mdlCrud{
        private CMTCOMANDAVDAAUX _Tab = new CMTCOMANDAVDAAUX();
        public bsCMTCOMANDAVDAAUX( Draberix.Database.DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa ):base(adb,asa) {
        }
        public CMTCOMANDAVDAAUX Tab{
            get{
                return _Tab;
            }
            set{
                _Tab = value;
            }
        }
        /// <summary>
        /// Reads the row with ID equal to id, and ConvertValue pulls each column by name from the
        /// returned DataSet. When the result has no table or no row, every property keeps its prior
        /// value.
        /// </summary>
        public override void Open(int id){
            System.Data.DataSet ds;
            // The integer id is turned to text and joined into the query, so only its digits and
            // an optional minus sign reach the SQL.
            ds = db.AsDataset(" Select * from CMTCOMANDAVDAAUX where ID = " + id.ToString());
            if ( ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0  ){
                _Tab.ID = Draberix.Class.ConvertValue.ToInt("ID", ds );
                _Tab.CODCOMANDA = Draberix.Class.ConvertValue.ToInt("CODCOMANDA", ds );
                _Tab.CODBARRA = Draberix.Class.ConvertValue.ToString("CODBARRA", ds );
                _Tab.CODOPERADOR = Draberix.Class.ConvertValue.ToInt("CODOPERADOR", ds );
                _Tab.CODCLIENTE = Draberix.Class.ConvertValue.ToInt("CODCLIENTE", ds );
                _Tab.DATA = Draberix.Class.ConvertValue.ToDateTime("DATA", ds );
                _Tab.HORA = Draberix.Class.ConvertValue.ToDateTime("HORA", ds );
                _Tab.TERMINAL = Draberix.Class.ConvertValue.ToInt("TERMINAL", ds );
                _Tab.STATUS = Draberix.Class.ConvertValue.ToInt("STATUS", ds );
                _Tab.QTDE = Draberix.Class.ConvertValue.ToDecimal("QTDE", ds );
                _Tab.PRECOVENDA = Draberix.Class.ConvertValue.ToDecimal("PRECOVENDA", ds );
                _Tab.VLRTOTAL = Draberix.Class.ConvertValue.ToDecimal("VLRTOTAL", ds );
                _Tab.BAIXADO = Draberix.Class.ConvertValue.ToString("BAIXADO", ds );
                _Tab.CODVENDEDOR = Draberix.Class.ConvertValue.ToInt("CODVENDEDOR", ds );
            }
        }
        /// <summary>
        /// Copies into the current Tab object instead of replacing it, which keeps outside
        /// references to Tab in step.
        /// </summary>
        public void Assign( bsCMTCOMANDAVDAAUX bs ){
            _Tab.Assign( bs.Tab );
        }
        /// <summary>
        /// ID is absent from the field list. On Insert it is the key column handed to sa.Insert,
        /// and on Update it appears only in the where clause. The returned flag is whatever the
        /// assistant reports.
        /// </summary>
        public override bool Save(Draberix.Sql_Assistant.enmCrud tp){
            // Resets the assistant so that a previous table name or field list cannot leak into
            // this statement.
            sa.Clear();
            sa.Table = "CMTCOMANDAVDAAUX";
            sa.AddField("CODCOMANDA" ,_Tab.CODCOMANDA);
            sa.AddField("CODBARRA" ,_Tab.CODBARRA);
            sa.AddField("CODOPERADOR" ,_Tab.CODOPERADOR);
            sa.AddField("CODCLIENTE" ,_Tab.CODCLIENTE);
            sa.AddField("DATA" ,_Tab.DATA.ToString());
            // HORA uses the AddField overload that takes a date-field kind of Time, unlike DATA,
            // which is sent as plain text.
            sa.AddField("HORA" ,Draberix.Database.enmTypeDateField.Time,_Tab.HORA);
            sa.AddField("TERMINAL" ,_Tab.TERMINAL);
            sa.AddField("STATUS" ,_Tab.STATUS);
            sa.AddField("QTDE" ,_Tab.QTDE);
            sa.AddField("PRECOVENDA" ,_Tab.PRECOVENDA);
            sa.AddField("VLRTOTAL" ,_Tab.VLRTOTAL);
            sa.AddField("BAIXADO" ,_Tab.BAIXADO);
            sa.AddField("CODVENDEDOR" ,_Tab.CODVENDEDOR);
       
            if ( tp == Draberix.Sql_Assistant.enmCrud.Insert ){
                return sa.Insert("ID");
            }
            else{
                return sa.Update(" where ID = " + _Tab.ID.ToString());
            }
        }
    }
