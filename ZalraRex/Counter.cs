using System.Threading;

namespace ZalraRex
{
    /// <summary>
    /// A named count of events, such as the parts passed for a batch or a shift.
    /// </summary>
    public class Counter
    {
        private string _name;
        private int _currentCount;

        public Counter(string Name)
        {
            _name = Name;
        }

        public string Name { get { return _name; } }

        public int CurrentCount
        {
            get { return _currentCount; }
            set { _currentCount = value; }
        }

        public void Increment()
        {
            Interlocked.Increment(ref _currentCount);
        }
    }
}
