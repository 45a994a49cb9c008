/*
 * Registers the host as a Windows service at install time. RunInstaller(true) lets installer tools
 * find this class. InitializeComponent adds a process installer that runs under LocalSystem and a
 * service installer named ServicoDraberixSolus that starts automatically. Dispose releases the
 * designer container, which stays null here.
 */
using System.Collections.Generic;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Draberix.Solus.SRV.Host
{
    [System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        /// <summary>
        /// Public Constructor for ProjectInstaller.
        /// </summary>
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller;
        System.ServiceProcess.ServiceInstaller serviceInstaller;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new ServiceProcessInstaller();
            this.serviceInstaller = new ServiceInstaller();
            //          
            // serviceProcessInstaller
            //            
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            serviceProcessInstaller.Password = null;
            serviceProcessInstaller.Username = null;
            //            
            // serviceInstaller
            //            
            serviceInstaller.Description = "Serviço Solus DRABERIX utilizado por aplicativos orientados a serviços que se comunicam pela empresa.";
            serviceInstaller.DisplayName = "Serviço DRABERIX Solus";
            serviceInstaller.ServiceName = "ServicoDraberixSolus";
            serviceInstaller.StartType = ServiceStartMode.Automatic;

            Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller,
            this.serviceInstaller});
        }
    }
}
