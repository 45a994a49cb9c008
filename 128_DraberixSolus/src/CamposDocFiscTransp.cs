/*
 * Holds, as public fields with no behavior, the values of one transport fiscal document: its form
 * modes, a change flag, identifiers, amounts, ICMS data, origin and destination places and access
 * keys.
 */
using System;
using Draberix.Database;
using Draberix.Functions;
using Draberix.Dialog;
using Draberix.Models;

namespace Draberix.Solus
{
    public class CamposDocFiscTransp
    {
        public enmStatusForm statusForm;
        /// <summary>
        /// This is a second enmStatusForm value, kept apart from statusForm.
        /// </summary>
        public enmStatusForm statusParaGravar;

        public int codigoNota;
        public string serieNota;
        public decimal vlrNota;
        public string RazaoTrans;
        public bool houveAlteracao;
        public int idDocFiscTrans, idRef, codTrans, idModDocFisc;
        public string serie, subSerie, statusCD, idLancTelas;
        public DateTime dtEmissao, dtPrestServc;
        public decimal vlrTotal, vlrDesc, vlrPrestServc, vlrBaseICMS, vlrICMS, vlrNTrib;
        public int tpFrete, tpCTE;
        public string cstICMS;
        public int CFOP_DOC, CFOP_DESTINO;
        public decimal aliqICMS;
        public string estadoOrigem, estadoDestino;
        public string municipioOrigem, municipioDestino;
        /// <summary>
        /// The IBGE codes are ints held apart from the municipality names, so the two must be kept
        /// in step by whoever fills them.
        /// </summary>
        public int codigoIbgeMunicipioOrigem, codigoIbgeMunicipioDestino;
        public string obs;
        public int idInfoCompl;
        public string chaveAcesso;
        public string chaveRef;
        public long nrDoc;

    }
}
