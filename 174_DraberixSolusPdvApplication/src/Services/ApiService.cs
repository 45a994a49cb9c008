/*
 * Builds three Refit clients for the same service interface, one per Fusillade priority
 * (background, user-initiated, speculative), and exposes each through a property. Each client is
 * created only on the first read of its property, through a Lazy, and is then reused for the life
 * of this instance. All three send through one shared HttpClientHandler, each wrapped by its own
 * AuthenticatedHttpClientHandler that adds credentials and applies that client's priority.
 */
using System;
using System.Net.Http;
using Fusillade;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    public class ApiService : IApiService
    {
        public const string ApiBaseAddress = "https://api.pdv-service.example/api";

        private readonly Lazy<ISolusService> _background;
        private readonly Lazy<ISolusService> _speculative;
        private readonly Lazy<ISolusService> _userInitiated;

        public ApiService(string apiBaseAddress = null)
        {
            // A single handler instance backs all three clients; only the wrapping handler and its
            // priority differ between them.
            var handler = new HttpClientHandler();

            _background = new Lazy<ISolusService>(() =>
                CreateService(new AuthenticatedHttpClientHandler(handler, Priority.Background), apiBaseAddress));

            _userInitiated = new Lazy<ISolusService>(() =>
                CreateService(new AuthenticatedHttpClientHandler(handler, Priority.UserInitiated), apiBaseAddress));

            _speculative = new Lazy<ISolusService>(() =>
                CreateService(new AuthenticatedHttpClientHandler(handler, Priority.Speculative), apiBaseAddress));

        }

        public ISolusService Background => _background.Value;
        public ISolusService UserInitiated => _userInitiated.Value;
        public ISolusService Speculative => _speculative.Value;

        private ISolusService CreateService(HttpMessageHandler messageHandler, string apiBaseAddress)
        {
            var httpClient = new HttpClient(messageHandler)
            {
                BaseAddress = new Uri(apiBaseAddress ?? ApiBaseAddress),
                Timeout = TimeSpan.FromSeconds(60)
            };

            var contract = new JsonSerializerContractResolver();

            var solusApiRestService = Refit.RestService.For<ISolusService>(httpClient, new Refit.RefitSettings
            {
                JsonSerializerSettings = new Newtonsoft.Json.JsonSerializerSettings
                {
                    ContractResolver = contract
                }
            });

            return solusApiRestService;
        }
    }
}
