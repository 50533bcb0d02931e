using System.Windows.Forms;
using Utilities;
using ES_DOWNGRADE = DBRepairCore.ES_DOWNGRADE;

namespace DBRepairTool
{
    /// <summary>
    /// The enterprise downgrade: the file's admin login, the e-mail and one-time code checked by the
    /// account-validation service, the conversion of the company file and its result.
    /// </summary>
    public partial class Controller
    {
        partial void OnESDowngradeAction(UserAction action, object data, ref bool handled)
        {
            switch (action)
            {
                case UserAction.DoESDowngradeLoginAction:
                    IsESDowngradeLogin = true;
                    RaiseScreen(Screen.Login);
                    break;
                case UserAction.DoESDowngradeOperationWithError:
                    // Synchronous: the form checks the input on entering this screen and reads the
                    // outcome as soon as this returns.
                    RaiseScreen(Screen.ESDowngradeScreenWithError);
                    break;
                case UserAction.DoESDowngradeOperation:
                    // Typing (data is the text box) only leaves the error variant, so that Continue
                    // checks the input again; elsewhere the form is still setting its screen up.
                    if (!(data is TextBox) || CurrentScreen == Screen.ESDowngradeScreenWithError)
                        RaiseScreen(Screen.ESDowngradeScreen);
                    break;
                case UserAction.DoESDowngradeOperationRetry:
                    ESDowngradeOTPErrorStr = "";
                    ESDowngradeEmailErrorStr = "";
                    RaiseScreen(Screen.ESDowngradeScreen);
                    break;
                case UserAction.DoESDowngradeVerification:
                    RaiseScreen(Screen.ESDowngradeProgresssBarScreen);
                    RunWorker("ESDowngradeVerification", delegate { VerifyEmailAndOTP(data); });
                    break;
                case UserAction.DoESDowngradeFileConvertionOperation:
                    RaiseScreen(Screen.ESDowngradeProgresssBarScreen);
                    RunWorker("ESDowngradeOperation", DowngradeCompanyFile);
                    break;
                default:
                    return;
            }
            handled = true;
        }

        /// <summary>
        /// The downgrade login: the engine opens the company file with the admin's user name and
        /// password (the conversion later asks the engine for the flavour of the file it opened).
        /// </summary>
        partial void OnLogin(LoginInfo li, ref bool handled)
        {
            if (!IsESDowngradeLogin)
                return;
            handled = true;
            RaiseScreen(Screen.ESDowngradeProgresssBarScreen);
            RunWorker("ESDowngradeLogin", delegate
            {
                int loginFlag = m_DBCore.ValidateUserIdPwd(ESDowngradeStatus, CompanyFileFullPath, li.UserName, li.Password);
                m_tracker.AddToSplunkDictionary("ESDowngradeLogin", loginFlag == 0 ? "Failed" : "Passed");
                OnUiThread(delegate { RaiseScreen(loginFlag == 0 ? Screen.LoginWithMessage : Screen.ESDowngradeScreen); });
            });
        }

        private void ESDowngradeStatus(string message)
        {
            RaiseStatus(UpdateState.ESDowngradeOperation, message);
        }

        /// <summary>
        /// Asks the service about the e-mail and code (worker thread). A code the service refuses
        /// goes back to the entry screen with its error; any other failure to the failure screen.
        /// </summary>
        private void VerifyEmailAndOTP(object data)
        {
            ESDowngradeStatus("Verifying your email and one-time password...");
            int code;
            bool valid = new ServiceProvider(data).IsEmailAndOTPValid(out code);
            ESDowngradeEmailOTPServiceValidationErrorCode = code;
            m_tracker.AddToSplunkDictionary("ESDowngradeVerification", valid ? "Passed" : "Failed " + code);
            ESDowngradeOTPErrorStr = "";
            ESDowngradeEmailErrorStr = "";
            switch (code)
            {
                case ServiceProvider.ESDOWNGRADE_OTP_INVALID:
                    ESDowngradeOTPErrorStr = "Invalid OTP";
                    break;
                case ServiceProvider.ESDOWNGRADE_OTP_USED:
                    ESDowngradeOTPErrorStr = "OTP is already used";
                    break;
                case ServiceProvider.ESDOWNGRADE_OTP_EXPIRED:
                    ESDowngradeOTPErrorStr = "OTP has expired";
                    break;
                case ServiceProvider.ESDOWNGRADE_HASHED_EMAIL_MISMATCH:
                    ESDowngradeEmailErrorStr = "Email ID is not valid";
                    break;
            }
            Screen next = valid ? Screen.ESDowngradeConfirmationScreen
                : (ESDowngradeOTPErrorStr + ESDowngradeEmailErrorStr).Length > 0 ? Screen.ESDowngradeScreen : Screen.ESDowngradeFailureScreen;
            OnUiThread(delegate { RaiseScreen(next); });
        }

        /// <summary>
        /// Converts the company file (worker thread): the engine's code gives ESDowngradeResult,
        /// which picks the result screen and, on failure, its text.
        /// </summary>
        private void DowngradeCompanyFile()
        {
            ESDowngradeStatus("Converting your company file...");
            int ret = m_DBCore.DowngradeESToProPrem(CompanyFileFullPath);
            if (ret == (int)ES_DOWNGRADE.ES_EDITION_FILE_DONE)
                ESDowngradeResult = DBCompanyDowngradeResult.DowngradeSuccess;
            else if (ret == (int)ES_DOWNGRADE.ES_EDITION_FILE_NOT_DONE)
                ESDowngradeResult = DBCompanyDowngradeResult.DowngradeFailedInvalidFile;
            else
                ESDowngradeResult = DBCompanyDowngradeResult.DowngradeFailed;
            m_tracker.Result = ESDowngradeResult.ToString();
            log.Info("ES downgrade result " + ret + " : " + ESDowngradeResult);
            OnUiThread(delegate
            {
                RaiseScreen(ESDowngradeResult == DBCompanyDowngradeResult.DowngradeSuccess ? Screen.ESDowngradeSuccessScreen : Screen.ESDowngradeOperationFailedScreen);
            });
        }
    }
}
