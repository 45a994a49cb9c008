/*
 * Describes one selectable cart entry: a marketing classification or a product, kept untyped in
 * Reference, with display text, colours, an optional price and an image.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class CartItemModel
    {
        public enum CartItemType
        {
            MarketingClassification,
            Product
        }
        public CartItemType Type { get; set; }
        public object Reference { get; set; }
        public string ShortName { get; set; }
        public string TextColor { get; set; }
        public string BackGroundColor { get; set; }
        public string ImageUrl { get; set; }
        public double? SellPrice { get; set; }
        /// <summary>
        /// True for any non-empty URL, whether or not Image holds bytes.
        /// </summary>
        public bool ImageOk => !string.IsNullOrEmpty(ImageUrl);
        public byte[] Image { get; set; }
    }
}
