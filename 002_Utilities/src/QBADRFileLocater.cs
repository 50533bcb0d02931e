/*
 * Collects file names that contain a search text from two sources: backup XML files under the
 * common application data folder for each installed product, and per-user string values in the
 * registry under HKEY_USERS. Both methods match case-insensitively with the current culture and
 * return the matches in the order found, duplicates included.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Win32;


namespace Utilities{

	class QBADRFileLocater
	{
		string qbbackup_sys= "qbbackup.sys";
	

		/// <summary>
		/// Reads the qbbackup.sys file in a fixed folder under CommonApplicationData for each
		/// installed product. Adds each file element's name attribute that contains fname, skipping
		/// empty names and default. A file that does not parse, or that has no backupdata element,
		/// throws out of the method; a file element without a name only skips that node.
		/// </summary>
		public List<string> GetfnameList(string fname)
		{
            List<string> fList = new List<string>();

            QBProducts prodList = new QBProducts();
            foreach (QBProducts.InstalledProductElement e in prodList.InstalledQBProducts)
			{
				string file = string.Format("{0}\\Intuit\\{1}\\{2}",
					Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
					e.Name,qbbackup_sys);

				if (File.Exists(file) == true)
				{
					XmlDocument doc = new XmlDocument();
					// With no resolver, external DTDs or entities that the file references are not
					// fetched.
					doc.XmlResolver = null;
					doc.Load(file);

					foreach (XmlNode node in ((XmlElement)(doc.GetElementsByTagName("backupdata")[0])).ChildNodes)
					{
                        try
                        {
                            if (node.Name == "file")
                            {
                                string name = node.Attributes.GetNamedItem("name").Value;
                                if ((string.IsNullOrEmpty(name)) || (name == "default"))
                                    continue;
                                // Example: fname "sample" matches a name ending in MySample.QBW.
                                if (name.IndexOf(fname, 0, StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    fList.Add(name);
                                }
                            }
                        }
                        catch (Exception ex) 
                        {
                        }

					}
				}
			}
			return fList;
		}


        /// <summary>
        /// Walks every hive under HKEY_USERS and opens the same relative finder key in each. A user
        /// whose key is missing is skipped, and one whose key cannot be opened throws into the
        /// catch and is skipped too. userRegKey starts with a backslash, so it joins directly onto
        /// the subkey name.
        /// </summary>
        public List<string> GetFnameListFromRegUserKey(string fname)
        {
            List<string> fList = new List<string>();
            string userRegKey = @"\Software\Intuit\QuickBooksCommon\QBFinder";
            RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.Users, RegistryView.Default);

            if (rk != null)
            {
                string[] skeys = rk.GetSubKeyNames();

                foreach (string k in skeys)
                {

                    try
                    {
                        RegistryKey skey = rk.OpenSubKey(k + userRegKey, false);

                        if (skey != null)
                        {
                            foreach (string vname in skey.GetValueNames())
                            {
                                // Values are "path|more"; only the text before the first '|' is
                                // kept. A value that is not a string is passed over.
                                string val = skey.GetValue(vname) as string;
                                if (val != null && val.IndexOf(fname, 0, StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    char[] delimiterChars = { '|' };

                                    string[] words = val.Split(delimiterChars);

                                    fList.Add(words[0]);
                                }
                            }
                            skey.Close();
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }

                rk.Close();
            }
            return fList;
        }


	}
}//Utilities
