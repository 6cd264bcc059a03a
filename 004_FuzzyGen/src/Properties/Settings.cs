/*
 * Holds one user-scoped setting, Language, which defaults to "en" and is read and written by key;
 * Default returns one synchronized shared instance.
 */
using System.Configuration;

namespace FuzzyGen.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("en")]
        public string Language
        {
            get { return (string)this["Language"]; }
            set { this["Language"] = value; }
        }
    }
}
