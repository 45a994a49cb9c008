namespace ZENNETOR
{
	/// <summary>
	/// Enumeração da Impressora Modelo para Document Fiscal do IT ABS
	/// </summary>
	public enum enmImpFiscal 
	{
		/// <summary>
		/// Numbers are explicit and not contiguous, so each keeps its value whatever the order;
		/// give a new model an unused explicit number.
		/// </summary>
		SM_IMPRESSORA = 0,	/// <param name="0">Impressora com base nas Cfgs</param>
		IT_BM20 = 1,		/// <param name="1">Impressora Fiscal Bematech Mp20FI II</param>
		IT_ELG1E = 6,		/// <param name="6">Impressora Fiscal ElginG1E</param>
		IT_SW120 = 20,		/// <param name="20">Impressora Fiscal SwitchPos120</param>				
		IT_SW200 = 21,		/// <param name="21">Impressora Fiscal SwitchPos200</param>	
		IT_EPFBII = 22,		/// <param name="22">Impressora Fiscal EpsonFBII</param>
        IT_DRFR = 23,		/// <param name="23">Impressora Fiscal DarumaFR</param>
        IT_BM40 = 24 ,	    /// <param name="24">Impressora Fiscal Bematech MP4000</param>
		/// <summary>
		/// Same sentinel value 99 as enmImpDual.NULL.
		/// </summary>
		NULL = 99			/// <param name="99">Dual Não Existe ou será o Principal</param>			
	}
}
