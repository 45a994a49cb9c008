/*
 * Hooks an Entry's TextChanged event and rewrites its Text with only the digits whenever other
 * characters appear. Detaching removes the handler again.
 */
using System.Linq;
using Xamarin.Forms;

namespace Draberix.Pdv.Nano.Mobile_Controls
{
    /// <summary>
    /// Keeps only digits in the entry it is attached to.
    /// </summary>
    public class NumericValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        private static void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
                return;
            // char.IsDigit keeps Unicode decimal digits too; 12a,5 becomes 125.
            var digits = new string(e.NewTextValue.Where(char.IsDigit).ToArray());
            // This comparison ends the loop: setting Text raises TextChanged again, and that
            // second pass finds only digits and changes nothing.
            if (digits != e.NewTextValue)
                ((Entry)sender).Text = digits;
        }
    }
}
