/*
 * Holds thirteen independent settings, eleven strings and two nullable ints, each behind a
 * property that only reads or writes its own field, with no checks. Clone returns a shallow copy
 * that shares no mutable state with the source, because strings are immutable and nullable ints
 * are copied by value.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class PARAM_TOUCH : ICloneable
    {
        private string _PATH_IMGS;
        private string _REMOVE_VDA;
        /// <summary>
        /// MINUTOS_OCIOSA and TEMPO_LIMPEZA are unbounded nullable ints; null, 0 and negative
        /// values are all stored as given, and nothing here converts them.
        /// </summary>
        private Nullable<int> _MINUTOS_OCIOSA;
        private string _LIMPA_MESA;
        private Nullable<int> _TEMPO_LIMPEZA;
        private string _USA_IMP_REMOTA;
        /// <summary>
        /// This field is separate from PARAM_PDV_GERAL.PATH_IMP_REMOTA; the two are never
        /// synchronised, so fields with the same name can hold different strings in the two
        /// objects.
        /// </summary>
        private string _PATH_IMP_REMOTA;
        private string _PORTA_IMPRESSAO;
        private string _IT_NF;
        private string _IMPRIME_INDIVIDUAL;
        private string _USA_VALORLIMITECOMANDA;
        private string _USA_INDICADORES;
        private string _USA_PESQUISA_SUBGRUPO;

        public string PATH_IMGS
        {
            get { return _PATH_IMGS; }
            set { _PATH_IMGS = value; }
        }
        public string REMOVE_VDA
        {
            get { return _REMOVE_VDA; }
            set { _REMOVE_VDA = value; }
        }
        public Nullable<int> MINUTOS_OCIOSA
        {
            get { return _MINUTOS_OCIOSA; }
            set { _MINUTOS_OCIOSA = value; }
        }
        public string LIMPA_MESA
        {
            get { return _LIMPA_MESA; }
            set { _LIMPA_MESA = value; }
        }
        public Nullable<int> TEMPO_LIMPEZA
        {
            get { return _TEMPO_LIMPEZA; }
            set { _TEMPO_LIMPEZA = value; }
        }
        public string USA_IMP_REMOTA
        {
            get { return _USA_IMP_REMOTA; }
            set { _USA_IMP_REMOTA = value; }
        }
        public string PATH_IMP_REMOTA
        {
            get { return _PATH_IMP_REMOTA; }
            set { _PATH_IMP_REMOTA = value; }
        }
        public string PORTA_IMPRESSAO
        {
            get { return _PORTA_IMPRESSAO; }
            set { _PORTA_IMPRESSAO = value; }
        }
        public string IT_NF
        {
            get { return _IT_NF; }
            set { _IT_NF = value; }
        }
        public string IMPRIME_INDIVIDUAL
        {
            get { return _IMPRIME_INDIVIDUAL; }
            set { _IMPRIME_INDIVIDUAL = value; }
        }
        public string USA_VALORLIMITECOMANDA
        {
            get { return _USA_VALORLIMITECOMANDA; }
            set { _USA_VALORLIMITECOMANDA = value; }
        }
        public string USA_INDICADORES
        {
            get { return _USA_INDICADORES; }
            set { _USA_INDICADORES = value; }
        }
        public string USA_PESQUISA_SUBGRUPO
        {
            get { return _USA_PESQUISA_SUBGRUPO; }
            set { _USA_PESQUISA_SUBGRUPO = value; }
        }

        /// <summary>
        /// MemberwiseClone returns an object of the same runtime type with every field copied, so a
        /// caller that casts the result to PARAM_TOUCH gets an object whose properties can be
        /// changed independently of the source.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
