// Stand-in for the ICSharpCode.Core add-in library, which is not served: only the members that the
// workbench (001_FBeditorBase) and its add-in (005_FxEdit) call, doing the same work: strings and
// images from registered resource managers in the current language, properties kept in a file,
// menu commands and conditions.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;

namespace ICSharpCode.Core
{
    public class ResourceNotFoundException : Exception
    {
        public ResourceNotFoundException(string resource) : base("Resource not found: " + resource) { }
    }

    /// <summary>Strings, bitmaps and icons from the registered resources, in the current language.</summary>
    public static class ResourceService
    {
        private static readonly List<ResourceManager> managers = new List<ResourceManager>();
        private static string language;

        /// <summary>Raised after the language has changed.</summary>
        public static event EventHandler LanguageChanged;

        /// <summary>The culture code of the user interface, kept in the properties.</summary>
        public static string Language
        {
            get
            {
                if (language == null)
                    language = PropertyService.Get("CoreProperties.UILanguage", "en");
                return language;
            }
            set
            {
                if (value == Language)
                    return;
                language = value;
                PropertyService.Set("CoreProperties.UILanguage", value);
                if (LanguageChanged != null)
                    LanguageChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>Adds the resources baseResourceName of the assembly; later ones win.</summary>
        public static void RegisterStrings(string baseResourceName, Assembly assembly)
        {
            foreach (ResourceManager rm in managers)
                if (rm.BaseName == baseResourceName)
                    return;
            managers.Insert(0, new ResourceManager(baseResourceName, assembly));
        }

        private static object Find(string name, bool isString)
        {
            CultureInfo culture = new CultureInfo(Language);
            foreach (ResourceManager rm in managers)
            {
                object o = isString ? rm.GetString(name, culture) : rm.GetObject(name, culture);
                if (o != null)
                    return o;
            }
            throw new ResourceNotFoundException(name);
        }

        public static string GetString(string name) { return (string)Find(name, true); }

        public static Bitmap GetBitmap(string name)
        {
            object o = Find(name, false);
            return o as Bitmap ?? ((Icon)o).ToBitmap();
        }

        public static Icon GetIcon(string name) { return (Icon)Find(name, false); }
    }

    /// <summary>Named properties, saved to a file in ConfigDirectory whenever one is set.</summary>
    public static class PropertyService
    {
        private static Dictionary<string, string> properties;
        private static string configDirectory;

        public static string ConfigDirectory
        {
            get
            {
                // Derived here from the user's application-data folder. The library takes it from
                // PropertyService.InitializeService.
                if (configDirectory == null)
                    configDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FBeditor");
                Directory.CreateDirectory(configDirectory);
                return configDirectory;
            }
        }

        private static string FileName { get { return Path.Combine(ConfigDirectory, "FBeditorProperties.xml"); } }

        private static Dictionary<string, string> Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                        try
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(FileName);
                            foreach (XmlElement e in doc.DocumentElement.ChildNodes)
                                properties[e.GetAttribute("name")] = e.GetAttribute("value");
                        }
                        catch (XmlException ex)
                        {
                            LoggingService.Error(ex);
                        }
                }
                return properties;
            }
        }

        public static T Get<T>(string key, T defaultValue)
        {
            string text;
            if (!Properties.TryGetValue(key, out text))
                return defaultValue;
            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static void Set<T>(string key, T value)
        {
            Properties[key] = TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
            // From here on, the whole property file is rewritten on every Set. The library keeps
            // changes in memory until PropertyService.Save is called.
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Properties");
            doc.AppendChild(root);
            foreach (KeyValuePair<string, string> p in Properties)
            {
                XmlElement e = doc.CreateElement("Property");
                e.SetAttribute("name", p.Key);
                e.SetAttribute("value", p.Value);
                root.AppendChild(e);
            }
            doc.Save(FileName);
        }
    }

    public static class LoggingService
    {
        /// <summary>
        /// Only writes to standard error. The library hands errors to its logging back end.
        /// </summary>
        public static void Error(object message)
        {
            Console.Error.WriteLine("ERROR: " + message);
        }
    }

    public static class FileUtility
    {
        /// <summary>The folder of the program, without a trailing separator.</summary>
        public static string ApplicationRootPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }
    }

    public abstract class AbstractMenuCommand
    {
        public abstract void Run();
    }

    public interface IConditionEvaluator
    {
        bool IsValid(object caller, Condition condition);
    }

    /// <summary>String properties; a missing key reads as "".</summary>
    public class Properties
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public string this[string key]
        {
            get { string v; return values.TryGetValue(key, out v) ? v : ""; }
            set { values[key] = value; }
        }
    }

    /// <summary>A condition's properties, handed to an IConditionEvaluator.</summary>
    public class Condition
    {
        private readonly Properties properties;

        public Condition(Properties properties)
        {
            this.properties = properties;
        }

        public Properties Properties { get { return properties; } }
    }
}
