/*
 * Runs end-to-end checks against the live service. One static task starts it for the whole class,
 * and an HttpClient calls it over HTTP. Each front-end test opens its own listener, which answers
 * exactly one request. Together the tests pin down routing: the API answers a two-segment path
 * under /api, the front end serves every other path, and front-end failures return as JSON.
 */
using System.Net;
using System.Text.Json;
using JalsaDex.Service.Manager.WebAp;
using Xunit;

namespace JalsaDex.Service.Tests;

/// <summary>
/// Starts the service as Main does and calls it on localhost:35446; a listener on localhost:5173 stands in for the front end.
/// </summary>
public class ApManagerTests
{
    /// <summary>
    /// The static initializer starts the service once, and every test in the class shares it.
    /// </summary>
    private static readonly Task Service = ApManager.ExecuteAsync();
    private static readonly HttpClient Client = new() { BaseAddress = new Uri("http://localhost:35446") };

    /// <summary>
    /// Answers exactly one request with the given status, content type and body. It then returns
    /// that request as 'METHOD /path?query', for example 'DELETE /index.html?x=1', to compare with
    /// what the client sent.
    /// </summary>
    private static async Task<string> ServeOnceAsync(HttpListener frontEnd, int status, string? contentType, string body)
    {
        var context = await frontEnd.GetContextAsync();
        context.Response.StatusCode = status;
        context.Response.ContentType = contentType;
        await context.Response.OutputStream.WriteAsync(System.Text.Encoding.UTF8.GetBytes(body));
        context.Response.Close();
        return context.Request.HttpMethod + " " + context.Request.Url!.PathAndQuery;
    }

    private static HttpListener StartFrontEnd()
    {
        var frontEnd = new HttpListener();
        frontEnd.Prefixes.Add("http://localhost:5173/");
        frontEnd.Start();
        return frontEnd;
    }

    [Fact]
    public async Task Start_LogsWhereItIsHostedToTheDailyFile()
    {
        Assert.False(Service.IsCompleted);
        Assert.NotNull(ApManager.GetServiceProvider());
        var log = Path.Combine(AppContext.BaseDirectory, "logs", $"Daemon-WebApp-{DateTimeOffset.Now:yyyy.MM.dd}.log");
        const string hosted = "Service are hosted on http://localhost:35446";
        // Polls up to 50 times at 100 ms, giving the log about 5 seconds to appear and contain the
        // line.
        for (var i = 0; i < 50 && !(File.Exists(log) && File.ReadAllText(log).Contains(hosted)); i++)
            await Task.Delay(100);
        Assert.Contains(hosted, File.ReadAllText(log));
    }

    [Fact]
    public async Task Api_AnswersItsQueryAndSegments()
    {
        using var response = await Client.GetAsync("/api/users?a=1&b=2");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal("application/json", response.Content.Headers.ContentType?.MediaType);
        Assert.Equal("""{"Querys":{"a":"1","b":"2"},"API":["api","users"]}""", await response.Content.ReadAsStringAsync());
    }

    /// <summary>
    /// '/api' alone and '/api/a/b' are forwarded, so only a path of exactly two segments with 'api'
    /// first reaches the API, as '/api/users' does.
    /// </summary>
    [Theory]
    [InlineData("GET", "/")]
    [InlineData("DELETE", "/index.html?x=1")]
    [InlineData("GET", "/api")]
    [InlineData("GET", "/api/a/b")]
    public async Task OtherPaths_AreServedByTheFrontEnd(string method, string path)
    {
        using var frontEnd = StartFrontEnd();
        var seen = ServeOnceAsync(frontEnd, 200, "text/html", "<p>page</p>");

        using var response = await Client.SendAsync(new HttpRequestMessage(new HttpMethod(method), path));

        Assert.Equal(method + " " + path, await seen.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal("text/html", response.Content.Headers.ContentType?.ToString());
        Assert.Equal("<p>page</p>", await response.Content.ReadAsStringAsync());
    }

    /// <summary>
    /// In both rows the front end sends an empty body: once a 404, and once a 200 with no content
    /// type. Each is expected back with the same status and a JSON body holding its code and reason
    /// phrase.
    /// </summary>
    [Theory]
    [InlineData(404, "text/html", """{"Code":404,"Message":"Not Found"}""")]
    [InlineData(200, null, """{"Code":200,"Message":"OK"}""")]
    public async Task FrontEndErrors_ComeBackAsJsonWithTheirStatus(int status, string? contentType, string expected)
    {
        using var frontEnd = StartFrontEnd();
        var seen = ServeOnceAsync(frontEnd, status, contentType, "");

        using var response = await Client.GetAsync("/index.html");

        await seen.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal(status, (int)response.StatusCode);
        Assert.Equal(expected, await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task NoFrontEnd_AnswersTheErrorAndGoesOnServing()
    {
        // Nothing listens on 5173 here, so forwarding fails. The service answers 502 with a
        // message naming the port, and the next API call shows that it still serves.
        using var response = await Client.GetAsync("/index.html");

        Assert.Equal(HttpStatusCode.BadGateway, response.StatusCode);
        var body = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
        Assert.Equal(502, body.GetProperty("Code").GetInt32());
        Assert.Contains("5173", body.GetProperty("Message").GetString());
        Assert.Equal(HttpStatusCode.OK, (await Client.GetAsync("/api/next")).StatusCode);
    }
}
