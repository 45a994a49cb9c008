/*
 * Describes one group of transported volumes of an issued invoice, keyed by company, invoice and
 * volume id: count, especie, marca, numbering and net and gross weights.
 */
namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    using System;

    public class Volume
    {
        public int IdEmpresa { get; set; }

        public int IdNotaFiscalEmissao { get; set; }

        public int IdNotaFiscalEmissaoTransporteVolume { get; set; }

        /// <summary>
        /// The count is decimal, not int, so the type allows fractional quantities.
        /// </summary>
        public decimal quantidadeVolumes { get; set; }

        public string especie { get; set; }

        public string marca { get; set; }

        public string numeracaoVolumes { get; set; }

        public decimal pesoLiquido { get; set; }

        public decimal pesoBruto { get; set; }

        public DateTime DataHoraInsercao { get; set; }

        public DateTime DataHoraAlteracao { get; set; }
    }
}
