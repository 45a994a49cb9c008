/*
 * Models a remote print job. The base package has header fields and a flat item list, where each
 * item may carry combo details and a list of product notes. The delivery subclass adds the
 * platform, company, customer address and copy fields a delivery slip needs. Code that reads
 * delivery fields must first check that a package is the derived type.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Printer.Application.Models
{
    /// <summary>
    /// A kitchen/bar slip. PackageType holds the name of the caller's package type.
    /// </summary>
    public class RemotePrintingPackage
    {
        /// <summary>Key the package is stored under while it waits to be printed.</summary>
        public string Key { get; set; }
        public string Title { get; set; }
        public string PackageType { get; set; }
        public string Origin { get; set; }
        /// <summary>
        /// Target printer for the whole package; items carry no printer of their own here.
        /// </summary>
        public PrinterModel Printer { get; set; }
        /// <summary>
        /// OrderCheckCode and OrderCheckTableCode are plain ints, so an absent value arrives as 0.
        /// </summary>
        public int OrderCheckCode { get; set; }
        public int OrderCheckTableCode { get; set; }
        public bool IsCancel { get; set; }
        public string PosCode { get; set; }
        public string PosName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime MovementDate { get; set; }
        public Guid OperatorId { get; set; }
        public int OrderOriginId { get; set; }
        public string Observation { get; set; }
        public string PasswordOrder { get; set; }
        public string ConsumerName { get; set; }
        /// <summary>
        /// Null unless filled by the sender; an empty list gives a slip with no item lines.
        /// </summary>
        public List<RemotePrintingItem> Items { get; set; }
    }

    public class RemotePrintingItem
    {
        public string ProductName { get; set; }
        public string ProductCodeBar { get; set; }
        public double Quantity { get; set; }
        public string Observation { get; set; }
        /// <summary>
        /// Unlike OrderCheckItemModel.ComboId, this is a plain int, so an item outside a combo
        /// arrives as 0 rather than null.
        /// </summary>
        public int ComboId { get; set; }
        public string ComboName { get; set; }
        public double ComboQuantity { get; set; }
        public string ComboObservation { get; set; }
        /// <summary>
        /// Notes are attached per item as name/type pairs; both values are free strings.
        /// </summary>
        public List<ProductNote> ProductNoteList { get; set; }
    }

    public class ProductNote
    {
        public string ProductNoteName { get; set; }
        public string ProductNoteType { get; set; }
    }

    /// <summary>
    /// Inherits every base field, so a delivery package is accepted wherever a
    /// RemotePrintingPackage is expected.
    /// </summary>
    public class DeliveryRemotePrintingPackage : RemotePrintingPackage
    {
        /// <summary>
        /// Nullable, unlike the base CreatedOn and MovementDate, so a package may carry no delivery
        /// time.
        /// </summary>
        public DateTime? DeliveryDateTime { get; set; }
        public bool IsToGo { get; set; }
        public string PlatformCode { get; set; }
        public string TypeOfDelivery { get; set; }
        public DateTime EmissionDate { get; set; }
        public string ShortIntegrationId { get; set; }
        public string CompanyName { get; set; }
        public string CompanyDocument { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyAddressNeighborhood { get; set; }
        public string CompanyAddressCity { get; set; }
        public string CompanyAddressState { get; set; }
        public string Terminal { get; set; }
        public string CouponNumber { get; set; }
        public string User { get; set; }
        public string UserAddressLine1 { get; set; }
        public string UserAddressNeighborhood { get; set; }
        public string UserAddressDetails { get; set; }
        public string UserAddressCity { get; set; }
        public string UserAddressState { get; set; }
        public string UserAddressPostalCode { get; set; }
        /// <summary>
        /// A bool flag on the package itself; each printed copy is a separate package carrying its
        /// own value.
        /// </summary>
        public bool IsCopy { get; set; }
        public int ProductImageType { get; set; }
        public string Observations { get; set; }
        public string PosOriginName { get; set; }
    }
}
