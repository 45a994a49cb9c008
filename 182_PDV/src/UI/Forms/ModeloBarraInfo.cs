/*
 * Property bag of four strings (CodPdv, NomeOperador, NumeroEcf, IdEmpresa) with no logic.
 */
namespace PDV.UI.Forms
{
    public class ModeloBarraInfo
    {
        public string CodPdv { get; set; }
        public string NomeOperador { get; set; }
        public string NumeroEcf { get; set; }
        public string IdEmpresa { get; set; }
    }
}
