/*
 * Holds additional information for one note and is reached from Nota.Info. It carries a single
 * CampoLivre and a single ProcessoReferenciado rather than lists.
 */
using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class InfoAdic
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public string InfoComplementar { get; set; }
        public DateTime DatahoraInsercao { get; set; }
        public DateTime DataHoraAlteracao { get; set; }

        public CampoLivre CampoLivre { get; set; }
        public ProcessoReferenciado ProcessoReferenciado { get; set; }
    }
}
