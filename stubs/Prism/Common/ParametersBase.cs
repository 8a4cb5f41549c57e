// Stand-in for Prism's ParametersBase (Prism.Common): the key/value list behind NavigationParameters
// and DialogParameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Prism.Common
{
    /// <summary>Named values in the order added; GetValue converts a value to the asked type, default when absent.</summary>
    public abstract class ParametersBase : IEnumerable<KeyValuePair<string, object>>
    {
        /// <summary>
        /// This stub has no constructor that parses a query string. Prism's ParametersBase(string
        /// query) fills the entries from a string such as "?id=3".
        /// </summary>
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public object this[string key]
        {
            get { return _entries.FirstOrDefault(e => e.Key == key).Value; }
        }

        public int Count => _entries.Count;

        public IEnumerable<string> Keys => _entries.Select(e => e.Key);

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        public bool ContainsKey(string key) => _entries.Any(e => e.Key == key);

        public T GetValue<T>(string key)
        {
            TryGetValue(key, out T value);
            return value;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            int index = _entries.FindIndex(e => e.Key == key);
            value = index < 0 ? default(T) : Convert<T>(_entries[index].Value);
            return index >= 0;
        }

        private static T Convert<T>(object value)
        {
            if (value == null) return default(T);
            if (value is T t) return t;

            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsEnum)
                return (T)(value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, value));
            return (T)System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
