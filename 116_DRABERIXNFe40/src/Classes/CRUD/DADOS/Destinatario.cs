using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// Classe de propriedades do destinatario
    /// </summary>
    public class Destinatario:Endereco
    {
        /// <summary>
        /// Id da empresa das notas
        /// </summary>
        public int IdEmpresa { get; set; }
        /// <summary>
        /// Key of the invoice this recipient belongs to, one recipient per invoice.
        /// </summary>
        public int IdNotaFiscalEmissao { get; set; }
        /// <summary>
        /// Id do cliente
        /// </summary>
        public int IdCliente { get; set; }
        /// <summary>
        /// Nome do cliente
        /// </summary>
        public string NomeCliente { get; set; }
        /// <summary>
        /// CNPJ do cliente
        /// </summary>
        public string Cnpj { get; set; }
        /// <summary>
        /// Cpf or foreign document is used when the recipient has no Cnpj.
        /// </summary>
        public string Cpf { get; set; }
        public string DocEstrangeiro { get; set; }
        /// <summary>
        /// Inscrição Estadual do cliente
        /// </summary>
        public string IE { get; set; }
        /// <summary>
        /// Inscrição Municipal do cliente
        /// </summary>
        public string IM { get; set; }
        /// <summary>
        /// Inscrição na suframa
        /// </summary>
        public string Suframa { get; set; }
        /// <summary>
        /// Indicador de IE do cliente: 9-não contribuinte
        /// </summary>
        public int IndicadorIE { get; set; }
        /// <summary>
        /// Telefone do cliente
        /// </summary>
        public string Telefone { get; set; }
        /// <summary>
        /// Email do cliente
        /// </summary>
        public string Email { get; set; }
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
