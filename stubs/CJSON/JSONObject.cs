// Stands in for the CJSON JSONObject class (the members ScoreHandlerImplementation uses); parsing is done by System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace CJSON
{
	/// <summary>
	/// A JSON value. An OBJECT keeps its member names in keys and their values in list, in the same
	/// order; an ARRAY keeps its elements in list; numbers are in n, booleans in b, strings in str.
	/// </summary>
	public class JSONObject
	{
		public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

		Type type;
		public List<JSONObject> list;
		List<string> keys;
		string str;
		public double n;
		public bool b;

		public JSONObject(Type t)
		{
			type = t;
			if (t == Type.OBJECT || t == Type.ARRAY)
			{
				list = new List<JSONObject>();
				keys = new List<string>();
			}
		}

		public JSONObject(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				Fill(document.RootElement);
			}
		}

		JSONObject(JsonElement element)
		{
			Fill(element);
		}

		void Fill(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					type = Type.OBJECT;
					list = new List<JSONObject>();
					keys = new List<string>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						keys.Add(property.Name);
						list.Add(new JSONObject(property.Value));
					}
					break;
				case JsonValueKind.Array:
					type = Type.ARRAY;
					list = new List<JSONObject>();
					keys = new List<string>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						list.Add(new JSONObject(item));
					}
					break;
				case JsonValueKind.String:
					type = Type.STRING;
					str = element.GetString();
					break;
				case JsonValueKind.Number:
					type = Type.NUMBER;
					n = element.GetDouble();
					break;
				case JsonValueKind.True:
				case JsonValueKind.False:
					type = Type.BOOL;
					b = element.GetBoolean();
					break;
				default:
					type = Type.NULL;
					break;
			}
		}

		/// <summary>
		/// The value of the named member of an object; null when there is none (or this is not an object).
		/// </summary>
		public JSONObject GetField(string name)
		{
			if (type != Type.OBJECT)
			{
				return null;
			}
			int index = keys.IndexOf(name);
			return index < 0 ? null : list[index];
		}

		public void AddField(string name, int value)
		{
			JSONObject number = new JSONObject(Type.NUMBER);
			number.n = value;
			AddField(name, number);
		}

		public void AddField(string name, string value)
		{
			JSONObject text = new JSONObject(Type.STRING);
			text.str = value;
			AddField(name, text);
		}

		void AddField(string name, JSONObject value)
		{
			keys.Add(name);
			list.Add(value);
		}

		/// <summary>
		/// Appends an element to an array.
		/// </summary>
		public void Add(JSONObject obj)
		{
			list.Add(obj);
		}

		/// <summary>
		/// Compact JSON text of this value.
		/// </summary>
		public string print()
		{
			StringBuilder builder = new StringBuilder();
			Print(builder);
			return builder.ToString();
		}

		void Print(StringBuilder builder)
		{
			switch (type)
			{
				case Type.OBJECT:
					builder.Append('{');
					for (int i = 0; i < list.Count; i++)
					{
						if (i > 0)
						{
							builder.Append(',');
						}
						builder.Append(JsonSerializer.Serialize(keys[i])).Append(':');
						list[i].Print(builder);
					}
					builder.Append('}');
					break;
				case Type.ARRAY:
					builder.Append('[');
					for (int i = 0; i < list.Count; i++)
					{
						if (i > 0)
						{
							builder.Append(',');
						}
						list[i].Print(builder);
					}
					builder.Append(']');
					break;
				case Type.STRING:
					builder.Append(JsonSerializer.Serialize(str));
					break;
				case Type.NUMBER:
					builder.Append(n.ToString("R", CultureInfo.InvariantCulture));
					break;
				case Type.BOOL:
					builder.Append(b ? "true" : "false");
					break;
				default:
					builder.Append("null");
					break;
			}
		}
	}
}
