// Stands in for the OrderCenter SignalR hub: the iFood service (085) connects to /hubs/ordercenter, is greeted with
// GetConnected and answers AcknowledgeCompanyService(companyId); an order posted to /orders/{companyId}/{CreateOrder|PrintOrder|CancelOrder}
// goes to that company's service as the hub sends it. It also stands in for the OrderCenter API the service reports each
// order's status to: POST /oauth/token signs in (password grant), POST /api/Integration/{id}/status records the status
// (bearer token required), GET of the same route lists the statuses recorded for that order.
using System.Collections.Concurrent;
using System.Collections.Generic;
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
            var tokens = new ConcurrentDictionary<string, bool>();
            var statuses = new ConcurrentDictionary<string, List<JsonElement>>();
            app.MapPost("/oauth/token", async (HttpRequest request) =>
            {
                var signIn = await JsonSerializer.DeserializeAsync<JsonElement>(request.Body);
                if (!signIn.TryGetProperty("grant_type", out var grant) || grant.GetString() != "password" || !signIn.TryGetProperty("username", out _))
                    return Results.BadRequest(new { error = "invalid_request" });
                string token = System.Guid.NewGuid().ToString("N");
                tokens[token] = true;
                return Results.Ok(new { access_token = token, token_type = "Bearer", expires_in = 86400 });
            });
            app.MapPost("/api/Integration/{id}/status", async (string id, HttpRequest request) =>
            {
                string auth = request.Headers.Authorization.ToString();
                if (!auth.StartsWith("Bearer ") || !tokens.ContainsKey(auth.Substring(7)))
                    return Results.Unauthorized();
                var status = await JsonSerializer.DeserializeAsync<JsonElement>(request.Body);
                var list = statuses.GetOrAdd(id.ToLowerInvariant(), _ => new List<JsonElement>());
                lock (list) list.Add(status);
                System.Console.WriteLine("order " + id + " status: " + status.GetRawText());
                return Results.Ok();
            });
            app.MapGet("/api/Integration/{id}/status", (string id) =>
            {
                var list = statuses.GetOrAdd(id.ToLowerInvariant(), _ => new List<JsonElement>());
                lock (list) return Results.Ok(list.ToArray());
            });
            app.Run("http://127.0.0.1:" + port);
        }
    }
}
