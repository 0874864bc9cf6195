using System;
using System.Reflection;
using System.Linq;

namespace Alchemy.Helpers
{
    public class EnumHelper
    {
        public static T[] GetEnumValues<T>()
        {
            Type enumType = typeof(T);

            // Can't use type constraints on value types, so have to do check like this
            if (enumType.IsEnum == false)
            {
                throw new ArgumentException("Type '" + enumType.Name + "' is not an enum");
            }

            // Enum members are the public static literal fields. The Static flag leaves out the
            // instance field that holds the underlying value.
            return (enumType.GetFields(BindingFlags.Static | BindingFlags.Public).Where(field => field.IsLiteral).Select(field => (T)field.GetValue(enumType))).ToArray<T>();
        }

        public static string[] GetEnumStrings<T>()
        {
            Type enumType = typeof(T);

            // Can't use type constraints on value types, so have to do check like this
            if (enumType.IsEnum == false)
            {
                throw new ArgumentException("Type '" + enumType.Name + "' is not an enum");
            }

            // The same field filter as GetEnumValues applies, so names line up with values by
            // index.
            return (enumType.GetFields(BindingFlags.Static | BindingFlags.Public).Where(field => field.IsLiteral).Select(field => field.Name)).ToArray<string>();
        }
    }
}
