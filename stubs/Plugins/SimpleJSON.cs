// Stand-in for the SimpleJSON library: JSON.Parse and the JSONNode members the scripts use,
// handing on to System.Text.Json. A missing key or index gives an empty node, never a throw.
using System.Text.Json;

namespace SimpleJSON {

	public class JSONNode {
		readonly JsonElement element;
		readonly bool exists;

		internal JSONNode() { }

		internal JSONNode(JsonElement element) {
			this.element = element;
			exists = true;
		}

		public JSONNode this[string key] {
			get { return exists && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement e) ? new JSONNode(e) : new JSONNode(); }
		}

		public JSONNode this[int index] {
			get { return index >= 0 && index < Count && element.ValueKind == JsonValueKind.Array ? new JSONNode(element[index]) : new JSONNode(); }
		}

		public int Count {
			get {
				if (!exists) {
					return 0;
				}
				if (element.ValueKind == JsonValueKind.Array) {
					return element.GetArrayLength();
				}
				int n = 0;
				if (element.ValueKind == JsonValueKind.Object) {
					foreach (var p in element.EnumerateObject()) {
						n++;
					}
				}
				return n;
			}
		}

		public string Value {
			get {
				if (!exists || element.ValueKind == JsonValueKind.Null) {
					return "";
				}
				return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
			}
		}

		public int AsInt {
			get {
				double d;
				return double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
		}

		public static implicit operator string(JSONNode node) { return node.Value; }

		public override string ToString() { return exists ? element.GetRawText() : ""; }
	}

	public static class JSON {
		/// <summary>Empty text gives null, as the library's parser does.</summary>
		public static JSONNode Parse(string text) { return string.IsNullOrWhiteSpace(text) ? null : new JSONNode(JsonDocument.Parse(text).RootElement); }
	}
}
