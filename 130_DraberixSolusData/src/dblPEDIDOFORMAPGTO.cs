/*
 * Holds one PEDIDOFORMAPGTO row and reads and writes it. bsPEDIDOFORMAPGTO fills its Tab in Open
 * and writes Tab in Save. The key returned by an insert goes into CodPedidoFormaPgto, not into
 * Tab. VLRUSUARIO lives on the holder and is copied by Assign, but Open and Save do not touch it,
 * so its value neither reaches nor comes from the table here.
 */
using System.Data;
using Draberix.Sql_Assistant;
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.Data
{
    public class PEDIDOFORMAPGTO
    {
        int _IDPEDIDOFORMAPGTO = 0;
        int _CODPEDIDO = 0;
        int _CODFORMA = 0;
        int _CODCOND = 0;
        decimal _VLRFORMAPGTO = 0;
        decimal _VLRFORMAPGTO_USER = 0;
        int _CODADMINISTRADORA = 0;
        decimal _VLRUSUARIO = 0;

        public int IDPEDIDOFORMAPGTO
        {
            get { return _IDPEDIDOFORMAPGTO; }
            set { _IDPEDIDOFORMAPGTO = value; }
        }
        public int CODPEDIDO
        {
            get { return _CODPEDIDO; }
            set { _CODPEDIDO = value; }
        }
        public int CODFORMA
        {
            get { return _CODFORMA; }
            set { _CODFORMA = value; }
        }
        public int CODCOND
        {
            get { return _CODCOND; }
            set { _CODCOND = value; }
        }
        public decimal VLRFORMAPGTO
        {
            get { return _VLRFORMAPGTO; }
            set { _VLRFORMAPGTO = value; }
        }
        public decimal VLRFORMAPGTO_USER
        {
            get { return _VLRFORMAPGTO_USER; }
            set { _VLRFORMAPGTO_USER = value; }
        }
        public int CODADMINISTRADORA
        {
            get { return _CODADMINISTRADORA; }
            set { _CODADMINISTRADORA = value; }
        }
        public decimal VLRUSUARIO
        {
            get { return _VLRUSUARIO; }
            set { _VLRUSUARIO = value; }
        }

        /// <summary>
        /// Copies all eight fields, VLRUSUARIO included.
        /// </summary>
        public void Assign(PEDIDOFORMAPGTO tb)
        {
            IDPEDIDOFORMAPGTO=tb.IDPEDIDOFORMAPGTO;
            CODPEDIDO=tb.CODPEDIDO;
            CODFORMA=tb.CODFORMA;
            CODCOND=tb.CODCOND;
            VLRFORMAPGTO=tb.VLRFORMAPGTO;
            VLRFORMAPGTO_USER=tb.VLRFORMAPGTO_USER;
            CODADMINISTRADORA=tb.CODADMINISTRADORA;
            VLRUSUARIO=tb.VLRUSUARIO;
        }
    }
    public class bsPEDIDOFORMAPGTO : mdlCrud
    {
        PEDIDOFORMAPGTO _Tab = new PEDIDOFORMAPGTO();
        /// <summary>
        /// Written only at the end of Save. It holds the key from the last insert, or 0 after an
        /// update.
        /// </summary>
        int _CodPedidoFormaPgto = 0;

        public bsPEDIDOFORMAPGTO(DatabaseConnection adb, SqlAssistant asa): base(adb, asa)
        {
        }
        public PEDIDOFORMAPGTO Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }
        /// <summary>
        /// Read-only to callers, so it changes only through Save.
        /// </summary>
        public int CodPedidoFormaPgto
        {
            get { return _CodPedidoFormaPgto; }
        }
        public override void Open(int ID)
        {
            DataSet ds = db.AsDataset(" Select * from PEDIDOFORMAPGTO where IDPEDIDOFORMAPGTO = " + ID.ToString());
            // If nothing matches, Tab keeps its previous values. VLRUSUARIO is not read in either
            // case.
            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                _Tab.IDPEDIDOFORMAPGTO = ConvertValue.ToInt("IDPEDIDOFORMAPGTO", ds);
                _Tab.CODPEDIDO = ConvertValue.ToInt("CODPEDIDO", ds);
                _Tab.CODFORMA = ConvertValue.ToInt("CODFORMA", ds);
                _Tab.CODCOND = ConvertValue.ToInt("CODCOND", ds);
                _Tab.VLRFORMAPGTO = ConvertValue.ToDecimal("VLRFORMAPGTO", ds);
                _Tab.VLRFORMAPGTO_USER = ConvertValue.ToDecimal("VLRFORMAPGTO_USER", ds);
                _Tab.CODADMINISTRADORA = ConvertValue.ToInt("CODADMINISTRADORA", ds);

            }
        }

        public void Assign(bsPEDIDOFORMAPGTO bs)
        {
            _Tab.Assign(bs.Tab);
        }


        public override bool Save(enmCrud tp)
        {
            // Cod stays 0 unless Insert assigns it, so an update resets CodPedidoFormaPgto to 0.
            int Cod = 0;

            sa.Clear();
            sa.Table = "PEDIDOFORMAPGTO";
            // The key is sent as a field in both branches. On insert it is sent alongside the key
            // column name passed to Insert.
            sa.AddField("IDPEDIDOFORMAPGTO", _Tab.IDPEDIDOFORMAPGTO);
            sa.AddField("CODPEDIDO", _Tab.CODPEDIDO);
            sa.AddField("CODFORMA", _Tab.CODFORMA);
            sa.AddField("CODCOND", _Tab.CODCOND);
            sa.AddField("VLRFORMAPGTO", _Tab.VLRFORMAPGTO);
            sa.AddField("VLRFORMAPGTO_USER", _Tab.VLRFORMAPGTO_USER);
            sa.AddField("CODADMINISTRADORA", _Tab.CODADMINISTRADORA);

            bool ok = false;
            if (tp == enmCrud.Insert)
            {
                // The new key lands in Cod, not in Tab. For example, an insert returning 57 sets
                // CodPedidoFormaPgto to 57, while Tab.IDPEDIDOFORMAPGTO keeps its old value.
                ok = sa.Insert(out Cod, "IDPEDIDOFORMAPGTO");
            }
            else
            {
                // Update targets the row whose key is in Tab, so Tab must have been loaded or
                // assigned first.
                ok = sa.Update(" where IDPEDIDOFORMAPGTO = " + _Tab.IDPEDIDOFORMAPGTO.ToString());
            }

            // Assigned after either branch, so the property reflects only the latest Save call.
            _CodPedidoFormaPgto = Cod;
            return ok;
        }
    }
}
