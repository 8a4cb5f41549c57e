// Stand-in for Prism's IRegionManager, IRegionCollection and RegionManager (Prism.Regions): the attached
// properties RegionName and RegionManager, the regions of a manager, views registered with a region, and
// navigation requests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Prism.Ioc;

namespace Prism.Regions
{
    /// <summary>
    /// Unlike Prism's IRegionManager, this stub declares no AddToRegion.
    /// </summary>
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        /// <summary>A new, empty region manager (a scope).</summary>
        IRegionManager CreateRegionManager();

        /// <summary>The view type, resolved from the container, is added to this manager's region of that name now (if it exists) and whenever such a region is created.</summary>
        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);

        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);

        void RequestNavigate(string regionName, string source);

        void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters);

        void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);

        void RequestNavigate(string regionName, Uri source, NavigationParameters navigationParameters);

        void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    /// <summary>
    /// Prism's IRegionCollection also has Remove and raises CollectionChanged; this stub has
    /// neither.
    /// </summary>
    public interface IRegionCollection : IEnumerable<IRegion>
    {
        /// <summary>The region of that name; KeyNotFoundException when there is none.</summary>
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool ContainsRegionWithName(string regionName);
    }

    /// <summary>
    /// Holds regions. An element with the attached RegionName becomes a region (through the adapter
    /// registered for its type) of the region manager found on it or its nearest ancestor (attached
    /// RegionManager, set on the shell, on each view added to a region, or on a scope); an element that
    /// has none when it is loaded joins the application's region manager.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        #region Attached properties

        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager),
                new PropertyMetadata(null, OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager),
                new PropertyMetadata(null, OnRegionManagerChanged));

        private static readonly DependencyProperty IsRegionCreatedProperty =
            DependencyProperty.RegisterAttached("IsRegionCreated", typeof(bool), typeof(RegionManager), new PropertyMetadata(false));

        public static string GetRegionName(DependencyObject regionTarget) => (string)regionTarget.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject regionTarget, string regionName) => regionTarget.SetValue(RegionNameProperty, regionName);

        public static IRegionManager GetRegionManager(DependencyObject target) => (IRegionManager)target.GetValue(RegionManagerProperty);

        public static void SetRegionManager(DependencyObject target, IRegionManager value) => target.SetValue(RegionManagerProperty, value);

        #endregion

        #region Region creation

        // Elements with a RegionName whose region is not created yet.
        private static readonly List<WeakReference> _pending = new List<WeakReference>();

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(d)) return;
            var element = d as FrameworkElement;
            if (TryCreateRegion(d, element?.IsLoaded == true)) return;

            _pending.Add(new WeakReference(d));
            if (element != null)
                element.Loaded += OnRegionTargetLoaded;
        }

        private static void OnRegionTargetLoaded(object sender, RoutedEventArgs e)
        {
            if (TryCreateRegion((DependencyObject)sender, true))
                ((FrameworkElement)sender).Loaded -= OnRegionTargetLoaded;
        }

        private static void OnRegionManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null) UpdateRegions();
        }

        /// <summary>Creates the regions of the waiting elements that now have a region manager above them.</summary>
        public static void UpdateRegions()
        {
            foreach (WeakReference reference in _pending.ToList())
            {
                if (reference.Target is DependencyObject d)
                    TryCreateRegion(d, false);
            }
            _pending.RemoveAll(r => !(r.Target is DependencyObject d) || (bool)d.GetValue(IsRegionCreatedProperty));
        }

        private static bool TryCreateRegion(DependencyObject target, bool useApplicationRegionManager)
        {
            if ((bool)target.GetValue(IsRegionCreatedProperty)) return true;
            IContainerExtension container = ContainerLocator.Current;
            string name = GetRegionName(target);
            if (container == null || string.IsNullOrEmpty(name)) return false;

            IRegionManager manager = FindRegionManager(target);
            if (manager == null && useApplicationRegionManager)
            {
                manager = (IRegionManager)container.Resolve(typeof(IRegionManager));
                if (manager.Regions.Any(r => r.Name == name)) return false;
            }
            if (manager == null) return false;

            target.SetValue(IsRegionCreatedProperty, true);
            var mappings = (RegionAdapterMappings)container.Resolve(typeof(RegionAdapterMappings));
            IRegion region = mappings.GetMapping(target.GetType()).Initialize(target, name);
            manager.Regions.Add(region);
            return true;
        }

        private static IRegionManager FindRegionManager(DependencyObject element)
        {
            for (DependencyObject d = element; d != null; d = LogicalTreeHelper.GetParent(d) ?? (d is Visual v ? VisualTreeHelper.GetParent(v) : null))
            {
                IRegionManager manager = GetRegionManager(d);
                if (manager != null) return manager;
            }
            return null;
        }

        #endregion

        private readonly RegionCollection _regions;
        /// <summary>
        /// Registered views are kept per region manager here, so a region of a scoped manager gets
        /// none of the views registered on another manager. Prism keeps them in one
        /// application-wide IRegionViewRegistry keyed only by region name.
        /// </summary>
        private readonly Dictionary<string, List<Func<object>>> _registeredViews = new Dictionary<string, List<Func<object>>>();

        public RegionManager()
        {
            _regions = new RegionCollection(this);
        }

        public IRegionCollection Regions => _regions;

        public IRegionManager CreateRegionManager() => new RegionManager();

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            return RegisterViewWithRegion(regionName, () => ContainerLocator.Current.Resolve(viewType));
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            UpdateRegions();
            if (!_registeredViews.TryGetValue(regionName, out List<Func<object>> list))
                _registeredViews[regionName] = list = new List<Func<object>>();
            list.Add(getContentDelegate);
            _regions.Find(regionName)?.Add(getContentDelegate());
            return this;
        }

        /// <summary>Adds the views registered for the name of a region that has just been created.</summary>
        internal void AddRegisteredViews(IRegion region)
        {
            if (_registeredViews.TryGetValue(region.Name, out List<Func<object>> list))
                foreach (Func<object> getContent in list.ToList())
                    region.Add(getContent());
        }

        public void RequestNavigate(string regionName, string source)
            => RequestNavigate(regionName, source, null, null);

        public void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters)
            => RequestNavigate(regionName, source, null, navigationParameters);

        public void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
            => RequestNavigate(regionName, new Uri(source, UriKind.RelativeOrAbsolute), navigationCallback, navigationParameters);

        public void RequestNavigate(string regionName, Uri source, NavigationParameters navigationParameters)
            => RequestNavigate(regionName, source, null, navigationParameters);

        /// <summary>Navigates the region to the view named by source; the callback gets the result (false when the region does not exist).</summary>
        public void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            var context = new NavigationContext(source, navigationParameters);
            // A null callback becomes a no-op here, whereas Prism's RegionManager throws
            // ArgumentNullException for a null callback in this overload.
            Action<NavigationResult> callback = navigationCallback ?? (r => { });
            if (Regions.ContainsRegionWithName(regionName))
                RegionNavigation.Navigate(Regions[regionName], context, callback);
            else
                callback(new NavigationResult(context, false));
        }
    }

    internal class RegionCollection : IRegionCollection
    {
        private readonly RegionManager _owner;
        private readonly List<IRegion> _regions = new List<IRegion>();

        internal RegionCollection(RegionManager owner)
        {
            _owner = owner;
        }

        public IRegion this[string regionName]
        {
            get
            {
                RegionManager.UpdateRegions();
                return Find(regionName) ?? throw new KeyNotFoundException($"The region manager does not contain the region '{regionName}'.");
            }
        }

        public bool ContainsRegionWithName(string regionName)
        {
            RegionManager.UpdateRegions();
            return Find(regionName) != null;
        }

        public void Add(IRegion region)
        {
            // A region with a null Name is accepted here, whereas Prism's RegionCollection.Add
            // throws InvalidOperationException for it.
            if (Find(region.Name) != null)
                throw new ArgumentException($"The region manager already contains a region named '{region.Name}'.");
            _regions.Add(region);
            region.RegionManager = _owner;
            _owner.AddRegisteredViews(region);
        }

        internal IRegion Find(string regionName) => _regions.FirstOrDefault(r => r.Name == regionName);

        public IEnumerator<IRegion> GetEnumerator() => _regions.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
