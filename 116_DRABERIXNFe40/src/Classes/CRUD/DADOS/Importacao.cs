/*
 * Holds import data for one note item. Importacao records the import document and its clearance
 * details, and II records the item's import tax, customs expense and IOF values.
 */
using System;
using System.Collections.Generic;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// Adds its own IdNotaFiscalEmissaoItemImportacao on top of the company, note and item keys
    /// that II uses alone.
    /// </summary>
    public class Importacao
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public int IdNotaFiscalEmissaoItem { get; set; }
        public int IdNotaFiscalEmissaoItemImportacao { get; set; }
        public string NumDocumentoImportacao { get; set; }
        /// <summary>
        /// DataRegistro and DataDesembaraco are non-nullable, so an unset date reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DataRegistro { get; set; }
        public string LocalDesembaraco { get; set; }
        public string UFDesembaraco { get; set; }
        public string CodBacen { get; set; }
        public DateTime DataDesembaraco { get; set; }
        public int ViaTransporte { get; set; }
        public decimal VlrAfrmn { get; set; }
        public int Intermedio { get; set; }
        public string CnpjAdquirente { get; set; }
        public string UFTerceiro { get; set; }
        public string CodExportador { get; set; }
        public string NumFci { get; set; }
        public DateTime DataHoraInsercao { get; set; }
        public DateTime DataHoraAlteracao { get; set; }

        /// <summary>
        /// Not initialized, so it stays null until a caller assigns a list, and code that loops
        /// over it must check for that first.
        /// </summary>
        public List<Adicao> Adicao { get; set; }
    }

    public class II
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public int IdNotaFiscalEmissaoItem { get; set; }
        public decimal VlrBaseII { get; set; }
        public decimal VlrII { get; set; }
        public decimal VlrDespAduaneiras { get; set; }
        public decimal VlrIof { get; set; }
        public DateTime DataHoraInsercao { get; set; }
        public DateTime DataHoraAlteracao { get; set; }
    } 
}
