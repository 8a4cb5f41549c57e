// Stand-in for Prism's UnityContainerExtension (Prism.Unity): the Prism container interfaces over Unity.
using System;
using System.Linq;
using Prism.Ioc;
using Unity;
using Unity.Lifetime;

namespace Prism.Unity
{
    /// <summary>IContainerExtension on a Unity container.</summary>
    public class UnityContainerExtension : IContainerExtension, IContainerInfo
    {
        public UnityContainerExtension() : this(new UnityContainer())
        {
        }

        public UnityContainerExtension(IUnityContainer container)
        {
            Instance = container;
            Instance.RegisterInstance<IContainerExtension>(this);
            Instance.RegisterInstance<IContainerProvider>(this);
            Instance.RegisterInstance<IContainerRegistry>(this);
        }

        public IUnityContainer Instance { get; }

        public object Resolve(Type type) => Instance.Resolve(type);

        public object Resolve(Type type, string name) => Instance.Resolve(type, name);

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            Instance.RegisterInstance(type, instance);
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            Instance.RegisterType(from, to, new ContainerControlledLifetimeManager());
            return this;
        }

        public IContainerRegistry Register(Type from, Type to)
        {
            Instance.RegisterType(from, to);
            return this;
        }

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            Instance.RegisterType(from, to, name);
            return this;
        }

        public bool IsRegistered(Type type) => Instance.IsRegistered(type);

        public bool IsRegistered(Type type, string name) => Instance.IsRegistered(type, name);

        /// <summary>
        /// Only the last object registration of this name counts; Prism's version also matches
        /// mapped type names.
        /// </summary>
        Type IContainerInfo.GetRegistrationType(string name)
        {
            return Instance.Registrations
                .LastOrDefault(r => r.RegisteredType == typeof(object) && r.Name == name)?.MappedToType;
        }
    }
}
