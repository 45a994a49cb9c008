/*
 * Presents the financial settings kept in the PARAM_FINANCEIRO table as typed properties. The
 * constructor sets the inherited Table. Each getter reads one named column from the inherited
 * Source through the ConvertValue method that matches the property's type, and each setter passes
 * that same column name and the new value to the inherited InsereCampo. The class has no fields of
 * its own, so every read and write goes through those inherited members. TipoCalcJuros is the one
 * property that translates a value, turning its enum into a one-letter code and back.
 */
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.Param
{
	/// <summary>
        /// @UNIDADE: Param
        /// @DESCRICAO: Parametrização do sistema para Financeiro
	/// </summary>
	public class ParamFinanceiro : BasicParam
	{
		
		/// <summary>
		/// Sets the inherited Table to PARAM_FINANCEIRO. Nothing else in this class assigns Table.
		/// </summary>
		public ParamFinanceiro()
		{
			Table = "PARAM_FINANCEIRO";
		}

                /// <summary>
                /// The getter returns the decimal from ConvertValue.ToDecimal as it is, and the
                /// setter stores the value unchanged, so nothing here scales it: a saved 2.5 comes
                /// back as 2.5.
                /// </summary>
                public decimal PercentualDesconto
                {
		    get
		    {
			return (ConvertValue.ToDecimal("PERC_DESC",Source));
		    }

		    set
		    {
                            InsereCampo("PERC_DESC",value);
		    }
                }
                
                public decimal PercentualJuros
                {
		    get
		    {
			return (ConvertValue.ToDecimal("PERC_JUROS",Source));
		    }

		    set
		    {
                        InsereCampo("PERC_JUROS",value);
		    }
                }

                /// <summary>
                /// The int is read and written without range checks, so a negative day count is
                /// stored and returned like any other.
                /// </summary>
                public int VariacaoDiasDtVenc
                {
		    get
		    {
			return (ConvertValue.ToInt("VAR_DIAS_DTVENC",Source));
		    }

		    set
		    {
			InsereCampo("VAR_DIAS_DTVENC",value);
		    }
                }

                /// <summary>
                /// A single char, read with ConvertValue.ToChar and written as given. Unlike
                /// TipoCalcJuros, no letter is mapped to an enum here, so callers must know which
                /// characters the column uses.
                /// </summary>
                public char DefineDataVencDiaNaoUtil
                {
		    get
		    {
			return (ConvertValue.ToChar("DEF_DATA_NAOUTIL",Source));
		    }

		    set
		    {
			InsereCampo("DEF_DATA_NAOUTIL",value);					
		    }
                }

                /// <summary>
                /// Grace days for receivables and payables are kept in separate columns,
                /// DIAS_COBRARJUROS_RECEBER and DIAS_COBRARJUROS_PAGAR, so changing one leaves the
                /// other unchanged.
                /// </summary>
                public int DiasCarenciaCobrarJurosReceber
                {
		    get
		    {
			return (ConvertValue.ToInt("DIAS_COBRARJUROS_RECEBER",Source));
		    }

		    set
		    {
			InsereCampo("DIAS_COBRARJUROS_RECEBER",value);											
		    }
                }
                
                public int DiasCarenciaCobrarJurosPagar
                {
		    get
		    {
			return (ConvertValue.ToInt("DIAS_COBRARJUROS_PAGAR",Source));
		    }

		    set
		    {
			InsereCampo("DIAS_COBRARJUROS_PAGAR",value);															
		    }
                }

		/// <summary>
		/// This code and the next three commission codes are separate int columns ending in
		/// _COMISSAO. No code here checks that they refer to existing records.
		/// </summary>
		public int CodPlanoContasComissao
                {
		    get
		    {
			return (ConvertValue.ToInt("COD_PLANOCONTAS_COMISSAO",Source));
		    }

		    set
		    {
			InsereCampo("COD_PLANOCONTAS_COMISSAO",value);															
		    }
                }

		public int CodCentroCustoComissao
                {
		    get
		    {
			return (ConvertValue.ToInt("COD_CENTROCUSTO_COMISSAO",Source));
		    }

		    set
		    {
			InsereCampo("COD_CENTROCUSTO_COMISSAO",value);																				
		    }
                }

		public int CodOperFinanComissao
                {
		    get
		    {
			return (ConvertValue.ToInt("COD_OPER_COMISSAO",Source));
		    }

		    set
		    {
			InsereCampo("COD_OPER_COMISSAO",value);																											
		    }
                }

		public int CodFormaPgtoComissao
                {
		    get
		    {
			return (ConvertValue.ToInt("COD_FORMA_COMISSAO",Source));
		    }

		    set
		    {
			InsereCampo("COD_FORMA_COMISSAO",value);																																	
		    }
                }

                public bool ImpComprovantePgto
                {
			get
			{
				return (ConvertValue.ToBool("IMP_COMPROVANTE_PGTO",Source));										
			}

		    set
		    {
			InsereCampo("IMP_COMPROVANTE_PGTO",value);																							
		    }
                }
                
                public int NrDiasBloqClienteAtrazo
                {
		    get
		    {
			return (ConvertValue.ToInt("NRDIAS_BLOQCLI_ATRAZO",Source));
		    }

		    set
		    {
			InsereCampo("NRDIAS_BLOQCLI_ATRAZO",value);									                    
		    }
                }

                public enmTipoCalcJuros TipoCalcJuros
                {
                    get
                    {
                        string calc;
                        
                        calc = ConvertValue.ToString("TIPO_CALC_JUROS",Source);
                        // The string comparison is exact and case-sensitive. Only "S" gives
                        // Simples, while "C", a lowercase "s", an empty string or a null result
                        // all give Composto.
                        return (calc=="S"?enmTipoCalcJuros.Simples:enmTipoCalcJuros.Composto);
                    }

                    set
                    {
                            // Writes "S" for Simples and "C" for every other enum value. A written
                            // value reads back as the same member, because the getter also treats
                            // anything but "S" as Composto.
                            InsereCampo("TIPO_CALC_JUROS",value==enmTipoCalcJuros.Simples?"S":"C");
                    }
                }

                public int CodFormaPgtoTerceiros
                {
                    get
                    {
                        return (ConvertValue.ToInt("COD_FORMA_PGTO_TERCEIROS",Source));								
                    }

                    set
                    {
                        InsereCampo("COD_FORMA_PGTO_TERCEIROS",value);
                    }
                }
                
                public decimal SaldoPadraoCliente
                {
                    get
                    {
                        return (ConvertValue.ToDecimal("SALDO_PADRAO_CLIENTE",Source));								
                    }

                    set
                    {
                        InsereCampo("SALDO_PADRAO_CLIENTE",value);
                    }
                }

                /// <summary>
                /// The column is REPORT_BAIXA_TITULO, not the property name, so search for that
                /// name when tracing this setting in the table.
                /// </summary>
                public string ArqReport_Baixatitulos 
                {
                    get 
                    {
                        return ConvertValue.ToString("REPORT_BAIXA_TITULO", Source);
                    }
                    set 
                    {
                        InsereCampo("REPORT_BAIXA_TITULO",value);
                    }
                }

                public string ParametrosReportAWR 
                {
                    get 
                    {
                        return ConvertValue.ToString("PARAM_REPORT_AWR", Source);
                    }
                    set 
                    {
                        InsereCampo("PARAM_REPORT_AWR",value);
                    }
                }

		public int CodCtaCorrenteTituloBaixado
                {
                    get 
                    {
                        return ConvertValue.ToInt("COD_CTA_TITBAIXADO", Source);
                    }
                    set 
                    {
                        InsereCampo("COD_CTA_TITBAIXADO",value);									                    
                    }

                }

		/// <summary>
		/// The path is stored as a plain string, with no check here that it exists or is well
		/// formed.
		/// </summary>
		public string PathRemessaCNAB
		{
		    get
                    {
                        return ConvertValue.ToString("PATH_REMESSA_CNAB", Source);
                    }
                    set 
                    {
                        InsereCampo("PATH_REMESSA_CNAB",value);									                    
                    }
                }
	}
}
