// Stand-in for Prism's ErrorsContainer<T> (Prism.Mvvm): the validation errors of an object, per property.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Mvvm
{
    /// <summary>Keeps the errors of each property and reports each change through the given callback.</summary>
    public class ErrorsContainer<T>
    {
        private readonly Dictionary<string, List<T>> _errors = new Dictionary<string, List<T>>();
        private readonly Action<string> _raiseErrorsChanged;

        public ErrorsContainer(Action<string> raiseErrorsChanged)
        {
            _raiseErrorsChanged = raiseErrorsChanged ?? throw new ArgumentNullException(nameof(raiseErrorsChanged));
        }

        public bool HasErrors => _errors.Count > 0;

        public IEnumerable<T> GetErrors(string propertyName)
        {
            return _errors.TryGetValue(propertyName ?? string.Empty, out List<T> list) ? list : Enumerable.Empty<T>();
        }

        /// <summary>Replaces the errors of a property; an empty list clears them. Reports only a real change.</summary>
        public void SetErrors(string propertyName, IEnumerable<T> newErrors)
        {
            string key = propertyName ?? string.Empty;
            List<T> list = newErrors?.ToList() ?? new List<T>();

            if (list.Count > 0)
                _errors[key] = list;
            else if (!_errors.Remove(key))
                return;

            _raiseErrorsChanged(key);
        }
    }
}
