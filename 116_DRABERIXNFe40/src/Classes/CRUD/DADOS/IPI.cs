using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// IPI figures of one invoice item, either by rate on a base or by amount per standard unit.
    /// </summary>
    public class IPI
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        /// <summary>
        /// Identifies the item inside the invoice of the company.
        /// </summary>
        public int IdNotaFiscalEmissaoItem { get; set; }
        /// <summary>
        /// Id perfil fiscal de IPI
        /// </summary>
        public int IdPerfilFiscalIpi { get; set; }
        /// <summary>
        /// Articulação CST
        /// Entrada = 00,49
        /// Saída = 50,99
        /// </summary>
        public string CodCstIpi { get; set; }
        /// <summary>
        /// Valor da BC do IPI
        /// </summary>
        public decimal VlrBaseIpi { get; set; }
        /// <summary>
        /// Identifier of the stored rate; the rate itself is copied into PercAliquotaIpi.
        /// </summary>
        public int IdAliquotaIpi { get; set; }
        /// <summary>
        /// Alíquota
        /// </summary>
        public decimal PercAliquotaIpi { get; set; }
        /// <summary>
        /// Quantidade Total na Unidade Padrãp
        /// </summary>
        public decimal QtdeUnidPadraoIpi { get; set; }
        /// <summary>
        /// Alíquota em reais
        /// </summary>
        public decimal VlrUnidPadraoIpi { get; set; }
        /// <summary>
        /// Valor do IPI
        /// </summary>
        public decimal VlrIpi { get; set; }
        /// <summary>
        /// CNPJ do produtor
        /// </summary>
        public string CnpjProdutor { get; set; }
        /// <summary>
        /// Código selo de controle ipi
        /// </summary>
        public string CodSeloControleIpi { get; set; }
        /// <summary>
        /// Qtde do selo de controle ipi
        /// </summary>
        public int QtdeSeloControleIpi { get; set; }
        /// <summary>
        /// Código de enquadramento ipi
        /// </summary>
        public string CodEnquadramentoIpi { get; set; }
        public string CodClasseEnquadramentoIpi { get; set; }
        /// <summary>
        /// Data e hora de inserção
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }
        /// <summary>
        /// Data e hora de alteração
        /// </summary>
        public DateTime DataHoraAlteracao { get; set; }


        /// <summary>
        /// NT 2019.001 Versão 1.1r Agregação IPI de devolução ao totalizador da NF-e.
        /// </summary>
        public decimal VIPIDEVOL { get; set; }

    }
}
