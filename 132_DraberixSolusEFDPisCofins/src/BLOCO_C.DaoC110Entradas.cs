/*
 * Gives RC110DAO its own cached selection of credit-generating entry notes. It filters by document
 * type code 01, 1B, 04 or 55, as the C100 entry list does, but also drops notes whose STATUS_NF is
 * "CA".
 */
using System;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using NFENTRADA = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADA;
using NFFAT = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT;

namespace Draberix.Solus.EFD.PisCofins
{
    sealed partial class BLOCO_C
    {
        #region RC110DAO -- classe que obtém os registros C110.
        public partial class RC110DAO : IRegistroDAO
        {            
            /// <summary>
            /// Holds the filtered entry-note query; it is null until the property below first runs,
            /// and is reused after that.
            /// </summary>
            IQueryable<NFENTRADA> _NFENTRADACREDITO_RC110;
            IQueryable<NFFAT> _NFFATDEBITO_RC110;
            #region NFENTRADA
            private IQueryable<NFENTRADA> NFENTRADACREDITO_RC110
            {
                get
                {
                    // A note passes only if its id_fis_doc_icms matches one of the four document
                    // types and its STATUS_NF is not "CA". A null STATUS_NF also passes.
                    return _NFENTRADACREDITO_RC110 ??
                        (_NFENTRADACREDITO_RC110 = NFENTRADA_CREDITO.FindAll(nota =>
                            (Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis =>
                                    (fis.cod_doc_icms == "01") ||
                                    (fis.cod_doc_icms == "1B") ||
                                    (fis.cod_doc_icms == "04") ||
                                    (fis.cod_doc_icms == "55"))
                                .Exists(fis => (fis.id_fis_doc_icms == nota.id_fis_doc_icms)))
                            && (nota.STATUS_NF != "CA")));
                }
            }
            #endregion
        }
        #endregion
    }
}
