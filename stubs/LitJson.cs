// Stand-in for the rest of LitJson (JsonMapper, JsonData, JsonWriter), which NuGet does not serve here:
// only the members that the scripts call, parsing with System.Text.Json.
using System.Text.Json;

namespace LitJson {

	public class JsonWriter {}

	public class JsonData {
		JsonElement element;
		public JsonData (JsonElement element) { this.element = element; }
		/// <summary>
		/// This counts arrays only, while LitJson's Count also counts an object's keys.
		/// </summary>
		public int Count => element.GetArrayLength();
		public JsonData this[int index] => new JsonData(element[index]);
		public JsonData this[string key] => new JsonData(element.GetProperty(key));
		public static explicit operator string (JsonData data) => data.element.GetString();
		public override string ToString () => element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
	}

	public static class JsonMapper {
		public static JsonData ToObject (string json) => new JsonData(JsonDocument.Parse(json).RootElement);
	}
}
