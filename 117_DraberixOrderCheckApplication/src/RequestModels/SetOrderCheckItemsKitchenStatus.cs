/*
 * Batch form of the kitchen status request: one order check code with a list of item status
 * changes, each checked by the same annotations as the single-item request.
 */
using Draberix.OrderCheck.Application.Enums;
using Draberix.OrderCheck.Application.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Draberix.OrderCheck.Application.RequestModels
{
    public class SetOrderCheckItemsKitchenStatus
    {

        [Required]
        public int OrderCheckCode { get; set; }


        /// <summary>
        /// EnsureOneElement validates the list and reports this message when its rule fails.
        /// </summary>
        [EnsureOneElement(ErrorMessage = "At least an item is required")]
        public List<SetOrderCheckItemKitchenStatusItems> Items { get; set; }
    }

    /// <summary>
    /// One entry of the batch, pairing an item id with a status that must be a defined
    /// KitchenStatus value.
    /// </summary>
    public class SetOrderCheckItemKitchenStatusItems
    {
        [Required]
        [EnumDataType(typeof(KitchenStatus))]
        public KitchenStatus Status { get; set; }
        [Required]
        public Guid OrderCheckItemId { get; set; }

    }
}
