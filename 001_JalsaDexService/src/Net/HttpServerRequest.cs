/*
 * Wraps one HttpListenerContext so server code can read its URL, method, status code and query. A
 * reply is written as a single body, after which the response is closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace JalsaDex.Service.Net
{
    /// <summary>
    /// One request of <see cref="HttpServer"/> and its response; each Respond… method writes the body and ends the response.
    /// </summary>
    internal class HttpServerRequest
    {
        private readonly HttpListenerContext context;

        public HttpServerRequest(HttpListenerContext context)
        {
            this.context = context;
        }

        public Uri? Url => context.Request.Url;

        public string HttpMethod => context.Request.HttpMethod;

        public int StatusCode
        {
            get => context.Response.StatusCode;
            set => context.Response.StatusCode = value;
        }

        public void Abort() => context.Response.Abort();

        public Dictionary<string, string?> GetQuerys()
        {
            var query = context.Request.QueryString;
            // QueryString can hold a null key, and a Dictionary key cannot be null, so that entry
            // is stored under the empty string. Repeated keys arrive already joined, so '?a=1&a=2'
            // gives a: '1,2'.
            return query.AllKeys.ToDictionary(key => key ?? "", key => query[key]);
        }

        /// <summary>
        /// The object-typed overload still serializes body by its runtime type, so the actual
        /// properties are written.
        /// </summary>
        public Task RespondWithJsonBodyAsync(object body) =>
            RespondWithStreamAsync(new MemoryStream(JsonSerializer.SerializeToUtf8Bytes(body)), "application/json");

        public Task RespondWithStringAsync(string body) =>
            RespondWithStreamAsync(new MemoryStream(Encoding.UTF8.GetBytes(body)), "text/plain; charset=utf-8");

        public async Task RespondWithStreamAsync(Stream stream, string contentType)
        {
            context.Response.ContentType = contentType;
            await stream.CopyToAsync(context.Response.OutputStream);
            context.Response.Close();
        }
    }
}
