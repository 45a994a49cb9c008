/*
 * Fills the C110 list with complementary-information records for the C100 documents already
 * gathered in _RC100. Retrieve clears _RC110 and walks _RC100, skipping documents by situation
 * code. For each remaining document it reads the complementary-info id from the entry-note or
 * billing-note query, chosen by TABELA_NOTA. It adds one RC110 for each document whose id matches
 * a CDINFOCOMPLEMENTAR row, linked to its parent by setting FK to the C100's PK. An empty _RC100
 * yields an empty list.
 */
using System;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Class;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using NFFAT = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT;

namespace Draberix.Solus.EFD.PisCofins
{
    partial class BLOCO_C
    {

        public partial class RC110DAO : IRegistroDAO
        {
            private IQueryable<NFFAT> NFFATDEBITO_RC110
            {
                get
                {
                    if (_NFFATDEBITO_RC110 == null)
                    {
                        return _NFFATDEBITO_RC110 = NFFAT_DEBITO
                            .FindAll(nota => Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis => fis.cod_doc_icms == "01" || fis.cod_doc_icms == "1B" || fis.cod_doc_icms == "04" || fis.cod_doc_icms == "55").Exists(fis => fis.id_fis_doc_icms == Globals.DBSOLUS.Tables.CDFORMULARIOS.FirstOrDefault(cdform => cdform.CODFORM == nota.CODFORM).id_fis_doc_icms) && nota.STATUS != "CA");
                    }
                    else
                    {
                        return _NFFATDEBITO_RC110;
                    }
                }
            }

            public void Retrieve()
            {
                try
                {
                    // Clearing first keeps a repeated call from appending duplicate records.
                    _RC110.Clear();

                    // Keys are numbered 1, 2, 3… only for documents that actually produce a C110,
                    // so skipped documents leave no gaps.
                    int PK = 1;

                    foreach (RC100 c100 in _RC100)
                    {
                        // Because && binds tighter than ||, this skips COD_SIT 2, 3 or 4 for any
                        // model, and COD_SIT 5 only when COD_MOD is "55"; for example, COD_SIT 5
                        // with model "01" is not skipped.
                        if ((c100.COD_SIT == 2 || c100.COD_SIT == 3) || (c100.COD_SIT == 4 || c100.COD_SIT == 5) && c100.COD_MOD == "55")
                        {
                            continue;
                        }
                        int idInfo = 0;
                        if (c100.TABELA_NOTA == TipoNota.NFENTRADA)
                        {
                            idInfo = Globals.DBSOLUSQueries.NFENTRADAQuery.FirstOrDefault(n => n.IDENF == c100.ID_TABELA).IDINFOCOMPLEMENTAR.ToInt();
                        }
                        else
                        {
                            idInfo = Globals.DBSOLUSQueries.NFFATQuery.FirstOrDefault(n => n.IDNFFAT == c100.ID_TABELA).IDINFOCOMPLEMENTAR.ToInt();
                        }

                        CDINFOCOMPLEMENTAR infoComplementar = Globals.DBSOLUS.Tables.CDINFOCOMPLEMENTAR.FirstOrDefault(i => i.IDINFOCOMPLEMENTAR == idInfo);
                        // When no row matches, the document gets no C110.
                        if (infoComplementar != null)
                        {
                            RC110 oRC110 = new RC110();
                            oRC110.PK = PK++;
                            oRC110.FK = c100.PK;
                            oRC110.COD_INF = infoComplementar.IDINFOCOMPLEMENTAR;
                            oRC110.TXT_COMPL = infoComplementar.INFO;

                            _RC110.Add(oRC110);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }
    }
}
