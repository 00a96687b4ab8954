/*
 * Provides a single-holder lock, usable from both blocking and async code, through one
 * SemaphoreSlim. Both calls return the same releaser, and disposing it releases the semaphore, so
 * each acquisition must be disposed exactly once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RalroRex.Libraries
{
    public class AsyncLock
    {
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        private readonly Task<IDisposable> _releaserTask;
        private readonly IDisposable _releaser;

        public AsyncLock()
        {
            _releaser = new Releaser(_semaphore);
            _releaserTask = Task.FromResult(_releaser);
        }

        public IDisposable Lock()
        {
            _semaphore.Wait();
            return _releaser;
        }

        public Task<IDisposable> LockAsync()
        {
            var wait = _semaphore.WaitAsync();
            // When the wait completes at once, the cached completed task is returned; otherwise a
            // continuation yields the releaser once the semaphore is granted.
            return wait.IsCompleted ?
                _releaserTask :
                wait.ContinueWith((_, releaser) => (IDisposable)releaser,
                    _releaser, CancellationToken.None,
                    TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
        }

        private class Releaser : IDisposable
        {
            private readonly SemaphoreSlim _semaphore;

            public Releaser(SemaphoreSlim semaphore) { _semaphore = semaphore; }
            public void Dispose() { _semaphore.Release(); }
        }
    }
}
