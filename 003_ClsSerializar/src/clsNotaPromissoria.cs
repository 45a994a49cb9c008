/*
 * Nests the _NotaPromissoria data four levels deep: a list of _FormaPgtoPromissoria, each holding
 * _CondPgtoPromissoria entries, each holding _ParcelaPromissoria entries. Every list starts empty
 * rather than null, so a new instance can be walked without null checks.
 */
using System;
using System.Collections.Generic;

namespace ClsSerializar
{
    [Serializable()]
    public class _NotaPromissoria
    {
        public List<_FormaPgtoPromissoria> FormasPgto = new List<_FormaPgtoPromissoria>();
    }

    [Serializable()]
    public class _FormaPgtoPromissoria
    {
        public int id = 0;
        public string Descricao = "";
        public decimal ValorPago = 0;
        public List<_CondPgtoPromissoria> Condicoes = new List<_CondPgtoPromissoria>();
    }

    [Serializable()]
    public class _CondPgtoPromissoria
    {
        public string Descricao = "";
        public decimal ValorPago = 0;
        public decimal ValorFinanceiro = 0;
        public decimal ValorDesconto = 0;
        public decimal ValorAcrescimo = 0;
        /// <summary>
        /// nrTotParcelas defaults to 1 and is not tied to Parcelas.Count; keeping the two
        /// consistent is up to whoever fills the lists.
        /// </summary>
        public int nrTotParcelas = 1;
        public List<_ParcelaPromissoria> Parcelas = new List<_ParcelaPromissoria>();
    }

    [Serializable()]
    public class _ParcelaPromissoria
    {
        public int nrParcela = 1;
        public decimal ValorParcela = 0;
        /// <summary>
        /// DTVencimento defaults to the moment the object is created.
        /// </summary>
        public DateTime DTVencimento = DateTime.Now;
    }
}
