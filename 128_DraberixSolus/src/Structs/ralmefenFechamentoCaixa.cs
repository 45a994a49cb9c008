/*
 * Holds the totals of one cash closing for a PDV: several decimal totals, a cancellation count,
 * the amount informed, the operator, a status and two dates. Every public property reads or writes
 * its private field and nothing is computed, so whoever builds the value must fill in the totals.
 * IDFECHAMENTO is the same field that ralmefenFormasFechamentoCaixa and
 * ralmefenItemFechamentoCaixa carry.
 */
using System;
using System.Data.SqlClient;
using Draberix.Forms;
using Draberix.Functions;
using Draberix.Models;
using Draberix.Serialization;
using Draberix.Solus.Param;
using Draberix.Solus.Resources;

namespace Draberix.Solus.Structs
{
    public struct ralmefenFechamentoCaixa
    {
        private Int32 idFechamento;
        private Int32 pdv;
        /// <summary>
        /// DTFECHAMENTO and DTMOVTO are set separately; in a default value both are
        /// DateTime.MinValue.
        /// </summary>
        private DateTime dtFechamento;
        private decimal vlrTotalVendas;
        private decimal vlrTotalSuprimento;
        private decimal vlrTotalAbertura;
        private decimal vlrTotalSangria;
        private decimal vlrTotalContraVale;
        private decimal vlrTotalDesconto;
        private decimal vlrTotalAcrescimo;
        private decimal vlrTotalCancelados;
        /// <summary>
        /// Kept apart from VLRTOTALCANCELADOS; nothing here keeps the count and the amount
        /// consistent.
        /// </summary>
        private Int32 nrCancelamentos;
        private decimal vlrInformado;
        private Int32 codOper;
        private String nomeOper;
        /// <summary>
        /// STATUS is free text rather than an enum, and it is null in a default value.
        /// </summary>
        private String status;
        private DateTime dtMovto;


        /// <summary>
        /// Each property is the upper-case form of its private field, and int and Int32 are the
        /// same type, so both names refer to the same data.
        /// </summary>
        public int IDFECHAMENTO
        {
            get { return idFechamento; }
            set { idFechamento = value; }
        }

        public int PDV
        {
            get { return pdv; }
            set { pdv = value; }
        }

        public DateTime DTFECHAMENTO
        {
            get { return dtFechamento; }
            set { dtFechamento = value; }
        }

        public decimal VLRTOTALVENDAS
        {
            get { return vlrTotalVendas; }
            set { vlrTotalVendas = value; }
        }

        public decimal VLRTOTALSUPRIMENTO
        {
            get { return vlrTotalSuprimento; }
            set { vlrTotalSuprimento = value; }
        }

        public decimal VLRTOTALABERTURA
        {
            get { return vlrTotalAbertura; }
            set { vlrTotalAbertura = value; }
        }

        public decimal VLRTOTALSANGRIA
        {
            get { return vlrTotalSangria; }
            set { vlrTotalSangria = value; }
        }

        public decimal VLRTOTALCONTRAVALE
        {
            get { return vlrTotalContraVale; }
            set { vlrTotalContraVale = value; }
        }

        public decimal VLRTOTALDESCONTO
        {
            get { return vlrTotalDesconto; }
            set { vlrTotalDesconto = value; }
        }

        public decimal VLRTOTALACRESCIMO
        {
            get { return vlrTotalAcrescimo; }
            set { vlrTotalAcrescimo = value; }
        }

        public decimal VLRTOTALCANCELADOS
        {
            get { return vlrTotalCancelados; }
            set { vlrTotalCancelados = value; }
        }

        public int NRCANCELAMENTOS
        {
            get { return nrCancelamentos; }
            set { nrCancelamentos = value; }
        }

        public decimal VLRINFORMADO
        {
            get { return vlrInformado; }
            set { vlrInformado = value; }
        }

        public int CODOPER
        {
            get { return codOper; }
            set { codOper = value; }
        }

        public string NOMEOPER
        {
            get { return nomeOper; }
            set { nomeOper = value; }
        }

        public string STATUS
        {
            get { return status; }
            set { status = value; }
        }

        public DateTime DTMOVTO
        {
            get { return dtMovto; }
            set { dtMovto = value; }
        }
    }
}
