/*
 * Verifies an email address and one-time code against a remote REST endpoint, and turns the
 * outcome into a bool plus an integer error code. IsEmailAndOTPValid takes trimmed values from the
 * held ESDowngradeInfo and checks connectivity through wininet. It then POSTs the values as JSON
 * and parses the reply into m_GetEmailOTPRespObj, which IsOTPValid and IsEmailValid then read. A
 * successful reply passes only when its status is "passed" and its message equals the client's
 * iterated SHA-256 hash of the email. A failure reports a local code, a server code, or 0 when no
 * rule sets one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Utilities;
using System.Web.Script.Serialization;
using System.Configuration;
using Intuit.AuthWorkFlow.OTPLib;

namespace DBRepairTool
{
    /// <summary>
    /// The reply parsed by one check stays in an instance field that IsOTPValid and IsEmailValid
    /// read, so each check on an instance replaces the previous reply.
    /// </summary>
    public class ServiceProvider
    {
        #region PROPERTIES

        // Email OTP E2E 
        public const string SIMPLE_AUTH_TOKEN_E2E = "Intuit_APIKey intuit_apikey=<API_KEY_E2E>";
        public const string ENDPOINT_URL_SENDOTP_E2E = @"https://accountvalidation-e2e.api.example/esdowngrade/verifyOTP";

        // Email OTP PROD
        public const string SIMPLE_AUTH_TOKEN = "Intuit_APIKey intuit_apikey=<API_KEY>";
        /// <summary>
        /// Fallback endpoint, used only when the app.config key below is missing; the request sends
        /// SIMPLE_AUTH_TOKEN whichever URL is chosen.
        /// </summary>
        public const string ENDPOINT_URL_SENDOTP = @"https://accountvalidation.api.example/esdowngrade/verifyOTP";
        /// <summary>
        /// The app.config setting that, when present, replaces ENDPOINT_URL_SENDOTP.
        /// </summary>
        public const string ENDPOINT_URL_SENDOTP_SETTING = "ESDowngradeVerifyOTPUrl";

        /// <summary>
        /// Milliseconds, the unit HttpWebRequest.Timeout takes, so 120000 gives each request two
        /// minutes.
        /// </summary>
        public const int TIMEOUT = 120000;

        // HashedEmail return errors
        public const int ESDOWNGRADE_NO_ERROR_CODE = 0;
        /// <summary>
        /// Local codes returned through errorCode; 0 means nothing was recorded, which is also what
        /// some false results carry.
        /// </summary>
        public const int ESDOWNGRADE_EMPTY_HASH_VAL = 1;
        public const int ESDOWNGRADE_HASHED_EMAIL_MISMATCH = 2;
        public const int ESDOWNGRADE_UNKNOWN_OTP_ERROR = 3;
        public const int ESDOWNGRADE_OTP_PARSE_ERROR = 4;
        public const int ESDOWNGRADEE_HTTP_BAD_REQUEST = 5;
        public const int ESDOWNGRADE_NETWORK_CONNECTIVITY_ERROR = 6;

        /*OTP error codes to be recieved from server*/
        public const int ESDOWNGRADE_OTP_USED = 20165;
        /// <summary>
        /// Server codes reach callers unchanged as integers, e.g. an errorCode of "20166" in the
        /// reply becomes 20166; only keys of GetEmailOTPErrorCodes, which also holds 20157, are
        /// recognised.
        /// </summary>
        public const int ESDOWNGRADE_OTP_INVALID = 20166;
        public const int ESDOWNGRADE_OTP_EXPIRED = 20164;

        /*User defined OTP error codes*/
        private static Dictionary<string, string> GetEmailOTPErrorCodes = new Dictionary<string, string>()
        {
            { "20165", "Used" },
            { "20166", "Invalid" },
            { "20164", "Expired" },
            { "20157", "Internal Server Error" }
        };

        // HashedEmail response object deserialise from response json
        GetEmailOTPResponse m_GetEmailOTPRespObj = null;
        /// <summary>
        /// In a static initializer GetCurrentMethod is the type initializer, so DeclaringType is
        /// ServiceProvider.
        /// </summary>
        private static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Source of the email and OTP; null when the constructor got anything but an
        /// ESDowngradeInfo, and then GetEmail and GetOTP throw.
        /// </summary>
        private ESDowngradeInfo m_ESDowngradeObj = null;
        #endregion

        // For Checking network connection.
        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        #region METHODS

        /// <summary>
        /// The cast with as turns a wrong type into a null info object rather than an exception;
        /// the ESDowngradeInfo property can set it later.
        /// </summary>
        public ServiceProvider(object obj)
        {
            m_ESDowngradeObj = obj as ESDowngradeInfo;
            m_GetEmailOTPRespObj = null;
        }

        public ESDowngradeInfo ESDowngradeInfo
        {
            get { return m_ESDowngradeObj; }
            set { m_ESDowngradeObj = value; }
        }

        public string GetEmail()
        {
            // Trimmed here, so the request and the client-side hash both use the same trimmed
            // address; a null Email throws.
            return m_ESDowngradeObj.Email.Trim();
        }

        public string GetOTP()
        {
            return m_ESDowngradeObj.OTP.Trim();
        }

        /// <summary>
        /// Needs ESDowngradeInfo set with non-null Email and OTP, because both are read outside the
        /// guarded network block. Returns true only if both checks pass; errorCode explains a false
        /// result.
        /// </summary>
        public bool IsEmailAndOTPValid(out int errorCode)
        {
            string emailID = GetEmail();
            string OTP = GetOTP();

            return IsEmailAndOTPValid(emailID, OTP, out errorCode);
        }

        private bool IsEmailAndOTPValid(string emailID, string OTP, out int errorCode)
        {
            bool isValid = false;
            // AppSettings gives null only for a missing key, so a present but empty value still
            // wins over the built-in URL.
            string uri = ConfigurationManager.AppSettings[ENDPOINT_URL_SENDOTP_SETTING] ?? ServiceProvider.ENDPOINT_URL_SENDOTP;
            HttpStatusCode httpResponseStatusCode = HttpStatusCode.BadRequest;
            string json = new JavaScriptSerializer().Serialize(new Dictionary<string, string>()
            {
                { "emailId", emailID },
                { "otp", OTP }
            });
            string jsonResponse = string.Empty;

            errorCode = 0;

            try
            {
                // for network connectivity
                if (IsConnectedToInternet())
                {
                    // Non-2xx replies do not throw here: MakeRestAPICall returns their status and,
                    // when the server sent one, their body.
                    httpResponseStatusCode = ServiceProvider.MakeRestAPICall("POST", uri, json, ref jsonResponse);

                    m_GetEmailOTPRespObj = new GetEmailOTPResponse();
                    JavaScriptSerializer json_serializer = new JavaScriptSerializer();
                    // Parsed before the status is checked, because the error branch also reads
                    // errorCode and message from the body. An empty or non-JSON body keeps the
                    // empty reply above, so a failed call ends on the bad-request code.
                    try
                    {
                        m_GetEmailOTPRespObj = json_serializer.Deserialize<GetEmailOTPResponse>(jsonResponse) ?? m_GetEmailOTPRespObj;
                    }
                    catch (Exception)
                    {
                    }

                    if (httpResponseStatusCode.Equals(HttpStatusCode.OK))
                    {
                        // The && stops after a failed OTP check and keeps its errorCode; when the
                        // OTP passes, IsEmailValid overwrites errorCode with its own result.
                        if (IsOTPValid(out errorCode) && IsEmailValid(out errorCode))
                        {
                            isValid = true;
                        }
                    }
                    else
                    {
                        // Only the four listed server codes pass through; a missing or unlisted
                        // code, e.g. a 500 with an empty body, becomes
                        // ESDOWNGRADEE_HTTP_BAD_REQUEST (5).
                        if (!string.IsNullOrEmpty(m_GetEmailOTPRespObj.errorCode) && GetEmailOTPErrorCodes.ContainsKey(m_GetEmailOTPRespObj.errorCode))
                        {
                            try
                            {
                                int.TryParse(m_GetEmailOTPRespObj.errorCode, out errorCode);

                            }
                            catch (Exception)
                            {
                                errorCode = ServiceProvider.ESDOWNGRADE_OTP_PARSE_ERROR;
                            }

                            log.Error("HttpStatusCode.BadRequest in json response : " + GetEmailOTPErrorCodes[m_GetEmailOTPRespObj.errorCode]);
                        }
                        else
                        {
                            errorCode = ServiceProvider.ESDOWNGRADEE_HTTP_BAD_REQUEST;
                        }

                        log.Error("MakeRestAPICall returns error code : " + m_GetEmailOTPRespObj.errorCode + ", Message : " + m_GetEmailOTPRespObj.message);
                    }
                }
                else
                {
                    // Checked before any request, so an offline machine reports 6 without waiting
                    // on the two-minute timeout.
                    errorCode = ServiceProvider.ESDOWNGRADE_NETWORK_CONNECTIVITY_ERROR;
                    log.Error("Network Connectivity Error : Not connected to Internet");
                }
            }
            catch (Exception ex)
            {
                // Any exception here is logged and gives false, with errorCode left as it was set
                // before the throw (0 if nothing set it).
                log.Error("Failed to make rest API call - " + ex.Message + "," + ex.StackTrace);
            }

            return isValid;
        }


        /// <summary>
        /// Passes when status equals "passed" ignoring case; otherwise a listed server code is
        /// copied to errorCode, and any other reply fails with errorCode 0.
        /// </summary>
        private bool IsOTPValid(out int errorCode)
        {
            bool isValid = false;
            errorCode = 0;

            if (!string.IsNullOrEmpty(m_GetEmailOTPRespObj.status) && m_GetEmailOTPRespObj.status.Equals("passed", StringComparison.OrdinalIgnoreCase))
            {
                isValid = true;
            }
            else if (!string.IsNullOrEmpty(m_GetEmailOTPRespObj.errorCode) && GetEmailOTPErrorCodes.ContainsKey(m_GetEmailOTPRespObj.errorCode))
            {
                try
                {
                    int.TryParse(m_GetEmailOTPRespObj.errorCode, out errorCode);
                }
                catch (Exception ex)
                {
                    errorCode = ServiceProvider.ESDOWNGRADE_OTP_PARSE_ERROR;
                    log.Error("Exception caught during OTP validation : " + ex.Message);
                }

                log.Error("OTP Error Code received from json response : " + GetEmailOTPErrorCodes[m_GetEmailOTPRespObj.errorCode]);
            }

            return isValid;
        }

        /// <summary>
        /// Treats the reply's message as the server's hash of the email and compares it ordinally,
        /// case included, with HashedEmail of the trimmed email. With no message it falls back to a
        /// listed server code as IsOTPValid does, or fails with 0.
        /// </summary>
        private bool IsEmailValid(out int errorCode)
        {
            bool isValid = false;
            errorCode = 0;
            if (!string.IsNullOrEmpty(m_GetEmailOTPRespObj.message))
            {
                string hashedEmailID = HashedEmail(GetEmail());

                if (!string.IsNullOrEmpty(hashedEmailID) && hashedEmailID.Equals(m_GetEmailOTPRespObj.message))
                {
                    isValid = true;
                }
                else
                {
                    // Example: a whitespace-only email trims to empty, hashes to an empty string
                    // and gives 1; any non-empty hash unequal to message gives 2.
                    errorCode = string.IsNullOrEmpty(hashedEmailID) ? ServiceProvider.ESDOWNGRADE_EMPTY_HASH_VAL : ServiceProvider.ESDOWNGRADE_HASHED_EMAIL_MISMATCH;

                    if (errorCode == ServiceProvider.ESDOWNGRADE_EMPTY_HASH_VAL)
                    {
                        log.Error("Client side Hashed Email is empty or null");
                    }
                    else
                    {
                        log.Error("Client side Hashed Email ID is not matching with the Hashed Email ID received through json response");
                    }
                }
            }
            else if (!string.IsNullOrEmpty(m_GetEmailOTPRespObj.errorCode) && GetEmailOTPErrorCodes.ContainsKey(m_GetEmailOTPRespObj.errorCode))
            {
                try
                {
                    int.TryParse(m_GetEmailOTPRespObj.errorCode, out errorCode);
                }
                catch (Exception ex)
                {
                    errorCode = ServiceProvider.ESDOWNGRADE_OTP_PARSE_ERROR;
                    log.Error("Exception caught during Email validation : " + ex.Message);
                }

                log.Error("Error Code received from json response for Email ID : " + GetEmailOTPErrorCodes[m_GetEmailOTPRespObj.errorCode]);
            }

            return isValid;
        }

        /// <summary>
        /// Each round hashes the UTF-8 bytes of the current text with SHA-256 and Base64-encodes
        /// the digest; i runs 0 through 737, so there are 738 rounds. The result is a 44-character
        /// Base64 string, and null or empty input returns an empty string. It must equal the
        /// server's message exactly, so the round count, encoding and input casing all matter.
        /// </summary>
        private string HashedEmail(string emailID)
        {
            string retString = string.Empty;

            using (SHA256 sha256_Hash = SHA256.Create())
            {
                if (!string.IsNullOrEmpty(emailID))
                {
                    for (int i = 0; i <= 737; i++)
                    {
                        emailID = Convert.ToBase64String(sha256_Hash.ComputeHash(Encoding.UTF8.GetBytes(emailID)));
                    }
                    retString = emailID;
                }
            }

            return retString;
        }

        /// <summary>
        /// Checking network connectivity
        /// </summary>
        public static bool IsConnectedToInternet()
        {
            // Only the bool from InternetGetConnectedState is used; the connection flags written
            // to Desc are discarded.
            int Desc;
            return InternetGetConnectedState(out Desc, 0);
        }

        /// <summary>
        /// Sends jsonBody with the given method, writes the reply body into jsonResponse and
        /// returns the reply's status. With no response object at all, e.g. a DNS failure or
        /// timeout, it returns BadRequest and jsonResponse stays as passed in.
        /// </summary>
        private static System.Net.HttpStatusCode MakeRestAPICall(string methodName, string requestUrl, string jsonBody, ref string jsonResponse)
        {
            WebResponse response = null;
            HttpStatusCode httpResponseStatusCode = HttpStatusCode.OK;
            HttpStatusCode httpErrorStatusCode = HttpStatusCode.BadRequest;

            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(requestUrl);
                httpWebRequest.Method = methodName;
                httpWebRequest.Timeout = TIMEOUT;
                httpWebRequest.Accept = "application/json";
                httpWebRequest.Headers.Add("Authorization", SIMPLE_AUTH_TOKEN);

                byte[] jsonBytes = System.Text.Encoding.UTF8.GetBytes(jsonBody);
                httpWebRequest.ContentType = "application/json";
                // Set from the UTF-8 byte count, not the string length, before the stream is
                // opened; non-ASCII characters make the two differ.
                httpWebRequest.ContentLength = jsonBytes.Length;
                Stream stream = httpWebRequest.GetRequestStream();
                stream.Write(jsonBytes, 0, jsonBytes.Length);
                stream.Close();

                try
                {
                    // HttpWebRequest throws WebException for 4xx and 5xx statuses; ex.Response
                    // still holds the server's reply, so its JSON error body can be read below.
                    response = httpWebRequest.GetResponse();
                }
                catch (WebException ex)
                {
                    // 400 Bad Request replies are logged at Info with the URL, all other failures
                    // at Error with a stack trace.
                    if (ex.Message.Contains("400") && ex.Message.ToLower().Contains("bad request"))
                    {
                        log.Info("REST API Call throws web exception  : " + ex.Message + ", " + requestUrl);
                    }
                    else
                    {
                        log.Error("REST API Call throws web exception  : " + ex.Message + "," + ex.StackTrace);
                    }

                    if (ex.Response != null)
                    {
                        response = ex.Response;
                    }
                }

                using (Stream respStr = response.GetResponseStream())
                {
                    if (respStr != null)
                    {
                        using (StreamReader reader = new StreamReader(respStr))
                        {
                            jsonResponse = reader.ReadToEnd();
                        }
                    }
                }

                httpResponseStatusCode = ((HttpWebResponse)response).StatusCode;
            }
            catch (Exception ex)
            {
                log.Error("Exception while comprising REST call : " + ex.Message);
            }
            finally
            {
                if (response != null)
                {
                    // Only overrides the BadRequest default when a response was actually obtained,
                    // with its own status even when reading its body failed.
                    httpErrorStatusCode = ((HttpWebResponse)response).StatusCode;
                }
                if (response != null)
                {
                    response.Close();
                }
            }

            return httpErrorStatusCode;
        }
        #endregion
    }
}
