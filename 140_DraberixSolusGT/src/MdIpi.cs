/*
 * Groups the IPI data of an item: CST, tax values, framing class, control seal and framing, each
 * held in a settable property.
 */
namespace Draberix.Solus.GT
{
	public class MdIpi
	{
		private MdCst _CST;

		private MdTributo _Tributo;

		private MdClasseEnquadramentoIpi _ClasseEnquadramento;

		private MdSeloControleIpi _SeloControle;

		private MdEnquadramentoIpi _Enquadramento;

		public MdCst CST
		{
			get
			{
				return this._CST;
			}
			set
			{
				this._CST = value;
			}
		}

		public MdTributo Tributo
		{
			get
			{
				return this._Tributo;
			}
			set
			{
				this._Tributo = value;
			}
		}

		public MdClasseEnquadramentoIpi ClasseEnquadramento
		{
			get
			{
				return this._ClasseEnquadramento;
			}
			set
			{
				this._ClasseEnquadramento = value;
			}
		}

		public MdSeloControleIpi SeloControle
		{
			get
			{
				return this._SeloControle;
			}
			set
			{
				this._SeloControle = value;
			}
		}

		public MdEnquadramentoIpi Enquadramento
		{
			get
			{
				return this._Enquadramento;
			}
			set
			{
				this._Enquadramento = value;
			}
		}

		/// <summary>
		/// Every part is created empty up front, so the properties are non-null straight after
		/// construction and callers can set fields on them directly. The setters still accept null
		/// later.
		/// </summary>
		public MdIpi()
		{
			this.CST = new MdCst();
			this.Tributo = new MdTributo();
			this.ClasseEnquadramento = new MdClasseEnquadramentoIpi();
			this.SeloControle = new MdSeloControleIpi();
			this.Enquadramento = new MdEnquadramentoIpi();
		}
	}
}
