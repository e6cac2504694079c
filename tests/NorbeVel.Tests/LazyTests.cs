/*
 * Tests the library's Lazy, which makes its value with the factory on the first read and keeps it
 * afterwards, optionally under a lock. A factory exception is not kept, so the next read tries
 * again.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using NorbeVel;
using Xunit;

namespace NorbeVel.Tests
{
    public class LazyTests
    {
        [Fact]
        public void Value_IsCreatedOnFirstRead_ThenKept()
        {
            int calls = 0;
            Lazy<string> lazy = Lazy.Create(() => "value " + ++calls);

            Assert.Equal(0, calls);
            Assert.Equal("value 1", lazy.Value);
            Assert.Equal("value 1", lazy.Value);
            Assert.Equal("value 1", lazy.ToString());
            Assert.Equal(1, calls);
            // ToString gives the value's text, or, for a null value, the type name followed by
            // "(Empty)".
            Assert.Equal("System.String (Empty)", Lazy.Create<string>(() => null).ToString());
        }

        [Fact]
        public void ValueUnderTheLock_IsCreatedOnce_WhenThreadsReadTogether()
        {
            int calls = 0;
            Lazy<object> lazy = Lazy.Create(() =>
            {
                Interlocked.Increment(ref calls);
                // The pause keeps the first caller inside the factory while the other seven
                // threads read. With the lock (true) they wait and share its one object.
                Thread.Sleep(50);
                return new object();
            }, true);
            object[] values = new object[8];

            Parallel.For(0, values.Length, new ParallelOptions { MaxDegreeOfParallelism = values.Length }, n => values[n] = lazy.Value);

            Assert.Equal(1, calls);
            Assert.All(values, v => Assert.Same(values[0], v));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AThrowingConstructor_RunsAgainOnTheNextRead(bool loadWithLock)
        {
            int calls = 0;
            Lazy<int> lazy = new Lazy<int>(() =>
            {
                if (++calls == 1)
                {
                    throw new InvalidOperationException();
                }
                return calls;
            }, loadWithLock);

            Assert.Throws<InvalidOperationException>(() => lazy.Value);
            // The failed first run isn't cached: the second read runs the factory again, gets 2
            // and keeps it.
            Assert.Equal(2, lazy.Value);
            Assert.Equal(2, lazy.Value);
            Assert.Throws<ArgumentNullException>(() => new Lazy<int>(null, loadWithLock));
        }
    }
}
