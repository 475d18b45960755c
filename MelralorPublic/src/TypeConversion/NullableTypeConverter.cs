/*
 * Type-conversion helpers that unwrap Nullable<T> to its underlying type. ChangeType returns null
 * for a null value with a nullable target, parses enums from the value's ToString through
 * Enum.Parse, and otherwise uses Convert.ChangeType. IsEnumType reports whether a type, or the
 * type wrapped by Nullable, is an enum.
 */
using System;
using System.ComponentModel;

namespace Melralor.Public.TypeConversion
{
    public static class NullableTypeConverter
    {
        /// <summary>
        /// converts value to target conversionType
        /// NOTE: if conversion type is Nullable then conversion is to
        ///		  UnderlyingType of Nullable type
        /// </summary>
        /// <param name="conversionType"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static object ChangeType(object value, Type conversionType)
        {
            if (conversionType == null)
            {
                throw new ArgumentNullException("conversionType");
            }

            if (conversionType.IsGenericType &&
                conversionType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                // A null value returns null only for nullable targets; for a plain enum target
                // value.ToString() throws NullReferenceException, and Convert.ChangeType throws
                // InvalidCastException for a value-type target.
                if (value == null)
                {
                    return null;
                }

                NullableConverter nullableConverter = 
                    new NullableConverter(conversionType);

                conversionType = nullableConverter.UnderlyingType;
            }

            if (conversionType.IsEnum)
            {
                // Enum.Parse accepts a member name or a numeric string and is case-sensitive; for
                // example ("Manual", ExposureMode?) unwraps to ExposureMode and returns Manual.
                return Enum.Parse(conversionType, value.ToString());
            }

                // Example: ("3", typeof(int?)) unwraps to Int32 and returns a boxed 3, not a
                // Nullable instance.
                return Convert.ChangeType(value, conversionType);
        }

        public static bool IsEnumType(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("conversionType");
            }

            if (type.IsGenericType &&
                type.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                NullableConverter nullableConverter = 
                    new NullableConverter(type);

                // int? unwraps to Int32 and returns false, while an enum wrapped in Nullable
                // unwraps to the enum and returns true.
                type = nullableConverter.UnderlyingType;
            }

            if (type.IsEnum)
            {
                return true;
            }

            return false;
        }
    }
}
