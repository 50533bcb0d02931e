using System;

namespace Utilities
{
    /// <summary>
    /// Customer details entered before the company file is sent to support.
    /// </summary>
    public class CustomerData
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailID { get; set; }
        public string CaseID { get; set; }
    }

    /// <summary>
    /// Admin user name and password entered for the company file.
    /// </summary>
    public class LoginInfo
    {
        public LoginInfo(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// One-time code and e-mail address entered for the enterprise downgrade.
    /// </summary>
    public class ESDowngradeInfo
    {
        public ESDowngradeInfo(string otp, string email)
        {
            OTP = otp;
            Email = email;
        }

        public string OTP { get; set; }
        public string Email { get; set; }
    }

    /// <summary>
    /// Outcome of converting an enterprise company file.
    /// </summary>
    public enum DBCompanyDowngradeResult
    {
        DowngradeSuccess,
        DowngradeFailed,
        DowngradeFailedInvalidFile
    }

    /// <summary>
    /// What the current user may do, as Util.CheckForAdminPrivileges finds it.
    /// </summary>
    public enum PREVILIAGE_TYPE
    {
        CANT_DETERMINE,
        XP_ADMIN,
        XP_NON_ADMIN,
        ADMIN_UAC_ON,
        ADMIN_UAC_OFF,
        NOT_ANADMIN,
        NORMAL_USER,
        NORMAL_USER_IS_PROMPTED
    }

    /// <summary>
    /// Version of a company file as the engine reports it.
    /// </summary>
    public class QBFileVersionInfo
    {
        public string stratum;
        public string flavour;
        public Int16 majorVer;
        public Int16 releaseNum;
    }
}
