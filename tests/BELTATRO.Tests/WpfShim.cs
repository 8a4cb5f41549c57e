// Test-only stand-in for WPF's PresentationFramework assembly, which Mono does not have.
// DomainObject keeps its validation errors as System.Windows.Controls.ValidationResult, so any model
// fails to load without it, and a service method that reads a message from Application.Current.Resources
// cannot be JIT-compiled without Application and ResourceDictionary. This file declares those classes, and a
// module initializer answers the runtime's request for "PresentationFramework" with this test assembly.
using System;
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
