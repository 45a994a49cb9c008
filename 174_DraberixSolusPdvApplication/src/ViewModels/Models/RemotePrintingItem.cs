/*
 * One line of a remote print job: product barcode, name, quantity, observation, combo data, a
 * split flag and the attached notes.
 */
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class RemotePrintingItem
    {
        public string ProductCodeBar { get; set; }
        public string ProductName { get; set; }
        public double Quantity { get; set; }
        public string Observation { get; set; }
        public int? ComboId { get; set; }
        public string ComboName { get; set; }
        /// <summary>
        /// ComboQuantity is a plain int that defaults to 0, while ComboId is nullable.
        /// </summary>
        public int ComboQuantity { get; set; }
        public string ComboObservation { get; set; }
        public bool IsSplitOnSale { get; set; }

        public List<ProductNote> ProductNoteList { get; set; }
    }
}
