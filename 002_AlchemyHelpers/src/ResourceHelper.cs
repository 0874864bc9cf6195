/*
 * Provides reflection and culture helpers for localization. GetNeutralCulture climbs Parent links
 * from a culture, and GetRecourceStrings maps each public static string property to its current
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Globalization;

namespace Alchemy.Helpers
{
    public class ResourceHelper
    {
        public static CultureInfo GetNeutralCulture(CultureInfo culture)
        {
            CultureInfo neutralCulture = culture;

            while (!neutralCulture.IsNeutralCulture)
            {
                // The walk stops before the invariant culture. For example, "en-US" moves to its
                // neutral parent "en", while a specific culture whose parent is invariant is
                // returned unchanged.
                if (neutralCulture.Parent.Name == CultureInfo.InvariantCulture.Name) break;
                neutralCulture = neutralCulture.Parent;
            }
            return neutralCulture;
        }

        public static Dictionary<string, string> GetRecourceStrings(object resourceClass)
        {
            // The type is read from the passed instance, so a null argument throws here.
            Type ResourceType = resourceClass.GetType();
            Dictionary<string, string> names = new Dictionary<string, string>();

            PropertyInfo[] proInfo = ResourceType.GetProperties(BindingFlags.Static | BindingFlags.Public).Where(field => field.PropertyType == typeof(string)).ToArray();
            
            foreach (var info in proInfo)
            {
                names.Add(info.Name, (string)info.GetValue(resourceClass,null));
            }

            return names;
        }
    }
}
