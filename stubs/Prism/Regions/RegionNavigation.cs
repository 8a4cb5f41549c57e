// Stand-in for the navigation done by Prism's RegionNavigationService and RegionNavigationContentLoader
// (Prism.Regions), called by RegionManager.RequestNavigate.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Prism.Ioc;

namespace Prism.Regions
{
    /// <summary>
    /// Navigation of a region: the active views (and their view models) that implement
    /// IConfirmNavigationRequest are asked in turn; then the active ones get OnNavigatedFrom, the target
    /// (an existing view of the requested name or type whose view and view model accept IsNavigationTarget,
    /// else a new one resolved by name from the container and added) is activated and gets OnNavigatedTo.
    /// Errors end the navigation with a failed result, as callers only get the result.
    /// </summary>
    internal static class RegionNavigation
    {
        internal static void Navigate(IRegion region, NavigationContext context, Action<NavigationResult> callback)
        {
            object[] activeViews = region.ActiveViews.ToArray();
            var confirmers = activeViews.SelectMany(ViewAndViewModel).OfType<IConfirmNavigationRequest>().ToList();

            Confirm(confirmers, 0, context, allowed =>
            {
                NavigationResult result;
                if (!allowed)
                    result = new NavigationResult(context, false);
                else
                {
                    try
                    {
                        foreach (object view in activeViews)
                            foreach (var aware in ViewAndViewModel(view).OfType<INavigationAware>())
                                aware.OnNavigatedFrom(context);

                        object target = FindOrCreateView(region, context);
                        region.Activate(target);
                        foreach (var aware in ViewAndViewModel(target).OfType<INavigationAware>())
                            aware.OnNavigatedTo(context);
                        result = new NavigationResult(context, true);
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError("Navigation to '{0}' in region '{1}' failed: {2}", context.Uri, region.Name, ex);
                        result = new NavigationResult(context, ex);
                    }
                }
                callback(result);
            });
        }

        private static void Confirm(List<IConfirmNavigationRequest> confirmers, int index, NavigationContext context, Action<bool> done)
        {
            if (index == confirmers.Count)
                done(true);
            else
                confirmers[index].ConfirmNavigationRequest(context, ok =>
                {
                    if (ok) Confirm(confirmers, index + 1, context, done);
                    else done(false);
                });
        }

        /// <summary>The view and, when it has another, its DataContext.</summary>
        private static IEnumerable<object> ViewAndViewModel(object view)
        {
            yield return view;
            object viewModel = (view as FrameworkElement)?.DataContext;
            if (viewModel != null && viewModel != view)
                yield return viewModel;
        }

        private static object FindOrCreateView(IRegion region, NavigationContext context)
        {
            // The source is a view name ("CodeDetails") or a type name ("X.Views.CodeDetails, X"), maybe with a query.
            string name = context.Uri.OriginalString.Split('?')[0].Trim('/');
            IContainerExtension container = ContainerLocator.Current;
            Type type = (container as IContainerInfo)?.GetRegistrationType(name) ?? Type.GetType(name);

            foreach (object view in region.Views.ToArray())
            {
                Type viewType = view.GetType();
                if ((viewType.Name == name || viewType.FullName == name || viewType == type)
                    && ViewAndViewModel(view).OfType<INavigationAware>().All(n => n.IsNavigationTarget(context)))
                    return view;
            }

            if (type == null)
                throw new InvalidOperationException($"No view is registered for navigation under the name '{name}'.");
            object created = container.IsRegistered(typeof(object), name) ? container.Resolve(typeof(object), name) : container.Resolve(type);
            region.Add(created);
            return created;
        }
    }
}
