/*
 * Builds an Autofac container from the infrastructure and application modules plus the login
 * window, then shows that window modally at startup.
 */
using Autofac;
using Draberix.OrderCheck.Application;
using Draberix.OrderCheck.Infrastructure;
using System.Windows;

namespace Draberix.Installer.SetupConfig
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new InfrastructureModule());
            builder.RegisterModule(new ApplicationModule());
            builder.RegisterType<AdministratorLoginWindow>().AsSelf();

            // The scope, and everything it resolved, is disposed once the modal dialog returns;
            // base startup runs only after that.
            using (var scope = builder.Build().BeginLifetimeScope())
            {
                scope.Resolve<AdministratorLoginWindow>().ShowDialog();
            }

            base.OnStartup(e);
        }
    }
}
