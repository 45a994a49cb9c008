/*
 * Records which bound id belongs to a point of sale.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PosBindModel
    {
        public Guid PointOfSaleId { get; set; }
        public string BindedPosId { get; set; }
    }
}
