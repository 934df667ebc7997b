using System.Collections.Generic;


namespace Electre_Terra
{
    /// <summary>
    /// An abstract base class storing property values by key
    /// </summary>
    [System.Serializable]
    public abstract class BaseObject : PropertyNotifier
    {
        /// <summary>
        /// Returns value of key property if exists, otherwise default(T)
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public T GetValue<T>(string key)
        {

            // A missing key, a null value or a value of another type all give default(T), with no
            // conversion. For example, an int stored and read as long returns 0.
            var value = GetValue(key);
            if (value is T)
                return (T)value;
            return default(T);
        }
        private object GetValue(string key)
        {
            if (string.IsNullOrEmpty(key))
                return null;
            if (!m_values.ContainsKey(key))
                return null;
            return m_values[key];
        }

        /// <summary>
        /// A null key throws from the dictionary. Change is notified even when the value is
        /// unchanged, using the key as passed.
        /// </summary>
        public void SetValue(string key, object value)
        {
            if (!m_values.ContainsKey(key))
                m_values.Add(key, value);
            else
                m_values[key] = value;
            OnPropertyChanged(key);
        }

        /// <summary>
        /// Keys ignore case, so "Name" and "name" share one entry.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, object> m_values =
                    new Dictionary<string, object>(System.StringComparer.OrdinalIgnoreCase);


        protected BaseObject()
        {
        }
    }
}
