/*
 * Looks up one record by code in several registry tables and returns its code and description.
 * Each public method only describes the table to clsBasePesquisa: key and description columns with
 * their captions, table name, optional filter and join, and a not-found text. It then hands that
 * object to PesquisaBasica, which runs the search and copies the outcome into a
 * ralmefenResultadoPesquisa. A new search object is built per call, so no state is kept between
 * lookups.
 */
using Draberix.Database;
using Draberix.Functions;
using Draberix.Class;
using Draberix.Log_Events;
using Draberix.Solus.Structs;
using Draberix.Solus.BasePesquisa;

namespace Draberix.Solus
{
    public static class Pesquisa
    {
        public static ralmefenResultadoPesquisa Colaborador(DatabaseConnection aDatabase, int aCodigo, bool aMostrarMensagem, bool aTrazerTudo)
        {
            clsNomeCampos lCampos = new clsNomeCampos("IDCDCOLABORADORES", "NOME", "Código", "Nome");
            clsBasePesquisa lBasePesquisa = new clsBasePesquisa(aDatabase, lCampos, "Colaboradores", "CDCOLABORADORES", "", "", "IDCDCOLABORADORES", "Colaborador inexistente");

            return PesquisaBasica(aCodigo, aMostrarMensagem, aTrazerTudo, lBasePesquisa);
        }

        public static ralmefenResultadoPesquisa OperacaoFinanceira(DatabaseConnection aDatabase, int aCodigo, bool aMostrarMensagem, bool aTrazerTudo)
        {
            clsNomeCampos lCampos = new clsNomeCampos("CODOPERACAO", "DESCRICAO", "Código", "Descrição");
            clsBasePesquisa lBasePesquisa = new clsBasePesquisa(aDatabase, lCampos, "OperacaoFinanceira", "CDOPERACAOFIN", "", "", "CODOPERACAO", "Operação financeira inexistente");

            return PesquisaBasica(aCodigo, aMostrarMensagem, aTrazerTudo, lBasePesquisa);
        }

        public static ralmefenResultadoPesquisa Operador(DatabaseConnection aDatabase, int aCodigo, bool aMostrarMensagem, bool aTrazerTudo)
        {
            clsNomeCampos lCampos = new clsNomeCampos("CODOPER", "NOME", "Código", "Nome");
            clsBasePesquisa lBasePesquisa = new clsBasePesquisa(aDatabase, lCampos, "Operadores", "CDOPERADORES", "", "", "CODOPER", "Operador inexistente");

            return PesquisaBasica(aCodigo, aMostrarMensagem, aTrazerTudo, lBasePesquisa);
        }

        public static ralmefenResultadoPesquisa Cliente(DatabaseConnection aDatabase, int aCodigo, bool aMostrarMensagem, bool aTrazerTudo)
        {
            clsNomeCampos lCampos = new clsNomeCampos("CODCLI", "RAZAOSOCIAL", "Código", "Nome");
            clsBasePesquisa lBasePesquisa = new clsBasePesquisa(aDatabase, lCampos, "Cliente", "CDCLIENTES", "", "", "CODCLI", "Cliente inexistente");

            return PesquisaBasica(aCodigo, aMostrarMensagem, aTrazerTudo, lBasePesquisa);
        }

        public static ralmefenResultadoPesquisa Condicao(DatabaseConnection aDatabase, int aCodigo, bool aMostrarMensagem, bool aTrazerTudo)
        {
            clsNomeCampos lCampos = new clsNomeCampos("CODCOND", "DESCRICAO", "Código", "Descrição");
            clsBasePesquisa lBasePesquisa = new clsBasePesquisa(aDatabase, lCampos, "Condicao", "CDCONDPGTO", "", "", "CODCOND", "Condição de pagamento inexistente");

            return PesquisaBasica(aCodigo, aMostrarMensagem, aTrazerTudo, lBasePesquisa);
        }

        public static ralmefenResultadoPesquisa FormaPgto(DatabaseConnection aDatabase, int aCodigo, bool aMostrarMensagem, bool aTrazerTudo)
        {
            clsNomeCampos lCampos = new clsNomeCampos("CODFORMA", "DESCRICAO", "Código", "Descrição");
            clsBasePesquisa lBasePesquisa = new clsBasePesquisa(aDatabase, lCampos, "FormaPgto", "CDFORMAPGTO", "", "", "CODFORMA", "Forma de pagamento inexistente");

            return PesquisaBasica(aCodigo, aMostrarMensagem, aTrazerTudo, lBasePesquisa);
        }

        public static ralmefenResultadoPesquisa Vendedor(DatabaseConnection aDatabase, int aCodigo, bool aMostrarMensagem, bool aTrazerTudo)
        {
            clsNomeCampos lCampos = new clsNomeCampos("V.CODVENDEDOR", "C.NOME", "Código", "Nome");
            // Unlike the other methods, this search joins CDCOLABORADORES and keeps only rows
            // where both the seller and its collaborator have INATIVO 'N'. It also passes
            // C.IDCDCOLABORADORES where the other methods repeat their code column, which here is
            // V.CODVENDEDOR.
            clsBasePesquisa lBasePesquisa = new clsBasePesquisa(aDatabase, lCampos, "Vendedor", "CDVENDEDORES V", " V.INATIVO = 'N' AND C.INATIVO = 'N' ", "INNER JOIN CDCOLABORADORES C ON(C.IDCDCOLABORADORES = V.IDCDCOLABORADORES) ", "C.IDCDCOLABORADORES", "Vendedor inexistente");

            return PesquisaBasica(aCodigo, aMostrarMensagem, aTrazerTudo, lBasePesquisa);
        }

        /// <summary>
        /// aTrazerTudo and aMostrarMensagem are copied onto the search object first, so both search
        /// paths see them. A code of 0 runs PesquisaCodigo. Any other code is set on the object and
        /// resolved through PesquisaDescricao.
        /// </summary>
        private static ralmefenResultadoPesquisa PesquisaBasica(int aCodigo, bool aMostrarMensagem, bool aTrazerTudo, clsBasePesquisa aBasePesquisa)
        {
            ralmefenResultadoPesquisa lResultado = new ralmefenResultadoPesquisa();

            aBasePesquisa.blnAutoPesquisaAssistente = aTrazerTudo;
            aBasePesquisa.blnMostrarMensagens = aMostrarMensagem;

            if (aCodigo == 0)
                aBasePesquisa.PesquisaCodigo();
            else
            {
                aBasePesquisa.Codigo = aCodigo;
                aBasePesquisa.PesquisaDescricao();
            }

            // An empty description counts as not found, and the result is reset to code 0 and "".
            // For example, Cliente(db, 15, ...) for a missing client yields 0 rather than 15.
            // Otherwise the code is read back from the search object, so a search started with 0
            // returns whatever code it ended with.
            if (!string.IsNullOrEmpty(aBasePesquisa.Descricao))
            {
                lResultado.Codigo = aBasePesquisa.Codigo;
                lResultado.Descricao = aBasePesquisa.Descricao;
            }
            else
            {
                lResultado.Codigo = 0;
                lResultado.Descricao = "";
            }

            return lResultado;
        }
    }
}
