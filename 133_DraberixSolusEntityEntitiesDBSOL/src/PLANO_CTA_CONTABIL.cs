/*
 * Holds one record of nine values as plain get/set properties, with a Clone that returns a shallow
 * copy sharing no mutable state. IDSUP has the same int type as the key IDPLANO_CTA_CONTABIL but
 * is nullable, and nothing here relates its value to any other instance.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PLANO_CTA_CONTABIL : System.ICloneable
	{
		#region ATRIBUTOS PRIVADOS
		private int _IDPLANO_CTA_CONTABIL;
		private int? _IDSUP;
		private string _DESCRICAO;
		private string _CODPLANOCONTAS;
		private string _GERA_MOVTO;
		private DateTime? _DHCADAST;
		private string _INATIVO;
		/// <summary>
		/// DTALTER and HRALTER store the date and the time separately. A DateTime can itself carry
		/// a time part, and nothing here keeps the two fields consistent.
		/// </summary>
		private DateTime? _DTALTER;
		private TimeSpan? _HRALTER;
		#endregion

		#region ATRIBUTOS PÚBLICOS
		public int IDPLANO_CTA_CONTABIL { get { return _IDPLANO_CTA_CONTABIL; } set { _IDPLANO_CTA_CONTABIL = value; } }
		public int? IDSUP { get { return _IDSUP; } set { _IDSUP = value; } }
		public string DESCRICAO { get { return _DESCRICAO; } set { _DESCRICAO = value; } }
		public string CODPLANOCONTAS { get { return _CODPLANOCONTAS; } set { _CODPLANOCONTAS = value; } }
		public string GERA_MOVTO { get { return _GERA_MOVTO; } set { _GERA_MOVTO = value; } }
		public DateTime? DHCADAST { get { return _DHCADAST; } set { _DHCADAST = value; } }
		public string INATIVO { get { return _INATIVO; } set { _INATIVO = value; } }
		public DateTime? DTALTER { get { return _DTALTER; } set { _DTALTER = value; } }
		public TimeSpan? HRALTER { get { return _HRALTER; } set { _HRALTER = value; } }
		#endregion

		public object Clone()
		{
			return (this.MemberwiseClone());
		}

	}
}
