/*
 * Decides whether a sale of a given value may go ahead for a customer. It adds the customer's
 * stored SALDO to the value of paid titles that VerificaTitulos finds for the reference id and
 * screen code. If the purchase exceeds that sum, it shows a warning and opens an administrator
 * login. The constructor only stores its inputs, and VendaLiberada can be passed an earlier
 * approval so later checks skip the prompt.
 */
using System;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Dialog;

namespace Draberix.Solus.Financeiro.BLL
{
    public class VerificaSaldoCliente
    {
        DatabaseConnection db = null;
        dbUtils dbu = null;
        int codigo = 0;
        int idRef = 0;
        decimal saldoCliente = 0;
        decimal valorCompra = 0;
        string lancTelas = "";

        /// <summary>
        /// Throws only when aDatabase is null; aDbUtils is stored unchecked and later passed to
        /// VerificaTitulos and LoginAdm.
        /// </summary>
        public VerificaSaldoCliente(DatabaseConnection aDatabase, dbUtils aDbUtils, int aCodCliente, decimal aValorCompra, int aIdRef, string aLancTelas)
        {
            if (aDatabase == null)
            {
                throw new Exception("Para utilizar a classe VerificaSaldoCliente é preciso passar um objeto da classe DatabaseConnection");
            }
            codigo = aCodCliente;
            db = aDatabase;
            dbu = aDbUtils;
            valorCompra = aValorCompra;
            idRef = aIdRef;
            lancTelas = aLancTelas;
        }

        /// <summary>
        /// Starts with no earlier approval, so an insufficient balance always brings up the login.
        /// </summary>
        public bool VendaLiberada()
        {
            bool liberaVenda = false;
            return VendaLiberada(ref liberaVenda);
        }

        /// <summary>
        /// blnAdmLiberou works both ways: if true on entry, a short balance passes without a
        /// prompt; if false, the login result is written back for the caller to reuse.
        /// </summary>
        public bool VendaLiberada(ref bool blnAdmLiberou)
        {
            decimal saldoTitulos = 0;

            // ValorTitulos is added only when Pagos returns true; otherwise titles count as zero.
            if (VerificaTitulos.Pagos(db, dbu, idRef, lancTelas))
                saldoTitulos = VerificaTitulos.ValorTitulos;

            saldoCliente = db.SQL($"SELECT SALDO FROM CDCLIENTES WHERE CODCLI = {codigo}").ToDecimal() + saldoTitulos;
            
            // Example: saldo 100 plus titles 20 against a purchase of 150 gives -30, so approval
            // is needed; a result of exactly zero passes.
            if ((saldoCliente - valorCompra) < 0)
            {
                if (blnAdmLiberou == false)
                {
                    Msg.Warning("Consulte a gerência: Código n. 05");

                    LoginAdm form = new LoginAdm(db, dbu);

                    blnAdmLiberou = form.Show();
                    return blnAdmLiberou;
                }
                else
                    return true;
            }
            else
                return true;
        }
    }
}
