/*
 * Helpers for installed Windows services: they check that a service exists by name, stop a running
 * one while logging each step through LogService, and read from the registry which account
 * cSupportAgentMgr runs under. Stop works on a controller the caller has already obtained.
 */
using System;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Fenvolia.cSupport.Setup
{
    public class ServiceServices
    {
        public static bool Exists(string serviceName)
        {
            bool exists = false;

            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                // Both names are lower-cased, so "MyService" matches "myservice"; display names
                // are not checked.
                if (service.ServiceName.ToLower() == serviceName.ToLower())
                {
                    exists = true;
                    break;
                }
            }

            return exists;
        }

        public static void Stop(ServiceController service)
        {
            if (service != null)
            {
                LogService.AddEntryToLog(string.Format("{0} is currently {1}", service.DisplayName, service.Status.ToString()));

                // Services in any other state, including ones already stopping, are left alone.
                if (service.Status == ServiceControllerStatus.Running)
                {
                    try
                    {
                        LogService.AddEntryToLog(string.Format("Executing stop on {0} service.", service.DisplayName));
                        service.Stop();
                        // WaitForStatus has no timeout here, so this call blocks until the service
                        // reports Stopped.
                        service.WaitForStatus(ServiceControllerStatus.Stopped);
                        service.Refresh();
                        LogService.AddEntryToLog(string.Format("{0} status is now {1}", service.DisplayName, service.Status.ToString()));
                    }
                    catch (System.InvalidOperationException ex)
                    {
                        // Controller failures are wrapped with the service's display name, and the
                        // original is kept as the inner exception.
                        throw new ApplicationException(string.Format("Could not stop the '{0}' service.", service.DisplayName), ex);
                    }
                }
            }
            else
            {
                LogService.AddEntryToLog("Service does not exist.");
            }
        }

        public static string GetServiceAccountName()
        {
            // Falls back to LocalSystem both when the value is missing and when the key is absent,
            // the case in which Registry.GetValue returns null.
            string accountName = (Registry.GetValue(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\cSupportAgentMgr", "ObjectName", "LocalSystem") ?? "LocalSystem").ToString();
            if (accountName.StartsWith(@".\"))
            {
                // A local account stored as ".\name" becomes "MACHINENAME\name".
                accountName = accountName.Replace(@".\", System.Environment.MachineName + @"\");
            }

            return accountName;
        }
    }
}
