using System;
using System.Collections.Generic;

namespace SettingsSystem
{
    public static class ApplicationSettings
    {
        private static readonly Dictionary<Type, object> settings = new Dictionary<Type, object>();

        /// <summary>
        /// One shared instance of the given settings class, made on first use.
        /// </summary>
        public static object Get(Type settingsType)
        {
            object value;
            if (!settings.TryGetValue(settingsType, out value))
            {
                value = Activator.CreateInstance(settingsType);
                settings[settingsType] = value;
            }
            return value;
        }
    }
}
