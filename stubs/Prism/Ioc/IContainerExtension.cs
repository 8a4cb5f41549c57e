// Stand-in for Prism's IContainerProvider, IContainerRegistry, IContainerExtension and ContainerLocator
// (Prism.Ioc): the container as the application and the modules see it.
using System;

namespace Prism.Ioc
{
    /// <summary>Resolves types from the container.</summary>
    public interface IContainerProvider
    {
        object Resolve(Type type);

        object Resolve(Type type, string name);
    }

    /// <summary>Registers types in the container.</summary>
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);

        IContainerRegistry RegisterSingleton(Type from, Type to);

        IContainerRegistry Register(Type from, Type to);

        IContainerRegistry Register(Type from, Type to, string name);

        bool IsRegistered(Type type);

        bool IsRegistered(Type type, string name);
    }

    /// <summary>The container, seen both ways.</summary>
    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
    }

    /// <summary>Tells which type is registered as a view (object) under a name.</summary>
    internal interface IContainerInfo
    {
        Type GetRegistrationType(string name);
    }

    /// <summary>The application's container, for the parts that XAML creates (regions, view model wiring).</summary>
    internal static class ContainerLocator
    {
        internal static IContainerExtension Current { get; set; }
    }
}
