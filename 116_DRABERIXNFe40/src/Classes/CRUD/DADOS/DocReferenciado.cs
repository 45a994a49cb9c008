/*
 * Holds the documents a note refers to. DocEReferenciado identifies one such document by access
 * key, model and issue date.
 */
using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class DocEReferenciado
    {
        public int IdEmpresa { get; set; }


        public int IdNotaFiscalEmissaoRefDocE { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public string CodModeloDocumentoFiscal { get; set; }
        public string ChaveAcesso { get; set; }
        public DateTime DataEmissao { get; set; }
    }

    /// <summary>
    /// Its three references start null, and nothing here requires exactly one of them to be set.
    /// </summary>
    public class DocRef
    {
        public DocEReferenciado DocERef { get; set; }
        public NFReferenciada NFRef { get; set; }
        public CFReferenciado CFRef { get; set; }
    }
}
