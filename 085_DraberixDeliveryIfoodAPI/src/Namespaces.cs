// Namespaces the controllers name whose types stand elsewhere.
namespace Draberix.Delivery.Ifood.API.Responses { }
namespace Draberix.Delivery.Ifood.Domain.Entities { }
