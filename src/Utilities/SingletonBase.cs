/*
 * Lazily creates one T per closed generic type via reflection, under a lock taken on every read of
 * Instance.
 */
using System;

namespace Installer.Utilities
{
    public class SingletonBase<T> where T : new()
    {
        private static readonly object Threadlock = new();

        private static T _instance = default!;
        public static T Instance
        {
            get
            {
                lock (Threadlock)
                {
                    return _instance ??= (T)Activator.CreateInstance(typeof(T))!;
                }
            }
        }

        public virtual void LoadAllProperties()
        {
            var properties = typeof(T).GetProperties();
            foreach (var prop in properties)
            {
                // Reading each public property runs its getter and so forces it to load. This must
                // be a T instance, or GetValue throws.
                prop.GetValue(this);
            }
        }
    }
}
