using JalsaDex.Service.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace JalsaDex.Service.Net
{
    internal class HttpClient
    {
        private readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();

        /// <summary>
        /// Sends the request, with <paramref name="body"/> as JSON when given, and returns once the headers are in.
        /// A request that fails comes back as 502 Bad Gateway with its exception.
        /// </summary>
        public async Task<HttpResponse> SendStreamAsync<T>(string method, string url, T? body = default)
        {
            using var message = new HttpRequestMessage(new HttpMethod(method), url);
            if (body != null) message.Content = JsonContent.Create(body);
            try
            {
                var response = await client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead);
                return new HttpResponse { StatusCode = response.StatusCode, Message = response.ReasonPhrase, Data = response.Content };
            }
            catch (Exception ex)
            {
                return new HttpResponse { StatusCode = HttpStatusCode.BadGateway, Exception = ex };
            }
        }
    }
}
