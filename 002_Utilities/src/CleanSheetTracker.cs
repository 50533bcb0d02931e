using System;
using System.Collections.Generic;

namespace Utilities
{
    /// <summary>
    /// Collects the key/value pairs of one run (file, steps, result) and sends them as one tracking
    /// event through QBFDTracker.
    /// </summary>
    public class CleanSheetTracker
    {
        private readonly Dictionary<string, string> m_splunkDictionary = new Dictionary<string, string>();
        private readonly object m_lock = new object();
        private bool m_dataSent = false;

        public string Result { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// A key added again keeps its latest value.
        /// </summary>
        public void AddToSplunkDictionary(string key, string value)
        {
            lock (m_lock)
            {
                m_splunkDictionary[key] = value;
            }
        }

        /// <summary>
        /// Returns null for a key that was never added.
        /// </summary>
        public string GetKeyValueFromSplunkDictionary(string key)
        {
            lock (m_lock)
            {
                string value;
                return m_splunkDictionary.TryGetValue(key, out value) ? value : null;
            }
        }

        /// <summary>
        /// Sends the collected data with the file name and result once per run; later calls do
        /// nothing.
        /// </summary>
        public void UpdateTrackingData()
        {
            Dictionary<string, string> data;
            lock (m_lock)
            {
                if (m_dataSent)
                    return;
                m_dataSent = true;
                data = new Dictionary<string, string>(m_splunkDictionary);
            }
            data["FileName"] = FileName ?? "";
            data["Result"] = Result ?? "";
            QBFDTracker.CreateObject().Info(data);
        }
    }
}
