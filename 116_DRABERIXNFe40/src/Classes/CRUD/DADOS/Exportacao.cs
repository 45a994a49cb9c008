/*
 * Holds the exit UF and the exit and dispatch place names of one issued invoice, keyed by
 * IdEmpresa and IdNotaFiscalEmissao, with insert and update timestamps.
 */
namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    using System;

    public class Exportacao
    {
        public int IdEmpresa { get; set; }

        public int IdNotaFiscalEmissao { get; set; }

        public string UfSaida { get; set; }

        public string LocalSaida { get; set; }

        public string LocalDespacho { get; set; }

        public DateTime DataHoraInsercao { get; set; }

        public DateTime DataHoraAlteracao { get; set; }
    }
}
