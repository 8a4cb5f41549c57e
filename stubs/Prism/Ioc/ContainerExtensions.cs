// Stand-in for Prism's IContainerProviderExtensions and IContainerRegistryExtensions (Prism.Ioc): the
// generic forms of resolve/register and the registration of navigation views, dialogs and dialog windows.
using System;
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace Prism.Ioc
{
    public static class IContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));

        public static T Resolve<T>(this IContainerProvider provider, string name) => (T)provider.Resolve(typeof(T), name);
    }

    public static class IContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterInstance<TInterface>(this IContainerRegistry registry, TInterface instance)
            => registry.RegisterInstance(typeof(TInterface), instance);

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom
            => registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry)
            => registry.RegisterSingleton(typeof(T), typeof(T));

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom
            => registry.Register(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry, string name) where TTo : TFrom
            => registry.Register(typeof(TFrom), typeof(TTo), name);

        public static IContainerRegistry Register<T>(this IContainerRegistry registry)
            => registry.Register(typeof(T), typeof(T));

        public static bool IsRegistered<T>(this IContainerRegistry registry) => registry.IsRegistered(typeof(T));

        /// <summary>Registers a view for navigation under a name (default: its class name).</summary>
        public static void RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null)
        {
            registry.Register(typeof(object), typeof(TView), name ?? typeof(TView).Name);
        }

        /// <summary>Registers a view for navigation and names its view model.</summary>
        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name = null)
        {
            ViewModelLocationProvider.Register<TView, TViewModel>();
            registry.RegisterForNavigation<TView>(name);
        }

        /// <summary>Registers a dialog's view under a name (default: its class name).</summary>
        public static void RegisterDialog<TView>(this IContainerRegistry registry, string name = null)
        {
            registry.Register(typeof(object), typeof(TView), name ?? typeof(TView).Name);
        }

        /// <summary>Registers a dialog's view and names its view model.</summary>
        public static void RegisterDialog<TView, TViewModel>(this IContainerRegistry registry, string name = null) where TViewModel : IDialogAware
        {
            ViewModelLocationProvider.Register<TView, TViewModel>();
            registry.RegisterDialog<TView>(name);
        }

        /// <summary>Replaces the window that hosts dialogs shown without a window name.</summary>
        public static void RegisterDialogWindow<TWindow>(this IContainerRegistry registry) where TWindow : IDialogWindow
        {
            registry.Register(typeof(IDialogWindow), typeof(TWindow));
        }

        /// <summary>Registers a window that hosts the dialogs shown with this window name.</summary>
        public static void RegisterDialogWindow<TWindow>(this IContainerRegistry registry, string name) where TWindow : IDialogWindow
        {
            registry.Register(typeof(IDialogWindow), typeof(TWindow), name);
        }
    }
}
