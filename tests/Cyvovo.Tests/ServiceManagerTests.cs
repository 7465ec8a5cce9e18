/*
 * Checks a service manager in two ways. A service instance added under a type is handed back by
 * that type or by the type's full name, is counted, and is gone once removed. A service added as a
 * creation callback is not made until it is first requested, and the same instance is returned
 * from then on.
 */
using Cyvovo.Core;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The service manager: services kept and handed out by the type they were added under.
    /// </summary>
    public class ServiceManagerTests
    {
        private class SampleService : IService
        {
        }

        private class LazyService : IService
        {
        }

        [Fact]
        public void HandsBackTheServiceAddedUnderItsTypeUntilRemoved()
        {
            var manager = new ServiceManager();
            var service = new SampleService();
            manager.AddService(typeof(SampleService), service);

            Assert.Same(service, manager.GetService(typeof(SampleService)));
            Assert.Same(service, manager.GetService(typeof(SampleService).FullName));
            // LazyService was never added to this manager, so a lookup of it gives null.
            Assert.Null(manager.GetService(typeof(LazyService)));
            Assert.Equal(1, manager.NumServices);

            manager.RemoveService(typeof(SampleService));
            Assert.Null(manager.GetService(typeof(SampleService)));
            Assert.Empty(manager.ServiceTypes);
        }

        [Fact]
        public void ServiceAddedThroughCallbackIsMadeOnFirstRequestAndKept()
        {
            var manager = new ServiceManager();
            int made = 0;
            manager.AddService(typeof(LazyService), (m, type) => { made++; return new LazyService(); });
            // The counter is still zero after adding, which shows the callback is not run when the
            // service is added.
            Assert.Equal(0, made);

            IService first = manager.GetService(typeof(LazyService));
            Assert.IsType<LazyService>(first);
            Assert.Same(first, manager.GetService(typeof(LazyService)));
            Assert.Equal(1, made);
        }
    }
}
