/*
 * Log entry passed in lists to CreateLogException. Time is held as text.
 */
namespace Draberix.Delivery.Ifood.Application.Model
{
    public class LogModel
    {
        public string Time { get; set; }
        public string Message { get; set; }
        public string MethodName { get; set; }
    }
}
