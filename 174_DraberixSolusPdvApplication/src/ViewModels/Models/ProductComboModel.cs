/*
 * Describes a combo product as a three-level tree: the combo, its steps with quantity and value
 * limits, and the products that can be chosen in each step. Items carry StepId and StepName back
 * to their step, and both steps and items have a Position.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProductComboModel
    {
        public string ProductName { get; set; }
        public Guid? Id { get; set; }
        public Guid? ProductId { get; set; }
        public IEnumerable<ProductComboStep> Steps { get; set; }
    }

    public class ProductComboStep
    {
        public Guid? Id { get; set; }
        public int? Position { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// All four limits are nullable doubles, so a null minimum or maximum is distinct from 0.
        /// </summary>
        public double? MinQuantity { get; set; }
        public double? MaxQuantity { get; set; }
        public double? MinValue { get; set; }
        public double? MaxValue { get; set; }
        public bool? CanRepeatSameItem { get; set; }
        public bool? IsFractionItems { get; set; }
        public int? ValueCalculationType { get; set; }
        public IEnumerable<ProductComboStepItem> Items { get; set; }
    }

    public class ProductComboStepItem
    {
        public Guid? Id { get; set; }
        public Guid? ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductShortName { get; set; }
        public double? SellPrice { get; set; }
        public Guid? StepId { get; set; }
        public string BackGroundColor { get; set; }
        public string ImageUrl { get; set; }
        public byte[] Image { get; set; }
        /// <summary>
        /// ImageOk looks only at ImageUrl, not at the Image bytes. Null or "" gives false, while
        /// any other text, even " ", gives true.
        /// </summary>
        public bool ImageOk => !string.IsNullOrEmpty(ImageUrl);        
        public string Observation { get; set; }
        public int? Index { get; set; }
        public List<ProductNote> ProductNoteList { get; set; }
        public bool HasObservation { get; set; }
        public string CompletedObservation { get; set; }
        public string StepName { get; set; }
        public int? Position { get; set; }
    }
}
