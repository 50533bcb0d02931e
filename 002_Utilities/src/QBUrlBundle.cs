/*
 * Builds a help link by appending the article id as the QBURL_ID query parameter to a fixed
 * redirect page; a null id yields the parameter with an empty value.
 */
using System;

namespace Utilities
{
    public class QBUrlBundle
    {
        private const string BASE_URL = @"http://download.example/QBDT_HELP/QBDTUrlRedirect.html";
        /// <summary>
        /// Returns help Url based of article Id
        /// </summary>
        public static string GetHelpUrl(string articleId)
        {
            try
            {
                return BASE_URL + "?QBURL_ID=" + articleId;
            }
            catch (Exception)
            {
                return BASE_URL; 
            }
        }
    }
}
