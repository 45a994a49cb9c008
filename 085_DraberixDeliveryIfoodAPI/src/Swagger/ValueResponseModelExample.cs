/*
 * Swagger response sample that always returns one fixed string rather than an object.
 */
using Swashbuckle.Examples;

namespace Draberix.Delivery.Ifood.API.Swagger
{
    public class ValueResponseModelExample : IExamplesProvider
    {
        public virtual object GetExamples()
        {
            return "sucessoooo";
        }
    }
}
