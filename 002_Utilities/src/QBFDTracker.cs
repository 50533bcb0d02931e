/*
 * Sends usage events and errors to a cloud logging service through one process-wide tracker.
 * CreateObject hands out a single, lazily made instance, the static Initialize stores the facade
 * and config path, and the first send builds the shared client from them. Each send is synchronous
 * and carries the shared QBFDTMetadata fields as metadata plus a UTC timestamp. Failures are
 * reported through QBFDLogger instead of thrown.
 */
using System;
using System.Collections.Generic;
using CLSCLientLibrary;
using CLSClientLibrary;

using CLSCLientLibrary.Interface;
using System.Diagnostics;
using System.IO;




namespace Utilities
{
    public class QBFDTracker : ITracker
    {

        private static ICloudLoggingService s_clsClient = null;
        private static ICloudLoggerFacade s_clFacade = null;
        private static string s_clsLibraryConfigFilePath = string.Empty;

        private const string SERVICE_TOKEN = "YOUR_CLS_SERVICE_TOKEN";

        private const string LED_CONFIG_RELATIVE_PATH = "Config\\CLSLibraryConfig.xml";

        private static readonly ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Volatile, so the unlocked first check in CreateObject never sees a half-built instance.
        /// </summary>
        private static volatile QBFDTracker objCLSLogger = null;
        private static object syncRoot = new Object();

        private QBFDTracker()
        {

        }

        /// <summary>
        /// Double-checked locking: the lock is taken only while no instance exists, and the second
        /// check stops two racing callers from both creating one.
        /// </summary>
        public static QBFDTracker CreateObject()
        {
            if (objCLSLogger == null)
            {
                lock (syncRoot)
                {
                    if (objCLSLogger == null)
                        objCLSLogger = new QBFDTracker();
                }
            }
            return objCLSLogger;

        }

        /// <summary>
        /// Only stores the facade and a config path under the app folder; the client itself is
        /// built by the first LogMsg. Without this call the facade is null, and every send fails
        /// into LogMsg's last catch.
        /// </summary>
        public static bool Initialize(ICloudLoggerFacade clFacade)
        {
            s_clFacade = clFacade;

            String process = AppDomain.CurrentDomain.BaseDirectory;
            s_clsLibraryConfigFilePath = Path.Combine(process, LED_CONFIG_RELATIVE_PATH);

            return true;
        }

        /// <summary>
        /// Errors go out as CRITICAL under the fixed key ErrorMessage; both Info overloads send
        /// EVENT entries.
        /// </summary>
        public void Error(string msg)
        {
            string keyName = "ErrorMessage";
            LogMsg(MessageType.CRITICAL, keyName, msg);
        }


        public void Info(string keyName, string keyValue)
        {
            LogMsg(MessageType.EVENT, keyName, keyValue);
        }

        public void Info(Dictionary<string, string> message)
        {
            LogMsg(MessageType.EVENT, message);
        }

        /// <summary>
        /// Sends one key/value pair with the timestamp. A keyName of TimeStamp collides with the
        /// timestamp entry, so Dictionary.Add throws, and the event is reported through log.Error
        /// instead of being sent.
        /// </summary>
        private void LogMsg(MessageType msgType, string keyName, string KeyValue)
        {
            try
            {
                if (s_clsClient == null)
                {
                    s_clsClient = s_clFacade.GetLoggingService(SERVICE_TOKEN, "QBFDT", "QBFDT", s_clsLibraryConfigFilePath);
                }

                var meta = new Dictionary<string, string>();
                
                meta.Add("ProjectName", QBFDTMetadata.GetMetaAtrributes().ProjectName);
                meta.Add("FDTType", QBFDTMetadata.GetMetaAtrributes().FDTType);
                meta.Add("ToolVersion", QBFDTMetadata.GetMetaAtrributes().ToolVersion);
                meta.Add("SessionId", QBFDTMetadata.GetMetaAtrributes().SessionID);

                var msg = new Dictionary<string, string>();
                string timpstampFormat = "MM\\/dd\\/yyyy hh\\:mm\\:ss tt";
                String timestamp = DateTime.UtcNow.ToString(timpstampFormat);

                msg.Add("TimeStamp", timestamp);
                msg.Add(keyName, KeyValue);

                // The response of LogSync is not inspected, so only exceptions count as failures
                // here.
                s_clsClient.LogSync("", msgType, meta, msg);
            }
            catch (InvalidTokenException tokenEx)
            {
                log.Error("CLSLogger::LogMsg - Invalid Token Exception in CLS\n" + tokenEx);
            }
            catch (CLSClientLibraryException clsEx)
            {
                log.Error("CLSLogger::LogMsg - Failure in CLS\n" + clsEx);
            }
            catch (Exception ex)
            {
                log.Error("CLSLogger::LogMsg - Failure while logging to CLS\n" + ex);
            }
        }

        /// <summary>
        /// Copies every caller entry after the timestamp. A caller key named TimeStamp makes Add
        /// throw, and the whole event is then reported through log.Error instead of being sent. An
        /// empty dictionary sends only the timestamp.
        /// </summary>
        private void LogMsg(MessageType msgType, Dictionary<string, string> message)
        {
            try
            {
                if (s_clsClient == null)
                {
                    s_clsClient = s_clFacade.GetLoggingService(SERVICE_TOKEN, "QBFDT", "QBFDT", s_clsLibraryConfigFilePath);
                }

                var meta = new Dictionary<string, string>();
                meta.Add("ProjectName", QBFDTMetadata.GetMetaAtrributes().ProjectName);
                meta.Add("FDTType", QBFDTMetadata.GetMetaAtrributes().FDTType);
                meta.Add("ToolVersion", QBFDTMetadata.GetMetaAtrributes().ToolVersion);
                meta.Add("SessionId", QBFDTMetadata.GetMetaAtrributes().SessionID);


                var msg = new Dictionary<string, string>();
                string timpstampFormat = "MM\\/dd\\/yyyy hh\\:mm\\:ss tt";
                String timestamp = DateTime.UtcNow.ToString(timpstampFormat);

                msg.Add("TimeStamp", timestamp);

                foreach (KeyValuePair<string, string> kvp in message)
                {
                    msg.Add(kvp.Key, kvp.Value);
                }

                s_clsClient.LogSync("", msgType, meta, msg);
            }
            catch (InvalidTokenException tokenEx)
            {
                log.Error("CLSLogger::LogMsg - Invalid Token Exception in CLS\n" + tokenEx);
            }
            catch (CLSClientLibraryException clsEx)
            {
                log.Error("CLSLogger::LogMsg - Failure in CLS\n" + clsEx);
            }
            catch (Exception ex)
            {
                log.Error("CLSLogger::LogMsg - Failure while logging to CLS\n" + ex);
            }
        }

    }
}
