// Stand-in for AVOSCloud's AVQuery (cloud backend not available here): finds the saved objects of one class in AVCloud.Objects.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AVOSCloud
{
    public class AVQuery<T> where T : AVObject
    {
        readonly string className;
        int limit = int.MaxValue;

        public AVQuery(string className) { this.className = className; }

        public AVQuery<T> Limit(int count) { limit = count; return this; }

        public Task<IEnumerable<T>> FindAsync()
        {
            lock (AVCloud.Objects)
                return Task.FromResult<IEnumerable<T>>(AVCloud.Objects.OfType<T>().Where(o => o.ClassName == className).Take(limit).ToList());
        }
    }
}
