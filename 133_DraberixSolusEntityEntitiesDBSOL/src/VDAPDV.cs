/*
 * Holds one record as twenty-two auto-implemented properties, plus a Clone that returns a shallow
 * copy. MemberwiseClone copies each hidden backing field just as it would copy an explicit one.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class VDAPDV : ICloneable
	{
		/// <summary>
		/// IDVDAPDV, CODLOJA and CODPDV are non-nullable and start at 0. IDVDAPDV has the same name
		/// and type as the link field in VDAPDVITEM, VDAFORMAPGTO and VDAIMPORTACAO.
		/// </summary>
		public int IDVDAPDV { get; set; }
		public int CODLOJA { get; set; }
		public int CODPDV { get; set; }
		public int? CODOPER { get; set; }
		public int? CODVENDEDOR { get; set; }
		public int? CODMOVIMENTO { get; set; }
		public int? COO { get; set; }
		public DateTime? DTEMISSAO { get; set; }
		public string CANCELADO { get; set; }
		public string TIPO { get; set; }
		public decimal? VLRDESC { get; set; }
		public decimal? VLRACRES { get; set; }
		/// <summary>
		/// VLRTOTAL is stored as assigned and is not derived here from VLRDESC, from VLRACRES or
		/// from any items.
		/// </summary>
		public decimal? VLRTOTAL { get; set; }
		public DateTime? DTMOVTO { get; set; }
		public string CLI_DOC { get; set; }
		public string CLI_NOME { get; set; }
		public string MODELOECF { get; set; }
		public string NUMSERIEECF { get; set; }
		public string MODELO_DOC { get; set; }
		public string CHAVE_ACESSO { get; set; }
		public string CHAVE_ACESSO_CANC { get; set; }
		public DateTime? DATAHORA_CANC { get; set; }


		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
