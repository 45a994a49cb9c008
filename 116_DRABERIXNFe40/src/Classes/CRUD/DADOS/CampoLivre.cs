/*
 * A property-only holder for a named free-text field and its content, attached to an
 * IdNotaFiscalEmissao, plus insert and update timestamps.
 */
using System;
using DRABERIX.NFe40.Classes.CRUD;
using Draberix.Framework.Data;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class CampoLivre
    {
        public CampoLivre()
        {
            
        }
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public int IdNotaFiscalEmissaoCampoLivre { get; set; }
        public string NomeCampo { get; set; }
        public string ConteudoCampo { get; set; }
        public DateTime DataHoraInsercao { get; set; }
        public DateTime DataHoraAlteracao { get; set; }        
    }
}
