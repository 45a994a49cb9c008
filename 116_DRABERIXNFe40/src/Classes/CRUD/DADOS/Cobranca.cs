/*
 * Groups one Fatura with a list of Duplicata; both stay null until a caller sets them.
 */
using System.Collections.Generic;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class Cobranca
    {
        public Cobranca()
        {

        }

        public Fatura Fatura { get; set; }

        public List<Duplicata> Duplicata { get; set; }
    }
}
