using System;

namespace Utilities
{
    /// <summary>
    /// The logging methods every part uses; QBFDLogger implements it.
    /// </summary>
    public interface ILogger
    {
        void Debug(String message, params object[] args);
        void Error(String message, params object[] args);
        void Fatal(String message, params object[] args);
        void Info(String message, params object[] args);
        void Warn(String message, params object[] args);
    }

    /// <summary>
    /// Usage and error tracking; QBFDTracker implements it.
    /// </summary>
    public interface ITracker
    {
    }
}
