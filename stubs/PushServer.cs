// Stand-in for WWW and the push server: the request reads the URL's host and path under the local folder that
// the setting JIGSAW_PUSH_DIR names (stubs/push-server holds ChildPianoAD.json). With the setting unset, or no
// such file, the request ends with an error, as with no network.
using System;
using System.IO;

namespace UnityEngine {

    public class WWW : IDisposable {
        public string text { get; private set; }
        public string error { get; private set; }

        public WWW(string url) {
            Uri uri = new Uri(url);
            string folder = Environment.GetEnvironmentVariable("JIGSAW_PUSH_DIR");
            string path = folder == null ? null : Path.Combine(folder, uri.Host, uri.AbsolutePath.TrimStart('/'));
            if (path != null && File.Exists(path))
                text = File.ReadAllText(path);
            else
                error = "Cannot resolve destination host";
        }

        public void Dispose() { }
    }
}
