/*
 * Maps an invoice id to a numeric status code by reading either NFENTRADA or NFFAT through the
 * Globals queries. For NFFAT, the form's fis_doc_icms model also affects the code.
 */
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using NFENTRADA = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADA;
using NFFAT = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Database;
using Draberix.Database.ExtensionMethods;

namespace Draberix.Solus.EFD.PisCofins.BLL.Rules
{
    internal class NotaFiscal
    {

        /// <summary>
        /// TipoNota picks the table to read, and any other value returns -1.
        /// </summary>
        public static int getStatusNotaFiscal(TipoNota tipo, int id)
        {
            switch (tipo)
            {
                case TipoNota.NFENTRADA:
                    return getStatusNFEntrada(id);
                case TipoNota.NFFAT:
                    return getStatusNFFat(id);
                default:
                    return -1;
            }
        }
        /// <summary>
        /// Returns -1 when no NFENTRADA matches, 2 when STATUS_NF is "CA", and 0 otherwise.
        /// </summary>
        private static int getStatusNFEntrada(int id)
        {
            NFENTRADA nota = Globals.DBSOLUSQueries.NFENTRADAQuery.FirstOrDefault(nf => nf.IDENF == id);

            if (nota != null)
            {
                if (nota.STATUS_NF != "CA")
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            return -1;
        }

        /// <summary>
        /// When no NFFAT matches, the result is 0, unlike the -1 returned for a missing NFENTRADA.
        /// </summary>
        private static int getStatusNFFat(int id)
        {
            NFFAT nota = Globals.DBSOLUSQueries.NFFATQuery.FirstOrDefault(nf => nf.IDNFFAT == id);

            if (nota != null)
            {
                if (nota.STATUS != "CA")
                {
                    // CODFINALIDADENFE 2 is checked first and returns 6 without looking at the
                    // form or model.
                    if (nota.CODFINALIDADENFE == 2)
                        return 6;
                    else
                    {
                        // The document model is found by going from the note's CODFORM to
                        // CDFORMULARIOS and then to fis_doc_icms.
                        CDFORMULARIOS form = Globals.DBSOLUS.Tables.CDFORMULARIOS.FirstOrDefault(f => f.CODFORM == nota.CODFORM);
                        fis_doc_icms fis_doc_icms = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(d => d.id_fis_doc_icms == form.id_fis_doc_icms);

                        if (fis_doc_icms.modelo == "NFe")
                        {
                            if (nota.CODSTATUSNFE == 8)
                                return 5;
                            else
                                return 0;
                        }
                        else
                            return 0;
                    }
                }
                else
                {
                    CDFORMULARIOS form = Globals.DBSOLUS.Tables.CDFORMULARIOS.FirstOrDefault(f => f.CODFORM == nota.CODFORM);
                    fis_doc_icms fis_doc_icms = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(d => d.id_fis_doc_icms == form.id_fis_doc_icms);

                    // For a "CA" note, model "NFe" with CODSTATUSNFE 8 still returns 5 rather than
                    // 2.
                    if (fis_doc_icms.modelo == "NFe" && nota.CODSTATUSNFE == 8)
                        return 5;
                    else
                        return 2;
                }
            }
            else
                return 0;
        }

    }
}
