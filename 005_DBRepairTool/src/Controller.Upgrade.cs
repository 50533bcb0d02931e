using System;
using System.Diagnostics;
using Utilities;

namespace DBRepairTool
{
    /// <summary>
    /// The upgrade of a company file older than the installed versions: the question asked after
    /// the login, and opening the upgraded file in the installed version the user chose.
    /// </summary>
    public partial class Controller
    {
        partial void OnUpgradeAction(UserAction action, object data, ref bool handled)
        {
            switch (action)
            {
                case UserAction.QBUpgradeAction:
                    // Kept for the Login(null) that Next on the upgrade screen sends.
                    m_loginInfo = data as LoginInfo;
                    RaiseScreen(Screen.QBUpgradeScreen);
                    handled = true;
                    break;
                case UserAction.OpenUpgradedFile:
                    OpenUpgradedFile(data as string);
                    handled = true;
                    break;
            }
        }

        /// <summary>
        /// Starts the program of the installed version named on the result screen on the upgraded
        /// company file, then closes the tool.
        /// </summary>
        private void OpenUpgradedFile(string productName)
        {
            foreach (QBProducts.InstalledProductElement product in m_qbProducts.InstalledQBProducts)
            {
                if (product.Name != productName)
                    continue;
                log.Info("Opening " + CompanyFileFullPath + " in " + product.Name + " : " + product.Path);
                try
                {
                    Process.Start(product.Path, "\"" + CompanyFileFullPath + "\"");
                }
                catch (Exception ex)
                {
                    log.Error("OpenUpgradedFile: " + ex.Message);
                }
                break;
            }
            CloseApp();
        }
    }
}
