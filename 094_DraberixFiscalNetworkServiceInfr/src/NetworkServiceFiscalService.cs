/*
 * Forwards fiscal sale completion and cancellation to a remote network service over HTTP. Each
 * method POSTs a JSON body built from its arguments to a path under
 * configuration.NetworkServiceAddress. It makes up to three attempts, half a second apart, and
 * stops once the service replies with Code 1. A null final reply or any exception becomes a
 * FiscalResult with Code -1 and Completed false, so neither method throws.
 */
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Application.Services;
using RestSharp;
using System;
using System.Threading.Tasks;

namespace Draberix.Fiscal.NetworkService.Infrastructure
{
    public class NetworkServiceFiscalService : IFiscalService
    {
        public NetworkServiceFiscalService(FiscalConfiguration configuration)
        {
            FiscalConfiguration = configuration;
        }

        public FiscalConfiguration FiscalConfiguration
        {
            get;
        }

        public async Task<FiscalResult> CancelSale(FiscalCompany company, FiscalConfiguration configuration, string accessKey, string clientCpfCnpj, bool isNetworkService = false)
        {
            FiscalResult response = null;
            try
            {
                var client = new RestClient(configuration.NetworkServiceAddress + "/api/Fiscal/Cancel");
                var request = new RestRequest();
                // The anonymous object puts all four arguments into one JSON body, and the same
                // request is re-sent on every attempt.
                request.AddJsonBody(new
                {
                    company,
                    configuration,
                    accessKey,
                    clientCpfCnpj
                });
                int count = 0;

                // For example, if attempt 1 returns Code 0, the method waits 0.5s; if attempt 2
                // returns Code 1, the loop exits after two calls. If all three attempts fail, it
                // still waits after the third.
                while (count < 3 && (response == null || response.Code != 1))
                {
                    response = await client.PostAsync<FiscalResult>(request);
                    if (response == null || response.Code != 1)
                        await Task.Delay(TimeSpan.FromSeconds(0.5));

                    count++;
                }

                // Only a null last reply is replaced; a reply with any code other than 1 is
                // returned unchanged.
                if (response == null)
                    return new FiscalResult
                    {
                        Code = -1,
                        Message = "Endereço do Serviço inválido ou sem comunicação",
                        Completed = false
                    };

                return response;
            }
            catch
            {
                // Any exception, whether from the request, the network or deserialization, maps to
                // the same no-communication result.
                return new FiscalResult
                {
                    Code = -1,
                    Message = "Endereço do Serviço inválido ou sem comunicação",
                    Completed = false
                };
            }
        }

        public async Task<FiscalResult> CompleteSale(FiscalConfiguration configuration, FiscalSale sale, bool isNetworkService = false)
        {
            FiscalResult response = null;
            try
            {
                // Same request and retry pattern as CancelSale, but the body carries only the
                // configuration and the sale.
                var client = new RestClient(configuration.NetworkServiceAddress + "/api/Fiscal/Complete");
                var request = new RestRequest();
                request.AddJsonBody(new
                {
                    configuration,
                    sale
                });
                int count = 0;
                while (count < 3 && (response == null || response.Code != 1))
                {
                    response = await client.PostAsync<FiscalResult>(request);
                    if (response == null || response.Code != 1)
                        await Task.Delay(TimeSpan.FromSeconds(0.5));

                    count++;
                }

                if (response == null)
                    return new FiscalResult
                    {
                        Code = -1,
                        Message = "Endereço do Serviço inválido ou sem comunicação",
                        Completed = false
                    };
                return response;
            }
            catch
            {
                return new FiscalResult
                {
                    Code = -1,
                    Message = "Endereço do Serviço inválido ou sem comunicação",
                    Completed = false
                };
            }
        }
    }
}
