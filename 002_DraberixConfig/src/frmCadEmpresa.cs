/*
 * Company register: frmCadTabela edits EMPRESA rows keyed by CODLOJA across thirteen text boxes;
 * RAZAOSOCIAL comes first, so it is the one field that must be filled before saving.
 */
namespace Draberix.Config
{
    /// <summary>Empresa (EMPRESA): the columns its register lists.</summary>
    public class frmCadEmpresa : frmCadTabela
    {
        public frmCadEmpresa()
            : base("Empresa", "EMPRESA", "CODLOJA",
                   new[] { "RAZAOSOCIAL", "FANTASIA", "NRREGISTRO", "CNPJ", "IE", "ENDERECO", "NRCASA", "BAIRRO", "CIDADE", "ESTADO", "CEP", "FONE", "EMAIL" },
                   new[] { "Razão social", "Fantasia", "Nr de registro", "CNPJ", "Inscrição estadual", "Endereço", "Número", "Bairro", "Cidade", "UF", "CEP", "Fone", "E-mail" })
        {
        }
    }
}
