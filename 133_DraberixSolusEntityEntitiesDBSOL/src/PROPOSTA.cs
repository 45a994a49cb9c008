/*
 * Holds one record of seventeen values as get/set properties over private fields, with a Clone
 * returning a shallow copy typed as object. Only CODPROPOSTA is non-nullable and starts at 0,
 * while every other member starts as null. No member depends on another, so every value is
 * whatever callers assign.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PROPOSTA : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _CODPROPOSTA;
		private DateTime? _DTEMISSAO;
		/// <summary>
		/// DTVALIDADE is not checked against DTEMISSAO, so a DTVALIDADE that is earlier or null is
		/// accepted.
		/// </summary>
		private DateTime? _DTVALIDADE;
		private int? _CODCLI;
		private int? _CODCOND;
		/// <summary>
		/// VLRTOTAL is not summed from any item objects. Setting PERDESC to 10 leaves VLRDESC and
		/// VLRTOTAL unchanged until a caller writes them too.
		/// </summary>
		private decimal? _VLRTOTAL;
		private decimal? _PERDESC;
		private decimal? _VLRDESC;
		private decimal? _PERACRES;
		private decimal? _VLRACRES;
		private string _OBS;
		private string _STATUS;
		private int? _CODUSUARIO;
		private int? _CODFORMA;
		private string _NOMECOMPT;
		/// <summary>
		/// IDPEDPROPORIGEM shares its name with the key of PEDPROPORIGEM, but nothing here checks
		/// that the value exists there.
		/// </summary>
		private int? _IDPEDPROPORIGEM;
		private int? _CODTABPRECO;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int CODPROPOSTA { get { return _CODPROPOSTA; } set { _CODPROPOSTA = value; } }
		public DateTime? DTEMISSAO { get { return _DTEMISSAO; } set { _DTEMISSAO = value; } }
		public DateTime? DTVALIDADE { get { return _DTVALIDADE; } set { _DTVALIDADE = value; } }
		public int? CODCLI { get { return _CODCLI; } set { _CODCLI = value; } }
		public int? CODCOND { get { return _CODCOND; } set { _CODCOND = value; } }
		public decimal? VLRTOTAL { get { return _VLRTOTAL; } set { _VLRTOTAL = value; } }
		public decimal? PERDESC { get { return _PERDESC; } set { _PERDESC = value; } }
		public decimal? VLRDESC { get { return _VLRDESC; } set { _VLRDESC = value; } }
		public decimal? PERACRES { get { return _PERACRES; } set { _PERACRES = value; } }
		public decimal? VLRACRES { get { return _VLRACRES; } set { _VLRACRES = value; } }
		public string OBS { get { return _OBS; } set { _OBS = value; } }
		public string STATUS { get { return _STATUS; } set { _STATUS = value; } }
		public int? CODUSUARIO { get { return _CODUSUARIO; } set { _CODUSUARIO = value; } }
		public int? CODFORMA { get { return _CODFORMA; } set { _CODFORMA = value; } }
		public string NOMECOMPT { get { return _NOMECOMPT; } set { _NOMECOMPT = value; } }
		public int? IDPEDPROPORIGEM { get { return _IDPEDPROPORIGEM; } set { _IDPEDPROPORIGEM = value; } }
		public int? CODTABPRECO { get { return _CODTABPRECO; } set { _CODTABPRECO = value; } }
		#endregion

		/// <summary>
		/// The copy is shallow, but every field is a value type, a nullable value type or an
		/// immutable string, so changing the clone leaves the original as it was.
		/// </summary>
		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}
