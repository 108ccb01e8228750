// Stand-in for AVOSCloud's AVObject (cloud backend not available here): a record of a class, kept in AVCloud.Objects once saved.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AVOSCloud
{
    public class AVObject
    {
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AVObject(string className) { ClassName = className; }

        public string ClassName { get; private set; }
        public string ObjectId { get; private set; }

        public object this[string key] { get { return fields[key]; } set { fields[key] = value; } }

        public T Get<T>(string key) { return (T)fields[key]; }

        public Task SaveAsync()
        {
            lock (AVCloud.Objects)
            {
                if (ObjectId == null) { ObjectId = AVCloud.NewId(); AVCloud.Objects.Add(this); }
            }
            return Task.CompletedTask;
        }
    }
}
