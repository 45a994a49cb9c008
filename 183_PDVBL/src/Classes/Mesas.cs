/*
 * Keeps a table's number, state, value and last-order time, with each public property reading and
 * writing a private auto-property.
 */
using System;

namespace PDV.BL.Classes
{
    public class Mesas
    {
        /// <summary>
        /// Sets only number and state; Valor stays 0 and HoraUltimoPedido stays DateTime.MinValue
        /// until assigned.
        /// </summary>
        public Mesas(int numero, string estado)
        {
            _numero = numero;
            _estado = estado;
        }

        /// <summary>
        /// These private auto-properties are the storage; the public properties add no checks, so
        /// any value, including a null Estado, is accepted.
        /// </summary>
        private int _numero { get; set; }
        private string _estado { get; set; }
        private double _valor { get; set; }
        private DateTime _horaUltimoPedido { get; set; }

        public int Numero
        {
            get
            {
                return _numero;
            }
            set
            {
                _numero = value;
            }
        }
        public string Estado
        {
            get
            {
                return _estado;
            }
            set
            {
                _estado = value;
            }
        }
        public double Valor
        {
            get
            {
                return _valor;
            }
            set
            {
                _valor = value;
            }
        }
        public DateTime HoraUltimoPedido
        {
            get
            {
                return _horaUltimoPedido;
            }
            set
            {
                _horaUltimoPedido = value;
            }
        }
    }
}
