/*
 * Unwraps a response whose "value" field RestSharp maps onto Value.
 */
namespace Integration.Services.Api
{
    public class Container<T>
    {
        [RestSharp.Deserializers.DeserializeAs(Name = "value")]
        public T Value { get; set; }
    }
}
