// Stand-in for JsonFx (namespace Pathfinding.Serialization.JsonFx): the attributes that mark what a class writes and reads.
using System;

namespace Pathfinding.Serialization.JsonFx
{
	/// <summary>A class marked so writes and reads only its [JsonMember] fields and properties.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public class JsonOptInAttribute : Attribute { }

	/// <summary>A field or property that a [JsonOptIn] class writes and reads, private ones too.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class JsonMemberAttribute : Attribute { }
}
