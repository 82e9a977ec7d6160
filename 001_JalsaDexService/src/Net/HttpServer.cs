/*
 * Serves HTTP on one localhost port for a subclass. StartAsync starts an HttpListener, and a
 * background loop wraps every accepted context in an HttpServerRequest and hands it to
 * AcceptContextAsync. If that call throws, the response is aborted and the exception goes to
 * HandleException, which ignores it unless overridden. Cancelling the token passed to StartAsync
 * stops the listener.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace JalsaDex.Service.Net
{
    internal abstract class HttpServer
    {
        private readonly HttpListener listener = new HttpListener();

        protected HttpServer(int port)
        {
            Port = port;
            listener.Prefixes.Add($"http://localhost:{port}/");
        }

        public int Port { get; }

        /// <summary>
        /// Starts listening and returns; requests are then served in the background until the token is cancelled.
        /// </summary>
        public Task StartAsync(CancellationToken cancellationToken)
        {
            listener.Start();
            cancellationToken.Register(listener.Stop);
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    // This call is not awaited, so a slow request never holds up accepting the
                    // next one.
                    _ = ServeAsync(new HttpServerRequest(await listener.GetContextAsync()));
                }
            });
            return Task.CompletedTask;
        }

        private async Task ServeAsync(HttpServerRequest request)
        {
            try
            {
                await AcceptContextAsync(request);
            }
            catch (Exception ex)
            {
                request.Abort();
                HandleException(ex);
            }
        }

        public abstract Task AcceptContextAsync(HttpServerRequest request);

        public virtual void HandleException(Exception ex)
        {
        }
    }
}
