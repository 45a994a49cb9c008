/*
 * A property-only holder for an item's complementary information text, keyed by company and
 * IdNotaFiscalEmissao, with insert and update timestamps.
 */
using System;
using DRABERIX.NFe40.Classes.CRUD;
using Draberix.Framework.Data;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class InfoAdicItem
    {
        public InfoAdicItem()
        {

        }
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public string InfoComplementar { get; set; }
        public DateTime DatahoraInsercao { get; set; }
        public DateTime DataHoraAlteracao { get; set; }
    }
}
