// Stand-in for the SimpleJSON plug-in: the reading side the scripts use, parsed by System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		internal readonly JsonElement e;

		internal JSONNode(JsonElement e) { this.e = e; }

		internal static JSONNode Wrap(JsonElement e)
		{
			return e.ValueKind == JsonValueKind.Array ? new JSONArray(e) : new JSONNode(e);
		}

		public static JSONNode Parse(string text)
		{
			var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument doc = JsonDocument.Parse(text, options)) {
				return Wrap(doc.RootElement.Clone());
			}
		}

		public JSONNode this[string key]
		{
			get {
				JsonElement v;
				// A missing key gives null here, while SimpleJSON gives a lazy node that equals
				// null but can still be indexed, so node["a"]["b"] with "a" missing throws here
				// but not there.
				return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out v) ? Wrap(v) : null;
			}
		}

		public JSONNode this[int index]
		{
			get { return e.ValueKind == JsonValueKind.Array && index >= 0 && index < e.GetArrayLength() ? Wrap(e[index]) : null; }
		}

		public JSONArray AsArray { get { return this as JSONArray; } }

		public int AsInt
		{
			get {
				double d;
				return double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
		}

		public string Value
		{
			get {
				switch (e.ValueKind) {
					case JsonValueKind.String: return e.GetString();
					case JsonValueKind.Object:
					case JsonValueKind.Array: return "";
					default: return e.GetRawText();
				}
			}
		}

		public static implicit operator string(JSONNode n) { return (object)n == null ? null : n.Value; }
	}

	public class JSONArray : JSONNode, IEnumerable<JSONNode>
	{
		internal JSONArray(JsonElement e) : base(e) {}

		public IEnumerator<JSONNode> GetEnumerator()
		{
			foreach (JsonElement x in e.EnumerateArray()) yield return Wrap(x);
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
