/*
 * Holds nullable decimal and int values and a few strings in private fields behind plain get/set
 * properties. No value is derived from another, and the setters neither check ranges nor convert
 * anything. Because nullable types are used, null, meaning never assigned, remains distinct from 0
 * for every numeric field. Clone returns a copy that shares no mutable state with the original.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	public class PARAM_FINANCEIRO : ICloneable
	{
		#region Campos
			/// <summary>
			/// Both decimal fields accept any value, including negatives, and store it without
			/// rounding.
			/// </summary>
			private decimal? _PERC_DESC;
			private decimal? _PERC_JUROS;
			/// <summary>
			/// The int? fields accept any int, including zero and negatives. Null and 0 are
			/// separate states, and a reader has to handle each one.
			/// </summary>
			private int? _VAR_DIAS_DTVENC;
			private int? _DIAS_COBRARJUROS_RECEBER;
			private int? _DIAS_COBRARJUROS_PAGAR;
			private int? _COD_PLANOCONTAS_COMISSAO;
			private int? _COD_CENTROCUSTO_COMISSAO;
			private int? _COD_OPER_COMISSAO;
			private int? _COD_FORMA_COMISSAO;
			/// <summary>
			/// The string fields have no list of allowed values here. The stored text is returned
			/// unchanged, including null, empty strings or text in a different case.
			/// </summary>
			private string _DEF_DATA_NAOUTIL;
			private string _IMP_COMPROVANTE_PGTO;
			private int? _NRDIAS_BLOQCLI_ATRAZO;
			private string _TIPO_CALC_JUROS;
			private int? _COD_FORMA_PGTO_TERCEIROS;
			private decimal? _SALDO_PADRAO_CLIENTE;
			private string _REPORT_BAIXA_TITULO;
			private string _PARAM_REPORT_AWR;
			private int? _COD_CTA_TITBAIXADO;
			/// <summary>
			/// This path is stored as plain text; nothing normalizes it or checks that it exists
			/// when it is set or read.
			/// </summary>
			private string _PATH_REMESSA_CNAB;
        #endregion

        #region Propriedades
		public decimal? PERC_DESC
		{ 
			get { return _PERC_DESC; } 	
			set { _PERC_DESC = value; } 
		} 
		
		public decimal? PERC_JUROS
		{ 
			get { return _PERC_JUROS; } 	
			set { _PERC_JUROS = value; } 
		} 
		
		public int? VAR_DIAS_DTVENC
		{ 
			get { return _VAR_DIAS_DTVENC; } 	
			set { _VAR_DIAS_DTVENC = value; } 
		} 
		
		public int? DIAS_COBRARJUROS_RECEBER
		{ 
			get { return _DIAS_COBRARJUROS_RECEBER; } 	
			set { _DIAS_COBRARJUROS_RECEBER = value; } 
		} 
		
		public int? DIAS_COBRARJUROS_PAGAR
		{ 
			get { return _DIAS_COBRARJUROS_PAGAR; } 	
			set { _DIAS_COBRARJUROS_PAGAR = value; } 
		} 
		
		public int? COD_PLANOCONTAS_COMISSAO
		{ 
			get { return _COD_PLANOCONTAS_COMISSAO; } 	
			set { _COD_PLANOCONTAS_COMISSAO = value; } 
		} 
		
		public int? COD_CENTROCUSTO_COMISSAO
		{ 
			get { return _COD_CENTROCUSTO_COMISSAO; } 	
			set { _COD_CENTROCUSTO_COMISSAO = value; } 
		} 
		
		public int? COD_OPER_COMISSAO
		{ 
			get { return _COD_OPER_COMISSAO; } 	
			set { _COD_OPER_COMISSAO = value; } 
		} 
		
		public int? COD_FORMA_COMISSAO
		{ 
			get { return _COD_FORMA_COMISSAO; } 	
			set { _COD_FORMA_COMISSAO = value; } 
		} 
		
		public string DEF_DATA_NAOUTIL
		{ 
			get { return _DEF_DATA_NAOUTIL; } 	
			set { _DEF_DATA_NAOUTIL = value; } 
		} 
		
		public string IMP_COMPROVANTE_PGTO
		{ 
			get { return _IMP_COMPROVANTE_PGTO; } 	
			set { _IMP_COMPROVANTE_PGTO = value; } 
		} 
		
		public int? NRDIAS_BLOQCLI_ATRAZO
		{ 
			get { return _NRDIAS_BLOQCLI_ATRAZO; } 	
			set { _NRDIAS_BLOQCLI_ATRAZO = value; } 
		} 
		
		public string TIPO_CALC_JUROS
		{ 
			get { return _TIPO_CALC_JUROS; } 	
			set { _TIPO_CALC_JUROS = value; } 
		} 
		
		public int? COD_FORMA_PGTO_TERCEIROS
		{ 
			get { return _COD_FORMA_PGTO_TERCEIROS; } 	
			set { _COD_FORMA_PGTO_TERCEIROS = value; } 
		} 
		
		public decimal? SALDO_PADRAO_CLIENTE
		{ 
			get { return _SALDO_PADRAO_CLIENTE; } 	
			set { _SALDO_PADRAO_CLIENTE = value; } 
		} 
		
		public string REPORT_BAIXA_TITULO
		{ 
			get { return _REPORT_BAIXA_TITULO; } 	
			set { _REPORT_BAIXA_TITULO = value; } 
		} 
		
		public string PARAM_REPORT_AWR
		{ 
			get { return _PARAM_REPORT_AWR; } 	
			set { _PARAM_REPORT_AWR = value; } 
		} 
		
		public int? COD_CTA_TITBAIXADO
		{ 
			get { return _COD_CTA_TITBAIXADO; } 	
			set { _COD_CTA_TITBAIXADO = value; } 
		} 
		
		public string PATH_REMESSA_CNAB
		{ 
			get { return _PATH_REMESSA_CNAB; } 	
			set { _PATH_REMESSA_CNAB = value; } 
		} 
        #endregion

		#region impl ICloneable

		/// <summary>
		/// MemberwiseClone copies each field. Every field is a string or a nullable value type, so
		/// changes to the clone do not reach the original. The result must be cast back to
		/// PARAM_FINANCEIRO.
		/// </summary>
		public object Clone()
        {
            return MemberwiseClone();
        }

		#endregion

	}

}
