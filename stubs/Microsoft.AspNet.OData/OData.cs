// Stands in for Microsoft.AspNet.OData: HttpConfiguration.EnableDependencyInjection(); the OData query services are not used by any controller, so it adds nothing.
using System.Web.Http;

namespace Microsoft.AspNet.OData.Extensions
{
    public static class HttpConfigurationExtensions
    {
        public static HttpConfiguration EnableDependencyInjection(this HttpConfiguration configuration) { return configuration; }
    }
}
