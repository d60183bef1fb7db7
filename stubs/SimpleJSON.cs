// Stands in for the SimpleJSON library (JSON.Parse, JSONNode): a replacement that parses with System.Text.Json.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		public static JSONNode Parse(string aJSON)
		{
			// As SimpleJSON, text that is not JSON (an error page, say) gives no node.
			try
			{
				return new JSONNode(JsonNode.Parse(aJSON, null, options));
			}
			catch (JsonException)
			{
				return null;
			}
		}
	}

	// A node of the parsed tree; a missing key or index reads as an empty node (Value "", AsInt 0, Count 0).
	public class JSONNode
	{
		readonly JsonNode node;

		public JSONNode(JsonNode node)
		{
			this.node = node;
		}

		public JSONNode this[string key]
		{
			get
			{
				JsonObject o = node as JsonObject;
				JsonNode child;
				return new JSONNode(o != null && o.TryGetPropertyValue(key, out child) ? child : null);
			}
		}

		// By position: array elements, or an object's values in order.
		public JSONNode this[int index]
		{
			get
			{
				if (index < 0 || index >= Count)
				{
					return new JSONNode(null);
				}
				JsonArray a = node as JsonArray;
				return new JSONNode(a != null ? a[index] : node.AsObject().GetAt(index).Value);
			}
		}

		public int Count
		{
			get
			{
				if (node is JsonArray)
				{
					return node.AsArray().Count;
				}
				return node is JsonObject ? node.AsObject().Count : 0;
			}
		}

		public string Value
		{
			get
			{
				JsonValue v = node as JsonValue;
				if (v == null)
				{
					return "";
				}
				string s;
				return v.TryGetValue(out s) ? s : v.ToJsonString();
			}
		}

		public int AsInt
		{
			get
			{
				int i;
				double d;
				if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
				{
					return i;
				}
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
		}

		public override string ToString()
		{
			return node == null ? "" : node.ToJsonString();
		}
	}
}
