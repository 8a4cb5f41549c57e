// Stand-in for Prism's PrismApplication (Prism.Unity): PrismApplicationBase on the Unity container.
using Prism.Ioc;

namespace Prism.Unity
{
    /// <summary>The application base class, on a Unity container.</summary>
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected override IContainerExtension CreateContainerExtension() => new UnityContainerExtension();
    }
}
