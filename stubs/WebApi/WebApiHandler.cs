// Replacement for WebApi, the maker's client library for its archive web service, which can't be
// had here: the types and members that WebApiWrapper calls. Each WebApiHandler call sends one HTTP
// request for that call and its arguments to the server in ApiData, with ApiData's user and
// password, and fills the Response from what came back; a transport failure is an error of its own.
// stubs/ArchiveServer answers these calls.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using WebApi.Base;

namespace WebApi
{
    /// <summary>Where the service is, and who calls it.</summary>
    public class ApiData
    {
        public ApiData(string url, string user, string password)
        {
            Url = url;
            User = user;
            Password = password;
            Timeout = 100000;
        }

        public string Url { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        /// <summary>Milliseconds a request may take before it fails with a timeout.</summary>
        public int Timeout { get; set; }
    }

    public class WebApiHandler
    {
        private readonly ApiData _apiData;
        private readonly Logger _logger;

        public WebApiHandler(ApiData apiData, Logger logger)
        {
            _apiData = apiData;
            _logger = logger;
        }

        public Login.LoginResponse Login() { return Call<Login.LoginResponse>("POST", "login"); }

        public Logout.LogoutResponse Logout() { return Call<Logout.LogoutResponse>("POST", "logout"); }

        public AddMailBlackWhiteListEntry.AddMailBlackWhiteListEntryResponse AddMailBlackWhiteListEntry(string address, AddMailBlackWhiteListEntry.BlackWhiteListType type, AddMailBlackWhiteListEntry.OptionalParams opts)
        {
            return Call<AddMailBlackWhiteListEntry.AddMailBlackWhiteListEntryResponse>("POST", "blackwhitelist/" + type + "?address=" + Uri.EscapeDataString(address));
        }

        public GetUserRights.GetUserRightsResponse GetRights() { return Call<GetUserRights.GetUserRightsResponse>("GET", "rights"); }

        public Archive.Years.GetYearsResponse GetYears() { return Call<Archive.Years.GetYearsResponse>("GET", "archive/years"); }

        public Archive.Search.SearchListResponse Search(int year, Archive.Search.OptionalParams opts)
        {
            return Call<Archive.Search.SearchListResponse>("GET", "archive/" + year + "/search");
        }

        public Archive.GetMail.GetMailResponse GetMail(string mailId, int year) { return Call<Archive.GetMail.GetMailResponse>("GET", MailPath(mailId, year)); }

        public Archive.GetMailPlain.GetMailPlainResponse GetMailPlain(string mailId, int year) { return Call<Archive.GetMailPlain.GetMailPlainResponse>("GET", MailPath(mailId, year) + "/plain"); }

        public Archive.GetBody.GetBodyResponse GetBody(string mailId, int year) { return Call<Archive.GetBody.GetBodyResponse>("GET", MailPath(mailId, year) + "/body"); }

        public Archive.Attachment.GetAttachmentResponse GetAttachment(string mailId, string name, int year)
        {
            return Call<Archive.Attachment.GetAttachmentResponse>("GET", MailPath(mailId, year) + "/attachment?name=" + Uri.EscapeDataString(name));
        }

        public Archive.SetPrivate.SetPrivateResponse SetPrivate(string mailId) { return Call<Archive.SetPrivate.SetPrivateResponse>("POST", "archive/private/" + Uri.EscapeDataString(mailId)); }

        public ReleaseSpamReport.ReleaseSpamReportResponse ReleaseSpamReport() { return Call<ReleaseSpamReport.ReleaseSpamReportResponse>("POST", "spamreport"); }

        public GetEnabledProducts.GetEnabledProductsResponse GetEnabledProducts() { return Call<GetEnabledProducts.GetEnabledProductsResponse>("GET", "products"); }

        public Internal.GetEmailClientAddinSettings.GetEmailClientAddinSettingsResponse GetEmailClientAddinSettings()
        {
            return Call<Internal.GetEmailClientAddinSettings.GetEmailClientAddinSettingsResponse>("GET", "internal/addinsettings");
        }

        private static string MailPath(string mailId, int year)
        {
            return "archive/" + year + "/" + Uri.EscapeDataString(mailId);
        }

        private T Call<T>(string method, string path) where T : Response, new()
        {
            var result = new T();
            var request = (HttpWebRequest)WebRequest.Create(_apiData.Url.TrimEnd('/') + "/" + path);
            request.Method = method;
            request.Timeout = _apiData.Timeout;
            request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_apiData.User + ":" + _apiData.Password));
            if (method == "POST")
                request.ContentLength = 0;

            try
            {
                using (var answer = (HttpWebResponse)request.GetResponse())
                    result.response = Read(answer);
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                using (var answer = (HttpWebResponse)ex.Response)
                    result.response = Read(answer);
            }
            catch (WebException ex)
            {
                _logger?.Warn(ex, "{0} {1} failed", method, path);
                // No answer came: the failure itself is the error, its message the data.
                result.response = new HttpResult { Status = ex.Status, Encoding = Encoding.UTF8, Data = Encoding.UTF8.GetBytes(ex.Message) };
                result.error = new Error { code = (int)ex.Status, message = ex.Message };
                return result;
            }

            try
            {
                var body = JObject.Parse(result.response.ToString());
                result.error = body["error"]?.ToObject<Error>();
                result.status = body["status"]?.ToObject<Status>() ?? result.status;
            }
            catch (JsonException)
            {
                // Not an answer of the service: error stays null.
            }
            return result;
        }

        private static HttpResult Read(HttpWebResponse answer)
        {
            var data = new MemoryStream();
            using (var stream = answer.GetResponseStream())
                stream.CopyTo(data);
            Encoding encoding;
            try
            {
                encoding = string.IsNullOrEmpty(answer.CharacterSet) ? Encoding.UTF8 : Encoding.GetEncoding(answer.CharacterSet);
            }
            catch (ArgumentException)
            {
                encoding = Encoding.UTF8;
            }
            return new HttpResult { Status = WebExceptionStatus.Success, StatusCode = answer.StatusCode, Data = data.ToArray(), Encoding = encoding };
        }
    }
}

namespace WebApi.Base
{
    /// <summary>What came back over HTTP: on a transport failure, its status and message.</summary>
    public class HttpResult
    {
        public WebExceptionStatus Status { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public byte[] Data { get; set; }
        public Encoding Encoding { get; set; }

        public override string ToString()
        {
            return Encoding.GetString(Data);
        }
    }

    public class Error
    {
        public int code;
        public string message;
    }

    public class Status
    {
        public int code;
        public string message;
    }

    /// <summary>A call's outcome: the HTTP result, and error and status from the answer's JSON body.</summary>
    public class Response
    {
        public HttpResult response;
        public Error error;
        public Status status = new Status();
    }
}

namespace WebApi.Login { public class LoginResponse : Base.Response { } }

namespace WebApi.Logout { public class LogoutResponse : Base.Response { } }

namespace WebApi.AddMailBlackWhiteListEntry
{
    public enum BlackWhiteListType { Black, White }

    public class OptionalParams { }

    public class AddMailBlackWhiteListEntryResponse : Base.Response { }
}

namespace WebApi.GetUserRights { public class GetUserRightsResponse : Base.Response { } }

namespace WebApi.Archive.Years { public class GetYearsResponse : Base.Response { } }

namespace WebApi.Archive.Search
{
    public class OptionalParams { }

    public class SearchListResponse : Base.Response { }
}

namespace WebApi.Archive.GetMail { public class GetMailResponse : Base.Response { } }

namespace WebApi.Archive.GetMailPlain { public class GetMailPlainResponse : Base.Response { } }

namespace WebApi.Archive.GetBody { public class GetBodyResponse : Base.Response { } }

namespace WebApi.Archive.Attachment { public class GetAttachmentResponse : Base.Response { } }

namespace WebApi.Archive.SetPrivate { public class SetPrivateResponse : Base.Response { } }

namespace WebApi.ReleaseSpamReport { public class ReleaseSpamReportResponse : Base.Response { } }

namespace WebApi.GetEnabledProducts { public class GetEnabledProductsResponse : Base.Response { } }

namespace WebApi.Internal.GetEmailClientAddinSettings { public class GetEmailClientAddinSettingsResponse : Base.Response { } }
