/* A plain stand-in for the accounting application's native file-diagnosis engine; not a database engine. Its result codes, shared with 001_DBRepairCore. */
#ifndef FILEDIAGCODES_H
#define FILEDIAGCODES_H

/* DF_GetFileStatus: single bits OR-ed into the 64-bit result of DiagnoseAndRepairFileProblems,
   above the FileDiagnosesStatus flags (0x1..0x1000). DF_GFS_NOSPACE is also an int result of
   CreateWrDirectory_CopyFile, beside -1, 0 and 1. Mirrored by 001_DBRepairCore/src/FileDiagCodes.cs. */
#define DF_GFS_SEATACCESS     0x2000
#define DF_GFS_ASSRT          0x4000
#define DF_GFS_INVALID_FILE   0x8000
#define DF_GFS_CWDPWDCHANGED  0x10000
#define DF_GFS_PWD_NEEDED     0x20000
#define DF_GFS_NEEDCHKDSK     0x40000
#define DF_GFS_NOSPACE        0x80000

/* DBErrorCode */
#define TLGAPPL 1

/* LS_RET_VALUES: ValidateUserIdPassword also returns 0 (refused) and 1 (accepted). */
#define LS_RET_PWD_INFO_CHANGED 2

/* ES_DOWNGRADE: DBDowngradeESToProPrem's results; any other value is a failed conversion. */
#define ES_EDITION_FILE_DONE 1
#define ES_EDITION_FILE_NOT_DONE 2

/* Values the C# code defines itself (DBRepairCore.QBW_FILE_STATE, FileDiagnosesStatus), repeated here. */
#define INVALID_QBW_FILE 0
#define VALIDE_QBW_FILE 1
#define QBW_TLG_FILE 2
#define QBW_FILE_PERMISSION_DENIED 3
#define UNLOAD_RELOAD_SUCESS 0x4
#define INVALID_DB 0x10
#define DB_ISSUE_FOUND 0x40
#define DB_ISSUE_FIXED 0x80
#define DB_ISSUE_NONE 0x100
#define QB_STEP_UPGRADE_FAILED 0x1000

#endif
