/*
 * Wraps one log4net logger per type and also forwards Error and Fatal messages to a cloud logging
 * service. The static Initialize must run first. It loads the log4net config from the app folder,
 * moves every root file appender to a per-machine file under APPDATA, and stores the facade from
 * which LogLED later builds its shared client. Debug, Info and Warn write only locally, and each
 * of the five logging methods swallows its own exceptions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using CLSCLientLibrary;

using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository.Hierarchy;
using CLSCLientLibrary.Interface;
using CLSClientLibrary;

namespace Utilities
{
    public class QBFDLogger : ILogger
    {
        private const string k_LoggerFile = "QBFileDrTool";

        public static Dictionary<string, string> s_basicLogData = new Dictionary<string, string>();
        //CLS
        private const string LED_CONFIG_RELATIVE_PATH = "Config\\CLSLibraryLEDConfig.xml";
        private const string LOG_CONFIG_RELATIVE_PATH = @"Config\logging.config";
        private const string APP_TOKEN = "YOUR_LED_APP_TOKEN";

        private static ICloudLoggingService s_clsClient = null;
        private static ICloudLoggerFacade s_clFacade = null;
        private static string s_clsLibraryLEDConfigFilePath = null;
        /// <summary>
        /// Starts as the bare base name and holds the last root appender's full path once
        /// Initialize has run; LogFileName returns it.
        /// </summary>
        private static string logFile = "QBFileDrTool";

        private ILog m_log;
        public String LogFileName
        {
            get
            {
                return logFile;
            }
        }

        // LED Logging
        public static bool Initialize(ICloudLoggerFacade clFacade)
        {
            s_clFacade = clFacade;

            string process = AppDomain.CurrentDomain.BaseDirectory;
            s_clsLibraryLEDConfigFilePath = Path.Combine(process, LED_CONFIG_RELATIVE_PATH);

            String strAppData = Environment.GetEnvironmentVariable("APPDATA");

            XmlConfigurator.Configure(new FileInfo(Path.Combine(process, LOG_CONFIG_RELATIVE_PATH)));

            // Every root appender is cast straight to FileAppender, so a config with any other
            // appender type makes Initialize throw. Example: on machine PC01 each file becomes
            // QBFileDrTool_PC01.log in APPDATA, and ActivateOptions reopens it at that path.
            foreach (IAppender ape in ((Hierarchy)LogManager.GetRepository()).Root.Appenders)
            {

                string fName = String.Format("{0}_{1}.log", k_LoggerFile, Environment.MachineName);

                FileAppender fApp = (FileAppender)ape; // cast back to FileAppender

                fApp.File = Path.Combine(strAppData, fName);

                fApp.ActivateOptions(); // file name changed so re-load the file

                logFile = fApp.File;
            }

            return true;
        }

        public QBFDLogger(Type type)
        {
            m_log = LogManager.GetLogger(type);

        }

        public void Debug(String message, params object[] args)
        {
            try
            {
                m_log.DebugFormat(message, args);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The message is a composite format string: log4net formats it for the local log, and
        /// string.Format builds the copy sent asynchronously to the cloud service. If string.Format
        /// throws, for example on a stray brace, the cloud copy is dropped silently.
        /// </summary>
        public void Error(String message, params object[] args)
        {
            try
            {
                m_log.ErrorFormat(message, args);
                LogLED(string.Format(message, args));
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Works like Error, but the cloud copy is sent synchronously and its response is checked
        /// before the method returns.
        /// </summary>
        public void Fatal(String message, params object[] args)
        {
            try
            {
                m_log.FatalFormat(message, args);
                LogLED(string.Format(message, args), false);
            }
            catch (Exception ex)
            {
            }
        }

        public void Info(String message, params object[] args)
        {
            try
            {
                m_log.InfoFormat(message, args);
            }
            catch (Exception ex)
            {
            }
        }

        public void Warn(String message, params object[] args)
        {
            try
            {
                m_log.WarnFormat(message, args);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Only a non-null response with FAILURE status is logged, and only through m_log, so a
        /// failed send never calls back into LogLED.
        /// </summary>
        private void HandleLEDResponse(CLSResponse response)
        {
            try
            {
                if (response != null && response.CLSStatus == Status.FAILURE)
                {
                    m_log.Error("Log::HandleLEDResponse - Logging to LED failed");
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds the shared client on first use from the facade that Initialize stored; without
        /// Initialize the facade is null and the error lands in the last catch. Each entry carries
        /// the four fields of the shared QBFDTMetadata record as metadata, plus a UTC timestamp and
        /// the message, all tagged CRITICAL. Failures go only to the local file, never back to the
        /// cloud.
        /// </summary>
        private void LogLED(String message, bool isAsync = true)
        {
            try
            {
                if (s_clsClient == null)
                {
                    s_clsClient = s_clFacade.GetLoggingService(APP_TOKEN, "QBFDT", "LED", s_clsLibraryLEDConfigFilePath);
                }

                var meta = new Dictionary<string, string>();
                meta.Add("ProjectName",QBFDTMetadata.GetMetaAtrributes().ProjectName);
                meta.Add("FDTType", QBFDTMetadata.GetMetaAtrributes().FDTType);
                meta.Add("ToolVersion", QBFDTMetadata.GetMetaAtrributes().ToolVersion);
                meta.Add("SessionId", QBFDTMetadata.GetMetaAtrributes().SessionID);


                var msg = new Dictionary<string, string>();
                // The escaped slashes and colons stay literal whatever the culture, which gives
                // month/day/year and a 12-hour clock with an AM or PM marker.
                string timpstampFormat = "MM\\/dd\\/yyyy hh\\:mm\\:ss tt";
                String timestamp = DateTime.UtcNow.ToString(timpstampFormat);

                msg.Add("TimeStamp", timestamp);
                msg.Add("ErrorMessage", message);

                if (isAsync)
                {
                    s_clsClient.LogAsync("", MessageType.CRITICAL, meta, msg, HandleLEDResponse);
                }
                else
                {
                    CLSResponse response = s_clsClient.LogSync("", MessageType.CRITICAL, meta, msg);
                    HandleLEDResponse(response);
                }
            }
            catch (InvalidTokenException tokenEx)
            {
                m_log.Error("Log::LogLED - Invalid Token Exception in CLS\n" + tokenEx);
            }
            catch (CLSClientLibraryException clsEx)
            {
                m_log.Error("Log::LogLED - Failure in CLS\n" + clsEx);
            }
            catch (Exception ex)
            {
                m_log.Error("Log::LogLED - Failure while logging to LED\n" + ex);
            }
        }

        /// <summary>
        /// Returns the path of the first root FileAppender, or an empty string when there is none;
        /// unlike LogFileName, it reads log4net's live configuration.
        /// </summary>
        public static string GetLogFilePath()
        {
            var file = ((Hierarchy)LogManager.GetRepository())
                       .Root.Appenders.OfType<FileAppender>()
                       .FirstOrDefault();

            return file != null ? file.File : string.Empty;
        }
    }
}
