/*
 * Holds export details for one note item: a drawback number, a registration number, an access key
 * and a quantity, keyed by company, note and item.
 */
using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class ItemExportacao
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public int IdNotaFiscalEmissaoItem { get; set; }
        public string NumDrawback { get; set; }
        public string NumRegistro { get; set; }
        public string ChaveAcesso { get; set; }
        public decimal Qtde { get; set; }
        public DateTime DataHoraInsercao { get; set; }
        public DateTime DataHoraAlteracao { get; set; }
    }
}
