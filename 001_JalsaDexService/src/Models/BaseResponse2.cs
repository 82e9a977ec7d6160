using System.Net;

namespace Yue3.Model.JalsaDex.Response
{
    public class BaseResponse2
    {
        public HttpStatusCode Code { get; set; }

        public string? Message { get; set; }
    }
}
