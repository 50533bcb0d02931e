/*
 * Maps Ctrl-modified keystrokes to user actions and limits some of those actions to particular
 * screens. The constructor fills two dictionaries keyed by the same Keys values. Supported checks
 * a keystroke against both dictionaries, and GetAction turns a supported keystroke into its action
 * or into UserAction.None. A key with no entry in the screen map works on every screen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DBRepairTool
{
    class FDTHotKeys
    {
        /// <summary>
        /// Each key is the full combined value, the key plus the Control flag, so a lookup matches
        /// only that exact combination; Ctrl+Shift+L, for example, finds no entry.
        /// </summary>
        Dictionary<Keys, UserAction> m_fdtHotKeyActionMap = null;
        /// <summary>
        /// Only Ctrl+S and Ctrl+A have screen lists here; a key added to this map but not to the
        /// action map is never supported.
        /// </summary>
        Dictionary<Keys, List<Screen>> m_fdtHotKeyScreenMap = null;

        public FDTHotKeys()
        {
            InitHotKeyMap();
        }

        void InitHotKeyMap()
        {
            m_fdtHotKeyActionMap = new Dictionary<Keys, UserAction>();
            m_fdtHotKeyActionMap.Add(Keys.L | Keys.Control, UserAction.ViewLog);
            m_fdtHotKeyActionMap.Add(Keys.S | Keys.Control, UserAction.UploadLog);
            m_fdtHotKeyActionMap.Add(Keys.F | Keys.Control, UserAction.SendFeedBack);
            m_fdtHotKeyActionMap.Add(Keys.B | Keys.Control, UserAction.ViewBackupFolder);
            m_fdtHotKeyActionMap.Add(Keys.A | Keys.Control, UserAction.AdvancedFix);
            m_fdtHotKeyActionMap.Add(Keys.I | Keys.Control, UserAction.ViewReadMeFile);
            m_fdtHotKeyActionMap.Add(Keys.C | Keys.Control, UserAction.CareAgentUsed);

            m_fdtHotKeyScreenMap = new Dictionary<Keys, List<Screen>>();
            List<Screen> specialActionScreenList = null;
            specialActionScreenList = new List<Screen>();
            specialActionScreenList.Add(Screen.FixFailed);
            specialActionScreenList.Add(Screen.FixFailedWithADR);
            specialActionScreenList.Add(Screen.FixFailedWithADRAndUpload);
            specialActionScreenList.Add(Screen.FixFailedWithUpload);
            specialActionScreenList.Add(Screen.NoProblem);
            specialActionScreenList.Add(Screen.ProblemFixed);
            specialActionScreenList.Add(Screen.Login);
            specialActionScreenList.Add(Screen.LoginWithMessage);
            m_fdtHotKeyScreenMap.Add(Keys.S | Keys.Control, specialActionScreenList);
            specialActionScreenList = new List<Screen>();
            specialActionScreenList.Add(Screen.FileSelect);
            specialActionScreenList.Add(Screen.FileSelectWithMessage);
            specialActionScreenList.Add(Screen.HostingServer);
            m_fdtHotKeyScreenMap.Add(Keys.A | Keys.Control, specialActionScreenList);
        }


        /// <summary>
        /// Example: Ctrl+S on Screen.Login gives true and on Screen.FileSelect gives false; Ctrl+L
        /// gives true on any screen because it has no screen list.
        /// </summary>
        public Boolean Supported(Screen currentScreen, Keys hKey)
        {
            Boolean bSupported = false;
            if (m_fdtHotKeyActionMap.ContainsKey(hKey))
            {
                if (m_fdtHotKeyScreenMap.ContainsKey(hKey))
                {
                    if (m_fdtHotKeyScreenMap[hKey].Contains(currentScreen))
                    {
                        bSupported = true;
                    }
                }
                else
                {
                    bSupported = true;
                }
            }
            return bSupported;
        }

        /// <summary>
        /// Checking Supported first means the action map indexer is reached only for keys the map
        /// contains.
        /// </summary>
        public UserAction GetAction(Screen currentScreen,Keys keyData)
        {
            if(Supported(currentScreen,keyData))
                return m_fdtHotKeyActionMap[keyData];
            return UserAction.None;
        }
    }
}
