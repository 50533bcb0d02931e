namespace DBRepairCore
{
    // Codes of the native engine FileDiag.dll. The numbers are defined once in
    // stubs/FileDiag/FileDiagCodes.h and mirrored here; change both together.

    /// <summary>
    /// Single bits above the FileDiagnosesStatus flags, so they can be OR-ed into one result.
    /// </summary>
    [System.Flags]
    public enum DF_GetFileStatus
    {
        DF_GFS_SEATACCESS = 0x2000,
        DF_GFS_ASSRT = 0x4000,
        DF_GFS_INVALID_FILE = 0x8000,
        DF_GFS_CWDPWDCHANGED = 0x10000,
        DF_GFS_PWD_NEEDED = 0x20000,
        DF_GFS_NEEDCHKDSK = 0x40000,
        DF_GFS_NOSPACE = 0x80000
    }

    public enum DBErrorCode
    {
        TLGAPPL = 1
    }

    /// <summary>
    /// Login results beside 0 (refused) and 1 (accepted).
    /// </summary>
    public enum LS_RET_VALUES
    {
        LS_RET_PWD_INFO_CHANGED = 2
    }

    public enum ES_DOWNGRADE
    {
        ES_EDITION_FILE_DONE = 1,
        ES_EDITION_FILE_NOT_DONE = 2
    }
}
