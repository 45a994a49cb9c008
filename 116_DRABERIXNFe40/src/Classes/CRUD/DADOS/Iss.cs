using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// ISS figures of one service item of the invoice.
    /// </summary>
    public class Iss
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        /// <summary>
        /// Identifies the item inside the invoice of the company.
        /// </summary>
        public int IdNotaFiscalEmissaoItem { get; set; }
        /// <summary>
        /// Id perfil fiscal de ISS
        /// </summary>
        public int IdPerfilFiscalIss { get; set; }
        /// <summary>
        /// Valor da BC do ISS
        /// </summary>
        public decimal VlrBaseIss { get; set; }
        /// <summary>
        /// Identifier of the stored rate; the rate itself is copied into PercAliquotaIss.
        /// </summary>
        public int IdAliquotaIss { get; set; }
        /// <summary>
        /// Alíquota ISS
        /// </summary>
        public decimal PercAliquotaIss { get; set; }
        /// <summary>
        /// Valor ISS
        /// </summary>
        public decimal VlrIss { get; set; }
        /// <summary>
        /// Código IBGE do fato gerador do ISS
        /// </summary>
        public string CodIbgeFatoGerador { get; set; }
        /// <summary>
        /// Uf do famto gerador do ISS
        /// </summary>
        public string UfFatoGerador { get; set; }
        /// <summary>
        /// Código Bacen do fato gerador do ISS
        /// </summary>
        public string CodBacenFatoGerador { get; set; }
        /// <summary>
        /// Código da lista de serviços ISS
        /// </summary>
        public string CodListaServicos { get; set; }
        /// <summary>
        /// Valor da redução B.C ISS
        /// </summary>
        public decimal VlrReducaoBcIss { get; set; }
        /// <summary>
        /// Valor das outras retenções
        /// </summary>
        public decimal VlrOutrasRetencoesIss { get; set; }
        /// <summary>
        /// Valor do desconto incondicionado ISS
        /// </summary>
        public decimal VlrDescontoIncondIss { get; set; }
        /// <summary>
        /// Valor do desconto condicionado ISS
        /// </summary>
        public decimal VlrDescontoCondIss { get; set; }
        /// <summary>
        /// Valor da retençãp ISS
        /// </summary>
        public decimal VlrRetencaoIss { get; set; }
        /// <summary>
        /// Indicador de exigibilidade do ISS
        /// </summary>
        public int IndicadorExigibilidadeIss { get; set; }
        /// <summary>
        /// Código do serviço de acordo com a tabela do município
        /// </summary>
        public string CodServicoMunicipio { get; set; }
        /// <summary>
        /// Código IBGE do município da incidência do ISS
        /// </summary>
        public string CodIbgeIncidenciaIss { get; set; }
        /// <summary>
        /// Uf da incidência do ISS
        /// </summary>
        public string UfIncidenciaIss { get; set; }
        /// <summary>
        /// Código BACEN do município da incidência do ISS
        /// </summary>
        public string CodBacenIncidenciaIss { get; set; }
        /// <summary>
        /// Código BACEN do município da prestação do serviço
        /// </summary>
        public string CodBacenLocalServico { get; set; }
        /// <summary>
        /// Número do processo judicial ou administrativo de suspensão da exigibilidade de ISS
        /// </summary>
        public string NumProcessoIss { get; set; }
        /// <summary>
        /// Indicador de incentivo fiscal do ISS
        /// </summary>
        public int IndicadorIncentivoIss { get; set; }
        /// <summary>
        /// Data e hora de inserção
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }
        /// <summary>
        /// Data e hora de alteração
        /// </summary>
        public DateTime DataHoraAlteracao { get; set; }
    }
}
