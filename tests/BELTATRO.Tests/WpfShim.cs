// Test-only stand-in for WPF's PresentationFramework assembly, which Mono does not have.
// DomainObject keeps its validation errors as System.Windows.Controls.ValidationResult, so any model
// fails to load without it; ProductService gives each product attribute row a view of its value codes
// through System.Windows.Data.CollectionViewSource; and a service method that reads a message from
// Application.Current.Resources cannot be JIT-compiled without Application and ResourceDictionary. This
// file declares those classes, and a module initializer answers the runtime's request for
// "PresentationFramework" with this test assembly.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace System.Windows.Controls
{
    /// <summary>Stands in for WPF's ValidationResult: validity and the error content.</summary>
    public class ValidationResult
    {
        public ValidationResult(bool isValid, object errorContent)
        {
            IsValid = isValid;
            ErrorContent = errorContent;
        }

        public bool IsValid { get; }
        public object ErrorContent { get; }
    }
}

namespace System.Windows.Data
{
    /// <summary>
    /// Stands in for WPF's CollectionViewSource: View keeps its Filter and holds as current the item of Source last
    /// moved to (none at first), raising CurrentChanged. Members the code does not call throw.
    /// </summary>
    public class CollectionViewSource
    {
        private ICollectionView _view;

        public object Source { get; set; }
        public ICollectionView View => _view ?? (_view = new ListView((IEnumerable)Source));

        private class ListView : ICollectionView
        {
            public ListView(IEnumerable source) => SourceCollection = source;

            public IEnumerable SourceCollection { get; }
            public Predicate<object> Filter { get; set; }
            public object CurrentItem { get; private set; }
            public bool MoveCurrentTo(object item)
            {
                CurrentItem = SourceCollection.Cast<object>().Contains(item) ? item : null;
                CurrentChanged?.Invoke(this, EventArgs.Empty);
                return CurrentItem != null;
            }

            public IEnumerator GetEnumerator() => throw new NotSupportedException();
            public bool CanFilter => throw new NotSupportedException();
            public bool CanGroup => throw new NotSupportedException();
            public bool CanSort => throw new NotSupportedException();
            public CultureInfo Culture { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public int CurrentPosition => throw new NotSupportedException();
            public ObservableCollection<GroupDescription> GroupDescriptions => throw new NotSupportedException();
            public ReadOnlyObservableCollection<object> Groups => throw new NotSupportedException();
            public bool IsCurrentAfterLast => throw new NotSupportedException();
            public bool IsCurrentBeforeFirst => throw new NotSupportedException();
            public bool IsEmpty => throw new NotSupportedException();
            public SortDescriptionCollection SortDescriptions => throw new NotSupportedException();
            public event EventHandler CurrentChanged;
            public event CurrentChangingEventHandler CurrentChanging { add { } remove { } }
            public event NotifyCollectionChangedEventHandler CollectionChanged { add { } remove { } }
            public bool Contains(object item) => throw new NotSupportedException();
            public IDisposable DeferRefresh() => throw new NotSupportedException();
            public bool MoveCurrentToFirst() => throw new NotSupportedException();
            public bool MoveCurrentToLast() => throw new NotSupportedException();
            public bool MoveCurrentToNext() => throw new NotSupportedException();
            public bool MoveCurrentToPosition(int position) => throw new NotSupportedException();
            public bool MoveCurrentToPrevious() => throw new NotSupportedException();
            public void Refresh() => throw new NotSupportedException();
        }
    }
}

namespace System.Windows
{
    /// <summary>Stands in for WPF's Application: there is no running application, so Current is null.</summary>
    public class Application
    {
        public static Application Current => null;
        public ResourceDictionary Resources => null;
    }

    /// <summary>Stands in for WPF's ResourceDictionary, read by key.</summary>
    public class ResourceDictionary
    {
        public object this[object key] => null;
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>Declared here because .NET Framework 4.8 lacks it; the C# 9 compiler only needs the name.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace BELTATRO.Tests
{
    internal static class WpfShim
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Install()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
                new AssemblyName(args.Name).Name == "PresentationFramework" ? typeof(WpfShim).Assembly : null;
        }
    }
}
