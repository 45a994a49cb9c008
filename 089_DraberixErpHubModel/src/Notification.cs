/*
 * Carries a notification as a plain name and description pair.
 */
namespace Draberix.Erp.Hub.Model
{
    public class Notification
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
