// Stand-in for Prism's IRegionAdapter, RegionAdapterBase<T>, IRegionBehaviorFactory, RegionBehaviorFactory,
// RegionAdapterMappings and the adapters for ContentControl, Selector and ItemsControl (Prism.Regions).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Prism.Regions
{
    /// <summary>Makes a region of a control.</summary>
    public interface IRegionAdapter
    {
        IRegion Initialize(object regionTarget, string regionName);
    }

    /// <summary>Given to region adapters by the container; this stand-in attaches no region behaviours.</summary>
    public interface IRegionBehaviorFactory
    {
    }

    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
    }

    /// <summary>Base of the adapters: CreateRegion makes the region, Adapt ties it to the control.</summary>
    public abstract class RegionAdapterBase<T> : IRegionAdapter where T : class
    {
        protected RegionAdapterBase(IRegionBehaviorFactory regionBehaviorFactory)
        {
            RegionBehaviorFactory = regionBehaviorFactory;
        }

        protected IRegionBehaviorFactory RegionBehaviorFactory { get; }

        public IRegion Initialize(T regionTarget, string regionName)
        {
            IRegion region = CreateRegion();
            region.Name = regionName;
            Adapt(region, regionTarget);
            return region;
        }

        IRegion IRegionAdapter.Initialize(object regionTarget, string regionName)
        {
            var target = regionTarget as T
                ?? throw new InvalidOperationException($"{GetType().Name} adapts {typeof(T).Name}, not {regionTarget?.GetType().Name}.");
            return Initialize(target, regionName);
        }

        protected abstract void Adapt(IRegion region, T regionTarget);

        protected abstract IRegion CreateRegion();
    }

    /// <summary>The adapter of each control type; a control takes the adapter of its nearest registered base type.</summary>
    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> _mappings = new Dictionary<Type, IRegionAdapter>();

        public void RegisterMapping(Type controlType, IRegionAdapter adapter)
        {
            if (_mappings.ContainsKey(controlType))
                throw new InvalidOperationException($"A region adapter is already registered for {controlType.Name}.");
            _mappings.Add(controlType, adapter ?? throw new ArgumentNullException(nameof(adapter)));
        }

        public IRegionAdapter GetMapping(Type controlType)
        {
            for (Type t = controlType; t != null; t = t.BaseType)
                if (_mappings.TryGetValue(t, out IRegionAdapter adapter))
                    return adapter;
            throw new KeyNotFoundException($"No region adapter is registered for {controlType.Name}.");
        }
    }

    /// <summary>A ContentControl shows the one active view; a view added to a region without active view becomes active.</summary>
    public class ContentControlRegionAdapter : RegionAdapterBase<ContentControl>
    {
        public ContentControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, ContentControl regionTarget)
        {
            region.ActiveViews.CollectionChanged += (s, e) => regionTarget.Content = region.ActiveViews.LastOrDefault();
            region.Views.CollectionChanged += (s, e) =>
            {
                if (!region.ActiveViews.Any() && region.Views.Any())
                    region.Activate(region.Views.First());
            };
        }

        protected override IRegion CreateRegion() => new SingleActiveRegion();
    }

    /// <summary>A Selector (TabControl) lists the views; the selected item and the active view follow each other.</summary>
    public class SelectorRegionAdapter : RegionAdapterBase<Selector>
    {
        public SelectorRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, Selector regionTarget)
        {
            regionTarget.ItemsSource = region.Views;
            region.ActiveViews.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                    regionTarget.SelectedItem = e.NewItems[e.NewItems.Count - 1];
                else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems.Contains(regionTarget.SelectedItem))
                    regionTarget.SelectedItem = null;
            };
            regionTarget.SelectionChanged += (s, e) =>
            {
                // SelectionChanged also bubbles up from selectors inside the views.
                if (e.OriginalSource != regionTarget) return;
                foreach (object view in e.RemovedItems)
                    if (region.Views.Contains(view))
                        region.Deactivate(view);
                foreach (object view in e.AddedItems)
                    if (region.Views.Contains(view))
                        region.Activate(view);
            };
        }

        protected override IRegion CreateRegion() => new Region();
    }

    /// <summary>An ItemsControl shows all views, all active.</summary>
    public class ItemsControlRegionAdapter : RegionAdapterBase<ItemsControl>
    {
        public ItemsControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, ItemsControl regionTarget)
        {
            regionTarget.ItemsSource = region.Views;
        }

        protected override IRegion CreateRegion() => new AllActiveRegion();
    }
}
