/*
 * A property-only holder for an Adicao record tied to an item through
 * IdNotaFiscalEmissaoItemImportacao. It carries sequence numbers, a manufacturer code, a discount,
 * a drawback number and insert and update timestamps, and has no behavior or defaults.
 */
using System;
using DRABERIX.NFe40.Classes.CRUD;
using Draberix.Framework.Data;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class Adicao
    {
        public Adicao()
        {
            
        }
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissaoItemImportacao { get; set; }
        public int IdNotaFiscalEmissaoItemImportacaoAdicao { get; set; }
        public int NumAdicao { get; set; }
        public int NumSeqAdicao { get; set; }
        public string CodFabricante { get; set; }
        public decimal VlrDesconto { get; set; }
        public string NumDrawback { get; set; }
        public DateTime DataHoraInsercao { get; set; }
        public DateTime DataHoraAlteracao { get; set; }                
    }
}
