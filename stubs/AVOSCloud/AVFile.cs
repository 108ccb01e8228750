// Stand-in for AVOSCloud's AVFile (cloud backend not available here): saving keeps it in AVCloud.Files; its Url is the local file's file:// URI.
using System;
using System.IO;
using System.Threading.Tasks;

namespace AVOSCloud
{
    public class AVFile
    {
        string localPath;

        public string Name { get; private set; }
        public string ObjectId { get; private set; }
        public Uri Url { get; private set; }

        public static AVFile CreateFileWithLocalPath(string name, string path)
        {
            return new AVFile { Name = name, localPath = path };
        }

        // Fails, as an upload would, when the local file is missing.
        public Task SaveAsync()
        {
            if (!File.Exists(localPath)) return Task.FromException(new FileNotFoundException("No file " + localPath));
            lock (AVCloud.Objects)
            {
                if (ObjectId == null) { ObjectId = AVCloud.NewId(); Url = new Uri(Path.GetFullPath(localPath)); AVCloud.Files.Add(this); }
            }
            return Task.CompletedTask;
        }
    }
}
