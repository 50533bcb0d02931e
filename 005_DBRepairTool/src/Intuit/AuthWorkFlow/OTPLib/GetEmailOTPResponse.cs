using System;
using System.Web;
using System.Web.Script.Serialization;


namespace Intuit.AuthWorkFlow.OTPLib
{
    /// <summary>
    /// This class deserializes email api response into objects.
    /// </summary>
    public class GetEmailOTPResponse
    {
        public String status;
        public String message;
        public String errorCode;
        /// <summary>
        /// Fields start as empty strings, so any field not set afterwards reads as empty rather
        /// than null.
        /// </summary>
        public GetEmailOTPResponse()
        {
            status = String.Empty;
            message = String.Empty;
            errorCode = String.Empty;
        }
    }
}
