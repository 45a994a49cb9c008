// Stands in for Punchclock: the operation queue a Fusillade handler may be given.
namespace Punchclock
{
    public class OperationQueue
    {
        public OperationQueue(int maximumConcurrent = 4)
        {
            MaximumConcurrent = maximumConcurrent;
        }

        public int MaximumConcurrent { get; }
    }
}
