using Newtonsoft.Json.Serialization;

namespace Draberix.Solus.Pdv.Application.Services
{
    /// <summary>
    /// Contract resolver of the API client's JSON: properties keep the names of the models.
    /// </summary>
    public class JsonSerializerContractResolver : DefaultContractResolver
    {
    }
}
