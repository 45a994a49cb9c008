/*
 * Builds one C395 record for each incoming credit invoice whose fiscal document code is 02 or 59
 * and whose status is not "CA", repeated under each C010 record. The invoice query is built once
 * per DAO instance on first use and reused afterwards. The participant code is looked up in block
 * 0's R0150 supplier list, so that list must be filled before this runs.
 */
using System;
using System.Linq;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;

namespace Draberix.Solus.EFD.PisCofins
{
    partial class BLOCO_C
    {
        public class RC395DAO : IRegistroDAO
        {
            private IQueryable<NFENTRADA> _NFENTRADACREDITO_RC395;

            /// <summary>
            /// Lazily builds the filtered query and caches it in the field above, so later reads
            /// reuse the same query object.
            /// </summary>
            private IQueryable<NFENTRADA> NFENTRADACREDITO_RC395
            {
                get
                {
                    if (_NFENTRADACREDITO_RC395 == null)
                    {
                        _NFENTRADACREDITO_RC395 = NFENTRADA_CREDITO.FindAll(
                            nota => Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis => fis.cod_doc_icms == "02" || fis.cod_doc_icms == "59").Exists(fis => fis.id_fis_doc_icms == nota.id_fis_doc_icms)
                            &&  nota.STATUS_NF != "CA"
                            );
                    }
                    return this._NFENTRADACREDITO_RC395;
                }
            }

            public void Retrieve()
            {
                try
                {
                    _RC395.Clear();
                    // pk keeps counting across all C010 parents, so PK is unique over the whole
                    // C395 list.
                    int pk = 1;
                    foreach (var r010 in _RC010)
                    {
                        // Every C010 gets every qualifying invoice, so with two C010 records each
                        // invoice is written twice.
                        foreach (var nfentrada in NFENTRADACREDITO_RC395)
                        {
                            // ID_TABELA keeps the invoice id so C396 can find the invoice again;
                            // COD_MOD is written as 02 for every record, and a supplier missing
                            // from R0150 or an empty DTEMISSAO or TOTNOTA makes this initializer
                            // throw.
                            var registroRC395 = new RC395()
                            {
                                PK = pk++,
                                FK = r010.PK,
                                ID_TABELA = nfentrada.IDENF,
                                COD_MOD = "02",
                                COD_PART = BLOCO_0._R0150.FirstOrDefault(r => r.CODCLI_FORN == nfentrada.CODFORN && r.TIPO_PARTICIPANTE == TipoParticipante.Fornecedor).COD_PART.ToString(),
                                SER = nfentrada.SERIE,
                                SUB_SER = nfentrada.SUBSERIE,
                                NUM_DOC = nfentrada.CODNOTA.ToString(),
                                DT_DOC = nfentrada.DTEMISSAO.Value,
                                VL_DOC = nfentrada.TOTNOTA.Value
                            };
                            // The record is added only after every field has been set, so a
                            // failure partway through leaves no half-built record in _RC395.
                            _RC395.Add(registroRC395);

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
