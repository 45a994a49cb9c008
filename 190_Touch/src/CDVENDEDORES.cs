/*
 * Holds one row of the CDVENDEDORES table in a plain property object and moves it to and from the
 * database through a CRUD wrapper. The wrapper owns one record instance in Tab. Open fills it from
 * a query on CODVENDEDOR, callers edit its properties, and Save writes them back as an insert or
 * an update through the SQL assistant. Assign copies values between records without touching the
 * database.
 */
using System;

public class CDVENDEDORES {
        private int _CODVENDEDOR = 0;
        private int _IDCDCOLABORADORES = 0;
        private decimal _COMISSAO = 0;
        private String _INATIVO = "";
        /// <summary>
        /// Both date fields start at the moment the object is built, so a record that is never
        /// opened saves its creation time unless a caller sets them.
        /// </summary>
        private DateTime _DTALTER = DateTime.Now;
        private DateTime _HRALTER = DateTime.Now;
        private int _IDSERVER = 0;
        private String _ENVIADO = "";
        private int _DIA_PGTO = 0;
        private String _SENHA = "";
        /// <summary>
        /// Open and Save never read or write this flag, so it lives only on the in-memory object.
        /// Assign is the one place that carries it over.
        /// </summary>
        private bool _AUTENTICADO = false;
        public int CODVENDEDOR{
            get { return _CODVENDEDOR;  }
            set { _CODVENDEDOR = value;  }
        }
        public int IDCDCOLABORADORES{
            get { return _IDCDCOLABORADORES;  }
            set { _IDCDCOLABORADORES = value;  }
        }
        public decimal COMISSAO{
            get { return _COMISSAO;  }
            set { _COMISSAO = value;  }
        }
        public String INATIVO{
            get { return _INATIVO;  }
            set { _INATIVO = value;  }
        }
        public DateTime DTALTER{
            get { return _DTALTER;  }
            set { _DTALTER = value;  }
        }
        public DateTime HRALTER{
            get { return _HRALTER;  }
            set { _HRALTER = value;  }
        }
        public int IDSERVER{
            get { return _IDSERVER;  }
            set { _IDSERVER = value;  }
        }
        public String ENVIADO{
            get { return _ENVIADO;  }
            set { _ENVIADO = value;  }
        }
        public int DIA_PGTO{
            get { return _DIA_PGTO;  }
            set { _DIA_PGTO = value;  }
        }
        public String SENHA{
            get { return _SENHA;  }
            set { _SENHA = value;  }
        }
        public bool AUTENTICADO{
            get { return _AUTENTICADO;  }
            set { _AUTENTICADO = value;  }
        }
        /// <summary>
        /// Copies every property, AUTENTICADO included, into this instance one at a time. The
        /// source must not be null. Later edits to either object stay separate because every field
        /// is a value type or a string.
        /// </summary>
        public void Assign( CDVENDEDORES tb ){
            CODVENDEDOR = tb.CODVENDEDOR;
            IDCDCOLABORADORES = tb.IDCDCOLABORADORES;
            COMISSAO = tb.COMISSAO;
            INATIVO = tb.INATIVO;
            DTALTER = tb.DTALTER;
            HRALTER = tb.HRALTER;
            IDSERVER = tb.IDSERVER;
            ENVIADO = tb.ENVIADO;
            DIA_PGTO = tb.DIA_PGTO;
            SENHA = tb.SENHA;
            AUTENTICADO = tb.AUTENTICADO;
        }
    }
public class bsCDVENDEDORES : Draberix.Sql_Assistant.mdlCrud{
        private CDVENDEDORES _Tab = new CDVENDEDORES();
        public bsCDVENDEDORES( Draberix.Database.DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa ):base(adb,asa) {
        }
        public CDVENDEDORES Tab{
            get{
                return _Tab;
            }
            set{
                _Tab = value;
            }
        }
        /// <summary>
        /// Loads the row whose CODVENDEDOR equals id. When the query returns no table or no row,
        /// Tab keeps whatever values it already held, so a miss does not reset it.
        /// </summary>
        public override void Open(int id){
            System.Data.DataSet ds;
            ds = db.AsDataset(" Select * from CDVENDEDORES where CODVENDEDOR = " + id.ToString());
            if ( ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0  ){
                _Tab.CODVENDEDOR = Draberix.Class.ConvertValue.ToInt("CODVENDEDOR", ds );
                _Tab.IDCDCOLABORADORES = Draberix.Class.ConvertValue.ToInt("IDCDCOLABORADORES", ds );
                _Tab.COMISSAO = Draberix.Class.ConvertValue.ToDecimal("COMISSAO", ds );
                _Tab.INATIVO = Draberix.Class.ConvertValue.ToString("INATIVO", ds );
                _Tab.DTALTER = Draberix.Class.ConvertValue.ToDateTime("DTALTER", ds );
                _Tab.HRALTER = Draberix.Class.ConvertValue.ToDateTime("HRALTER", ds );
                _Tab.IDSERVER = Draberix.Class.ConvertValue.ToInt("IDSERVER", ds );
                _Tab.ENVIADO = Draberix.Class.ConvertValue.ToString("ENVIADO", ds );
                _Tab.DIA_PGTO = Draberix.Class.ConvertValue.ToInt("DIA_PGTO", ds );
                _Tab.SENHA = Draberix.Class.ConvertValue.ToString("SENHA", ds );
            }
        }
        /// <summary>
        /// Copies into the existing Tab rather than swapping the reference, so code already holding
        /// this Tab sees the new values.
        /// </summary>
        public void Assign( bsCDVENDEDORES bs ){
            _Tab.Assign( bs.Tab );
        }
        /// <summary>
        /// Builds the column list from Tab and runs it as an insert or an update. CODVENDEDOR is
        /// left out of the list because it is either named as the key for Insert or used in the
        /// where clause.
        /// </summary>
        public override bool Save(Draberix.Sql_Assistant.enmCrud tp){
            // Clear comes first so that fields queued by an earlier Save on the same assistant do
            // not slip into this statement.
            sa.Clear();
            sa.Table = "CDVENDEDORES";
            sa.AddField("IDCDCOLABORADORES" ,_Tab.IDCDCOLABORADORES);
            sa.AddField("COMISSAO" ,_Tab.COMISSAO);
            sa.AddField("INATIVO" ,_Tab.INATIVO);
            // Dates are sent as the text of DateTime.ToString, which follows the current culture.
            sa.AddField("DTALTER" ,_Tab.DTALTER.ToString());
            sa.AddField("HRALTER" ,_Tab.HRALTER.ToString());
            sa.AddField("IDSERVER" ,_Tab.IDSERVER);
            sa.AddField("ENVIADO" ,_Tab.ENVIADO);
            sa.AddField("DIA_PGTO" ,_Tab.DIA_PGTO);
            sa.AddField("SENHA" ,_Tab.SENHA);
       
            if ( tp == Draberix.Sql_Assistant.enmCrud.Insert ){
                return sa.Insert("CODVENDEDOR");
            }
            else{
                return sa.Update(" where CODVENDEDOR = " + _Tab.CODVENDEDOR.ToString());
            }
        }
    }
