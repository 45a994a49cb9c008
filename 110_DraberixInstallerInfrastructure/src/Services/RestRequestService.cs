using Draberix.Installer.Infrastructure.RequestModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Draberix.Installer.Infrastructure.Services
{
    public static class RestRequestService
    {
        /// <summary>
        /// Method to aux in REST execution.
        /// </summary>
        /// <param name="method">REST method used</param>
        /// <param name="routePath">Route do execute the request</param>
        /// <param name="parameters">Items of a Dictinary in the format { key : value } to POST</param>
        /// <param name="body">Object to be serialized and sent in POST request</param>
        /// <param name="headerParams">List of header parameters in the format { key : value }</param>
        /// <returns>The IRestResponse from the request</returns>
        
        public static IRestResponse ExecuteRequest (Method method, string routePath, Dictionary<string, string> parameters = null, object body = null, Dictionary<string, string> headerParams = null)
        {
            // The full URL is given to RestClient as its base, so the request itself carries no
            // resource path.
            var request = new RestRequest (method);
            request.AddHeader ("content-type", "application/json");
            
            // Custom headers are applied twice, once here and once after the format is set.
            if (headerParams != null) {
                foreach (KeyValuePair<string, string> item in headerParams) {
                    request.AddHeader (item.Key, item.Value);
                }
            }


            request.RequestFormat = DataFormat.Json;

            if (headerParams != null) {
                foreach (KeyValuePair<string, string> item in headerParams) {
                    request.AddHeader (item.Key, item.Value);
                }
            }

            // The body is serialized as JSON only when one is supplied; GET calls pass none.
            if (body != null) {
                request.AddJsonBody (body);
            }

            // Execute captures transport errors in the response instead of throwing, so callers
            // see a non-OK status.
            return new RestClient (routePath).Execute (request);
        }

    }
}
