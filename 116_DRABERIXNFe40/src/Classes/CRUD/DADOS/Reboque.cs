/*
 * Holds one trailer of a note's transport: plate, plate UF, Bacen code and RntcReboque, with its
 * own id. Transporte keeps these in a list.
 */
using System;


namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class Reboque
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public int IdNotaFiscalEmissaoTransporteReboque { get; set; }
        public string PlacaReboque { get; set; }
        public string UFPlacaReboque { get; set; }
        public string CodBacenPlacaReboque { get; set; }
        public string RntcReboque { get; set; }
        public DateTime DataHoraInsercao { get; set; }
        public DateTime DataHoraAlteracao { get; set; }
    }
}
