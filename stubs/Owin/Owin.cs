// Stands in for OWIN/Katana: IAppBuilder.UseWebApi(config) and WebApp.Start<TStartup>(url), serving Web API through an HttpListener.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace Owin
{
    public interface IAppBuilder
    {
        HttpServer Server { get; set; }
    }

    public static class WebApiAppBuilderExtensions
    {
        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            app.Server = new HttpServer(configuration);
            configuration.EnsureInitialized();
            return app;
        }
    }
}

namespace Microsoft.Owin.Hosting
{
    using global::Owin;

    public static class WebApp
    {
        private class AppBuilder : IAppBuilder
        {
            public HttpServer Server { get; set; }
        }

        /// <summary>Runs TStartup.Configuration and serves its pipeline at url until disposed.</summary>
        public static IDisposable Start<TStartup>(string url) where TStartup : new()
        {
            var app = new AppBuilder();
            typeof(TStartup).GetMethod("Configuration").Invoke(new TStartup(), new object[] { app });
            var listener = new HttpListener();
            listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            listener.Start();
            var invoker = new HttpMessageInvoker(app.Server);
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = await listener.GetContextAsync(); } catch { break; }
                    var _ = Handle(invoker, ctx);
                }
            });
            return listener;
        }

        private static async Task Handle(HttpMessageInvoker invoker, HttpListenerContext ctx)
        {
            try
            {
                var request = new HttpRequestMessage(new HttpMethod(ctx.Request.HttpMethod), ctx.Request.Url);
                var body = new MemoryStream();
                await ctx.Request.InputStream.CopyToAsync(body);
                request.Content = new ByteArrayContent(body.ToArray());
                foreach (string name in ctx.Request.Headers)
                    if (!request.Headers.TryAddWithoutValidation(name, ctx.Request.Headers.GetValues(name)))
                        request.Content.Headers.TryAddWithoutValidation(name, ctx.Request.Headers.GetValues(name));
                var response = await invoker.SendAsync(request, CancellationToken.None);
                ctx.Response.StatusCode = (int)response.StatusCode;
                if (response.Content != null)
                {
                    // Only the status, the Content-Type and the body reach the client here, and
                    // other response headers are dropped, while the Katana HttpListener host
                    // passes them all on.
                    ctx.Response.ContentType = response.Content.Headers.ContentType?.ToString();
                    var bytes = await response.Content.ReadAsByteArrayAsync();
                    await ctx.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                }
            }
            catch (Exception ex)
            {
                ctx.Response.StatusCode = 500;
                var bytes = System.Text.Encoding.UTF8.GetBytes(ex.Message);
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            finally { ctx.Response.Close(); }
        }
    }
}
