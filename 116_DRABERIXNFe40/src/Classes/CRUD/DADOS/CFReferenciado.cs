/*
 * A property-only holder for a referenced ECF document, linked to IdNotaFiscalEmissao, with its
 * model code, ECF number and COO number.
 */
using DRABERIX.NFe40.Classes.CRUD;
using Draberix.Framework.Data;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class CFReferenciado
    {
        public CFReferenciado()
        {
        }
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissaoRefEcf { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public string CodModeloDocumentoFiscal { get; set; }
        public int NumEcf { get; set; }
        public int NumCoo { get; set; }
    }
}
