using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
	/// ICMSST devido para a UF de destino, quando houver a retenção do ICMS ST.
    /// </summary>
    public class Repasse
    {
        /// <summary>
        /// Each row is keyed by company, invoice and item, so one instance belongs to a single
        /// invoice item.
        /// </summary>
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        /// <summary>
        /// The retained and destination-state ST values below hold their state's figures and are
        /// not summed with each other.
        /// </summary>
        public int IdNotaFiscalEmissaoItem { get; set; }
        /// <summary>
        /// Origem da Mercadoria (indicar sempre digito 0)
        /// </summary>
        public int CodOrigemIcms { get; set; }
        /// <summary>
        /// Tributado integralmente (reportar este código sempre)
        /// </summary>
        public string CodTributacao { get; set; }
        /// <summary>
        /// Informar o valor correspondente à BC do ICMS ST cobrado anteriormente por ST, já deduzido o valor do FCP, (v2.0).
        /// </summary>
        public decimal VlrBaseIcmsStRetido { get; set; }
        /// <summary>
        /// Informar o valor do ICMS ST cobrado anteriormente por ST.
        /// </summary>
        public decimal VlrIcmsStRetido { get; set; }
        /// <summary>
        /// Informar o valor correspondente à BC do ICMS ST da UF de destino, já deduzido o valor do FCP, (v2.0).
        /// </summary>
        public decimal VlrBaseIcmsStDestino { get; set; }
        /// <summary>
        /// Informar o valor do ICMS ST da UF de destino.
        /// </summary>
        public decimal VlrIcmsStDestino { get; set; }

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
