// Stand-in for the JSONObject library; not the library itself, only what SceneSwitcher calls. It keeps
// its own tree (a field holds the JSONObject itself, so entries added later still print) and hands
// parsing and printing on to System.Text.Json.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type;

	public List<JSONObject> list = new List<JSONObject>();

	public List<string> keys = new List<string>();

	public string str;

	public float n;

	public bool b;

	public JSONObject(Type t)
	{
		type = t;
	}

	// maxDepth <= 0 takes System.Text.Json's own limit; not strict allows trailing commas and comments.
	public JSONObject(string text, int maxDepth, bool storeExcessLevels, bool strict)
	{
		JsonDocumentOptions options = new JsonDocumentOptions { MaxDepth = maxDepth > 0 ? maxDepth : 0, AllowTrailingCommas = !strict, CommentHandling = strict ? JsonCommentHandling.Disallow : JsonCommentHandling.Skip };
		// storeExcessLevels is ignored here; the JSONObject library keeps levels past maxDepth as
		// unparsed strings, while System.Text.Json throws a JsonException on text deeper than
		// MaxDepth.
		using (JsonDocument document = JsonDocument.Parse(text, options)) Read(document.RootElement);
	}

	private JSONObject(JsonElement e)
	{
		Read(e);
	}

	private void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				type = Type.OBJECT;
				foreach (JsonProperty p in e.EnumerateObject()) AddField(p.Name, new JSONObject(p.Value));
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				list = e.EnumerateArray().Select(i => new JSONObject(i)).ToList();
				break;
			case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
			case JsonValueKind.Number: type = Type.NUMBER; n = (float) e.GetDouble(); break;
			case JsonValueKind.True:
			case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
			default: type = Type.NULL; break;
		}
	}

	public void AddField(string name, float value) { AddField(name, new JSONObject(Type.NUMBER) { n = value }); }

	public void AddField(string name, string value) { AddField(name, new JSONObject(Type.STRING) { str = value }); }

	public void AddField(string name, JSONObject value)
	{
		keys.Add(name);
		list.Add(value);
	}

	public void Add(JSONObject value) { list.Add(value); }

	public JSONObject this[string name]
	{
		get
		{
			int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
			return i < 0 ? null : list[i];
		}
	}

	public string Print(bool pretty)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = pretty })) Write(writer);
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	private void Write(Utf8JsonWriter w)
	{
		switch (type)
		{
			case Type.OBJECT:
				w.WriteStartObject();
				for (int i = 0; i < list.Count; i++)
				{
					w.WritePropertyName(keys[i]);
					list[i].Write(w);
				}

				w.WriteEndObject();
				break;
			case Type.ARRAY:
				w.WriteStartArray();
				foreach (JSONObject item in list) item.Write(w);
				w.WriteEndArray();
				break;
			case Type.STRING: w.WriteStringValue(str); break;
			case Type.NUMBER: w.WriteNumberValue(n); break;
			case Type.BOOL: w.WriteBooleanValue(b); break;
			default: w.WriteNullValue(); break;
		}
	}
}
