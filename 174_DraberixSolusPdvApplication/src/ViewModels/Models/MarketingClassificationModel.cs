/*
 * A classification entry that can point to a parent and a root by Id, with colours, order, level,
 * favourite flag, products and product notes.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class MarketingClassificationModel
    {
        public Guid? Id { get; set; }

        public string Name { get; set; }

        public Guid? ParentId { get; set; }

        public int? Order { get; set; }

        public string BackgroundColor { get; set; }

        public string TextColor { get; set; }

        public bool? IsFavorite { get; set; }

        public Guid? RootId { get; set; }

        public int? Level { get; set; }

        /// <summary>
        /// HasChild and HasProduct are stored flags, not computed from Products or anything else
        /// here, so they can disagree with the collections.
        /// </summary>
        public bool? HasChild { get; set; }

        public bool? HasProduct { get; set; }

        public IEnumerable<ProductModel> Products { get; set; }

        public IEnumerable<ProductNote> ProductNotes { get; set; }
    }
}
