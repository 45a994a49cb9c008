/*
 * Holds a referenced note identified by UF, AnoMes, Cnpj or Cpf, IE, model, number and series,
 * reached through DocRef.NFRef. Unlike most classes here, it carries no timestamps.
 */
namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class NFReferenciada
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissaoRefNf { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public string UF { get; set; }
        public string AnoMes { get; set; }
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string IE { get; set; }
        public string CodModeloDocumentoFiscal { get; set; }
        public int NumDocumento { get; set; }
        public string Serie { get; set; }
        public bool ProdutorRural { get; set; }
    }
}
