/*
 * Keeps a fixed in-memory table of 100 sample records and hands it out as a data source for any
 * non-empty identifier. The records are built once, when the static list is first initialized.
 * Their date values are computed from the local clock at that moment, so they differ from run to
 * run. GetDataSource gives every caller the same list instance, so an add, a removal or a property
 * change made through one caller is seen by all later callers.
 */
namespace Draberix.Framework.Core
{
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// Marks instances as serializable for runtime serialization. Every property is a number, a
    /// string, a date or a flag, so a serialized row carries no references to other objects.
    /// </summary>
    [System.SerializableAttribute]
    public class GenericDataObject
    {
        /// <summary>
        /// The field is public, static and writable, and GetDataSource reads it at call time, so
        /// assigning a new list here changes what every later call returns. IDs run from 1 to 100
        /// in order with no gaps. Many rows repeat another row's other values exactly, so code that
        /// needs one particular row should pick it by ID. Decimal literals keep their written
        /// scale: 99162.00M prints as 99162.00, while 12646 is an int literal widened to a decimal
        /// with no fraction digits. AddMonths clamps to the last valid day, so a start date of 31
        /// January with AddMonths(1) yields the end of February. AddHours(56) moves the clock
        /// forward 2 days and 8 hours.
        /// </summary>
        public static List<GenericDataObject> List = new List<GenericDataObject>()
            {
                new GenericDataObject(1, "Tiago Moura", 562, 311.95M, DateTime.Now.AddDays(5), false),
                new GenericDataObject(2, "Walter Finch", 152, 11.89M, DateTime.Now.AddMonths(7), false),
                new GenericDataObject(3, "Nora Bellamy", 1212, 1.59M, DateTime.Now.AddHours(56), false),
                new GenericDataObject(4, "Osvaldo Crane", 12, 59311.50M, DateTime.Now, true),
                new GenericDataObject(5, "Edgar Thorne", 652, 99162.00M, DateTime.Now.AddDays(12), false),
                new GenericDataObject(6, "Renato Vieira", 1445, 164.5159M, DateTime.Now.AddMonths(1), true),
                new GenericDataObject(7, "Lívia Martins", 199, 14515.99M, DateTime.Now, false),
                new GenericDataObject(8, "Greta Hollis", 952, 59311.55M, DateTime.Now, true),
                new GenericDataObject(9, "Ravi Kestrel", 26142, 59311.55M, DateTime.Now.AddHours(35), false),
                new GenericDataObject(10,"Helena Cristina Duarte", 146, 59.18155M, DateTime.Now, true),
                new GenericDataObject(11,"Fábio Teixeira", 486, 5.981555M, DateTime.Now, false),
                new GenericDataObject(12,"Sofia Lacerda Prado", 351, 15.155M, DateTime.Now.AddYears(51), true),
                new GenericDataObject(13,"Anil Varma", 15919, 59311.55M, DateTime.Now.AddDays(3), false),
                new GenericDataObject(14,"Paulo Henrique Tavares", 769, 4.114555M, DateTime.Now.AddMonths(3), false),
                new GenericDataObject(15,"Sam Holloway", 73, 59311.55M, DateTime.Now.AddDays(12), false),
                new GenericDataObject(16,"Rodrigo Kramer", 123, 59311.55M, DateTime.Now.AddMonths(1), true),
                new GenericDataObject(17,"Victor Hale", 110, 12646, DateTime.Now, false),
                new GenericDataObject(18,"Adrian Colt", 126810, 59311.55M, DateTime.Now, true),
                new GenericDataObject(19,"Camila Rezende", 1212, 593.6455M, DateTime.Now.AddHours(35), false),
                new GenericDataObject(20,"Beatriz Cunha", 555, 59311.55M, DateTime.Now, true),
                new GenericDataObject(21,"Kenji Morita", 60105, 593.1155M, DateTime.Now, false),
                new GenericDataObject(22,"Leila Haddad", 16180, 5.931155M, DateTime.Now.AddYears(51), true),
                new GenericDataObject(23,"Irene Matos Barreto", 11526, 59.31155M, DateTime.Now.AddDays(3), false),
                new GenericDataObject(24,"Marcelo Antunes Freitas", 666, 19234.12M, DateTime.Now.AddMonths(3), false),
                new GenericDataObject(25,"Lin Qiao", 10, 9412.004M, DateTime.Now.AddMonths(37), false),

                new GenericDataObject(26, "Tiago Moura", 562, 311.95M, DateTime.Now.AddDays(5), false),
                new GenericDataObject(27, "Walter Finch", 152, 11.89M, DateTime.Now.AddMonths(7), false),
                new GenericDataObject(28, "Nora Bellamy", 1212, 1.59M, DateTime.Now.AddHours(56), false),
                new GenericDataObject(29, "Osvaldo Crane", 12, 59311.50M, DateTime.Now, true),
                new GenericDataObject(30, "Edgar Thorne", 652, 99162.00M, DateTime.Now.AddDays(12), false),
                new GenericDataObject(31, "Renato Vieira", 1445, 164.5159M, DateTime.Now.AddMonths(1), true),
                new GenericDataObject(32, "Lívia Martins", 199, 14515.99M, DateTime.Now, false),
                new GenericDataObject(33, "Greta Hollis", 952, 59311.55M, DateTime.Now, true),
                new GenericDataObject(34, "Ravi Kestrel", 26142, 59311.55M, DateTime.Now.AddHours(35), false),
                new GenericDataObject(35, "Edgar Thorne", 652, 99162.00M, DateTime.Now.AddDays(12), false),
                new GenericDataObject(36, "Renato Vieira", 1445, 164.5159M, DateTime.Now.AddMonths(1), true),
                new GenericDataObject(37, "Lívia Martins", 199, 14515.99M, DateTime.Now, false),
                new GenericDataObject(38, "Greta Hollis", 952, 59311.55M, DateTime.Now, true),
                new GenericDataObject(39, "Ravi Kestrel", 26142, 59311.55M, DateTime.Now.AddHours(35), false),
                new GenericDataObject(40,"Helena Cristina Duarte", 146, 59.18155M, DateTime.Now, true),
                new GenericDataObject(41,"Fábio Teixeira", 486, 5.981555M, DateTime.Now, false),
                new GenericDataObject(42,"Sofia Lacerda Prado", 351, 15.155M, DateTime.Now.AddYears(51), true),
                new GenericDataObject(43,"Anil Varma", 15919, 59311.55M, DateTime.Now.AddDays(3), false),
                new GenericDataObject(44,"Paulo Henrique Tavares", 769, 4.114555M, DateTime.Now.AddMonths(3), false),
                new GenericDataObject(45,"Sam Holloway", 73, 59311.55M, DateTime.Now.AddDays(12), false),
                new GenericDataObject(46,"Rodrigo Kramer", 123, 59311.55M, DateTime.Now.AddMonths(1), true),
                new GenericDataObject(47,"Victor Hale", 110, 12646, DateTime.Now, false),
                new GenericDataObject(48,"Adrian Colt", 126810, 59311.55M, DateTime.Now, true),
                new GenericDataObject(49,"Camila Rezende", 1212, 593.6455M, DateTime.Now.AddHours(35), false),
                new GenericDataObject(50,"Beatriz Cunha", 555, 59311.55M, DateTime.Now, true),
                new GenericDataObject(51,"Kenji Morita", 60105, 593.1155M, DateTime.Now, false),
                new GenericDataObject(52,"Leila Haddad", 16180, 5.931155M, DateTime.Now.AddYears(51), true),
                new GenericDataObject(53,"Irene Matos Barreto", 11526, 59.31155M, DateTime.Now.AddDays(3), false),
                new GenericDataObject(54,"Marcelo Antunes Freitas", 666, 19234.12M, DateTime.Now.AddMonths(3), false),
                new GenericDataObject(55,"Lin Qiao", 10, 9412.004M, DateTime.Now.AddMonths(37), false),
                new GenericDataObject(56, "Tiago Moura", 562, 311.95M, DateTime.Now.AddDays(5), false),
                new GenericDataObject(57, "Walter Finch", 152, 11.89M, DateTime.Now.AddMonths(7), false),
                new GenericDataObject(58, "Nora Bellamy", 1212, 1.59M, DateTime.Now.AddHours(56), false),
                new GenericDataObject(59, "Osvaldo Crane", 12, 59311.50M, DateTime.Now, true),
                new GenericDataObject(60,"Helena Cristina Duarte", 146, 59.18155M, DateTime.Now, true),
                new GenericDataObject(61,"Fábio Teixeira", 486, 5.981555M, DateTime.Now, false),
                new GenericDataObject(62,"Sofia Lacerda Prado", 351, 15.155M, DateTime.Now.AddYears(51), true),
                new GenericDataObject(63,"Anil Varma", 15919, 59311.55M, DateTime.Now.AddDays(3), false),
                new GenericDataObject(64,"Paulo Henrique Tavares", 769, 4.114555M, DateTime.Now.AddMonths(3), false),
                new GenericDataObject(65,"Sam Holloway", 73, 59311.55M, DateTime.Now.AddDays(12), false),
                new GenericDataObject(66,"Rodrigo Kramer", 123, 59311.55M, DateTime.Now.AddMonths(1), true),
                new GenericDataObject(67,"Victor Hale", 110, 12646, DateTime.Now, false),
                new GenericDataObject(68,"Adrian Colt", 126810, 59311.55M, DateTime.Now, true),
                new GenericDataObject(69,"Camila Rezende", 1212, 593.6455M, DateTime.Now.AddHours(35), false),
                new GenericDataObject(70,"Beatriz Cunha", 555, 59311.55M, DateTime.Now, true),
                new GenericDataObject(71,"Kenji Morita", 60105, 593.1155M, DateTime.Now, false),
                new GenericDataObject(72,"Leila Haddad", 16180, 5.931155M, DateTime.Now.AddYears(51), true),
                new GenericDataObject(73,"Irene Matos Barreto", 11526, 59.31155M, DateTime.Now.AddDays(3), false),
                new GenericDataObject(74,"Marcelo Antunes Freitas", 666, 19234.12M, DateTime.Now.AddMonths(3), false),
                new GenericDataObject(75,"Lin Qiao", 10, 9412.004M, DateTime.Now.AddMonths(37), false),
                new GenericDataObject(76,"Renato Vieira", 1445, 164.5159M, DateTime.Now.AddMonths(1), true),
                new GenericDataObject(77,"Lívia Martins", 199, 14515.99M, DateTime.Now, false),
                new GenericDataObject(78,"Greta Hollis", 952, 59311.55M, DateTime.Now, true),
                new GenericDataObject(79,"Ravi Kestrel", 26142, 59311.55M, DateTime.Now.AddHours(35), false),
                new GenericDataObject(80,"Camila Rezende", 1212, 593.6455M, DateTime.Now.AddHours(35), false),
                new GenericDataObject(81, "Tiago Moura", 562, 311.95M, DateTime.Now.AddDays(5), false),
                new GenericDataObject(82, "Walter Finch", 152, 11.89M, DateTime.Now.AddMonths(7), false),
                new GenericDataObject(83, "Nora Bellamy", 1212, 1.59M, DateTime.Now.AddHours(56), false),
                new GenericDataObject(84, "Osvaldo Crane", 12, 59311.50M, DateTime.Now, true),
                new GenericDataObject(85, "Edgar Thorne", 652, 99162.00M, DateTime.Now.AddDays(12), false),
                new GenericDataObject(86, "Renato Vieira", 1445, 164.5159M, DateTime.Now.AddMonths(1), true),
                new GenericDataObject(87, "Lívia Martins", 199, 14515.99M, DateTime.Now, false),
                new GenericDataObject(88, "Greta Hollis", 952, 59311.55M, DateTime.Now, true),
                new GenericDataObject(89, "Ravi Kestrel", 26142, 59311.55M, DateTime.Now.AddHours(35), false),
                new GenericDataObject(90,"Helena Cristina Duarte", 146, 59.18155M, DateTime.Now, true),
                new GenericDataObject(91,"Fábio Teixeira", 486, 5.981555M, DateTime.Now, false),
                new GenericDataObject(92,"Sofia Lacerda Prado", 351, 15.155M, DateTime.Now.AddYears(51), true),
                new GenericDataObject(93,"Anil Varma", 15919, 59311.55M, DateTime.Now.AddDays(3), false),
                new GenericDataObject(94,"Paulo Henrique Tavares", 769, 4.114555M, DateTime.Now.AddMonths(3), false),
                new GenericDataObject(95,"Sam Holloway", 73, 59311.55M, DateTime.Now.AddDays(12), false),
                new GenericDataObject(96,"Rodrigo Kramer", 123, 59311.55M, DateTime.Now.AddMonths(1), true),
                new GenericDataObject(97,"Victor Hale", 110, 12646, DateTime.Now, false),
                new GenericDataObject(98,"Adrian Colt", 126810, 59311.55M, DateTime.Now, true),
                new GenericDataObject(99,"Camila Rezende", 1212, 593.6455M, DateTime.Now.AddHours(35), false),
                new GenericDataObject(100,"Beatriz Cunha", 555, 59311.55M, DateTime.Now, true)

            };

        /// <summary>
        /// Gets the data source from list.
        /// </summary>
        /// <param name="data_id">The name of the table.</param>
        /// <returns>A instance to be used as data source</returns>
        public static object GetDataSource(string data_id)
        {
            // A switch on a string compares values exactly and case-sensitively. A null argument
            // matches no case label here, so it falls through to the default branch.
            switch (data_id)
            {
                // Only the exact empty string matches. A string of spaces is not empty, so it
                // takes the default branch.
                case "":
                    // Callers must handle a null data source for an empty identifier.
                    return null;

                // Every other identifier gets the same list, whatever its text. The parameter is
                // used for nothing beyond this empty-string test.
                default:
                    // The shared list is returned as an object, not a copy. Callers must cast it
                    // to List<GenericDataObject> or to an enumerable type to read rows, and
                    // changes they make to it affect the static field itself.
                    return List;
            }
        }

        /// <summary>
        /// Arguments are stored positionally with no validation, so a null description or a
        /// negative number is kept as given. The short parameter names map in order: i sets
        /// IntegerValue, d sets DecimalValue, dt sets DateTimeValue and b sets BoolValue.
        /// </summary>
        public GenericDataObject(int id, string desc, int i, decimal d, DateTime dt, bool b)
        {
            // This class does not enforce that IDs are unique; the sample list keeps them unique
            // by numbering its rows 1 to 100.
            this.ID = id;
            this.Description = desc;
            this.IntegerValue = i;
            // Decimal keeps the argument's scale, so 59311.50M and 59311.5M compare as equal but
            // format differently.
            this.DecimalValue = d;
            // The date is stored exactly as passed, including its Kind. Rows built from
            // DateTime.Now therefore hold local times.
            this.DateTimeValue = dt;
            this.BoolValue = b;
        }

        /// <summary>
        /// All six properties have public setters, so rows in the shared list can be changed in
        /// place by any holder of the list.
        /// </summary>
        public int ID { get; set; }
        public string Description { get; set; }
        public int IntegerValue { get; set; }
        public decimal DecimalValue { get; set; }
        public DateTime DateTimeValue { get; set; }
        public bool BoolValue { get; set; }
    }
}
