/*
 * Holds the list of FormaPgto entries and the change amount; the list is null until set.
 */
using System.Collections.Generic;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class FormasPagto
    {
        public FormasPagto()
        {
        }
        public List<FormaPgto> FormaPgto{ get; set; }
        public decimal vlrTroco { get; set; }
    }
}
