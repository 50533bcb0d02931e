using ADRStatus = Utilities.AutoDataRecovery.ADRInvocationStatus;

namespace DBRepairTool
{
    /// <summary>
    /// Restore from the automatic backup copy the failed diagnosis offered.
    /// </summary>
    public partial class Controller
    {
        partial void OnRecoveryAction(UserAction action, object data, ref bool handled)
        {
            if (action != UserAction.UseADR)
                return;
            handled = true;
            RunWorker("RestoreADR", RestoreADR);
        }

        /// <summary>
        /// RESTORE_ADR_BACKUP: puts the copy in place of the company file (the original is kept
        /// in its BackupFile folder) for the installed version that opens it, whose program
        /// GetQBWExe then offers; otherwise tells the user why not and stays on the screen.
        /// </summary>
        private void RestoreADR()
        {
            ADRStatus status = m_adr.RecoverCompanyFile();
            log.Info("Restore from the automatic backup copy : " + status);
            if (status == ADRStatus.Success)
            {
                OnUiThread(delegate { RaiseScreen(Screen.ADRRestoreSuccessScreen); });
                return;
            }
            string message;
            switch (status)
            {
                case ADRStatus.QBRunning:
                    message = "Close the program that has the company file open, then restore the backup again.";
                    break;
                case ADRStatus.NoMatchingQBFound:
                    message = "The backup was made by a version of the program that is not installed on this computer. Install that version to restore the backup.";
                    break;
                case ADRStatus.ErrInRetrivingVerInfo:
                    message = "The version of the backup could not be read, so the backup cannot be restored.";
                    break;
                default:
                    message = "The backup could not be put in place of your company file.";
                    break;
            }
            OnUiThread(delegate { RaiseStatus(UpdateState.Recovery, message); });
        }
    }
}
