// Stands in for the OrderCenter SignalR hub: the iFood service (085) connects to /hubs/ordercenter, is greeted with
// GetConnected and answers AcknowledgeCompanyService(companyId); an order posted to /orders/{companyId}/{CreateOrder|PrintOrder|CancelOrder}
// goes to that company's service as the hub sends it.
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;

namespace OrderCenterHub
{
    public class OrderCenter : Hub
    {
        public override async System.Threading.Tasks.Task OnConnectedAsync()
        {
            await Clients.Caller.SendAsync("GetConnected", Context.ConnectionId);
            await base.OnConnectedAsync();
        }

        public System.Threading.Tasks.Task AcknowledgeCompanyService(int companyId)
        {
            System.Console.WriteLine("company " + companyId + " service connected: " + Context.ConnectionId);
            return Groups.AddToGroupAsync(Context.ConnectionId, "company-" + companyId);
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "5601";
            var builder = WebApplication.CreateBuilder();
            builder.Services.AddSignalR();
            var app = builder.Build();
            app.MapHub<OrderCenter>("/hubs/ordercenter");
            app.MapPost("/orders/{companyId:int}/{action}", async (int companyId, string action, HttpRequest request, IHubContext<OrderCenter> hub) =>
            {
                if (action != "CreateOrder" && action != "PrintOrder" && action != "CancelOrder")
                    return Results.NotFound();
                var order = await JsonSerializer.DeserializeAsync<JsonElement>(request.Body);
                await hub.Clients.Group("company-" + companyId).SendAsync(action, order, "ordercenter");
                return Results.Ok();
            });
            app.Run("http://127.0.0.1:" + port);
        }
    }
}
