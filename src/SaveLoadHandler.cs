/*
 * Save serializes a value with the shared settings and overwrites the file for its key. Load reads
 * that whole file back with the same settings. Exist checks for the file first, since
 * File.ReadAllText throws FileNotFoundException when it is missing. The nested resolver decides
 * which members are written, how they are named and how objects are created on load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// Saves each value as a JSON file named by its key under Application.persistentDataPath. Objects
/// are written field by field, private ones and property backing fields included, so models with
/// private setters round-trip; a class without a parameterless constructor is created without
/// running one. Engine objects (sprites and the like) and delegates are not saved.
/// </summary>
public static class SaveLoadHandler
{
    private class FieldContractResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            var members = new List<MemberInfo>();
            for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
            {
                // Walking up the base types with DeclaredOnly lists each field once.
                // InsertRange(0) puts base-class fields before derived ones. Fields marked
                // NonSerialized are filtered out.
                members.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)));
            }
            return members;
        }

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            // MemberSerialization.Fields is forced, so the member list above is used whatever
            // attributes the type carries.
            IList<JsonProperty> properties = base.CreateProperties(type, MemberSerialization.Fields);
            foreach (JsonProperty property in properties)
            {
                // Every field is made readable and writable, so private and readonly fields are
                // written and read back alike.
                property.Readable = property.Writable = true;
                // Each name is prefixed with its declaring type, so same-named fields in a base
                // and a derived class do not collide. For example, LevelRewardInfo.money is
                // written as "LevelRewardInfo.money". Renaming a class or field therefore changes
                // the key, and files written before the rename no longer fill it.
                property.PropertyName = property.DeclaringType.Name + "." + property.UnderlyingName;
            }
            return properties;
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            JsonObjectContract contract = base.CreateObjectContract(objectType);
            // A class with no parameterless constructor is created without running any constructor
            // or field initializer. Fields absent from the JSON then keep their default, such as
            // null for lists.
            if (!objectType.IsValueType && objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                contract.DefaultCreatorNonPublic = false;
            }
            return contract;
        }
    }

    /// <summary>
    /// Replace makes a loaded collection take the place of one made by a constructor or initializer
    /// instead of being appended to it.
    /// </summary>
    private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
    {
        ContractResolver = new FieldContractResolver(),
        ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
    };

    private static string PathOf(string key)
    {
        return Path.Combine(Application.persistentDataPath, key + ".json");
    }

    public static bool Exist(string key)
    {
        return File.Exists(PathOf(key));
    }

    public static void Save<T>(string key, T value)
    {
        File.WriteAllText(PathOf(key), JsonConvert.SerializeObject(value, typeof(T), settings));
    }

    public static T Load<T>(string key)
    {
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(PathOf(key)), settings);
    }
}
