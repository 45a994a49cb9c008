/*
 * Plain data holder with no logic: one partial payment of a tab, with payment form, condition and
 * administrator codes, amount, status, and the date and time in separate DateTime fields.
 */
using System;

namespace PDV.BL.Classes
{
    /// <summary>
    /// One partial payment of a table/tab: a row of CMTCOMANDAVDA_FORMAPGTO_PARCIAL.
    /// </summary>
    public class FormaPgtoParcialMesa
    {
        public int Id { get; set; }
        public int CodComanda { get; set; }
        public int CodPdv { get; set; }
        public int CodFormaPgto { get; set; }
        public int CodCond { get; set; }
        public int CodAdministradora { get; set; }
        public string Descricao { get; set; }
        public decimal VlrFormapgto { get; set; }
        public DateTime Data { get; set; }
        public DateTime Hora { get; set; }
        public int Status { get; set; }
    }
}
