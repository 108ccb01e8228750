// Stand-in for AVOSCloud's AVCloud (cloud backend not available here): cloud functions, plus the backend's in-memory store that tests read and seed.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace AVOSCloud
{
    public static class AVCloud
    {
        public static readonly List<AVObject> Objects = new List<AVObject>();
        public static readonly List<AVFile> Files = new List<AVFile>();
        public static readonly List<(string Name, IDictionary<string, object> Parameters)> Calls = new List<(string, IDictionary<string, object>)>();
        static int lastId;

        // Subscribed on first use; Reset can also be called directly.
        static AVCloud() { Host.OnReset += Reset; }

        public static void Reset()
        {
            lock (Objects) { Objects.Clear(); Files.Clear(); Calls.Clear(); lastId = 0; }
        }

        internal static string NewId() { return (++lastId).ToString("x24"); }

        // AddActivateLog and HasActivateDeviceId are the activation (licence) server, which always refuses here.
        public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
        {
            lock (Objects) Calls.Add((name, parameters));
            if (name == "AddActivateLog") return Task.FromResult((T)(object)"error:2");
            if (name == "HasActivateDeviceId") return Task.FromResult((T)(object)"error");
            return Task.FromException<T>(new InvalidOperationException("No cloud function " + name));
        }
    }
}
