/*
 * Decides from a product's promotion price, dates and no-expiry flag whether the promotion applies
 * on a given day.
 */
using System;

namespace Draberix.Solus.GB
{
    /// <summary>
    /// Classe que manipula promoção de produtos
    /// </summary>
    public class BsPromoProd
    {
        /// <summary>
        /// função que recebe os dados de promoção de um produto e verifica de acordo com as regras
        /// da promoção se o produto está promocionado ou não.
        /// </summary>
        /// <returns>retorna true caso o produto esteja promocionado e false caso contrario</returns>
        public static bool PesquisaPromocao(decimal vlrPrecoPromo, bool promoSemVenc, DateTime dtDe, DateTime dtAte, DateTime dtHoje)
        {
            try
            {
                // With no expiry, dtAte is ignored: any non-zero price, negative included, whose
                // dtDe is on or before dtHoje is promoted.
                if (promoSemVenc)
                {
                    return (vlrPrecoPromo != 0.0M && dtDe <= dtHoje) && promoSemVenc;
                }
                else
                {
                    // Both bounds are inclusive and compare full DateTime values, so with dtDe day
                    // 1 00:00 and dtAte day 10 00:00, a dtHoje of day 10 at 09:00 is past dtAte
                    // and gives false.
                    return (vlrPrecoPromo != 0.0M && (dtDe <= dtHoje && dtAte >= dtHoje));
                }

            }
            catch
            {
                return false;
            }
        }
    }
}
