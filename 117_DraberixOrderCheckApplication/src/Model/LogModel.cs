/*
 * Holds one log entry as three strings, with the time kept as text.
 */
namespace Draberix.OrderCheck.Application.Model
{
    public class LogModel
    {
        public string Time { get; set; }
        public string Message { get; set; }
        public string MethodName { get; set; }
    }
}
