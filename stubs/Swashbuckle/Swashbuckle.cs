// Stands in for Swashbuckle 5 / Swashbuckle.Examples: EnableSwagger/EnableSwaggerUi configuration, SwaggerResponse and example attributes, IExamplesProvider; serves no document.
using System;
using System.Net;
using System.Web.Http;

namespace Swashbuckle.Application
{
    public enum DocExpansion { None, List, Full }

    public class SwaggerDocsConfig
    {
        /// <summary>
        /// These do nothing here, while in Swashbuckle they set the API version and title, merge
        /// XML doc comments into the document and register an operation filter.
        /// </summary>
        public void SingleApiVersion(string version, string title) { }
        public void IncludeXmlComments(string xmlCommentsPath) { }
        public void OperationFilter<TFilter>() where TFilter : new() { }
    }

    public class SwaggerUiConfig
    {
        public void DocExpansion(DocExpansion docExpansion) { }
    }

    public class SwaggerEnabledConfiguration
    {
        public void EnableSwaggerUi(Action<SwaggerUiConfig> configure) { configure(new SwaggerUiConfig()); }
    }

    public static class HttpConfigurationExtensions
    {
        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration httpConfig, Action<SwaggerDocsConfig> configure)
        {
            configure(new SwaggerDocsConfig());
            return new SwaggerEnabledConfiguration();
        }
    }
}

namespace Swashbuckle.Swagger.Annotations
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = true)]
    public class SwaggerResponseAttribute : Attribute
    {
        public SwaggerResponseAttribute(HttpStatusCode statusCode) { StatusCode = (int)statusCode; }
        public int StatusCode { get; }
        public Type Type { get; set; }
    }
}

namespace Swashbuckle.Examples
{
    public interface IExamplesProvider
    {
        object GetExamples();
    }

    /// <summary>
    /// This class is empty here, unlike Swashbuckle.Examples, where it is an operation filter that
    /// writes the examples into the document.
    /// </summary>
    public class ExamplesOperationFilter { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SwaggerRequestExampleAttribute : Attribute
    {
        public SwaggerRequestExampleAttribute(Type requestType, Type examplesProviderType) { RequestType = requestType; ExamplesProviderType = examplesProviderType; }
        public Type RequestType { get; }
        public Type ExamplesProviderType { get; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SwaggerResponseExampleAttribute : Attribute
    {
        public SwaggerResponseExampleAttribute(HttpStatusCode statusCode, Type examplesProviderType) { StatusCode = statusCode; ExamplesProviderType = examplesProviderType; }
        public HttpStatusCode StatusCode { get; }
        public Type ExamplesProviderType { get; }
    }
}
