using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Installer.Core.Models
{
    /// <summary>
    /// A value computed once, off the caller's thread, on the first <see cref="Start"/> or await;
    /// the result (or the fault) is kept and handed to every later await.
    /// </summary>
    public class AsyncLazy<T>
    {
        private readonly Lazy<Task<T>> _lazyTask;

        public AsyncLazy(Func<Task<T>> factory)
        {
            _lazyTask = new Lazy<Task<T>>(() => Task.Run(factory));
        }

        /// <summary>
        /// Begins the computation without waiting for it.
        /// </summary>
        public void Start()
        {
            _ = _lazyTask.Value;
        }

        public TaskAwaiter<T> GetAwaiter()
        {
            return _lazyTask.Value.GetAwaiter();
        }
    }
}
