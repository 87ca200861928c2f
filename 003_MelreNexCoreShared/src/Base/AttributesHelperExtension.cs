/*
 * Enum extension helpers that read attributes off an enum value's field by reflection:
 * Enum.GetName finds the value's name, GetRuntimeField fetches that field, and a
 * DescriptionAttribute or TotalPropertiesAttribute is read from it.
 */
using System;
using System.Reflection;
using Driver.Core;
using MelreNex.Core.Shared.Logging;

namespace MelreNex.Core.Shared.Base
{
    public static class AttributesHelperExtension
    {
        /// <summary>
        /// Returns null when the value has no name (an undefined number such as a cast 99) or when
        /// its field lacks the attribute.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var enumType = value.GetType();
            // When aliases share a value, GetName may return any one of their names, so an alias
            // field without the attribute can give null.
            var name = Enum.GetName(enumType, value);

            if (name != null)
            {
                var field = enumType.GetRuntimeField(name);

                if (field?.GetCustomAttribute(typeof(DescriptionAttribute)) is DescriptionAttribute attr)
                {
                    return attr.Description;
                }
            }

            return null;
        }

        /// <summary>
        /// Same lookup as GetDescription, but a miss returns 0 instead of null.
        /// </summary>
        public static long TotalNumberOfProperties(this Enum value)
        {
            var enumType = value.GetType();
            var name = Enum.GetName(enumType, value);

            if (name != null)
            {
                var field = enumType.GetRuntimeField(name);

                if (field?.GetCustomAttribute(typeof(TotalPropertiesAttribute)) is TotalPropertiesAttribute attr)
                {
                    return attr.TotalProperties;
                }
            }

            return 0;
        }
    }
}
