/*
 * Dictionary helpers: an upsert, a conversion of LINQ groupings into key-to-list maps, and two
 * GetValueOrDefault lookups that return a fallback when the key is missing and turn stored text
 * into bool or int when one is requested.
 */
using System.Collections.Generic;
using System.Linq;

public static class Dictionary_Extensions
{
    public static void CreateNewOrUpdateExisting<TKey, TValue>(this IDictionary<TKey, TValue> map, 
    TKey key, 
    TValue value)
    {
        if (map.ContainsKey(key))
            map[key] = value;
        else
            map.Add(key, value);
    }

    public static Dictionary<TKey, List<TValue>> ToDictionary<TKey, TValue>(this IEnumerable<IGrouping<TKey, TValue>> groupings)
    {

        // A repeated group key makes ToDictionary throw; GroupBy output never repeats a key.
        return groupings.ToDictionary(group => group.Key, group => group.ToList());
    }

    public static T GetValueOrDefault<T>(this Dictionary<string, object> metaDataObj, string key, T defaultValue)
    {
        if (metaDataObj.ContainsKey(key))
        {
            // For bool and int, a stored value of that type is returned as it is, and otherwise it
            // is parsed as a string; "true" gives true, and "yes" gives defaultValue.
            if (typeof(T) == typeof(bool))
            {
                if (metaDataObj[key] is bool)
                    return (T)metaDataObj[key];

                bool flag;
                // The string cast throws InvalidCastException for any other stored type, such as
                // an int.
                if (!bool.TryParse((string) metaDataObj[key], out flag))
                    return defaultValue;
                
                return (T)(object)flag;
            }
            if (typeof(T) == typeof(int))
            {
                if (metaDataObj[key] is int)
                    return (T)metaDataObj[key];

                int value;
                if (!int.TryParse((string) metaDataObj[key], out value))
                    return defaultValue;
                
                return (T)(object)value;
            }
            // Other types are cast directly, so a stored value of a different type throws.
            return (T)metaDataObj[key];
        }
        return defaultValue;
    }

    public static TValue GetValueOrDefault<TKey, TValue>(
        this IDictionary<TKey, TValue> metaDataObj,
        TKey key,
        TValue defaultValue
    )
    {
        if (metaDataObj.ContainsKey(key))
        {
            if (typeof(TValue) == typeof(bool))
            {
                if (metaDataObj[key] is bool)
                    return metaDataObj[key];

                bool flag;
                // Unlike the string-keyed overload, any stored value goes through ToString before
                // parsing, so a null value throws.
                if (!bool.TryParse(metaDataObj[key].ToString(), out flag))
                    return defaultValue;
                
                return (TValue)(object)flag;
            }
            if (typeof(TValue) == typeof(int))
            {
                int value;
                if (!int.TryParse(metaDataObj[key].ToString(), out value))
                    return defaultValue;
                
                return (TValue)(object)value;
            }
            return metaDataObj[key];
        }
        return defaultValue;
    }
}
