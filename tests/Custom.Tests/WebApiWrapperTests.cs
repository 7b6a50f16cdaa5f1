/*
 * Drives the static WebApiWrapper against local HTTP servers and checks its booleans, error texts,
 * request counts and LastStatusCode. One test starts a separate ArchiveServer.exe process over a
 * temporary folder of mail files and runs login, years, mail and logout. The other tests use
 * ScriptedServer, an in-process HttpListener that replays given status and body pairs. Every test
 * calls WebApiWrapper.Init, either directly or through the ScriptedServer constructor, before any
 * Do call. This order matters because the wrapper keeps its ApiHandler and LastStatusCode as
 * shared static state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Custom.Controls.Helper;
using WebApi;
using WebApi.AddMailBlackWhiteListEntry;
using WebApi.Archive.GetMail;
using WebApi.Archive.Years;
using WebApi.Login;
using Xunit;

namespace Custom.Tests
{
    /// <summary>WebApiWrapper is static, so these run one after another in this class.</summary>
    public class WebApiWrapperTests
    {
        /// <summary>
        /// JSON with status and error code 0. In the black/white list test this body stays the same
        /// for every answer, so only the HTTP status (200 or 404) decides each outcome.
        /// </summary>
        private const string Ok = "{\"status\":{\"code\":0},\"error\":{\"code\":0}}";
        /// <summary>
        /// Expected error text for 400, 401 and 403 answers, and for a login with the wrong
        /// password.
        /// </summary>
        private const string Forbidden = "Du hast nicht die nötigen Rechte. Bitte melde Dich als Benutzer an.";
        /// <summary>
        /// Expected error text for a 404 answer, which is also what a mail id missing from the
        /// archive gives.
        /// </summary>
        private const string NotFound = "Abfrage liefert keinen Treffer.";

        [Fact]
        public void CallsTheArchiveServerStandIn()
        {
            // A new GUID-named temporary folder keeps runs apart. The finally block deletes it
            // recursively.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            Directory.CreateDirectory(Path.Combine(folder, "2023"));
            Directory.CreateDirectory(Path.Combine(folder, "2024"));
            // Only 2024 holds a mail, yet the years call must list both folders. The mail is later
            // fetched as "m1", its file name without .eml.
            File.WriteAllText(Path.Combine(folder, "2024", "m1.eml"), "From: alice@example.com\r\nSubject: Report\r\n\r\nHello\r\n");
            int port = FreePort();
            // The process gets the port, user, password and folder as arguments. Standard output
            // is redirected so the test can wait for the ready line.
            var server = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} user secret \"{2}\"", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ArchiveServer.exe"), port, folder))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            try
            {
                // Blocks until the first output line, which must start with "Listening", before
                // any request is sent.
                Assert.StartsWith("Listening", server.StandardOutput.ReadLine());
                string url = "http://127.0.0.1:" + port + "/";
                WebApiWrapper.Init(new ApiData(url, "user", "secret"), null);

                LoginResponse login;
                GetYearsResponse years;
                GetMailResponse mail;
                string errorText;
                // The first argument, 3, is the retry limit used throughout these tests.
                Assert.True(WebApiWrapper.DoLogin(3, out login, out errorText));
                Assert.True(WebApiWrapper.DoGetYears(3, out years, out errorText));
                Assert.Contains("[\"2023\",\"2024\"]", years.response.ToString());
                Assert.True(WebApiWrapper.DoGetMail("m1", 2024, 3, out mail, out errorText));
                Assert.Contains("Subject: Report", mail.response.ToString());
                // No m2 file exists in 2024, so the call fails with the not-found text.
                Assert.False(WebApiWrapper.DoGetMail("m2", 2024, 3, out mail, out errorText));
                Assert.Equal(NotFound, errorText);
                Assert.True(WebApiWrapper.DoLogout(3, out errorText));

                // Re-initialising with a wrong password makes login fail with the Forbidden text
                // and records 401 as LastStatusCode.
                WebApiWrapper.Init(new ApiData(url, "user", "wrong"), null);
                Assert.False(WebApiWrapper.DoLogin(3, out login, out errorText));
                Assert.Equal(Forbidden, errorText);
                Assert.Equal(HttpStatusCode.Unauthorized, WebApiWrapper.LastStatusCode);
            }
            finally
            {
                // Runs in finally so the child process and folder are removed even when an
                // assertion fails.
                server.Kill();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FailsAtOnceWhenNotInitialized()
        {
            // With ApiHandler cleared, DoLogin fails before any request and leaves the response
            // null.
            WebApiWrapper.ApiHandler = null;
            LoginResponse resp;
            string errorText;
            Assert.False(WebApiWrapper.DoLogin(3, out resp, out errorText));
            Assert.Null(resp);
            Assert.Equal("WebApiWrapper not correctly initialized", errorText);
        }

        /// <summary>
        /// Each row gives the HTTP status, the expected error text and the requests the server sees
        /// with a limit of 3. Only 408 is retried, reaching all 3. The statuses 400, 401 and 403
        /// share one text, and 500 yields the literal text "'{0}'".
        /// </summary>
        [Theory]
        [InlineData(400, Forbidden, 1)]
        [InlineData(401, Forbidden, 1)]
        [InlineData(403, Forbidden, 1)]
        [InlineData(404, NotFound, 1)]
        [InlineData(408, "Zeitüberschreitung der Abfrage. Versuche es erneut", 3)]
        [InlineData(500, "'{0}'", 1)]
        public void HttpOutcomesGiveTheirTextsAndRetries(int code, string text, int requests)
        {
            // The body repeats the HTTP status as error.code, with status.code 1.
            using (var server = new ScriptedServer(Tuple.Create(code, "{\"status\":{\"code\":1},\"error\":{\"code\":" + code + "}}")))
            {
                LoginResponse resp;
                string errorText;
                Assert.False(WebApiWrapper.DoLogin(3, out resp, out errorText));
                Assert.Equal(text, errorText);
                Assert.Equal(requests, server.Requests);
                Assert.Equal((HttpStatusCode)code, WebApiWrapper.LastStatusCode);
            }
        }

        [Fact]
        public void AnotherServiceStatusGivesTheAnswersText()
        {
            // With status.code 7 instead of 1, the error text is the whole answer body, and only
            // one request is made.
            const string body = "{\"status\":{\"code\":7},\"error\":{\"code\":500}}";
            using (var server = new ScriptedServer(Tuple.Create(500, body)))
            {
                LoginResponse resp;
                string errorText;
                Assert.False(WebApiWrapper.DoLogin(3, out resp, out errorText));
                Assert.Equal(body, errorText);
                Assert.Equal(1, server.Requests);
            }
        }

        [Fact]
        public void AnAnswerWithoutAnErrorObjectIsRetriedWithEmptyText()
        {
            // A 200 answer whose body is not JSON has no error object. It gives an empty text and
            // uses all 3 attempts.
            using (var server = new ScriptedServer(Tuple.Create(200, "not json")))
            {
                LoginResponse resp;
                string errorText;
                Assert.False(WebApiWrapper.DoLogin(3, out resp, out errorText));
                Assert.Equal(string.Empty, errorText);
                Assert.Equal(3, server.Requests);
            }
        }

        [Fact]
        public void ATransportTimeoutIsRetried()
        {
            // Status 0: the server takes the request and never answers.
            using (var server = new ScriptedServer(Tuple.Create(0, "")))
            {
                // Re-initialising with a 300 ms Timeout makes each unanswered request end quickly.
                // A retry limit of 2 then gives exactly 2 requests.
                WebApiWrapper.Init(new ApiData(server.Url, "user", "secret") { Timeout = 300 }, null);
                LoginResponse resp;
                string errorText;
                Assert.False(WebApiWrapper.DoLogin(2, out resp, out errorText));
                // On a transport timeout the response carries WebExceptionStatus.Timeout, and
                // errorText is the UTF-8 decoding of its Data.
                Assert.Equal(WebExceptionStatus.Timeout, resp.response.Status);
                Assert.Equal(Encoding.UTF8.GetString(resp.response.Data), errorText);
                Assert.Equal(2, server.Requests);
            }
        }

        [Fact]
        public void BlackWhiteListStopsAtTheFirstFailingAddress()
        {
            // The first request gets 200 and every later one gets 404.
            using (var server = new ScriptedServer(Tuple.Create(200, Ok), Tuple.Create(404, Ok)))
            {
                List<AddMailBlackWhiteListEntryResponse> added;
                string errorText;
                // The call still returns true after b fails. One entry is added, the text is the
                // not-found message plus a newline, and c is never sent, giving 2 requests.
                Assert.True(WebApiWrapper.DoBlackWhiteList(new List<string> { "a@example.com", "b@example.com", "c@example.com" }, BlackWhiteListType.White, 3, out added, out errorText));
                Assert.Single(added);
                Assert.Equal(NotFound + Environment.NewLine, errorText);
                Assert.Equal(2, server.Requests);
            }
            using (new ScriptedServer(Tuple.Create(404, Ok)))
            {
                List<AddMailBlackWhiteListEntryResponse> added;
                string errorText;
                // When the first and only address fails, the call returns false.
                Assert.False(WebApiWrapper.DoBlackWhiteList(new List<string> { "a@example.com" }, BlackWhiteListType.Black, 3, out added, out errorText));
            }
        }

        /// <summary>
        /// Binding port 0 lets the system choose a free loopback port, which is read and then
        /// released for the real server.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Answers each request with the next (status, body) given, the last one again and again,
        /// and points WebApiWrapper at itself.
        /// </summary>
        private sealed class ScriptedServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private int _requests;

            /// <summary>
            /// Picks a port, starts listening, points WebApiWrapper at this URL, then serves
            /// requests on a background task until Dispose.
            /// </summary>
            public ScriptedServer(params Tuple<int, string>[] answers)
            {
                Url = "http://127.0.0.1:" + FreePort() + "/";
                _listener.Prefixes.Add(Url);
                _listener.Start();
                WebApiWrapper.Init(new ApiData(Url, "user", "secret"), null);
                Task.Run(() =>
                {
                    while (_listener.IsListening)
                    {
                        HttpListenerContext context;
                        try
                        {
                            // GetContext blocks. Once Dispose closes the listener it throws, and
                            // the loop ends.
                            context = _listener.GetContext();
                        }
                        catch (Exception)
                        {
                            return;
                        }
                        // The index is clamped to the last answer. With (200, 404), request 0 gets
                        // 200 and requests 1, 2 and later get 404.
                        var answer = answers[Math.Min(_requests, answers.Length - 1)];
                        // Interlocked is used because the test thread reads Requests while this
                        // task increments it.
                        Interlocked.Increment(ref _requests);
                        // Status 0 writes and closes nothing, so the client waits until its own
                        // timeout.
                        if (answer.Item1 == 0)
                            continue;
                        var body = Encoding.UTF8.GetBytes(answer.Item2);
                        context.Response.StatusCode = answer.Item1;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });
            }

            public string Url { get; }

            public int Requests => _requests;

            public void Dispose()
            {
                // Closing stops the listener and unblocks GetContext, which ends the serving loop.
                _listener.Close();
            }
        }
    }
}
