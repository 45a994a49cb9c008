/*
 * Couples an operation reason with the collaborator, dates, order check and items it concerns;
 * OperationReasonPosItem gives each item's name, barcode, quantity and total value.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OperationReasonPos
    {
        /// <summary>
        /// Type keeps the reason kind as an enum, while the OperationReasonType property below
        /// keeps it as text; nothing here keeps them in step.
        /// </summary>
        public OperationReasonType Type { get; set; }
        public string Code { get; set; }
        public Guid OperationReasonId { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// ComboId is a plain int, so it reads zero when unset; IsCombo is a separate flag.
        /// </summary>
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
        /// <summary>
        /// ItemsIndex and Items are independent lists that both start null.
        /// </summary>
        public List<int> ItemsIndex { get; set; }

        public List<OperationReasonPosItem> Items { get; set; }

    }

    public class OperationReasonPosItem
    {
        public string Name { get; set; }
        public string Barcode { get; set; }
        public double Quantity { get; set; }
        public double TotalValue { get; set; }
    }
}
