using System.Collections.Generic;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;

namespace Draberix.Solus.Comanda.DAL
{
    /// <summary>
    /// Public entry point for ticket item queries; forwards every call to the internal DAL.
    /// </summary>
    public class CMTCOMANDAVDADAO
    {
        private CMTCOMANDAVDADAL _CMTCOMANDAVDADAL;
        public CMTCOMANDAVDADAO(DBSOLUSContext dbsolus)
        {
            _CMTCOMANDAVDADAL = new CMTCOMANDAVDADAL(dbsolus);
        }

        /// <summary>
        /// Traz todos os Itens
        /// </summary>
        /// <returns>lista de itens das comandas</returns>
        public List<CMTCOMANDAVDA> Retrieve()
        {
            return _CMTCOMANDAVDADAL.Retrieve();
        }

        /// <summary>
        /// Traz todos os itens de uma comanda por CODCOMANDA e STATUS
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public List<CMTCOMANDAVDA> GetItemsByCODCOMANDAandSTATUS(int codcomanda, int status)
        {
            return _CMTCOMANDAVDADAL.GetItemsByCODCOMANDAandSTATUS(codcomanda, status);
        }

        /// <summary>
        /// Pass -1 as senha to skip the password check; status must hold at least one value.
        /// </summary>
        public List<CMTCOMANDAVDA> GetItemsByCODCOMANDAandSTATUSandSenha
            (int codcomanda, List<int> status, int senha)
        {
            return _CMTCOMANDAVDADAL.GetItemsByCODCOMANDAandSTATUSandSenha
                (codcomanda, status, senha);
        }
    }
}
