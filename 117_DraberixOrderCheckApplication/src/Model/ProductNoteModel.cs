/*
 * Pairs a product note name with its type, both strings.
 */
namespace Draberix.OrderCheck.Application.Model
{
    public class ProductNoteModel
    {
        public string ProductNoteName { get; set; }
        public string ProductNoteType { get; set; }
    }
}
