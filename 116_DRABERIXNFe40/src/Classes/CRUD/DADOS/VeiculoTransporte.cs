/*
 * Holds the plate, plate UF, CodBacenPlacaVeiculo and RntcVeiculo of the vehicle carrying one
 * issued invoice, with insert and update timestamps.
 */
namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    using System;

    public class VeiculoTransporte
    {
        public int IdEmpresa { get; set; }

        public int IdNotaFiscalEmissao { get; set; }

        public string PlacaVeiculo { get; set; }

        public string UFPlacaVeiculo { get; set; }

        public string CodBacenPlacaVeiculo { get; set; }

        public string RntcVeiculo { get; set; }

        public DateTime DataHoraInsercao { get; set; }

        public DateTime DataHoraAlteracao { get; set; }
    }
}
