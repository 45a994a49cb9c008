/*
 * Holds a referenced process row stored as a NomeCampo and ConteudoCampo pair, keyed by company,
 * note and its own id. InfoAdic holds one of these.
 */
using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class ProcessoReferenciado
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }

        public int IdNotaFiscalEmissaoProcessoReferenciado { get; set; }
        public string NomeCampo { get; set; }
        public string ConteudoCampo { get; set; }
        public DateTime DataHoraInsercao { get; set; }
        public DateTime DataHoraAlteracao { get; set; }
    }
}
