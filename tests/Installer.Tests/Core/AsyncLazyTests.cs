using System;
using System.Threading;
using System.Threading.Tasks;
using Installer.Core.Models;
using Xunit;

namespace Installer.Tests.Core
{
    public class AsyncLazyTests
    {
        [Fact]
        public async Task Factory_RunsOnceForStartAndEveryAwait()
        {
            int runs = 0;
            var lazy = new AsyncLazy<int>(() => Task.FromResult(Interlocked.Increment(ref runs)));

            lazy.Start();
            int first = await lazy;
            int second = await lazy;

            Assert.Equal(1, runs);
            Assert.Equal(1, first);
            Assert.Equal(1, second);
        }

        [Fact]
        public async Task Fault_IsRethrownOnEveryAwait()
        {
            var lazy = new AsyncLazy<int>(() => throw new InvalidOperationException("broken"));

            lazy.Start();
            await Assert.ThrowsAsync<InvalidOperationException>(async () => await lazy);
            await Assert.ThrowsAsync<InvalidOperationException>(async () => await lazy);
        }
    }
}
