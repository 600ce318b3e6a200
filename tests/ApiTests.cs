/*
 * Drives the game's server client against a local HttpListener that stands in as its server. Each
 * test installs m_reply, calls an api service and runs frames until a callback fires. The
 * constructor resets the host and the session cookie, points API_URL at a free local URL and
 * starts a background thread. That thread answers each request with m_reply's body and logs the
 * Cookie header the request carried, so a test can check what the client sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The game's server client: services on the Api component, run by the frame loop.</summary>
public class ApiTests : IDisposable
{
    readonly HttpListener m_listener = new HttpListener();
    readonly List<string> m_cookies = new List<string>();
    Func<HttpListenerContext, string> m_reply;

    public ApiTests()
    {
        Host.Reset();
        api.Session.ClearSessionCookie();
        api.Constants.API_URL = GameServerProcess.FreeUrl();
        m_listener.Prefixes.Add(api.Constants.API_URL);
        m_listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        // The loop ends only when Dispose closes the listener: GetContext then throws, and the
        // empty catch swallows it.
        try
        {
            while (true)
            {
                var ctx = m_listener.GetContext();
                // This is locked because the list fills on this thread while the test thread reads
                // it. A request with no cookie adds null.
                lock (m_cookies) m_cookies.Add(ctx.Request.Headers["Cookie"]);
                var body = m_reply(ctx);
                // When m_reply returns null, the request fails with status 500 and no content,
                // which ErrorStatusGoesToTheErrorHandler relies on.
                if (body == null) ctx.Response.StatusCode = 500;
                else ctx.Response.Close(Encoding.UTF8.GetBytes(body), false);
                ctx.Response.Close();
            }
        }
        catch (Exception) { }
    }

    public void Dispose()
    {
        m_listener.Close();
        Host.Reset();
    }

    [Fact]
    public void LoginReplyReachesHandlerAndItsCookieGoesWithTheNextRequest()
    {
        m_reply = ctx =>
        {
            if (ctx.Request.Url.AbsolutePath == "/api/auth/login")
                ctx.Response.Headers.Add("Set-Cookie", "PLAY_SESSION=abc123; Path=/");
            return "{\"path\":\"" + ctx.Request.Url.AbsolutePath + "\"}";
        };
        var api = ApiWrapper.GetInstance().Api;
        string login = null, events = null;

        api.Auth.Login("{\"authType\":\"gst\"}", r => login = r, e => login = "error " + e);
        Frames.RunUntil(() => login != null);
        api.Account.GetEvents(r => events = r, e => events = "error " + e);
        Frames.RunUntil(() => events != null);

        Assert.Equal("{\"path\":\"/api/auth/login\"}", login);
        Assert.Equal("{\"path\":\"/api/account/events\"}", events);
        // The first request went without a cookie. The second carried only the cookie's name and
        // value, not its Path attribute.
        Assert.Equal(new string[] { null, "PLAY_SESSION=abc123" }, m_cookies.ToArray());
    }

    [Fact]
    public void ErrorStatusGoesToTheErrorHandler()
    {
        m_reply = ctx => null;
        var api = ApiWrapper.GetInstance().Api;
        string reply = null, error = null;

        api.Ping.GetTime(r => reply = r, e => error = e);
        Frames.RunUntil(() => error != null);

        Assert.Null(reply);
        Assert.Contains("(500)", error);
    }
}
