// Stand-in for Prism's IRegion, IViewsCollection, Region, SingleActiveRegion and AllActiveRegion
// (Prism.Regions): a named place in the UI holding views, some of them active.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Prism.Mvvm;

namespace Prism.Regions
{
    /// <summary>The views of a region, observable.</summary>
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }

    /// <summary>A region: its views, the active ones, and the region manager it belongs to.</summary>
    public interface IRegion
    {
        string Name { get; set; }

        IViewsCollection Views { get; }

        IViewsCollection ActiveViews { get; }

        IRegionManager RegionManager { get; set; }

        IRegionManager Add(object view);

        /// <summary>Adds a view; with createRegionManagerScope the view's own regions go to a new region manager, which is returned.</summary>
        IRegionManager Add(object view, string viewName, bool createRegionManagerScope);

        void Remove(object view);

        void Activate(object view);

        void Deactivate(object view);
    }

    internal class ViewsCollection : ReadOnlyObservableCollection<object>, IViewsCollection
    {
        internal ViewsCollection(ObservableCollection<object> list) : base(list)
        {
        }
    }

    /// <summary>
    /// A region whose views are active only when activated, any number at a time. A view added gets its
    /// view model by convention when it has none, and the region manager (this region's, or a new scope)
    /// as its attached RegionManager. A deactivated view whose IRegionMemberLifetime or
    /// RegionMemberLifetimeAttribute says KeepAlive=false is removed.
    /// </summary>
    public class Region : IRegion
    {
        private readonly ObservableCollection<object> _views = new ObservableCollection<object>();
        private readonly ObservableCollection<object> _activeViews = new ObservableCollection<object>();

        public Region()
        {
            Views = new ViewsCollection(_views);
            ActiveViews = new ViewsCollection(_activeViews);
        }

        public string Name { get; set; }

        public IViewsCollection Views { get; }

        public IViewsCollection ActiveViews { get; }

        public IRegionManager RegionManager { get; set; }

        public IRegionManager Add(object view) => Add(view, null, false);

        public virtual IRegionManager Add(object view, string viewName, bool createRegionManagerScope)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            if (_views.Contains(view)) throw new InvalidOperationException($"The view is already in region '{Name}'.");

            IRegionManager manager = createRegionManagerScope ? RegionManager.CreateRegionManager() : RegionManager;
            ViewModelLocator.WireIfNone(view);
            if (view is DependencyObject element)
                Regions.RegionManager.SetRegionManager(element, manager);
            _views.Add(view);
            return manager;
        }

        public virtual void Remove(object view)
        {
            if (!_views.Contains(view)) throw new ArgumentException($"The view is not in region '{Name}'.", nameof(view));
            _activeViews.Remove(view);
            _views.Remove(view);
        }

        public virtual void Activate(object view)
        {
            if (!_views.Contains(view)) throw new ArgumentException($"The view is not in region '{Name}'.", nameof(view));
            if (!_activeViews.Contains(view))
                _activeViews.Add(view);
        }

        public virtual void Deactivate(object view)
        {
            if (!_views.Contains(view)) throw new ArgumentException($"The view is not in region '{Name}'.", nameof(view));
            if (_activeViews.Remove(view) && !KeepAlive(view) && _views.Contains(view))
                Remove(view);
        }

        private static bool KeepAlive(object view)
        {
            object viewModel = (view as FrameworkElement)?.DataContext;
            var lifetime = view as IRegionMemberLifetime ?? viewModel as IRegionMemberLifetime;
            if (lifetime != null) return lifetime.KeepAlive;
            return (LifetimeAttribute(view) ?? LifetimeAttribute(viewModel))?.KeepAlive ?? true;
        }

        private static RegionMemberLifetimeAttribute LifetimeAttribute(object o)
        {
            return o == null ? null
                : (RegionMemberLifetimeAttribute)Attribute.GetCustomAttribute(o.GetType(), typeof(RegionMemberLifetimeAttribute));
        }
    }

    /// <summary>A region with at most one active view: activating a view deactivates the others.</summary>
    public class SingleActiveRegion : Region
    {
        public override void Activate(object view)
        {
            var others = ActiveViews.Where(v => v != view).ToList();
            base.Activate(view);
            foreach (object other in others)
                Deactivate(other);
        }
    }

    /// <summary>A region whose views are all active from the moment they are added.</summary>
    public class AllActiveRegion : Region
    {
        public override IRegionManager Add(object view, string viewName, bool createRegionManagerScope)
        {
            IRegionManager manager = base.Add(view, viewName, createRegionManagerScope);
            base.Activate(view);
            return manager;
        }

        public override void Deactivate(object view)
        {
            throw new InvalidOperationException($"The views of region '{Name}' are always active.");
        }
    }
}
