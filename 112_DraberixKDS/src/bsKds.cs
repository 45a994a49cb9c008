/*
 * Gives callers an entry point to the KDS data layer. The two-argument constructor builds a KdsDAO
 * on the given connection and handler, and CancelaItem and gravarPedido pass their arguments
 * straight to it. Any exception that escapes the DAO is caught here and returned as false with
 * only the exception message.
 */
using System;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;

namespace Draberix.KDS
{
    public class bsKds
    {
        /// <summary>
        /// Leaves classDAO null, so both methods then throw a NullReferenceException, which is
        /// caught and returned as its message.
        /// </summary>
        public bsKds()
        {

        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public bsKds(DatabaseConnection aDatabase, ExceptionHandler trataErro)
        {
            this.db = aDatabase;
            this._trataErro = trataErro;
            classDAO = new KdsDAO(db, trataErro);
        }

        public string str_KDS
        {
            get
            {
                return "KDS";
            }
        }

        /// <summary>
        /// Variáveis internas da DLL
        /// </summary>
        private DatabaseConnection db = null;
        private KdsDAO classDAO = null;
        private ExceptionHandler _trataErro;

        /// <summary>
        /// Cancela o item do KDS
        /// </summary>
        public bool CancelaItem(int id_referencia, string codigoBarra, out string msgErro)
        {
            msgErro = null;

            try
            {
                return classDAO.CancelaItemKDS(id_referencia, codigoBarra, out msgErro);

            }
            catch (Exception ex) 
            {
                msgErro = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Grava o pedido no banco do KDS
        /// </summary>
        public bool gravarPedido(mdPedido pedido, out string msgErro, Boolean impIndividual)
        {
            msgErro = null;

            try
            {
                return classDAO.InserePedido(pedido, out msgErro, impIndividual);
            }
            catch (Exception ex)
            {
                msgErro = ex.Message;
                return false;
            }
        }
    }
}
