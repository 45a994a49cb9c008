/*
 * Holds the note and item sources for RC385 records, using the same filters as C381: notes whose
 * form links to a fis_doc_icms row coded "02", and items whose status is not "CA". Each property
 * builds its query on first read and returns the stored one after that.
 */
using System;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using Draberix.Controls;
namespace Draberix.Solus.EFD.PisCofins
{
    partial class BLOCO_C
    {
        //Emissao
        public partial class RC385DAO : IRegistroDAO
        {
            /// <summary>
            /// This field is public, so outside code can assign it. Any non-null value set here is
            /// returned by the property as it stands, without the filter.
            /// </summary>
            public IQueryable<NFFAT> _NFFATDEBITO_RC385;
            private IQueryable<NFFATITEM> _NFFATITEMDEBITO_RC385;

            public IQueryable<NFFAT> NFFATDEBITO_RC385
            {
                get
                {
                    if (_NFFATDEBITO_RC385 == null)
                    {
                        return _NFFATDEBITO_RC385 = NFFAT_DEBITO.FindAll(nota => Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis => fis.cod_doc_icms == "02").Exists(fis => fis.id_fis_doc_icms == Globals.DBSOLUS.Tables.CDFORMULARIOS.FirstOrDefault(cdform => cdform.CODFORM == nota.CODFORM).id_fis_doc_icms));
                    }
                    else
                    {
                        return _NFFATDEBITO_RC385;
                    }
                }
            }
            private IQueryable<NFFATITEM> NFFATITEMDEBITO_RC385
            {
                get
                {
                    if (_NFFATITEMDEBITO_RC385 == null)
                    {
                        // Cancelled items (STATUS "CA") are excluded once and the result is
                        // cached.
                        return _NFFATITEMDEBITO_RC385 = NFFATITEM_DEBITO.FindAll(item => item.STATUS != "CA");
                    }
                    else
                    {
                        return _NFFATITEMDEBITO_RC385;
                    }
                }
            }
        }
    }
}
