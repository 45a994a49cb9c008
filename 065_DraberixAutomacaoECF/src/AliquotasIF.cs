/*
 * Holds a fixed table of 50 tax-rate slots: 25 IcmsIF entries and 25 IssqnIF entries, each exposed
 * as its own named property rather than as a collection. The constructor fills every slot with a
 * new instance, so code working on a freshly built object can set fields on any slot without a
 * null check. A setter can still replace a slot with null. The class is marked Serializable, so
 * binary serialization of it also needs IcmsIF and IssqnIF to be serializable.
 */
using System;

namespace Draberix.Automacao.ECF
{
    [Serializable()]
    public class AliquotasIF
    {
        /// <summary>
        /// Creates all 50 slots up front, in an order that differs from the property declarations;
        /// each assignment is independent, so the order has no effect. Adding a slot means adding
        /// both a property and a line here, or the new property starts as null.
        /// </summary>
        public AliquotasIF()
        {
            TI01 = new IcmsIF();
            TI02 = new IcmsIF();
            TI03 = new IcmsIF();
            TI04 = new IcmsIF();
            TI05 = new IcmsIF();
            TI06 = new IcmsIF();
            TI07 = new IcmsIF();
            TI08 = new IcmsIF();
            TI09 = new IcmsIF();
            TI10 = new IcmsIF();
            TI11 = new IcmsIF();
            TI12 = new IcmsIF();
            TI13 = new IcmsIF();
            TI14 = new IcmsIF();
            TI15 = new IcmsIF();
            TI16 = new IcmsIF();
            II01 = new IcmsIF();
            II02 = new IcmsIF();
            II03 = new IcmsIF();
            NI01 = new IcmsIF();
            NI02 = new IcmsIF();
            NI03 = new IcmsIF();
            FI01 = new IcmsIF();
            FI02 = new IcmsIF();
            FI03 = new IcmsIF();
            TS01 = new IssqnIF();
            TS02 = new IssqnIF();
            TS03 = new IssqnIF();
            TS04 = new IssqnIF();
            TS05 = new IssqnIF();
            TS06 = new IssqnIF();
            TS07 = new IssqnIF();
            TS08 = new IssqnIF();
            TS09 = new IssqnIF();
            TS10 = new IssqnIF();
            TS11 = new IssqnIF();
            TS12 = new IssqnIF();
            TS13 = new IssqnIF();
            TS14 = new IssqnIF();
            TS15 = new IssqnIF();
            TS16 = new IssqnIF();
            IS01 = new IssqnIF();
            IS02 = new IssqnIF();
            IS03 = new IssqnIF();
            NS01 = new IssqnIF();
            NS02 = new IssqnIF();
            NS03 = new IssqnIF();
            FS01 = new IssqnIF();
            FS02 = new IssqnIF();
            FS03 = new IssqnIF();
        }

        /// <summary>
        /// TI01 to TI16 form the largest IcmsIF group, numbered 01 to 16 with no gaps.
        /// </summary>
        public IcmsIF TI01 { get; set; }
        public IcmsIF TI02 { get; set; }
        public IcmsIF TI03 { get; set; }
        public IcmsIF TI04 { get; set; }
        public IcmsIF TI05 { get; set; }
        public IcmsIF TI06 { get; set; }
        public IcmsIF TI07 { get; set; }
        public IcmsIF TI08 { get; set; }
        public IcmsIF TI09 { get; set; }
        public IcmsIF TI10 { get; set; }
        public IcmsIF TI11 { get; set; }
        public IcmsIF TI12 { get; set; }
        public IcmsIF TI13 { get; set; }
        public IcmsIF TI14 { get; set; }
        public IcmsIF TI15 { get; set; }
        public IcmsIF TI16 { get; set; }

        /// <summary>
        /// The FI, II and NI groups each hold exactly three IcmsIF slots, 01 to 03.
        /// </summary>
        public IcmsIF FI01 { get; set; }
        public IcmsIF FI02 { get; set; }
        public IcmsIF FI03 { get; set; }

        public IcmsIF II01 { get; set; }
        public IcmsIF II02 { get; set; }
        public IcmsIF II03 { get; set; }

        public IcmsIF NI01 { get; set; }
        public IcmsIF NI02 { get; set; }
        public IcmsIF NI03 { get; set; }

        /// <summary>
        /// TS01 to TS16 follow the TI numbering but hold IssqnIF values.
        /// </summary>
        public IssqnIF TS01 { get; set; }
        public IssqnIF TS02 { get; set; }
        public IssqnIF TS03 { get; set; }
        public IssqnIF TS04 { get; set; }
        public IssqnIF TS05 { get; set; }
        public IssqnIF TS06 { get; set; }
        public IssqnIF TS07 { get; set; }
        public IssqnIF TS08 { get; set; }
        public IssqnIF TS09 { get; set; }
        public IssqnIF TS10 { get; set; }
        public IssqnIF TS11 { get; set; }
        public IssqnIF TS12 { get; set; }
        public IssqnIF TS13 { get; set; }
        public IssqnIF TS14 { get; set; }
        public IssqnIF TS15 { get; set; }
        public IssqnIF TS16 { get; set; }

        /// <summary>
        /// FS, IS and NS each hold three IssqnIF slots, matching the FI, II and NI groups one for
        /// one.
        /// </summary>
        public IssqnIF FS01 { get; set; }
        public IssqnIF FS02 { get; set; }
        public IssqnIF FS03 { get; set; }

        public IssqnIF IS01 { get; set; }
        public IssqnIF IS02 { get; set; }
        public IssqnIF IS03 { get; set; }

        public IssqnIF NS01 { get; set; }
        public IssqnIF NS02 { get; set; }
        public IssqnIF NS03 { get; set; }
    }
}
