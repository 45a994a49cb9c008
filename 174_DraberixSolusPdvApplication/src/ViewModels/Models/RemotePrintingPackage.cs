/*
 * Bundles one remote print job: a title and origin, operator and point-of-sale details,
 * timestamps, the target printer, order password and consumer name, the item list, a cancel flag
 * and a package type.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class RemotePrintingPackage
    {
        public string Title { get; set; }
        /// <summary>
        /// OrderOriginId is nullable while Origin is free text; the two are not tied together here.
        /// </summary>
        public Guid? OrderOriginId { get; set; }
        public string Origin { get; set; }
        public Guid OperatorId { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public string PosCode { get; set; }
        public string PosName { get; set; }
        public DateTime MovementDate { get; set; }
        public PrinterModel Printer { get; set; }
        public string Observation { get; set; }
        public string PasswordOrder { get; set; }
        public string ConsumerName { get; set; }
        public List<RemotePrintingItem> Items { get; set; }
        public bool IsCancel { get; set; }
        public PackageTypes PackageType { get; set; }
    }
}
