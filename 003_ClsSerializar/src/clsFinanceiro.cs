/*
 * Holds one financial entry with transaction kind, bank details, supplier, operation, payment
 * form, administrator id, due date, amount and cheque number, plus an enum that numbers those
 * fields by position.
 */
using System;

namespace ClsSerializar
{
    [Serializable()]
    public class _Financeiro
    {
        /// <summary>
        /// Defaults to Credito, the first member of the nested enum.
        /// </summary>
        public _TipoTrans TipoTrans = _TipoTrans.Credito;
        public enum _TipoTrans
        {
            Credito,
            Debito,
            Caixa,
            Banco
        }
        public int Banco = 0;
        public string Agencia = "";
        public string CtCorrente = "";
        public int CodForn = 0;
        public int CodOperacao = 0;
        public int CodFormaPgto = 0;
        public int IDAdministradora = 0;
        /// <summary>
        /// Aberto and AplicaJuros both default to true.
        /// </summary>
        public bool Aberto = true;
        /// <summary>
        /// DtVenc defaults to the moment the object is created.
        /// </summary>
        public DateTime DtVenc = DateTime.Now;
        public decimal VlrTit = 0;
        public string NrCheque = "";
        public bool AplicaJuros = true;
    }

    /// <summary>
    /// NRCHEQUE and CTACORRENTE come last here, although their fields sit earlier in _Financeiro;
    /// the values are positional.
    /// </summary>
    public enum enmFINANCEIRO
    {
        TIPO_TRANSACAO,                        
        BANCO,                                 
        AGENCIA,                               
        CODFORNECEDOR,                         
        CODOPERACAO,                           
        CODFORMAPGTO,                        
        CODADMINISTRADORA,                     
        ABERTO,                                
        DTVENCIMENTO,                          
        VLRTITULO,   
        NRCHEQUE,
        CTACORRENTE
    }
}
