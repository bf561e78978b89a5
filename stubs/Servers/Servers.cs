// Stand-ins for the game's two web servers, registered by the host with WWW at the game's URLs:
// the promo-code claim server and the cross-promotion server. Their tables are the JSON files
// beside this one, embedded in the assembly.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;

namespace UnityStandIn.Servers
{
    static class Http
    {
        internal static JsonNode Data(string name) { using var s = typeof(Http).Assembly.GetManifestResourceStream(name); return JsonNode.Parse(s); }
        internal static (int, byte[]) Answer(int status, JsonNode body) => (status, Encoding.UTF8.GetBytes(body.ToJsonString()));
        internal static (int, byte[]) Fail(int status, string detail) => Answer(status, new JsonObject { ["detail"] = detail });
    }

    /// <summary>The promo-code claim server: a POST of uuid and reward (the code) answers the code's
    /// Reward from promo-codes.json, once per uuid; an unknown code answers 404, a used one 409.
    /// A new device (Engine.Reset deleting the prefs) forgets the claims.</summary>
    public static class PromoCodeServer
    {
        static readonly JsonObject codes = Http.Data("promo-codes.json").AsObject();
        static readonly HashSet<(string, string)> claimed = new HashSet<(string, string)>();
        static PromoCodeServer() => Engine.NewDevice += claimed.Clear;

        /// <summary>Host: answers at this URL (the game's NetState.URL).</summary>
        public static void Register(string url)
        {
            var at = new Uri(url);
            WWW.RegisterServer(at.Host, (method, u, form) =>
            {
                if (method != "POST" || new Uri(u).AbsolutePath != at.AbsolutePath) return Http.Fail(404, "Not found.");
                if (!form.TryGetValue("uuid", out var uuid) || !form.TryGetValue("reward", out var slug)) return Http.Fail(400, "uuid and reward are required.");
                if (!codes.TryGetPropertyValue(slug, out var code)) return Http.Fail(404, "Unknown code.");
                if (!claimed.Add((uuid, slug))) return Http.Fail(409, "Code already claimed.");
                return Http.Answer(200, new JsonObject
                {
                    ["slug"] = slug, ["token"] = Guid.NewGuid().ToString("N"), ["status"] = "claimed",
                    ["created"] = DateTime.UtcNow.ToString("o"), ["reply"] = code["reply"].DeepClone(), ["bundles"] = code["bundles"].DeepClone()
                });
            });
        }
    }

    /// <summary>The cross-promotion server: its URL answers {"games": [...]} from
    /// cross-promotion-games.json, each game's pictures named at /media/slug/field.png on the same
    /// host, and each of those answers a blank PNG.</summary>
    public static class CrossPromotionServer
    {
        static readonly string[] pictures = { "logo", "storeIcon", "socialImage", "crossPromo", "intersitial" };

        /// <summary>Host: answers at this URL (the game's CrossPromotionState.URL) and its pictures.</summary>
        public static void Register(string url)
        {
            var at = new Uri(url);
            var list = Http.Data("cross-promotion-games.json");
            var paths = new HashSet<string>();
            foreach (var g in list["games"].AsArray())
                foreach (var p in pictures)
                {
                    var path = $"/media/{(string)g["slug"]}/{p}.png";
                    paths.Add(path);
                    g[p] = at.GetLeftPart(UriPartial.Authority) + path;
                }
            var png = new Texture2D(64, 64, TextureFormat.RGBA32, false).EncodeToPNG();
            WWW.RegisterServer(at.Host, (method, u, form) =>
            {
                var path = new Uri(u).AbsolutePath;
                return path == at.AbsolutePath ? Http.Answer(200, list) : paths.Contains(path) ? (200, png) : Http.Fail(404, "Not found.");
            });
        }
    }
}
