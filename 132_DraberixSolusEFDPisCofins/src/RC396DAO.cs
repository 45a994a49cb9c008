/*
 * Builds C396 item records under each C395 record by finding that record's invoice again through
 * ID_TABELA and writing one record per invoice item with its PIS and COFINS credit fields. The
 * invoice filter repeats the one used for C395 (codes 02 or 59, status not "CA"), so each C395 is
 * expected to find its invoice. _RC395 must be retrieved first, and _RC396 is cleared and rebuilt
 * on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;

namespace Draberix.Solus.EFD.PisCofins
{
    partial class BLOCO_C
    {
        public class RC396DAO : IRegistroDAO
        {
            /// <summary>
            /// Caches the filtered invoice query the first time the property below is read.
            /// </summary>
            private IQueryable<NFENTRADA> _NFENTRADACREDITO_RC396;
            private IQueryable<NFENTRADA> NFENTRADACREDITO_RC396
            {
                get
                {
                    if (_NFENTRADACREDITO_RC396 == null)
                    {
                        // Document codes 02 and 59 are accepted here, matching the codes C395 takes.
                        _NFENTRADACREDITO_RC396 = NFENTRADA_CREDITO.FindAll(
                            nota => Globals.DBSOLUS.Tables.fis_doc_icms.FindAll(fis => fis.cod_doc_icms == "02" || fis.cod_doc_icms == "59" ).Exists(fis => fis.id_fis_doc_icms == nota.id_fis_doc_icms)
                            &&  nota.STATUS_NF != "CA"
                            );
                    }
                    return this._NFENTRADACREDITO_RC396;
                }
            }

            public void Retrieve()
            {
                try
                {
                    _RC396.Clear();
                    // pk runs across all C395 parents, so PK is unique over the whole C396 list.
                    int pk = 1;
                    foreach (var registroRC395 in _RC395)
                    {
                        // A C395 is matched to its invoice only through ID_TABELA, which C395
                        // fills with IDENF.
                        NFENTRADA notaNfentrada = NFENTRADACREDITO_RC396.FirstOrDefault(N => N.IDENF == registroRC395.ID_TABELA);

                        // Item queries run once per C395 record, so an invoice that appears under
                        // several C010 records has its items read and written once for each of
                        // those records.
                        IQueryable<NFENTRADAITEM> itensNFENTRADA = Globals.DBSOLUSQueries.NFENTRADAITEMQuery.Where(I => I.IDENF == notaNfentrada.IDENF);

                        foreach (NFENTRADAITEM item in itensNFENTRADA)
                        {
                            // Missing item total and discount become 0, the PIS and COFINS credit
                            // base, rate and value are copied straight from the item, and
                            // NAT_BC_CRED comes from the PIS nature code only.
                            var registroRC396 = new RC396()
                            {
                                PK = pk++
                                ,
                                FK = registroRC395.PK
                                ,
                                COD_ITEM = item.CODPROD.ToString()
                                ,
                                VL_ITEM = item.VLRTOTAL.GetValueOrDefault()
                                ,
                                VL_DESC = item.VLRDESC.GetValueOrDefault()
                                ,
                                NAT_BC_CRED = NaturezaBCCredito.GetCodBCCredito(item.COD_NAT_BC_CRED_PIS)
                                ,
                                CST_PIS = CST.GetCodCST(item.CSTPIS, CSTTipoPisCofins.PIS)
                                ,
                                VL_BC_PIS = item.BASEPISCRED
                                ,
                                ALIQ_PIS = item.PERCPISCRED
                                ,
                                VL_PIS = item.VLRPISCRED
                                ,
                                CST_COFINS = CST.GetCodCST(item.CSTCOFINS, CSTTipoPisCofins.COFINS)
                                ,
                                VL_BC_COFINS = item.BASECOFINSCRED
                                ,
                                ALIQ_COFINS = item.PERCCOFINSCRED
                                ,
                                VL_COFINS = item.VLRCOFINSCRED
                            };

                            // The account lookup uses the "E" reference and the invoice id, so all
                            // items of one invoice get the same account; when nothing is found
                            // COD_CTA stays unset.
                            IQueryable<PLANO_CONTAS> plan_cont = FinanceiroBO.GetPLANO_CONTASByLANC_FINRef("E", item.IDENF);
                            if (plan_cont.Any())
                            {
                                PLANO_CONTAS pLANO_CONTAS = plan_cont.FirstOrDefault();
                                if (pLANO_CONTAS != null) registroRC396.COD_CTA = pLANO_CONTAS.CODPLANOCONTAS;
                            }

                            _RC396.Add(registroRC396);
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
