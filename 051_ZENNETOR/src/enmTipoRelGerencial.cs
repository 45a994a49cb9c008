namespace ZENNETOR
{
	/// <summary>
	/// Enumeração do Tipo de Relatório Gerencial
	/// </summary>
	public enum enmTipoRelGerencial 
	{
		/// <summary>
		/// Explicit values 0-7 identify each report type; do not renumber existing members.
		/// </summary>
		PADRAO 			= 0,        /// <param name="0">Relatório Gerencial Padrão</param>
		DAV_EMITIDOS 	= 1,        /// <param name="1">Relatório Gerencial DAV Emitidos</param>
		CONF_DE_MESA 	= 2,        /// <param name="2">Relatório Gerencial Conferência de Mesa</param>
		MEIOS_PAGAMENTO	= 3,        /// <param name="3">Relatório Gerencial Meios de Pagamento</param>
		MESAS_ABERTAS   = 4,        /// <param name="4">Relatório Gerencial Mesas Abertas</param>
		IDENTIF_PAF_ECF = 5,        /// <param name="5">Relatório Gerencial Identififcação do ECF/PAF</param>
        TRANSF_DE_MESAS = 6,        /// <param name="6">Relatório Gerencial Transferência de Mesas</param>
        PARAM_CONFIG    = 7         /// <param name="7">Relatório Gerencial Parâmetros de Configuração</param>
	}
}
