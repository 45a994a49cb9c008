/*
 * Adds Swagger document generation and a Swagger UI to a Web API configuration. It produces a
 * single v1 document, reads descriptions from the XML documentation file next to the binaries, and
 * fills example payloads through ExamplesOperationFilter. The UI starts with operations listed but
 * not expanded.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Draberix.Delivery.Ifood.API;
using Draberix.Delivery.Ifood.API.Swagger;
using Swashbuckle.Application;
using Swashbuckle.Examples;

namespace Draberix.Delivery.Ifood.API
{
    public class SwaggerConfig
    {
        protected static string GetXmlCommentsPath()
        {
            // Joins the base directory and file name with no separator, relying on BaseDirectory
            // already ending in one.
            return String.Format(@"{0}Draberix.Delivery.Ifood.API.xml", AppDomain.CurrentDomain.BaseDirectory);
        }

        public static void Register(HttpConfiguration httpConfiguration)
        {
            var thisAssembly = typeof(SwaggerConfig).Assembly;

            httpConfiguration
                .EnableSwagger(c =>
                {
                    c.SingleApiVersion("v1", "Draberix.Delivery.Ifood.API");
                    c.IncludeXmlComments(GetXmlCommentsPath());
                    c.OperationFilter<ExamplesOperationFilter>();
                })
                .EnableSwaggerUi(c =>
                {
                    c.DocExpansion(DocExpansion.List);
                });
        }
    }
}
