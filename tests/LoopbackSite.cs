/*
 * Runs a small HTTP site on the loopback address. The constructor finds a free port, starts an
 * HttpListener there, and a background thread answers up to 20 requests. Any path containing
 * "/img" gets one blank 16x16 PNG, and every other path gets the site's URL plus "/page" as text.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

// The TV screen's web server, on this machine: any img*.jpg is a 16x16 PNG, any url*.html the link.
public sealed class LoopbackSite : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	public readonly string Url;

	public LoopbackSite()
	{
		// Binding port 0 makes the OS pick a free port; the probe is stopped so the listener can
		// take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		byte[] png = new Texture2D(16, 16, TextureFormat.RGB24, false).EncodeToPNG();
		new Thread(() =>
		{
			for (int served = 0; served < 20 && listener.IsListening; served++)
			{
				HttpListenerContext c;
				// GetContext throws once Dispose closes the listener, and the thread then simply
				// returns.
				try { c = listener.GetContext(); } catch (Exception) { return; }
				byte[] body = c.Request.Url.AbsolutePath.Contains("/img") ? png : Encoding.UTF8.GetBytes(Url + "/page");
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			}
		}) { IsBackground = true }.Start();
	}

	public void Dispose() { listener.Close(); }
}
