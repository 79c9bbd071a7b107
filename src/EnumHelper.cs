/*
 * Returns every declared value of the given enum type as an array.
 */
using System;

public static class EnumHelper
{
    public static Array GetEnumValues(Type type) => Enum.GetValues(type);
}
