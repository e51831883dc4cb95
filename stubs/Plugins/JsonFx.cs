// Stand-in for JsonFx (namespace Pathfinding.Serialization.JsonFx): JsonReader and JsonWriter, handing on to Newtonsoft.Json with JsonFx's member rules.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Pathfinding.Serialization.JsonFx
{
	public static class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			return JsonConvert.DeserializeObject<T>(value, JsonFxRules.Settings);
		}
	}

	public static class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, JsonFxRules.Settings);
		}
	}

	// A [JsonOptIn] class: its [JsonMember] fields and properties, private ones and those of its base classes too.
	// Any other class: its public instance fields and the public properties that have a setter (get-only ones such as
	// Vector3.normalized are computed, not data). Enums as their names (numbers are read too); objects are made anew on reading.
	class JsonFxRules : DefaultContractResolver
	{
		public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new JsonFxRules(),
			Converters = { new StringEnumConverter() },
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
			DateParseHandling = DateParseHandling.None,
		};

		protected override List<MemberInfo> GetSerializableMembers(Type type)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			bool optIn = type.IsDefined(typeof(JsonOptInAttribute), true);
			var members = new List<MemberInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (MemberInfo m in t.GetMembers(all))
				{
					bool take = optIn
						? m.IsDefined(typeof(JsonMemberAttribute), true)
						: m is FieldInfo f ? f.IsPublic
						: m is PropertyInfo p && p.GetGetMethod() != null && p.SetMethod != null && p.GetIndexParameters().Length == 0;
					if (take && members.All(x => x.Name != m.Name))
						members.Add(m);
				}
			}
			return members;
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			JsonProperty property = base.CreateProperty(member, memberSerialization);
			property.Ignored = false;
			property.Readable = true;
			property.Writable = member is FieldInfo f ? !f.IsInitOnly : ((PropertyInfo)member).SetMethod != null;
			return property;
		}
	}
}
