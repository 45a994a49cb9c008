using PDV.SYNOZA;
using System.ServiceProcess;

namespace Draberix.Solus.SRV.Host {
    internal static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main() {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new SolusWinService() 
			};
            // Blocks until the services stop; the process must be started by the Service Control
            // Manager.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
