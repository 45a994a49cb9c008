/*
 * Record tying a TipoDocumento and NumDocumento to one company and issued invoice, with insert and
 * update timestamps that stay DateTime.MinValue until set.
 */
namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    using System;

    public class AutorizadosXml
    {
        public int IdEmpresa { get; set; }

        public int IdNotaFiscalEmissao { get; set; }

        public string TipoDocumento { get; set; }

        public string NumDocumento { get; set; }

        public DateTime DataHoraInsercao { get; set; }

        public DateTime DataHoraAlteracao { get; set; }
    }
}
