/*
 * Financial entry that each installment of ArqPdvCfPgtoCond and ArqPdvCnfPgtoCond creates, holding
 * supplier, administrator, amounts, due date and a cheque object that the constructor always
 * allocates.
 */
using System;
using Draberix.Solus.GF;

namespace PDV.BL.Classes
{
    [Serializable]
    public class ArqPdvCfFinanceiro
    {
        public MdCheque Cheque;
        public int CodForn = 0;
        public int IDAdministradora = 0;
        public int CodFormaPgto = 0;
        public decimal VlrTit = 0.00m;
        public decimal VlrSemTxAdm = 0.00m;
        public bool Aberto = true;
        public bool AplicaJuros = true;
        public Draberix.Solus.GF.EnmTipoLancamento TipoTrans = default(Draberix.Solus.GF.EnmTipoLancamento);
        /// <summary>
        /// Evaluated at construction, so the default due date is the moment the object was built.
        /// </summary>
        public string DtVenc = DateTime.Now.ToShortDateTimeString();
        public string codPDV = null;
        public int IdCliente = 0;
        public decimal percJuros = 0;

        public ArqPdvCfFinanceiro()
        {
            Cheque = new MdCheque();
        }
    }
}
