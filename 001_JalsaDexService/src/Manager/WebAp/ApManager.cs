/*
 * Hosts an HTTP server on port 35446 that answers two-segment "/api/..." paths with a JSON echo of
 * the path segments and query, and relays every other request to proxyUrl. ExecuteAsync must run
 * first: it builds the static service provider and logger that GetServiceProvider and the request
 * handlers share. Requests arrive through AcceptContextAsync, and handler exceptions are logged
 * through HandleException.
 */
using Karambolo.Extensions.Logging.File;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using JalsaDex.Service.Host;
using JalsaDex.Service.Models;
using JalsaDex.Service.Net;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Yue3.Model.JalsaDex.Response;

namespace JalsaDex.Service.Manager.WebAp
{
    internal class ApManager : HttpServer
    {
        /// <summary>
        /// One client per server instance, reused for every proxied request.
        /// </summary>
        private HttpClient proxyClient = new HttpClient();

        /// <summary>
        /// When empty, non-API requests get a fixed text reply instead of being proxied.
        /// </summary>
        private static string proxyUrl = "localhost:5173";

        #region 终态方法
        private static ServiceProvider _serviceProvider;
        private static ILogger<ApManager> logger;
        public ApManager() : base(35446)
        {
        }

        public static ServiceProvider GetServiceProvider()
        {
            // Throws until ExecuteAsync has assigned the provider.
            return _serviceProvider ?? throw new NullReferenceException(nameof(_serviceProvider));
        }

        internal static async Task ExecuteAsync()
        {
            string logFilesDir = System.IO.Path.Combine(AppContext.BaseDirectory, "logs");
            System.IO.Directory.CreateDirectory(logFilesDir);
            _serviceProvider = new ServiceCollection()
                .AddLogging(builder =>
                    builder.AddConsole()
                    .AddDebug()
                    .AddFile(x =>
                    {
                        // The file name takes the date when logging is configured, not when each
                        // entry is written.
                        x.Files = new[] { new LogFileOptions { Path = $"Daemon-WebApp-{DateTimeOffset.Now:yyyy.MM.dd}.log" } };
                        x.MaxFileSize = 8192;
                        x.RootPath = logFilesDir;
                        x.FileAccessMode = LogFileAccessMode.KeepOpenAndAutoFlush;
                        x.FileEncoding = Encoding.UTF8;
                    })
                    .SetMinimumLevel(LogLevel.Trace)
                ).BuildServiceProvider();

            // Stored statically so instance handlers can log; they use null-checks because it is
            // unset before ExecuteAsync runs.
            logger = _serviceProvider.GetRequiredService<ILoggerFactory>().CreateLogger<ApManager>();
            logger.LogDebug(logFilesDir);
            var server = new ApManager();
            await server.StartAsync(System.Threading.CancellationToken.None);
            logger.LogInformation("Service are hosted on http://localhost:{port}", server.Port);

            // Never completes, so the server stays up for the life of the process.
            await Task.Delay(System.Threading.Timeout.Infinite);
        }
        #endregion
        public override async Task AcceptContextAsync(HttpServerRequest request)
        {
            // With no URL there is no path to route, so the connection is dropped.
            if (request.Url == null) { request.Abort(); return; }
            // Empty pieces are removed, so "/api/users/" gives ["api","users"] and takes the JSON
            // branch, while "/api" gives ["api"] and is proxied.
            var segments = request.Url.AbsolutePath.Substring(1).Split('/').Where(x => !string.IsNullOrEmpty(x)).ToArray();
            if (segments.FirstOrDefault() == "api" && segments.Length == 2)
            {
                await request.RespondWithJsonBodyAsync(new
                {
                    Querys = request.GetQuerys(),
                    API = segments
                });
            }
            else
            {
                if (string.IsNullOrEmpty(proxyUrl))
                {
                    await request.RespondWithStringAsync("vue-router support");
                }
                else
                {
                    // The original method, path and query are forwarded unchanged to the proxy
                    // host.
                    var response = await proxyClient.SendStreamAsync<object>(request.HttpMethod, "http://" + proxyUrl + request.Url.PathAndQuery);
                    logger?.LogDebug("Request: ({method}) {url} |--| Response: ({code}) {message}",
                        request.HttpMethod.ToUpper(), "http://" + proxyUrl + request.Url.PathAndQuery,
                        response.StatusCode, response.Message);
                    // Without a 200 status and a content type, the body is not relayed as a
                    // stream. The status code is copied and a JSON error is sent, its message
                    // taken from the response message, then the exception message, then a note
                    // when there was no response.
                    if (response.StatusCode != System.Net.HttpStatusCode.OK || response.Data?.Headers?.ContentType == null)
                    {
                        request.StatusCode = (int)response.StatusCode;
                        await request.RespondWithJsonBodyAsync(new BaseResponse
                        {
                            Code = response.StatusCode,
                            Message = response.Message ?? response.Exception?.Message ??
                            (response.Data == null ? "Response is null" : null)
                        });
                        return;
                    }
                    // Disposing the stream after the relay completes releases the upstream body.
                    using (var stream = await response.Data.ReadAsStreamAsync())
                    {
                        await request.RespondWithStreamAsync(stream, response.Data.Headers.ContentType.ToString());
                    }
                }
            }
            
        }

        /// <summary>
        /// Exceptions are only logged, not turned into a response here.
        /// </summary>
        public override void HandleException(Exception ex)
        {
            logger?.LogError(ex, "Handle exception");
        }
    }
}
