/*
 * Runs Service as a console app when started interactively and as a Windows service otherwise; in
 * console mode it starts it with the arguments, prints the address, and stops it once Enter is
 * pressed.
 */
#region

using System;
using System.ServiceProcess;

#endregion

namespace Draberix.Delivery.Ifood.API
{
    public class Program
    {
        public static void Main(string[] args)
        {
            if (Environment.UserInteractive)
            {
                var service = new Service();
                service.StartService(args);

                Console.WriteLine("Api address: http://localhost:5500");

                Console.ReadLine();

                service.StopService();
            }
            else
            {
                ServiceBase[] servicesToRun;
                servicesToRun = new ServiceBase[] { new Service() };
                ServiceBase.Run(servicesToRun);
            }
        }
    }
}
