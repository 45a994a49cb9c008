/*
 * Holds a kitchen display message: a title, observation, origin and salesman text, an optional
 * chair code, a printing flag, an emission date and a list of items. Every property of both
 * classes is nullable, so absent values stay null rather than taking defaults.
 */
using Draberix.OrderCheck.Application.Enums;
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.Model
{
    public class OrderKdsLegacyModel : IDomain
    {
        public List<OrderKdsLegacyItemModel> Items { get; set; }
        public string Title { get; set; }
        public string Observation { get; set; }
        public string OriginDescription { get; set; }
        public string SalesmanDescription { get; set; }
        public int? ChairCode { get; set; }
        public bool? IsIndividualPrinting { get; set; }
        public DateTime? EmissionDate { get; set; }
        public string Key { get; set; }
    }

    public class OrderKdsLegacyItemModel
    {
        public int? MonitorCode { get; set; }
        public string BarCode { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Quantity is a decimal?, whereas other item models use double, so converting needs an
        /// explicit cast, for example (decimal?)1.5.
        /// </summary>
        public decimal? Quantity { get; set; }
        public string UnityAcronym { get; set; }
        public string Observation { get; set; }
        public Guid? OrderCheckItemId { get; set; }
    }
}
