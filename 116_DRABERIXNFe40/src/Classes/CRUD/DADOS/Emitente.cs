using System;


namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// Classe de propriedades do emitente
    /// </summary>
    public class Emitente:Endereco
    {
        /// <summary>
        /// Issuer data, with its address from Endereco.
        /// </summary>
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public string RazaoSocial { get; set; }
        public string Fantasia { get; set; }
        public string Cnpj { get; set; }
        public string IE { get; set; }
        /// <summary>
        /// Municipal registration, used together with the CNAE below.
        /// </summary>
        public string IM { get; set; }
        /// <summary>
        /// CNAE - CÓDIGO NACIONAL DE ATIVIDADE ECONÔMICA - A MESMA DO CNPJ
        /// </summary>
        public string NumCnaeFiscal { get; set; }
        /// <summary>
        /// State registration of the ST substitute, apart from IE.
        /// </summary>
        public string IESt { get; set; }
        public string Telefone { get; set; }
        /// <summary>
        /// Tax regime code, stored as text.
        /// </summary>
        public string Crt { get; set; }
        /// <summary>
        /// Modalidade do frete: 0- por conta do emitente; 1-por conta do destinatário/remetente; 2-por conta de terceiros; 3-próprio por conta do remetente; 4-próprio por conta do destinatário; 9-sem frete
        /// </summary>
        public string ModalidadeFrete { get; set; }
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
