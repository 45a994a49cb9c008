/*
 * Request to set the kitchen status of one order check item; EnumDataType makes validation reject
 * a Status that is not a defined KitchenStatus value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Draberix.OrderCheck.Application.Enums;

namespace Draberix.OrderCheck.Application.RequestModels
{
    public class SetOrderCheckItemKitchenStatus
    {
        [Required]
        [EnumDataType(typeof(KitchenStatus))]
        public KitchenStatus Status { get; set; }
        [Required]
        public int OrderCheckCode { get; set; }
        [Required]
        public Guid OrderCheckItemId { get; set; }
    }
}
