/*
 * Describes an operation reason recorded at a point of sale for an order check: reason data, the
 * collaborator who applied it, the order codes, and the affected item or item indexes. It can be
 * filled property by property through the empty constructor, or created for a single order item
 * through the four-argument constructor.
 */
using System;
using System.Collections.Generic;
using Draberix.OrderCheck.Application.Enums;

namespace Draberix.OrderCheck.Application.Model
{
    public class OperationReasonPos
    {
        /// <summary>
        /// Type holds the enum while OperationReasonType holds a string; nothing here keeps the two
        /// in step.
        /// </summary>
        public OperationReasonType Type { get; set; }
        public string Code { get; set; }
        public Guid Id { get; set; }
        public Guid OperationReasonId { get; set; }
        public int ComboId { get; set; }
        public bool IsCombo { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool AllowStockMovement { get; set; }
        public string OperationReasonType { get; set; }
        public Guid CollaboratorId { get; set; }
        public string CollaboratorLogin { get; set; }
        public DateTime CreatedOn { get; set; }
        public string Observation { get; set; }
        public int OrderCheckCode { get; set; }
        public int OperationOrderCode { get; set; }
        public DateTime MovementDate { get; set; }
        public List<int> ItemsIndex { get; set; }
        public Guid OrderItemId { get; set; }
        public string Reason { get; set; }
        public string Comment { get; set; }
        public bool ItemSelected { get; set; }
        /// <summary>
        /// Leaves every property at its default, so Id is Guid.Empty and ItemsIndex is null until
        /// set.
        /// </summary>
        public OperationReasonPos()
        {
        }
        /// <summary>
        /// Generates a fresh Id and sets only the reason, comment, selection flag and item id;
        /// everything else keeps its default, so CreatedOn stays DateTime.MinValue.
        /// </summary>
        public OperationReasonPos(Guid orderItemId, string commentReasonPOS, string commentPosJustification, bool itemSelected)
        {
            Id = Guid.NewGuid();
            Reason = commentReasonPOS;
            Comment = commentPosJustification;
            ItemSelected = itemSelected;
            OrderItemId = orderItemId;
        }
    }
}
