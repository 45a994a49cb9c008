/*
 * Holds one seal number for a note's transport, with its own id. Transporte holds a single Lacre
 * rather than a list.
 */
using System;


namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class Lacre
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public int IdNotaFiscalEmissaoTransporteLacre { get; set; }
        public string NumLacre { get; set; }
        public DateTime DataHoraInsercao { get; set; }
        public DateTime DataHoraAlteracao { get; set; }
    }

}
