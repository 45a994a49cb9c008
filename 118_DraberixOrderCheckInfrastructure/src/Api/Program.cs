/*
 * Starts and stops a self-hosted OWIN Web API. OnStart copies addresses from appSettings into
 * static properties of the API, login and connectivity services and sets the Akavache application
 * name, then starts the host. OnStop disposes the host. Main either hands the service to the
 * Service Control Manager or, when interactive, calls OnStart and OnStop itself around a blocking
 * read.
 */
using System;
using System.Configuration;
using System.ServiceProcess;
using Akavache;
using Draberix.OrderCheck.Application.Services;
using Draberix.OrderCheck.Infrastructure.Services;
using Microsoft.Owin.Hosting;

namespace Draberix.OrderCheck.API
{
    /// <summary>
    /// The order-check service: hosts the Web API (Startup) at the App.config's OrderCheckApiUrl, as a Windows
    /// service or, run from a shell, in the console until Enter is pressed.
    /// </summary>
    public class Program : ServiceBase
    {
        private IDisposable _webApp;

        public Program()
        {
            ServiceName = "Draberix.OrderCheck.API";
        }

        public static void Main(string[] args)
        {
            // ServiceBase.Run only works when the process is started by the Service Control
            // Manager, so interactive runs drive the lifecycle directly.
            if (Environment.UserInteractive)
            {
                var service = new Program();
                service.OnStart(args);

                Console.WriteLine("Api address: " + ConfigurationManager.AppSettings["OrderCheckApiUrl"]);
                Console.ReadLine();

                service.OnStop();
            }
            else
            {
                ServiceBase.Run(new ServiceBase[] { new Program() });
            }
        }

        protected override void OnStart(string[] args)
        {
            var settings = ConfigurationManager.AppSettings;
            // These statics are set before WebApp.Start because requests can arrive as soon as the
            // host listens. BlobCache.ApplicationName must be set before the cache is first used.
            BlobCache.ApplicationName = "DraberixOrderCheck";
            ApiService.ApiBaseAddress = settings["ApiBaseAddress"];
            ApiService.AuthAddress = LoginService.AuthAddress = settings["AuthAddress"];
            ConnectivityService.HostName = settings["ConnectivityHost"];
            _webApp = WebApp.Start<Startup>(settings["OrderCheckApiUrl"]);
        }

        protected override void OnStop()
        {
            // The null-conditional keeps OnStop harmless if OnStart failed before assigning, or if
            // stop runs twice.
            _webApp?.Dispose();
            _webApp = null;
        }
    }
}
