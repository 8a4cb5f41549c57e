// Stand-in for Prism's NavigationParameters, NavigationContext, NavigationResult, INavigationAware,
// IConfirmNavigationRequest, IRegionMemberLifetime and RegionMemberLifetimeAttribute (Prism.Regions).
using System;
using Prism.Common;

namespace Prism.Regions
{
    /// <summary>The values passed with a navigation request.</summary>
    public class NavigationParameters : ParametersBase
    {
    }

    /// <summary>What a navigation request asks for: the target and its parameters.</summary>
    public class NavigationContext
    {
        public NavigationContext(Uri uri, NavigationParameters parameters)
        {
            Uri = uri;
            Parameters = parameters ?? new NavigationParameters();
        }

        public Uri Uri { get; }

        public NavigationParameters Parameters { get; }
    }

    /// <summary>How a navigation request ended: true when done, false when refused or failed (then Error is set).</summary>
    public class NavigationResult
    {
        public NavigationResult(NavigationContext context, bool? result)
        {
            Context = context;
            Result = result;
        }

        public NavigationResult(NavigationContext context, Exception error)
        {
            Context = context;
            Error = error;
            Result = false;
        }

        public bool? Result { get; }

        public Exception Error { get; }

        public NavigationContext Context { get; }
    }

    /// <summary>A view or view model that takes part in navigation.</summary>
    public interface INavigationAware
    {
        /// <summary>True when this existing instance may serve the request instead of a new one.</summary>
        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedTo(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    /// <summary>An active view or view model that may refuse to be navigated away from.</summary>
    public interface IConfirmNavigationRequest : INavigationAware
    {
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }

    /// <summary>A view or view model that is removed from its region when deactivated, if KeepAlive is false.</summary>
    public interface IRegionMemberLifetime
    {
        bool KeepAlive { get; }
    }

    /// <summary>The class-level form of IRegionMemberLifetime.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RegionMemberLifetimeAttribute : Attribute
    {
        public bool KeepAlive { get; set; } = true;
    }
}
