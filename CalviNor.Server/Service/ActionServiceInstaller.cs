/*
 * Installer found by installation tools through RunInstaller(true); it registers a service named
 * ActionServer that starts automatically and runs under the LocalSystem account.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace CalviNor.Server.Service
{
    [RunInstaller(true)]
    public class ActionServiceInstaller : System.Configuration.Install.Installer
    {
    
        private readonly ServiceInstaller serviceInstaller;
        private readonly ServiceProcessInstaller processInstaller;

        public ActionServiceInstaller()
        {
            processInstaller = new ServiceProcessInstaller();
            serviceInstaller = new ServiceInstaller();

            //Set attributes
            processInstaller.Account = ServiceAccount.LocalSystem;
            serviceInstaller.StartType = ServiceStartMode.Automatic;
            serviceInstaller.ServiceName = "ActionServer";
            serviceInstaller.DisplayName = "Action Server"; 
            serviceInstaller.Description = "Action Modulers Server";

            // Both child installers are added so that the process account and the service
            // registration are applied in one install.
            Installers.Add(serviceInstaller);
            Installers.Add(processInstaller);
        }
    }
}
