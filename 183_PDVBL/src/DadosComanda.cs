/*
 * One item line of a comanda, held in public fields: product barcode, quantity, values,
 * salesperson, table seat, assembly, packaging, status and cancellation reason. There are three
 * constructors: an empty one for setting fields directly, a full one, and a shorter one for
 * callers that have no movement date, people count or terminal id.
 */
using System;

namespace PDV.BL
{
	public class DadosComanda
	{
		public int ID;
		public int codComanda;
		/// <summary>
		/// No constructor assigns codMesa, so it stays 0 unless set directly.
		/// </summary>
		public int codMesa;
		public string codBarra;
		public int codVendedor;
		public DateTime data;
		public int terminal;
		public int status;
		public decimal qtde;
		public decimal vlrTotal;
		public DateTime hora;
		public decimal vlrVenda;
		public int lugarMesa;
		public DateTime dtMovto;
		public int idMontagem;
		public int nrPessoas;
		public int idPdv;
		public string motivoCancelamento;
		public int idEmbalagem;
		public string codbarraEmbalagem;
		public int idEmbalagemPai;
		public string observacaoItem;

		/// <summary>
		/// Leaves every field at its default (0, null or DateTime.MinValue), for callers that fill
		/// the fields themselves.
		/// </summary>
		public DadosComanda()
		{
		}

		/// <summary>
		/// The aPRECOVENDA argument is stored in vlrVenda; every field except codMesa is assigned.
		/// </summary>
		public DadosComanda(int aID, int aCODCOMANDA, string aCODBARRA, int aCODVENDEDOR, DateTime aDATA, int aTERMINAL, int aSTATUS, decimal aQTDE, decimal aVLRTOTAL, DateTime aHORA, decimal aPRECOVENDA, int aLUGARMESA, DateTime aDTMOVTO, int aIDMONTAGEM, int aNRPESSOAS, int aIDPDV, string aMOTIVO_CANCELAMENTO, int idEmbalagem, string codbarraEmbalagem, int idEmbalagemPai, string observacaoItem)
		{
			ID = aID;
			codBarra = aCODBARRA;
			codComanda = aCODCOMANDA;
			codVendedor = aCODVENDEDOR;
			data = aDATA;
			terminal = aTERMINAL;
			status = aSTATUS;
			qtde = aQTDE;
			vlrTotal = aVLRTOTAL;
			hora = aHORA;
			vlrVenda = aPRECOVENDA;
			lugarMesa = aLUGARMESA;
			dtMovto = aDTMOVTO;
			idMontagem = aIDMONTAGEM;
			nrPessoas = aNRPESSOAS;
			idPdv = aIDPDV;
			motivoCancelamento = aMOTIVO_CANCELAMENTO;
			this.idEmbalagem = idEmbalagem;
			this.idEmbalagemPai = idEmbalagemPai;
			this.codbarraEmbalagem = codbarraEmbalagem;
			this.observacaoItem = observacaoItem;
		}

		/// <summary>
		/// Shorter form: dtMovto, nrPessoas, idPdv and codbarraEmbalagem keep their default values.
		/// </summary>
		public DadosComanda(int aID, int aCODCOMANDA, string aCODBARRA, int aCODVENDEDOR, DateTime aDATA, int aTERMINAL, int aSTATUS, decimal aQTDE, decimal aVLRTOTAL, DateTime aHORA, decimal aPRECOVENDA, int aLUGARMESA, int aIDMONTAGEM, string aMOTIVO_CANCELAMENTO, int idEmbalagem, int idEmbalagemPai)
		{
			ID = aID;
			codBarra = aCODBARRA;
			codComanda = aCODCOMANDA;
			codVendedor = aCODVENDEDOR;
			data = aDATA;
			terminal = aTERMINAL;
			status = aSTATUS;
			qtde = aQTDE;
			vlrTotal = aVLRTOTAL;
			hora = aHORA;
			vlrVenda = aPRECOVENDA;
			lugarMesa = aLUGARMESA;
			idMontagem = aIDMONTAGEM;
			motivoCancelamento = aMOTIVO_CANCELAMENTO;
			this.idEmbalagem = idEmbalagem;
			this.idEmbalagemPai = idEmbalagemPai;
			observacaoItem = observacaoItem;
		}
	}
}
