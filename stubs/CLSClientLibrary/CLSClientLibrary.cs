// Stand-in for the maker's cloud-logging client library (namespaces CLSCLientLibrary,
// CLSCLientLibrary.Interface and CLSClientLibrary). It sends nothing anywhere: every message it is
// handed is written as one line to a local log file named in its configuration file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using CLSCLientLibrary.Interface;

namespace CLSCLientLibrary
{
}

namespace CLSCLientLibrary.Interface
{
    public interface ICloudLoggerFacade
    {
        ICloudLoggingService GetLoggingService(string appToken, string appName, string component, string configFilePath);
    }

    public interface ICloudLoggingService
    {
        void LogAsync(string id, CLSClientLibrary.MessageType type, Dictionary<string, string> meta, Dictionary<string, string> message, Action<CLSClientLibrary.CLSResponse> callback);
        CLSClientLibrary.CLSResponse LogSync(string id, CLSClientLibrary.MessageType type, Dictionary<string, string> meta, Dictionary<string, string> message);
    }
}

namespace CLSClientLibrary
{
    public enum MessageType { EVENT, CRITICAL }

    public enum Status { SUCCESS, FAILURE }

    public class CLSResponse
    {
        public Status CLSStatus { get; set; }
    }

    public class CLSClientLibraryException : Exception
    {
        public CLSClientLibraryException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class InvalidTokenException : Exception
    {
        public InvalidTokenException(string message) : base(message) { }
    }

    /// <summary>
    /// Writes each message to the file named by the LogFile element of the configuration file
    /// (&lt;CLSConfig&gt;&lt;LogFile&gt;...&lt;/LogFile&gt;&lt;/CLSConfig&gt;); a relative name is taken from the
    /// configuration file's folder.
    /// </summary>
    public class CloudLoggingService : ICloudLoggingService
    {
        private static readonly object s_fileLock = new object();
        private readonly string m_appName;
        private readonly string m_component;
        private readonly string m_logFile;

        public CloudLoggingService(string appToken, string appName, string component, string configFilePath)
        {
            if (string.IsNullOrEmpty(appToken))
                throw new InvalidTokenException("No application token");
            if (!File.Exists(configFilePath))
                throw new CLSClientLibraryException("Configuration file not found: " + configFilePath);
            try
            {
                XmlDocument config = new XmlDocument();
                config.Load(configFilePath);
                XmlNode node = config.SelectSingleNode("/CLSConfig/LogFile");
                string file = Environment.ExpandEnvironmentVariables(node.InnerText.Trim());
                m_logFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(configFilePath)), file);
            }
            catch (Exception ex)
            {
                throw new CLSClientLibraryException("Invalid configuration file: " + configFilePath, ex);
            }
            m_appName = appName;
            m_component = component;
        }

        public CLSResponse LogSync(string id, MessageType type, Dictionary<string, string> meta, Dictionary<string, string> message)
        {
            string line = string.Format("{0}\t{1}\t{2}\t{3}\t{4}", m_appName, m_component, type, Join(meta), Join(message));
            try
            {
                lock (s_fileLock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(m_logFile));
                    File.AppendAllText(m_logFile, line + Environment.NewLine);
                }
                return new CLSResponse { CLSStatus = Status.SUCCESS };
            }
            catch (IOException)
            {
                return new CLSResponse { CLSStatus = Status.FAILURE };
            }
        }

        public void LogAsync(string id, MessageType type, Dictionary<string, string> meta, Dictionary<string, string> message, Action<CLSResponse> callback)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                CLSResponse response = LogSync(id, type, meta, message);
                if (callback != null)
                    callback(response);
            });
        }

        private static string Join(Dictionary<string, string> values)
        {
            return values == null ? "" : string.Join(";", values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
