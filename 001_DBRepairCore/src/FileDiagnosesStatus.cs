using System;

namespace DBRepairCore
{
    /// <summary>
    /// Each constant is a distinct power of two, so several outcomes can be OR-ed into one UInt64
    /// and tested with a bitwise AND; DIAGNOSES_STATUS_NONE is zero and so only means that no flag
    /// is set. For example, INVALID_DB | DB_ISSUE_FOUND gives 0x0050. New codes need the next
    /// unused bit, 0x2000 onward, and UInt64 leaves room for 64 flags in all. Reusing a bit or
    /// adding a value that is not a power of two would make two outcomes impossible to tell apart.
    /// </summary>
    public sealed class FileDiagnosesStatus
    {
        /// <summary>
        /// no error occurred while running diagnoses
        /// </summary>
        public const UInt64 DIAGNOSES_STATUS_NONE = 0;

        /// <summary>
        /// login attempt successful
        /// </summary>
        public const UInt64 LOGIN_SUCESSFULL = 0X0001;

        /// <summary>
        /// invalid credentials
        /// </summary>
        public const UInt64 INVALID_CREDENTIALS = 0X0002;

        /// <summary>
        /// unloaded and reloaded the the company
        /// May be a result of login issue detected in the diagnoses steps
        /// </summary>
        public const UInt64 UNLOAD_RELOAD_SUCESS = 0X0004;

        /// <summary>
        /// unloaded and reload company step failed
        /// </summary>
        public const UInt64 UNLOAD_RELOAD_ERROR = 0X0008;

        /// <summary>
        /// invalid database, database corruption
        /// </summary>
        public const UInt64 INVALID_DB = 0X0010;

        /// <summary>
        /// Database login issue resolved, diagnoses has fixed
        /// </summary>
        public const UInt64 DB_LOGIN_ISSUE_FIXED = 0X0020;

        /// <summary>
        /// diagnoses has identified issues in the database, no issue passed so far in the system
        /// </summary>
        public const UInt64 DB_ISSUE_FOUND = 0X0040;

        /// <summary>
        /// Diagnoses has fixed any issues encountered in the db, unloaded and re-loaded the company file
        /// </summary>
        public const UInt64 DB_ISSUE_FIXED = 0X0080;

        /// <summary>
        /// Diagnoses can not find any issue in the system
        /// </summary>
        public const UInt64 DB_ISSUE_NONE = 0X0100;

        /// <summary>
        /// database not connected error
        /// </summary>
        public const UInt64 DB_CONNECTION_FAILED = 0X0200;

        /// <summary>
        /// recovery code lead to an exception
        /// </summary>
        public const UInt64 RECOVERY_CODE_EXCEPTION = 0X0400;

        /// <summary>
        /// diagnoses has identified assertion errors while running diagnoses
        /// </summary>
        public const UInt64 DB_ASSERTION_EXCEPTION = 0X0800;

        /// <summary>
        /// QB to Step upgradtion failed
        /// </summary>
        public const UInt64 QB_STEP_UPGRADE_FAILED = 0X1000;
    }
}
