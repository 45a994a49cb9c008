namespace Draberix.Config
{
    /// <summary>Parâmetros NFP do PDV (PARAM_NFP_PDV): the columns its register lists.</summary>
    public class frmParamNfpPdv : frmCadTabela
    {
        public frmParamNfpPdv()
            : base("Parâmetros NFP do PDV", "PARAM_NFP_PDV", "CODPDV",
                   new[] { "MARCA_ECF", "MODELO_ECF" },
                   new[] { "Marca ECF", "Modelo ECF" })
        {
        }
    }
}
