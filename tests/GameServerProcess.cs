using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>The game server stand-in, started on a free loopback port; closing its input stops it.</summary>
sealed class GameServerProcess : IDisposable
{
    readonly Process m_process;
    readonly List<string> m_lines = new List<string>();

    /// <param name="stateFile">Where the stand-in writes its accounts after each request (none by default).</param>
    /// <param name="url">Its address (a free port by default).</param>
    public GameServerProcess(string stateFile = null, string url = null)
    {
        Url = url ?? FreeUrl();
        var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameServer.exe");
        m_process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Url + (stateFile == null ? "" : " \"" + stateFile + "\""))
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        m_process.OutputDataReceived += (o, e) => { lock (m_lines) m_lines.Add(e.Data); };
        m_process.BeginOutputReadLine();
        Frames.RunUntil(() => { lock (m_lines) return m_lines.Count > 0; });
    }

    public string Url { get; private set; }

    public static string FreeUrl()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        return url;
    }

    /// <summary>Whether the stand-in has logged this request line ("POST api/...").</summary>
    public bool Received(string request)
    {
        lock (m_lines) return m_lines.Contains(request);
    }

    /// <summary>How many times the stand-in has logged this request line.</summary>
    public int Count(string request)
    {
        lock (m_lines) return m_lines.FindAll(l => l == request).Count;
    }

    public void Dispose()
    {
        m_process.StandardInput.Close();
        m_process.WaitForExit(5000);
    }
}
