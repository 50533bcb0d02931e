/*
 * Static helpers over ServiceController that find a service by its exact name, test whether it is
 * running, and start or stop it while waiting for the target status. The outcome of a start or
 * stop maps to smReturnCodes. A caller looks the service up first, and the lookup can return null,
 * which isRunning tolerates but StartService and StopService do not.
 */
using System;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Threading;


namespace DBRepairTool
{
    class SvcMgr
    {
        /// <summary>
        /// In seconds, the unit StartService and StopService convert with TimeSpan.FromSeconds.
        /// </summary>
        internal const Int32 SERVICE_TIMEOUT = 10;  //Sec.

        public enum smReturnCodes
        {
            /// <summary>
            /// Pinned to 0, so a default or zeroed value reads as failure and Success is 1.
            /// </summary>
            GeneralFailure = 0,
            Success,
            Timeout,
            NotAuthorized,
            AlreadyStarted,
            AlreadyStopped
        }

        [STAThread]
        public static bool isRunning(ServiceController service)
        {
            if(service != null)
            { 
                 if(service.Status.ToString().Equals("Running"))
                      return true;
            }
            
            return false;
        }

        public static ServiceController GetServiceControlObject(string serviceName)
        {
            // Matches ServiceName exactly and case-sensitively, not the display name; returns null
            // when no service matches, or when there is no service manager to ask (Mono on Unix).
            ServiceController[] Allservices;
            try { Allservices = ServiceController.GetServices(Environment.MachineName); }
            catch (NotImplementedException) { return null; }
            foreach (ServiceController servicecontrol in Allservices)
            {
                if (servicecontrol.ServiceName.Equals(serviceName))
                    return servicecontrol;
            }
            return null;
       }
        /// <summary>
        /// Starts only from Stopped; any other status, such as StartPending or Paused, returns
        /// AlreadyStarted with no start attempt. Int32.MinValue waits with no limit, while e.g. 10
        /// waits up to ten seconds and then returns Timeout though the service may still reach
        /// Running.
        /// </summary>
        public static smReturnCodes StartService(ServiceController service, Int32 timeout)
        {
            TimeSpan tsTimeOut;

            smReturnCodes ret;

            if (ServiceControllerStatus.Stopped == service.Status)
            {
                try
                {
                    service.Start();
                    if (Int32.MinValue != timeout)
                    {
                        tsTimeOut = TimeSpan.FromSeconds(timeout);
                        service.WaitForStatus(ServiceControllerStatus.Running, tsTimeOut);
                    }
                    else
                    {
                        service.WaitForStatus(ServiceControllerStatus.Running);
                    }
                    ret = smReturnCodes.Success;
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    ret = smReturnCodes.Timeout;
                }
                catch (System.Exception)
                {
                    ret = smReturnCodes.GeneralFailure;
                }
            }
            else
                return smReturnCodes.AlreadyStarted;

            return ret;
        }

        public static smReturnCodes StopService(ServiceController service, Int32 timeout)
        {
            // Any service whose CanStop is false maps to NotAuthorized, whatever the reason; the
            // timeout follows the same rules as StartService.
            if (service.CanStop)
            {
                try
                {
                    service.Stop();
                    if (Int32.MinValue != timeout)
                    {
                        TimeSpan tsTimeout = TimeSpan.FromSeconds(timeout);
                        service.WaitForStatus(ServiceControllerStatus.Stopped, tsTimeout);
                    }
                    else
                    {
                        service.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    return smReturnCodes.Timeout;
                }
                catch (System.Exception)
                {
                    return smReturnCodes.GeneralFailure;
                }
                return smReturnCodes.Success;
            }
            else
            {
                return smReturnCodes.NotAuthorized;
            }
        }
    }
}
