using System;
using System.Net;
using System.Net.Http;

namespace JalsaDex.Service.Models
{
    /// <summary>
    /// What <see cref="Net.HttpClient"/> returns once the headers are in; <see cref="Data"/> is unread.
    /// </summary>
    public class HttpResponse
    {
        public HttpStatusCode StatusCode { get; set; }

        public string? Message { get; set; }

        public Exception? Exception { get; set; }

        public HttpContent? Data { get; set; }
    }
}
