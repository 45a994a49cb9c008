/*
 * Validation attribute that accepts a value only when it is an IList with at least one element;
 * null, other types and empty lists fail.
 */
namespace Draberix.OrderCheck.Application.Validation
{
    using System.Collections;
    using System.ComponentModel.DataAnnotations;

    public class EnsureOneElementAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            if (value is IList collection)
            {
                return collection.Count > 0;
            }

            return false;
        }
    }
}
