// Stand-in for Prism's ViewModelLocator and ViewModelLocationProvider (Prism.Mvvm): gives a view its
// view model, found by the naming convention (X.Views.Name -> X.ViewModels.NameViewModel) or registered.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Prism.Ioc;

namespace Prism.Mvvm
{
    /// <summary>The attached property AutoWireViewModel: when set to true the view's DataContext becomes its view model.</summary>
    public static class ViewModelLocator
    {
        public static readonly DependencyProperty AutoWireViewModelProperty =
            DependencyProperty.RegisterAttached("AutoWireViewModel", typeof(bool?), typeof(ViewModelLocator),
                new PropertyMetadata(null, OnAutoWireViewModelChanged));

        public static bool? GetAutoWireViewModel(DependencyObject obj) => (bool?)obj.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(DependencyObject obj, bool? value) => obj.SetValue(AutoWireViewModelProperty, value);

        private static void OnAutoWireViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool?)e.NewValue == true && !DesignerProperties.GetIsInDesignMode(d) && d is FrameworkElement view)
            {
                object viewModel = ViewModelLocationProvider.CreateViewModel(view.GetType());
                if (viewModel != null)
                    view.DataContext = viewModel;
            }
        }

        /// <summary>Wires a view that has no DataContext of its own and no AutoWireViewModel setting.</summary>
        internal static void WireIfNone(object view)
        {
            if (view is FrameworkElement fe && GetAutoWireViewModel(fe) == null
                && fe.ReadLocalValue(FrameworkElement.DataContextProperty) == DependencyProperty.UnsetValue)
                SetAutoWireViewModel(fe, true);
        }
    }

    /// <summary>Finds and creates (through the container) the view model of a view type.</summary>
    public static class ViewModelLocationProvider
    {
        private static readonly Dictionary<Type, Type> _registered = new Dictionary<Type, Type>();

        /// <summary>Names the view model of a view whose view model does not follow the naming convention.</summary>
        public static void Register<TView, TViewModel>()
        {
            _registered[typeof(TView)] = typeof(TViewModel);
        }

        /// <summary>The view model of the view type, or null when there is none.</summary>
        internal static object CreateViewModel(Type viewType)
        {
            if (!_registered.TryGetValue(viewType, out Type viewModelType))
            {
                string name = viewType.FullName.Replace(".Views.", ".ViewModels.");
                name += name.EndsWith("View") ? "Model" : "ViewModel";
                viewModelType = viewType.Assembly.GetType(name);
            }
            if (viewModelType == null) return null;

            IContainerExtension container = ContainerLocator.Current;
            return container != null ? container.Resolve(viewModelType) : Activator.CreateInstance(viewModelType);
        }
    }
}
