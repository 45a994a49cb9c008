/*
 * Holds one record of six get/set properties and a Clone that returns a shallow copy. Four of the
 * fields are non-nullable and start at 0, so an unset VLRFORMAPGTO reads as 0m rather than null.
 * IDVDAPDV matches the int key of VDAPDV in name and type.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class VDAFORMAPGTO : ICloneable
	{
		private int _IDVDAFORMAPGTO = default(int);
		private int _IDVDAPDV = default(int);
		private decimal _VLRFORMAPGTO = default(decimal);
		private int? _CODADMINISTRADORA = default(int?);
		private string _ESCRITURA_EFD_ICMS = null;
		/// <summary>
		/// CODFORN is a non-nullable int here, unlike the int? of the same name in
		/// RECEBMERCADORIAS, so an unset value reads as 0 rather than null.
		/// </summary>
		private int _CODFORN = default(int);

		public int IDVDAFORMAPGTO
		{
			get { return this._IDVDAFORMAPGTO; }
			set { this._IDVDAFORMAPGTO = value; }
		}

		public int IDVDAPDV
		{
			get { return this._IDVDAPDV; }
			set { this._IDVDAPDV = value; }
		}

		public decimal VLRFORMAPGTO
		{
			get { return this._VLRFORMAPGTO; }
			set { this._VLRFORMAPGTO = value; }
		}

		public int? CODADMINISTRADORA
		{
			get { return this._CODADMINISTRADORA; }
			set { this._CODADMINISTRADORA = value; }
		}

		public string ESCRITURA_EFD_ICMS
		{
			get { return this._ESCRITURA_EFD_ICMS; }
			set { this._ESCRITURA_EFD_ICMS = value; }
		}

		public int CODFORN
		{
			get { return this._CODFORN; }
			set { this._CODFORN = value; }
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

}
