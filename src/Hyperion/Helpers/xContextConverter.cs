using Newtonsoft.Json;
using System;
using RalroRex.Helpers;

namespace Hyperion.Helpers
{
	/// <summary>
	/// Write-only adapter that hands serialization to the RalroRex converter, so this type can be
	/// registered anywhere Newtonsoft.Json expects a JsonConverter.
	/// </summary>
	public class xContextConverter : JsonConverter
	{
		private JsonContextConverter _ralroRexConverter = new JsonContextConverter();

		public override bool CanConvert(Type objectType)
		{
			return _ralroRexConverter.CanConvert(objectType);
		}

		/// <summary>
		/// Reading is disabled, so Newtonsoft.Json never calls ReadJson on this converter.
		/// </summary>
		public override bool CanRead => false;
		public override bool CanWrite => true;

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			_ralroRexConverter.WriteJson(writer, value, serializer);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			throw new Exception("Should never happen");
		}
	}
}
