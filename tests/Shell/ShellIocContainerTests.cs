/*
 * Pins down how ShellIocContainer resolves. A plain Register builds a new instance on every
 * resolve, and named registrations are found only by their names. An object array passes
 * constructor arguments, and the container fills the remaining parameters. A constructor that
 * throws does not remove the registration. Each test builds its own container, so the only state
 * the tests share is FailsOnce's static flag.
 */
using System;
using Devart.Shell;
using Xunit;

namespace SytaTor.Tests.Shell
{
    public class ShellIocContainerTests
    {
        public interface IService { }
        public class Service : IService { }
        public class OtherService : IService { }
        public class Consumer
        {
            public Consumer(string text, IService service) { Text = text; Service = service; }
            public string Text { get; }
            public IService Service { get; }
        }
        public class FailsOnce : IService
        {
            /// <summary>
            /// Static, so only the first construction throws and every later one succeeds; the test
            /// resets it to false first so it does not depend on test order.
            /// </summary>
            public static bool Failed;
            public FailsOnce()
            {
                if (!Failed) { Failed = true; throw new InvalidOperationException(); }
            }
        }

        [Fact]
        public void RegisterBuildsEachTime()
        {
            var container = new ShellIocContainer();
            container.Register<Service, IService>();
            Assert.NotSame(container.Resolve<IService>(), container.Resolve<IService>());
        }

        [Fact]
        public void NamedRegistrationsAreTold_ApartByName()
        {
            var container = new ShellIocContainer();
            container.Register<Service, IService>("first");
            container.Register<OtherService, IService>("second");
            Assert.IsType<Service>(container.Resolve<IService>("first"));
            Assert.IsType<OtherService>(container.Resolve<IService>("second"));
            // Registrations that have only names do not count as the unnamed one, so IsRegistered
            // without a name is false.
            Assert.False(container.IsRegistered<IService>());
        }

        [Fact]
        public void ArgumentsFillTheConstructor_TheContainerTheRest()
        {
            var container = new ShellIocContainer();
            container.Register<Service, IService>();
            container.Register<Consumer, Consumer>();
            // A lone string is a registration's name, not an argument.
            Assert.Throws<Devart.IoC.ComponentNotFoundException>(() => container.Resolve<Consumer>("text"));
            // Passing an object array picks the argument overload: "text" fills the string
            // parameter and the container supplies IService, which resolves to Service.
            var consumer = container.Resolve<Consumer>(new object[] { "text" });
            Assert.Equal("text", consumer.Text);
            Assert.IsType<Service>(consumer.Service);
        }

        [Fact]
        public void AFailedResolveLeavesTheTypeResolvable()
        {
            FailsOnce.Failed = false;
            var container = new ShellIocContainer();
            container.Register<FailsOnce, IService>();
            Assert.ThrowsAny<Exception>(() => container.Resolve<IService>());
            Assert.True(container.IsRegistered<IService>());
            // The second resolve builds FailsOnce again, now without throwing, which shows the
            // failed attempt left nothing half-registered.
            Assert.IsType<FailsOnce>(container.Resolve<IService>());
        }
    }
}
