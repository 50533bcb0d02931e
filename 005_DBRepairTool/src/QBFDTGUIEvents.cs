/*
 * Defines three EventArgs payloads: the screen to show next, a status update with its update
 * state, message, optional extra text and progress percent, and a network diagnosis message with
 * its connectivity status. Each constructor copies its arguments into fields that read-only
 * properties expose.
 */
using System;
using NetworkRepairCore;

namespace DBRepairTool
{
    public class ScreenChangeEventArgs : EventArgs
    {
        private readonly Screen nextScreen;

        public ScreenChangeEventArgs(Screen screen)
        {
            nextScreen = screen;
        }

        public Screen NextScreen
        {
            get { return nextScreen; }
        }
    }

    public class StatusMessageChangeEventArgs : EventArgs
    {
        private readonly string statusMessage;
        private readonly string extraMessage;
        private readonly UpdateState updateState;
        private readonly int progressPercent;

        /// <summary>
        /// The short form leaves ExtraMessage null and ProgressPercent at 0, so handlers must allow
        /// for both.
        /// </summary>
        public StatusMessageChangeEventArgs(UpdateState state, string message)
        {
            statusMessage = message;
            updateState = state;
        }

        /// <summary>
        /// The percent is stored as given; no range check keeps it within 0 to 100.
        /// </summary>
        public StatusMessageChangeEventArgs(UpdateState state, string message, string xMessage, int percent)
        {
            statusMessage = message;
            extraMessage = xMessage;
            updateState = state;
            progressPercent = percent;
        }

        public string Message
        {
            get { return statusMessage; }
        }

        public string ExtraMessage
        {
            get { return extraMessage; }
        }

        public int ProgressPercent
        {
            get { return progressPercent; }
        }

        public UpdateState State
        {
            get { return updateState; }
        }
    }

    public class NetworkDiagnosisMsgChangeEventArgs : EventArgs
    {
        private readonly string m_resultMessage;
        /// <summary>
        /// Unlike the other fields, this one is public and not readonly, so it can change after
        /// construction, and Result returns whatever it holds at that time.
        /// </summary>
        public NetworkConnectivityStatus m_connectivityResult;

        public NetworkDiagnosisMsgChangeEventArgs(string message, NetworkConnectivityStatus status)
        {
            m_resultMessage = message;

            m_connectivityResult = status;
        }

        public string Message
        {
            get { return m_resultMessage; }
        }

        public NetworkConnectivityStatus Result
        {
            get { return m_connectivityResult; }
        }
    }

}
