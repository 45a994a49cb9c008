using System;
using System.ServiceProcess;
using Microsoft.Owin.Hosting;

namespace Draberix.Delivery.Ifood.API
{
    /// <summary>
    /// Hosts the Web API (Startup) at http://localhost:5500, as a Windows service or, through
    /// StartService/StopService, from the console.
    /// </summary>
    public class Service : ServiceBase
    {
        private IDisposable _webApp;

        public Service()
        {
            ServiceName = "Draberix.Delivery.Ifood.API";
        }

        public void StartService(string[] args)
        {
            OnStart(args);
        }

        public void StopService()
        {
            OnStop();
        }

        protected override void OnStart(string[] args)
        {
            _webApp = WebApp.Start<Startup>("http://localhost:5500");
        }

        protected override void OnStop()
        {
            _webApp?.Dispose();
            _webApp = null;
        }
    }
}
