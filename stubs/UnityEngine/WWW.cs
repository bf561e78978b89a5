// Stand-in for the Unity engine's WWW and WWWForm: a request goes to the stand-in server the host
// registered for its URL's host and completes on the next frame; with none it fails as on a
// device that is offline. Also the UnityEngine.Networking namespace the game names.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using UnityStandIn;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) => fields[fieldName] = value;
    }

    public class WWW : CustomYieldInstruction
    {
        /// <summary>A stand-in server: gets the method, URL and form fields, answers the HTTP status and body.</summary>
        public delegate (int status, byte[] body) Server(string method, string url, IReadOnlyDictionary<string, string> form);
        static readonly Dictionary<string, Server> servers = new Dictionary<string, Server>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Host: answers the requests to a host name. Kept across Engine.Reset.</summary>
        public static void RegisterServer(string host, Server server) => servers[host] = server;

        public string url { get; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public override bool keepWaiting => !isDone;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Engine.NextFrame(() =>
            {
                if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || !servers.TryGetValue(uri.Host, out var server))
                    error = "Cannot resolve destination host";
                else
                {
                    var (status, body) = server(form == null ? "GET" : "POST", url, form?.fields ?? new Dictionary<string, string>());
                    bytes = body ?? new byte[0];
                    if (status >= 400) error = status + " " + new HttpResponseMessage((HttpStatusCode)status).ReasonPhrase;
                }
                isDone = true;
            });
        }

        public void LoadImageIntoTexture(Texture2D texture) => texture.LoadImage(bytes);
    }
}

namespace UnityEngine.Networking
{
    static class NamespaceOnly { }
}
