/*
 * Wraps one shared WebApiHandler behind static methods that make each web API call with retries
 * and report the outcome as a bool, a typed response and an error text. Init must run first; until
 * then every call fails with an initialization error and no request is sent. Each public Do method
 * packs its arguments into an object array and hands a call type to doApiCall. doApiCall picks the
 * handler method, repeats it up to maxTries times while IsValidResponse allows a retry, and
 * records the final HTTP status in LastStatusCode. The Do method then casts the general Response
 * to the type expected for that call.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using WebApi;
using WebApi.Base;
using WebApi.Login;
using WebApi.Logout;
using WebApi.AddMailBlackWhiteListEntry;
using WebApi.GetUserRights;
using WebApi.Archive;
using WebApi.Archive.Years;
using WebApi.Archive.Search;
using WebApi.Archive.GetMail;
using WebApi.Archive.SetPrivate;
using WebApi.Archive.GetMailPlain;
using WebApi.ReleaseSpamReport;
using WebApi.GetEnabledProducts;
using WebApi.Archive.GetBody;
using WebApi.Archive.Attachment;
using WebApi.Internal.GetEmailClientAddinSettings;
using Custom.Utils;
using NLog;

namespace Custom.Controls.Helper
{
    public static class WebApiWrapper
    {
        /// <summary>
        /// Handler shared by all calls; read and written only through ApiHandler so that access is
        /// under m_ApiLock.
        /// </summary>
        private static WebApiHandler m_ApiHandler;
        private static readonly object m_ApiLock;
        private static readonly object m_CallLock;

        static WebApiWrapper()
        {
            m_ApiLock = new object();
            m_CallLock = new object();

            // Starts with no handler, so calls made before Init fail in doApiCall, and with OK as
            // the last status until a call returns a response.
            ApiHandler = null;
            LastStatusCode = HttpStatusCode.OK;
        }

        public static WebApiHandler ApiHandler
        {
            get
            {
                lock (m_ApiLock)
                {
                    return m_ApiHandler;
                }
            }
            set
            {
                lock (m_ApiLock)
                {
                    m_ApiHandler = value;
                }
            }
        }

        /// <summary>
        /// Holds the status of whichever call finished last. It is not updated when the handler is
        /// missing, the call type is unknown or the handler gave no response.
        /// </summary>
        public static HttpStatusCode LastStatusCode { get; set; }


        public static void Init(ApiData apiData, Logger logger)
        {
            ApiHandler = new WebApiHandler(apiData, logger);
        }

        #region Accounts
        /// <summary>
        /// Returns whether the login response was valid. resp is the response cast to
        /// LoginResponse, which is null when doApiCall returned no response or one of another type.
        /// errorText is empty on success.
        /// </summary>
        public static bool DoLogin(int maxTries, out LoginResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;
            ret = doApiCall(ApiCallType.Login, maxTries, out tmpResp, out errorText);
            resp = tmpResp as LoginResponse;
            return ret;
        }

        public static bool DoLogout(int maxTries, out string errorText)
        {
            Response tmpResp = null;
            bool ret = doApiCall(ApiCallType.Logout, maxTries, out tmpResp, out errorText);
            return ret;
        }
        #endregion

        #region BlackWhiteList
        /// <summary>
        /// Adds the addresses one at a time in list order and stops at the first failed entry, so
        /// later addresses are never sent. Returns true if at least one entry succeeded, even when
        /// a later one failed; errorText then holds the failing call's text. Example: for three
        /// addresses where the second fails, lstResp holds one response, the third is skipped and
        /// the result is true. An empty list returns false with an empty errorText.
        /// </summary>
        public static bool DoBlackWhiteList(List<string> addresses, global::WebApi.AddMailBlackWhiteListEntry.BlackWhiteListType type, int maxTries, out List<AddMailBlackWhiteListEntryResponse> lstResp, out string errorText)
        {
            lstResp = new List<AddMailBlackWhiteListEntryResponse>();
            StringBuilder errorBuilder = new StringBuilder();
            bool ret = false;
            Response tmpResp = null;
            foreach (string address in addresses)
            {
                // The trailing null fills the optional parameters slot that doApiCall reads as the
                // third argument for this call type.
                ret = doApiCall(ApiCallType.AddMailBlackWhiteListEntry, maxTries, out tmpResp, out errorText, address, type, null);
                if (ret)
                    lstResp.Add(tmpResp as AddMailBlackWhiteListEntryResponse);
                else
                {
                    errorBuilder.AppendLine(errorText);
                    break;
                }
            }

            // Overwrites the errorText from the last call with the collected text, which is empty
            // when every address succeeded.
            errorText = errorBuilder.ToString();
            return lstResp.Count > 0;
        }

        /// <summary>
        /// Single address variant: one entry, no optional parameters, with the result of that call
        /// returned directly.
        /// </summary>
        public static bool DoBlackWhiteList(string address, global::WebApi.AddMailBlackWhiteListEntry.BlackWhiteListType type, int maxTries, out AddMailBlackWhiteListEntryResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;
            ret = doApiCall(ApiCallType.AddMailBlackWhiteListEntry, maxTries, out tmpResp, out errorText, address, type, null);
            resp = tmpResp as AddMailBlackWhiteListEntryResponse;
            return ret;
        }

        public static bool DoGetUserRights(int maxTries, out GetUserRightsResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;
            ret = doApiCall(ApiCallType.GetRights, maxTries, out tmpResp, out errorText);
            resp = tmpResp as GetUserRightsResponse;
            return ret;
        }
        #endregion

        #region Archive
        public static bool DoGetYears(int maxTries, out GetYearsResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;
            ret = doApiCall(ApiCallType.GetYears, maxTries, out tmpResp, out errorText);
            resp = tmpResp as GetYearsResponse;
            return ret;
        }

        /// <summary>
        /// year and opts are passed in this order because doApiCall reads args[0] as the year and
        /// args[1] as the options.
        /// </summary>
        public static bool DoSearch(int year, global::WebApi.Archive.Search.OptionalParams opts, int maxTries, out SearchListResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;
            ret = doApiCall(ApiCallType.Search, maxTries, out tmpResp, out errorText, year, opts);
            resp = tmpResp as SearchListResponse;
            return ret;
        }

        /// <summary>
        /// The mail id comes before the year here and in DoGetMailPlain and DoGetBody, matching the
        /// positions doApiCall casts for those types.
        /// </summary>
        public static bool DoGetMail(string mailId, int year, int maxTries, out GetMailResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;
            ret = doApiCall(ApiCallType.GetMail, maxTries, out tmpResp, out errorText, mailId, year);
            resp = tmpResp as GetMailResponse;
            return ret;
        }

        public static bool DoGetMailPlain(string mailId, int year, int maxTries, out GetMailPlainResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;
            ret = doApiCall(ApiCallType.GetMailPlain, maxTries, out tmpResp, out errorText, mailId, year);
            resp = tmpResp as GetMailPlainResponse;
            return ret;
        }

        public static bool DoSpamReportRequest(int maxTries, out ReleaseSpamReportResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;

            ret = doApiCall(ApiCallType.ReleaseSpamReport, maxTries, out tmpResp, out errorText);
            resp = tmpResp as ReleaseSpamReportResponse;
            return ret;
        }

        public static bool DoSetPrivate(int maxTries, string mailId, out SetPrivateResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;

            ret = doApiCall(ApiCallType.SetPrivate, maxTries, out tmpResp, out errorText, mailId);
            resp = tmpResp as SetPrivateResponse;
            return ret;
        }

        public static bool DoGetEnabledProducts(int maxTries, out GetEnabledProductsResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;

            ret = doApiCall(ApiCallType.GetEnabledProducts, maxTries, out tmpResp, out errorText);
            resp = tmpResp as GetEnabledProductsResponse;

            return ret;
        }

        public static bool DoGetBody(string mailId, int year, int maxTries, out GetBodyResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;
            ret = doApiCall(ApiCallType.GetBody, maxTries, out tmpResp, out errorText, mailId, year);
            resp = tmpResp as GetBodyResponse;
            return ret;
        }

        /// <summary>
        /// Arguments are packed as mail id, attachment name, year, the order doApiCall unboxes for
        /// GetAttachment.
        /// </summary>
        public static bool DoGetAttachment(string mailId, string name, int year, int maxTries, out global::WebApi.Archive.Attachment.GetAttachmentResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;
            ret = doApiCall(ApiCallType.GetAttachment, maxTries, out tmpResp, out errorText, mailId, name, year);
            resp = tmpResp as global::WebApi.Archive.Attachment.GetAttachmentResponse;
            return ret;
        }
        #endregion

        #region Internal
        public static bool DoGetEmailClientAddinSettings(int maxTries, out GetEmailClientAddinSettingsResponse resp, out string errorText)
        {
            bool ret = false;
            Response tmpResp = null;
            ret = doApiCall(ApiCallType.GetEmailClientAddinSettings, maxTries, out tmpResp, out errorText);
            resp = tmpResp as GetEmailClientAddinSettingsResponse;
            return ret;
        }
        #endregion

        /// <summary>
        /// Runs one call type through ApiHandler, trying again after each invalid response as long
        /// as IsValidResponse allows a retry and the try count permits. args are read by position
        /// and cast to the types that call needs, so a Do method that passes them in another order
        /// or type makes the cast throw. Example with maxTries 3 and only timeouts: tries 1, 2 and
        /// 3 fail, rcounter reaches 4 and the loop ends, returning false with the last error text.
        /// Because the loop is do-while, a maxTries of 0 or less still makes one call.
        /// </summary>
        private static bool doApiCall(ApiCallType type, int maxTries, out Response response, out string errorText, params object[] args)
        {
            bool ret = false;
            bool bRetry = true;
            int rcounter = 1;
            Response tmpResp = null;
            errorText = string.Empty;

            // Checked once before any request, so an uninitialized wrapper returns false without
            // touching LastStatusCode.
            if (ApiHandler == null)
            {
                errorText = "WebApiWrapper not correctly initialized";
                response = null;
                return ret;
            }

            do
            {
                switch (type)
                {
                    case ApiCallType.Login:
                        tmpResp = ApiHandler.Login();
                        break;
                    case ApiCallType.Logout:
                        tmpResp = ApiHandler.Logout();
                        break;
                    case ApiCallType.Search:
                        tmpResp = ApiHandler.Search((int)args[0], (global::WebApi.Archive.Search.OptionalParams)args[1]);
                        break;
                    case ApiCallType.AddMailBlackWhiteListEntry:
                        tmpResp = ApiHandler.AddMailBlackWhiteListEntry((string)args[0], (global::WebApi.AddMailBlackWhiteListEntry.BlackWhiteListType)args[1], (global::WebApi.AddMailBlackWhiteListEntry.OptionalParams)args[2]);
                        break;
                    case ApiCallType.GetRights:
                        tmpResp = ApiHandler.GetRights();
                        break;
                    case ApiCallType.GetYears:
                        tmpResp = ApiHandler.GetYears();
                        break;
                    case ApiCallType.GetMail:
                        tmpResp = ApiHandler.GetMail((string)args[0], (int)args[1]);
                        break;
                    case ApiCallType.GetMailPlain:
                        tmpResp = ApiHandler.GetMailPlain((string)args[0], (int)args[1]);
                        break;
                    case ApiCallType.ReleaseSpamReport:
                        tmpResp = ApiHandler.ReleaseSpamReport();
                        break;
                    case ApiCallType.GetEnabledProducts:
                        tmpResp = ApiHandler.GetEnabledProducts();
                        break;
                    case ApiCallType.SetPrivate:
                        tmpResp = ApiHandler.SetPrivate((string)args[0]);
                        break;
                    case ApiCallType.GetBody:
                        tmpResp = ApiHandler.GetBody((string)args[0], (int)args[1]);
                        break;
                    case ApiCallType.GetAttachment:
                        tmpResp = ApiHandler.GetAttachment((string)args[0], (string)args[1], (int)args[2]);
                        break;
                    case ApiCallType.GetEmailClientAddinSettings:
                        tmpResp = ApiHandler.GetEmailClientAddinSettings();
                        break;
                    // An unlisted call type returns at once, before any request and without
                    // changing LastStatusCode.
                    default:
                        errorText = @"Invalid ApiCallType: " + type;
                        response = null;
                        return false;
                }

                // errorText is overwritten on each try, so only the last try's text is returned.
                ret = IsValidResponse(tmpResp, out bRetry, out errorText);
                if (!ret)
                    rcounter++;
            } while (!ret && bRetry && rcounter <= maxTries);

            if (tmpResp != null)
                LastStatusCode = tmpResp.response.StatusCode;
            // The response from the last try is handed back even when it was judged invalid, and
            // may be null.
            response = tmpResp;
            return ret;
        }

        #region Helper
        /// <summary>
        /// Decides from a Response whether the call succeeded, whether another try is allowed, and
        /// what error text to show. Anything is checked only when both the response and its error
        /// object are non-null. Otherwise the result is false with retry allowed and empty text, so
        /// doApiCall keeps trying until maxTries is used up.
        /// </summary>
        private static bool IsValidResponse(Response resp, out bool bRetry, out string errorText)
        {
            bool validResp = false;
            bRetry = true;
            errorText = string.Empty;

            if (resp != null && resp.error != null)
            {
                // With a Success transport status the decision rests on the HTTP status code.
                if (resp.response.Status == WebExceptionStatus.Success)
                {
                    switch (resp.response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            validResp = true;
                            bRetry = false;
                            break;
                        // These three share one translated text and end the retries.
                        case HttpStatusCode.Forbidden:
                        case HttpStatusCode.Unauthorized:
                        case HttpStatusCode.BadRequest:
                            errorText = Custom.Controls.Resources.Translation.frmArchive_Http_Forbidden;
                            bRetry = false;
                            break;
                        // A request timeout is the only HTTP status that allows another try.
                        case HttpStatusCode.RequestTimeout:
                            errorText = Custom.Controls.Resources.Translation.frmArchive_Http_Timeout;
                            bRetry = true;
                            break;
                        case HttpStatusCode.NotFound:
                            errorText = Custom.Controls.Resources.Translation.frmArchive_Http_NotFound;
                            bRetry = false;
                            break;
                        default:
                            {
                                // For any other status the API's own status code picks the text: 1
                                // gives a generic translated message, and any other value gives
                                // the response's string form; neither is retried.
                                switch (resp.status.code)
                                {
                                    case 1:
                                        errorText = Custom.Controls.Resources.Translation.frmArchive_Http_OtherError;
                                        bRetry = false;
                                        break;
                                    default:
                                        errorText = resp.response.ToString();
                                        bRetry = false;
                                        break;
                                }
                                break;
                            }
                    }
                }
                else
                {
                    // When the request itself did not succeed, only a transport timeout allows
                    // another try. The error text is the response data decoded with the response's
                    // encoding.
                    bRetry = resp.response.Status == WebExceptionStatus.Timeout;
                    errorText = resp.response.Encoding.GetString(resp.response.Data);
                }
            }

            return validResp;
        }
        #endregion Helper
    }
}
