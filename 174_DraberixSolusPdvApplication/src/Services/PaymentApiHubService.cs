/*
 * Keeps one SignalR connection to a payment hub and raises PaymentEvent with the success flag and
 * NSU from each status callback. Run connects only when no connection exists or the current one is
 * disconnected, and it records the point-of-sale id that Acknowledge sends when the hub calls
 * GetConnected. ConnectToHub registers both handlers and the Closed handler before starting. Both
 * a failed first start and every later close lead into ConnectWithRetryAsync. The connection is
 * static and shared by all instances, while _pointOfSaleId belongs to each instance.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;

namespace Draberix.Solus.Pdv.Application.Services
{
    public class PaymentApiHubService : IPaymentTransactionApiHubService
    {
        /// <summary>
        /// Shared across instances, so Run on a second instance returns without connecting whenever
        /// another instance's connection is not Disconnected.
        /// </summary>
        private static HubConnection _connection;
        /// <summary>
        /// Set only when Run starts a connection; Guid.Parse in Acknowledge needs it to hold a GUID
        /// string, or that acknowledgement throws and is ignored.
        /// </summary>
        private string _pointOfSaleId;
        public event Action<bool, string> PaymentEvent;
        private readonly ILogService _logService;

        public PaymentApiHubService(ILogService logService)
        {
            _logService = logService;
        }

        public async Task Run(string pointOfSaleId, string hubUrl)
        {
            // Connecting, Connected and Reconnecting all skip this block; for example, a second
            // Run during startup keeps the first pointOfSaleId.
            if (_connection == null || _connection.State == HubConnectionState.Disconnected)
            {
                _pointOfSaleId = pointOfSaleId;
                await ConnectToHub(hubUrl);
            }
        }

        private async Task ConnectToHub(string hubUrl)
        {
            try
            {
                _connection = new HubConnectionBuilder()
                    .WithUrl(hubUrl)
                    .Build();

                // The client treats 60 s with no server message as a lost connection, which raises
                // Closed, and pings the server every 30 s.
                _connection.ServerTimeout = TimeSpan.FromSeconds(60);
                _connection.KeepAliveInterval = TimeSpan.FromSeconds(30);

                // The connection id from the hub is not used; the reply carries this instance's
                // point-of-sale id.
                _connection.On<string>("GetConnected", async connectionId =>
                {
                    await Acknowledge();
                });

                _connection.On<bool, string>("PaymentTransactionStatusCallback", async (success, nsu) =>
                {
                    await PaymentCallback(success, nsu);
                });

                // Handlers stay registered on the same connection object, so callbacks resume
                // after a successful restart here.
                _connection.Closed += async error =>
                {
                    _logService.LogException($"Hub Payment connection's down. Trying to reconnect.", $"Connection.Closed");
                    await ConnectWithRetryAsync();
                };

                // No Closed event fires for a connection that never opened, so a failed start goes
                // straight into the retry loop.
                try
                {
                    await _connection.StartAsync();
                }
                catch (Exception)
                {
                    _ = ConnectWithRetryAsync();
                    return;
                }

                _logService.LogException($"Hub Payment Connected!: ", $"_connection.StartAsync()");

            }
            catch (Exception ex)
            {
                // ignore
            }
        }

        private async Task Acknowledge()
        {
            try
            {
                await _connection.SendAsync("AcknowledgeClient", Guid.Parse(_pointOfSaleId));
            }
            catch (Exception ex)
            {
                // ignore
            }
        }

        private async Task PaymentCallback(bool success, string nsu)
        {
            try
            {
                PaymentEvent?.Invoke(success, nsu);
            }
            catch (Exception ex)
            {
                // ignore
            }
        }

        private async Task ConnectWithRetryAsync()
        {
            if (_connection.State == HubConnectionState.Disconnected)
            {
                try
                {
                    await _connection.StartAsync();
                    _logService.LogException("Hub Payment Connected!" + _connection.ConnectionId, "ConnectWithRetryAsync");
                }
                catch (Exception ex)
                {
                    // Waits one second between attempts and recurses with no attempt limit until a
                    // start succeeds or the state leaves Disconnected.
                    await Task.Delay(1000);
                    _logService.LogException("It wasn't possible to establish a connecting with the Hub Payment: " + ex.Message, "ConnectWithRetryAsync");
                    await ConnectWithRetryAsync();
                }
            }
            else
            {
                // Reached when the connection is already connecting, connected or reconnecting, so
                // no start is attempted.
                _logService.LogException($"It wasn't possible to establish a connecting with the Hub Payment.", $"ConnectWithRetryAsync");
            }
            
        }
    }
}
