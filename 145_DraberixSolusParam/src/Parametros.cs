namespace Draberix.Solus.Param
{
    /// <summary>
    /// Tipo de Montagem dos Itens da NFP
    /// </summary>
    public enum enmTipoMontagem
    {
        /// <summary>
        /// Explicit values, because these numbers are stored in the settings tables. Changing them
        /// changes the meaning of saved rows.
        /// </summary>
        Correto = 0,
        Maior = 1,
        Menor = 2
    }

    /// <summary>
    /// Tipo da emissão da NFP
    /// </summary>
    public enum enmGeraArqNfp
    {
        NaoGerar = 0,
        Sistema = 1,
        Impressora = 2
    }

    /// <summary>
    /// Ambiente de Emissão da NF-e.
    /// </summary>
    public enum enmAmbienteNFE
    {
        Homologacao = 0,
        Producao = 1
    }

    /// <summary>
    /// Tipo da emissão da NF-e.
    /// </summary>
    public enum enmTipoNFe
    {
        FIT = 0,
        DRABERIX = 1
    }

    /// <summary>
    /// Tipo do Módulo
    /// </summary>
    public enum enmModulo
    {
        PDV = 0,
        Totem = 1
    }

    /// <summary>
    /// Tipo do PDV, Fiscal ou Dual.
    /// </summary>
    public enum enmPDVTipo
    {
        /// <summary>
        /// No explicit values, so Fiscal is 0 and Dual is 1. Inserting a member ahead of them
        /// renumbers any stored value.
        /// </summary>
        Fiscal,
        Dual
    }

    /// <summary>
    /// Tipos de Controle do Card de Fidelidade
    /// </summary>
    public enum enmTipoExpiracaoCardFidelidade
    {
        NENHUMA = 0,
        DATA = 1
    }

    /// <summary>
    /// Tipo de Cálculo de Coodificação:
    /// 0 Composto
    /// 1 Simples
    /// </summary>
    public enum enmTipoCalcJuros
    {
        Composto = 0,
        Simples = 1
    }
        
    /// <summary>
    /// Tipo de Controle do Campo de Comissão:
    /// 0 Produto
    /// 1 Vendedor
    /// </summary>
    public enum enmTipoComissao
    {
        Produto = 0,
        Vendedor = 1
    }

    /// <summary>
    /// Tipo de Impressão Remota:
    /// 0 NENHUMA
    /// 1 SIMPLES
    /// 2 MULTIPLA
    /// </summary>
    public enum enmTipoImpRemota
    {
        NENHUMA=0,
        SIMPLES=1,
        MULTIPLA=2
    }
      
    /// <summary>
    /// Enumerador: Lista das Tabelas de Parâmetros do Solus
    /// Objectivo: Facilitar na escolha de qual state carregar, abrir ou fechar...
    /// </summary>
    public enum enmTables
    {
        /// <summary>
        /// The numbers follow table order. PARAM_TOUCH and PARAM_WEB have no entry, and neither do
        /// the SYNOZA, identification or point-of-sale tables.
        /// </summary>
        PARAM_GERAL = 0,
        PARAM_COMPRAS = 1,
        PARAM_VENDAS = 2,
        PARAM_FINANCEIRO = 3,
        PARAM_PDV_GERAL = 4,
        PARAM_PDV = 5,
        PARAM_DRE = 6,
        CMTCOMUTADORAS = 7,
        CDIMP_REMOTA = 8,
        PARAM_NFP_GERAL = 9,
        PARAM_NFP_PDV = 10,
        CMTTECLAS = 11,
        CMTPROGRAMAS = 12,
        CMTMICROTERMINAIS = 13
    }
}
