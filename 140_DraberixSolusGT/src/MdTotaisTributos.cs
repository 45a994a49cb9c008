/*
 * Holds one MdValores per tax (ICMS, IPI, ISS, PIS and COFINS) to form a set of tax totals.
 */
namespace Draberix.Solus.GT
{
	public class MdTotaisTributos
	{
		private MdValores _icms;

		private MdValores _ipi;

		private MdValores _iss;

		private MdValores _pis;

		private MdValores _cofins;

		public MdValores Icms
		{
			get
			{
				return this._icms;
			}
			set
			{
				this._icms = value;
			}
		}

		public MdValores Ipi
		{
			get
			{
				return this._ipi;
			}
			set
			{
				this._ipi = value;
			}
		}

		public MdValores Iss
		{
			get
			{
				return this._iss;
			}
			set
			{
				this._iss = value;
			}
		}

		public MdValores Pis
		{
			get
			{
				return this._pis;
			}
			set
			{
				this._pis = value;
			}
		}

		public MdValores Cofins
		{
			get
			{
				return this._cofins;
			}
			set
			{
				this._cofins = value;
			}
		}

		/// <summary>
		/// All five slots are filled with new MdValores at construction, so readers can use them
		/// without null checks unless a setter replaces one with null.
		/// </summary>
		public MdTotaisTributos()
		{
			this.Icms = new MdValores();
			this.Ipi = new MdValores();
			this.Iss = new MdValores();
			this.Pis = new MdValores();
			this.Cofins = new MdValores();
		}
	}
}
