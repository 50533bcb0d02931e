using CLSCLientLibrary.Interface;
using CLSClientLibrary;

namespace Utilities
{
    /// <summary>
    /// Hands QBFDLogger and QBFDTracker the cloud logging client for their token and configuration.
    /// </summary>
    public class CloudLoggerFacade : ICloudLoggerFacade
    {
        public ICloudLoggingService GetLoggingService(string appToken, string appName, string component, string configFilePath)
        {
            return new CloudLoggingService(appToken, appName, component, configFilePath);
        }
    }
}
