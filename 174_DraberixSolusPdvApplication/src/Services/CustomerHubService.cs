/*
 * Keeps one SignalR connection to a customer hub and turns pushed customer records into
 * CustomerModel objects raised through GetCustomerAction. Run parses the company id and stores the
 * bound POS id, then ConnectToHub builds the connection, registers its handlers and starts it. The
 * connection field is static, so every instance shares it, and Run skips connecting while that
 * shared connection is in any state other than Disconnected. When the server sends GetConnected
 * the client answers with AcknowledgePos, and when the connection closes it keeps trying to start
 * it again every second.
 */
using Draberix.Erp.Hub.Model;
using Draberix.Erp.Hub.Model.MenuService;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public class CustomerHubService : ICustomerHubService
    {
        private static HubConnection _connection;
        private int _companyIdInt;
        private string _bindedPosId;
        private readonly ILogService _logService;

        //Eventos
        public event Action<CustomerModel> GetCustomerAction;

        public CustomerHubService(ILogService logService)
        {
            _logService = logService;
        }


        public async Task Run(string companyId, string bindedPosId, string hubUrl)
        {
            if (_connection == null ||
                _connection.State == HubConnectionState.Disconnected)
            {
                // A company id that is not an integer makes Run return without connecting or
                // logging; for example "12" parses and connects, while "12a" does nothing.
                if (int.TryParse(companyId, out _companyIdInt))
                {
                    _bindedPosId = bindedPosId;
                    await ConnectToHub(hubUrl);
                }
            }

        }

        private async Task ConnectToHub(string hubUrl)
        {
            try
            {

                // A new connection object replaces the shared one on each call, so the handlers
                // below are registered on a fresh object.
                _connection = new HubConnectionBuilder()
                    .WithUrl(new Uri(hubUrl))
                    .Build();

                // The client sends keep-alive pings every 30 seconds and treats the server as gone
                // after 60 seconds without hearing from it, which then raises Closed.
                _connection.ServerTimeout = TimeSpan.FromSeconds(60);
                _connection.KeepAliveInterval = TimeSpan.FromSeconds(30);


                _connection.On<string>("GetConnected", async (connectionId) =>
                {
                    await Acknowledge();
                });

                _connection.On<Customer>("GetCustomer", async (customer) =>
                {
                    await GetCustomer(customer);
                });

                _connection.On<Notification>("GetNotification", (notification) =>
                {
                });

                // Reconnect when the connection drops.
                _connection.Closed += async (error) =>
                {
                    _logService.LogException($"Hub Customer connection's down. Trying to reconnect.", "Connection.Closed");
                    await ConnectWithRetryAsync();
                };

                // A failure here, such as an unreachable URL, is logged and swallowed, so Run
                // completes normally; the connection stays Disconnected and the next Run call
                // tries again.
                await _connection.StartAsync();
                _logService.LogException($"Hub Customer Connected!: ", $"_connection.StartAsync()");
            }
            catch (Exception e)
            {
                _logService.LogException($"It wasn't possible to establish a connecting with the Hub Customer: {e}", "ConnectToHub");
                await LogError(e.ToString());
            }
        }

        private async Task Acknowledge()
        {
            try
            {
                // Guid.Parse throws when the stored POS id is not a GUID; that exception is caught
                // below and handed to LogError.
                await _connection.SendAsync("AcknowledgePos", Convert.ToInt32(_companyIdInt), Guid.Parse(_bindedPosId));
            }
            catch (Exception e)
            {
                await LogError(e.ToString());
            }
        }

        private async Task LogError(string error, string caller = null)
        {
            // An error reaches the hub only when a caller name is given and the connection is
            // Connected; otherwise, and when the send itself fails, it is dropped without a trace.
            if (!string.IsNullOrEmpty(caller))
            {
                if (_connection != null && _connection.State == HubConnectionState.Connected)
                {
                    try
                    {
                        var notification = new Notification()
                        {
                            Name = "CustomerHubServiceInternalError",
                            Description = error,
                        };
                        await _connection.SendAsync("SendNotification", notification, caller);
                    }
                    catch
                    {
                    }
                }
            }
        }


        private async Task GetCustomer(Customer customer)
        {
            try
            {
                var customerModel = new CustomerModel()
                {
                    Name = customer.Name,
                    Document = customer.Document,
                    Credit = customer.Credit,
                    Cards = customer.Cards?.Select(c => new CustomerModel.CustomerCard()
                    {
                        CardId = c.CardId,
                        CompanyId = customer.CompanyId,
                        OrderCheckNumber = c.OrderCheckNumber,
                        Id = c.Id
                    })
                };

                // Subscribers run before the confirmation notification is sent back; an exception
                // from a subscriber skips that notification and goes to LogError.
                this.GetCustomerAction?.Invoke(customerModel);

                var notification = new Notification()
                {
                    Name = "GetCustomer",
                    Description = $"Cliente cadastrado com sucesso!"
                };
                await _connection.SendAsync("SendNotification", notification);
            }
            catch (Exception e)
            {
                await LogError(e.ToString());
            }
        }

        private async Task ConnectWithRetryAsync()
        {
            // Only a Disconnected connection is restarted; any other state is logged and left
            // alone. Each failed start waits 1000 ms and calls this method again, with no limit on
            // the number of attempts.
            if (_connection.State == HubConnectionState.Disconnected)
            {
                try
                {

                    await _connection.StartAsync();
                    _logService.LogException($"Hub Customer Connected!{_connection.ConnectionId}", "ConnectWithRetryAsync");

                }
                catch (Exception ex)
                {
                    // Failed to connect, trying again in 1000 ms.
                    await Task.Delay(1000);
                    _logService.LogException($"It wasn't possible to establish a connecting with the Hub Customer: {ex.Message}", "ConnectWithRetryAsync");
                    await ConnectWithRetryAsync();
                }
            }
            else
            {
                _logService.LogException("It wasn't possible to establish a connecting with the Hub Customer.", "ConnectWithRetryAsync");
            }
        }


    }
}
