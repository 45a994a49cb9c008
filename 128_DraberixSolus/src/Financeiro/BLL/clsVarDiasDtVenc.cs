/*
 * Builds the due dates that fall within a tolerance of days around an original due date, as
 * dd/MM/yyyy strings ordered from earliest to latest. A positive tolerance n gives 2n+1 dates
 * centred on the original; zero or a negative tolerance gives only the original.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Financeiro.BLL
{
    public static class clsVarDiasDtVenc
    {
        public static List<string> RetornaVencimentos(DateTime aDtVencOrigem, int aVar_Dias_DtVenc)
        {
            List<string> result = new List<string>();

            // Example: origin D with tolerance 2 yields D-2, D-1, D, D+1, D+2; index i below n
            // maps to D minus (n-i) days, and index n+k maps to D plus k.
            if (aVar_Dias_DtVenc > 0)
            {
                // Prepara array para ordenar os dias backward-middle-next
                DateTime[] dtarray = new DateTime[(aVar_Dias_DtVenc * 2) + 1];

                // Seta datas backwards
                for (int i = 0; i < aVar_Dias_DtVenc; i++)
                    dtarray[i] = aDtVencOrigem.AddDays(-(aVar_Dias_DtVenc - i));

                // Seta Data Atual no meio do array
                dtarray[aVar_Dias_DtVenc] = aDtVencOrigem;

                // Seta datas posteriores a data atual
                for (int i = aVar_Dias_DtVenc + 1; i <= aVar_Dias_DtVenc * 2; i++)
                    dtarray[i] = aDtVencOrigem.AddDays(i - aVar_Dias_DtVenc);

                // The "/" in the format is replaced by the current culture's date separator, so
                // the text can vary by culture.
                foreach (var vart in dtarray)
                    result.Add(vart.ToString("dd/MM/yyyy"));
            }
            else
            {
                // A tolerance of zero or less yields a one-element list.
                result.Add(aDtVencOrigem.ToString("dd/MM/yyyy"));
                return result;
            }

            return result;
        }
    }
}
