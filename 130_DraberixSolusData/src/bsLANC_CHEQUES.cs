/*
 * Loads and saves one LANC_CHEQUES row through the connection and SQL helper passed to the mdlCrud
 * base. Open copies the matching row's columns into Tab. Save rebuilds the helper's field list
 * from Tab and then runs an insert or an update keyed on IDLANCCHEQUES, so Tab carries the record
 * between the two calls.
 */
using System.Data;
using System.Windows.Forms;
using Draberix.Sql_Assistant;
using Draberix.Database;
using Draberix.Class;
using Draberix.Controls;
using Draberix.Serialization;

namespace Draberix.Solus.Data
{
public class bsLANC_CHEQUES : mdlCrud
{
	private Data.LANC_CHEQUES _Tab = new Data.LANC_CHEQUES();
	public bsLANC_CHEQUES(DatabaseConnection adb,SqlAssistant asa) : base( adb,asa)
	{
	}
	public Data.LANC_CHEQUES Tab
	{
		get { return _Tab; }
		set { _Tab = value; }
	}
	/// <summary>
	/// Appends the integer id to the query, so id 7 gives "... where IDLANCCHEQUES = 7". If no
	/// table or no row comes back, Tab keeps its earlier values.
	/// </summary>
	public override void Open(int id)
	{
		DataSet _Rs;
		_Rs = base.db.AsDataset(" Select * from LANC_CHEQUES where IDLANCCHEQUES = " + id.ToString());
		if (_Rs.Tables.Count != 0)
			if (_Rs.Tables[0].Rows.Count != 0)
			{
				Tab.IDLANCCHEQUES = ConvertValue.ToInt("IDLANCCHEQUES",_Rs);
				Tab.IDLANCFIN = ConvertValue.ToInt("IDLANCFIN",_Rs);
				Tab.CODBANCO = ConvertValue.ToString("CODBANCO",_Rs);
				Tab.AGENCIA = ConvertValue.ToString("AGENCIA",_Rs);
				Tab.CTACORRENTE = ConvertValue.ToString("CTACORRENTE",_Rs);
				Tab.NRCHEQUE = ConvertValue.ToString("NRCHEQUE",_Rs);
				Tab.DTALTER = ConvertValue.ToDateTime("DTALTER",_Rs);
				Tab.HRALTER = ConvertValue.ToDateTime("HRALTER",_Rs);
				Tab.IDSERVER = ConvertValue.ToInt("IDSERVER",_Rs);
				Tab.ENVIADO = ConvertValue.ToString("ENVIADO",_Rs);
			}
	}
	/// <summary>
	/// Copies values into the existing Tab rather than sharing bs.Tab, so later edits to either
	/// object stay separate.
	/// </summary>
	public void Assign(Data.bsLANC_CHEQUES bs)
	{
		Tab.Assign(bs.Tab);
	}
	public override bool Save(enmCrud tp)
	{
		// Clearing first drops fields left on the shared helper by an earlier call.
		base.sa.Clear();
		base.sa.Table = "LANC_CHEQUES";
		base.sa.AddField("IDLANCFIN",_Tab.IDLANCFIN);
		base.sa.AddField("CODBANCO",_Tab.CODBANCO);
		base.sa.AddField("AGENCIA",_Tab.AGENCIA);
		base.sa.AddField("CTACORRENTE",_Tab.CTACORRENTE);
		base.sa.AddField("NRCHEQUE",_Tab.NRCHEQUE);
		base.sa.AddField("DTALTER",Draberix.Database.enmTypeDateField.Date,_Tab.DTALTER);
		base.sa.AddField("HRALTER",Draberix.Database.enmTypeDateField.Time,_Tab.HRALTER);
		base.sa.AddField("IDSERVER",_Tab.IDSERVER);
		base.sa.AddField("ENVIADO",_Tab.ENVIADO);
		// IDLANCCHEQUES is never added as a field. Any tp other than Insert updates the row keyed
		// by Tab.IDLANCCHEQUES, so that key must be set first, for example by Open.
		if (tp == enmCrud.Insert)
		{ return base.sa.Insert("IDLANCCHEQUES"); }
		else
		{ return base.sa.Update(" where IDLANCCHEQUES = " + _Tab.IDLANCCHEQUES.ToString()); }
	}
}
}
