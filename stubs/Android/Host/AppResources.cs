// Stand-in device runtime: the app's resources. Ids come from the app's Resource class (its nested
// Id, Layout, String... constants, found by reflection); values and layouts come from the app's
// Resources/ folder copied beside the program (Resources/values/*.xml, Resources/layout/*.xml, ...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace StandIn.Host
{
    public static class AppResources
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        static readonly object gate = new object();
        static Assembly appAssembly;
        static Type resourceClass;
        static Dictionary<string, Dictionary<string, int>> ids;
        static Dictionary<int, (string Kind, string Name)> names;
        static Dictionary<string, Dictionary<string, XElement>> values;
        static int nextSynthetic = 0x7e000000;

        /// <summary>The app's folder of resources: its Resources/ beside the program unless set.</summary>
        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The app assembly: set by the device program, else the one holding an Application or Activity subclass.</summary>
        public static Assembly AppAssembly
        {
            get
            {
                if (appAssembly == null)
                    appAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => !a.IsDynamic && FindResourceClass(a) != null
                        && a != typeof(AppResources).Assembly);
                return appAssembly;
            }
            set
            {
                lock (gate)
                {
                    appAssembly = value;
                    resourceClass = null;
                    ids = null;
                    names = null;
                }
            }
        }

        public static Type ResourceClass
        {
            get
            {
                if (resourceClass == null && AppAssembly != null)
                    resourceClass = FindResourceClass(AppAssembly);
                return resourceClass;
            }
        }

        static Type FindResourceClass(Assembly assembly)
        {
            var designer = assembly.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>();
            if (designer != null)
                return assembly.GetType(designer.FullName);
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            return types.FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null)
                ?? types.FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
        }

        /// <summary>Resource kind class name (Id, Layout, String, Dimension...) to folder/tag name.</summary>
        static string KindOf(string nested)
        {
            switch (nested)
            {
                case "Dimension": return "dimen";
                case "Animation": return "anim";
                case "Boolean": return "bool";
                default: return nested.ToLowerInvariant();
            }
        }

        static void LoadIds()
        {
            lock (gate)
            {
                if (ids != null)
                    return;
                var kinds = new Dictionary<string, Dictionary<string, int>>();
                var reverse = new Dictionary<int, (string, string)>();
                if (ResourceClass != null)
                {
                    foreach (var nested in ResourceClass.GetNestedTypes())
                    {
                        var kind = KindOf(nested.Name);
                        var map = new Dictionary<string, int>();
                        foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                        {
                            if (field.FieldType != typeof(int))
                                continue;
                            int value = (int)field.GetValue(null);
                            map[field.Name] = value;
                            if (!reverse.ContainsKey(value))
                                reverse[value] = (kind, field.Name);
                        }
                        kinds[kind] = map;
                    }
                }
                ids = kinds;
                names = reverse;
            }
        }

        /// <summary>The int of Resource.Kind.name; a name the Resource class lacks gets an id of its own.</summary>
        public static int GetId(string kind, string name)
        {
            LoadIds();
            lock (gate)
            {
                Dictionary<string, int> map;
                if (!ids.TryGetValue(kind, out map))
                    ids[kind] = map = new Dictionary<string, int>();
                int value;
                if (!map.TryGetValue(name, out value))
                {
                    value = nextSynthetic++;
                    map[name] = value;
                    names[value] = (kind, name);
                }
                return value;
            }
        }

        public static bool TryGetId(string kind, string name, out int value)
        {
            LoadIds();
            lock (gate)
            {
                Dictionary<string, int> map;
                value = 0;
                return ids.TryGetValue(kind, out map) && map.TryGetValue(name, out value);
            }
        }

        /// <summary>The name of an id (for Resource.Id ids the name that the device commands use).</summary>
        public static string GetName(int id)
        {
            LoadIds();
            lock (gate)
            {
                (string Kind, string Name) entry;
                return names.TryGetValue(id, out entry) ? entry.Name : null;
            }
        }

        public static string GetName(int id, string kind)
        {
            LoadIds();
            lock (gate)
            {
                Dictionary<string, int> map;
                if (ids.TryGetValue(kind, out map))
                    foreach (var pair in map)
                        if (pair.Value == id)
                            return pair.Key;
                return null;
            }
        }

        static string RequireName(int id, string kind)
        {
            var name = GetName(id, kind);
            if (name == null)
                throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " is no " + kind);
            return name;
        }

        /// <summary>The file of a layout, menu, xml... resource.</summary>
        public static string FileOf(int id, string kind)
        {
            var name = RequireName(id, kind);
            // Only the unqualified kind folder is searched, so a file in a folder such as
            // layout-land or layout-v21 is never chosen, unlike Android, which matches folders to
            // the configuration.
            var path = Path.Combine(Folder, kind, name + ".xml");
            if (!File.Exists(path))
            {
                var found = Directory.Exists(Path.Combine(Folder, kind))
                    ? Directory.GetFiles(Path.Combine(Folder, kind), name + ".*").FirstOrDefault()
                      ?? Directory.GetFiles(Path.Combine(Folder, kind)).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                    : null;
                if (found == null)
                    throw new Android.Content.Res.Resources.NotFoundException("No file for " + kind + "/" + name + " in " + Folder);
                path = found;
            }
            return path;
        }

        public static XElement LoadXml(int id, string kind)
        {
            return XDocument.Load(FileOf(id, kind)).Root;
        }

        static void LoadValues()
        {
            lock (gate)
            {
                if (values != null)
                    return;
                var all = new Dictionary<string, Dictionary<string, XElement>>();
                // Only the unqualified values folder is read, so values in folders such as
                // values-night or values-fr are ignored, unlike Android, which picks the folder
                // that matches the device configuration.
                var folder = Path.Combine(Folder, "values");
                if (Directory.Exists(folder))
                {
                    foreach (var file in Directory.GetFiles(folder, "*.xml"))
                    {
                        foreach (var element in XDocument.Load(file).Root.Elements())
                        {
                            var kind = element.Name.LocalName;
                            if (kind == "item")
                                kind = (string)element.Attribute("type") ?? kind;
                            if (kind == "string-array" || kind == "integer-array")
                                kind = "array";
                            var name = (string)element.Attribute("name");
                            if (name == null)
                                continue;
                            Dictionary<string, XElement> map;
                            if (!all.TryGetValue(kind, out map))
                                all[kind] = map = new Dictionary<string, XElement>();
                            map[name] = element;
                        }
                    }
                }
                values = all;
            }
        }

        static XElement ValueElement(string kind, string name)
        {
            LoadValues();
            Dictionary<string, XElement> map;
            XElement element;
            if (values.TryGetValue(kind, out map) && map.TryGetValue(name, out element))
                return element;
            throw new Android.Content.Res.Resources.NotFoundException("No " + kind + " named " + name + " in " + Path.Combine(Folder, "values"));
        }

        static string Unescape(string text)
        {
            text = text.Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
                text = text.Substring(1, text.Length - 2);
            return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\t", "\t");
        }

        /// <summary>A value of Resources/values by kind and name, references (@string/x) followed.</summary>
        public static string GetValue(string kind, string name)
        {
            var element = ValueElement(kind, name);
            return Resolve(Unescape(string.Concat(element.Nodes().Select(n => n is XText t ? t.Value : n.ToString()))));
        }

        public static string GetValue(int id, string kind)
        {
            return GetValue(kind, RequireName(id, kind));
        }

        /// <summary>Follows an @kind/name reference to its value; other text stays as it is.</summary>
        public static string Resolve(string text)
        {
            if (text == null || !text.StartsWith("@") || text.StartsWith("@+") || !text.Contains("/"))
                return text;
            var slash = text.IndexOf('/');
            var kind = text.Substring(1, slash - 1);
            // A framework reference such as @android:string/ok comes back unchanged, whereas
            // Android resolves it to the platform's value.
            if (kind.StartsWith("android:"))
                return text;
            var name = text.Substring(slash + 1);
            switch (kind)
            {
                case "string":
                case "dimen":
                case "color":
                case "integer":
                case "bool":
                    return GetValue(kind, name);
                default:
                    return text;
            }
        }

        /// <summary>A dimension in pixels at density 1 ("12dp", "14sp", "3px").</summary>
        public static float ParseDimension(string text)
        {
            text = Resolve(text).Trim();
            // The unit suffix is ignored, so "12dp", "12sp" and "12px" all give 12, and "1in" or
            // "2mm" give 1 and 2, whereas Android converts those units to pixels.
            int end = 0;
            while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '.' || text[end] == '-'))
                end++;
            return float.Parse(text.Substring(0, end), CultureInfo.InvariantCulture);
        }

        public static int ParseColor(string text)
        {
            text = Resolve(text).Trim().TrimStart('#');
            uint value = uint.Parse(text, NumberStyles.HexNumber);
            // A three-digit #RGB repeats each digit, so "#f80" gives 0xff000000 | 0xff0000 |
            // 0x8800 | 0 = 0xffff8800; a four-digit #ARGB is not expanded and keeps a zero alpha,
            // so "#8f00" gives 0x00008f00, unlike Android resources, which read it as 0x88ff0000.
            if (text.Length == 3)
                value = 0xff000000 | ((value & 0xf00) * 0x1100) | ((value & 0xf0) * 0x110) | ((value & 0xf) * 0x11);
            else if (text.Length == 6)
                value |= 0xff000000;
            return unchecked((int)value);
        }
    }
}
