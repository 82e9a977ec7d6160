/*
 * Carries an HTTP status code together with an optional text message.
 */
using System.Net;

namespace Yue3.Model.JalsaDex.Response
{
    public class BaseResponse
    {
        public HttpStatusCode Code { get; set; }

        public string? Message { get; set; }
    }
}
