// Stand-in for SimpleJSON (the Unity wiki JSON library, 1.x API: JSONNode/JSONClass/JSONArray/JSONData): parsing and writing hand on to System.Text.Json;
// a missing key gives a lazy node that equals null, reads as "" through Value and creates itself when assigned to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON) => JSONNode.Parse(aJSON);
	}

	public class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get => null; set { } }
		public virtual JSONNode this[string aKey] { get => null; set { } }
		public virtual string Value { get => string.Empty; set { } }
		public virtual int Count => 0;

		public virtual void Add(string aKey, JSONNode aItem) { }
		public virtual void Add(JSONNode aItem) => Add(string.Empty, aItem);

		public override string ToString()
		{
			using var ms = new MemoryStream();
			using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				Write(w);
			return Encoding.UTF8.GetString(ms.ToArray());
		}

		internal virtual void Write(Utf8JsonWriter w) => w.WriteNullValue();

		public static implicit operator JSONNode(string s) => new JSONData(s);
		public static implicit operator string(JSONNode d) => d == null ? null : d.Value;

		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null && a is JSONLazyCreator)
				return true;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b) => !(a == b);
		public override bool Equals(object obj) => ReferenceEquals(this, obj);
		public override int GetHashCode() => base.GetHashCode();

		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON))
				return null;
			try
			{
				using JsonDocument doc = JsonDocument.Parse(aJSON, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
				return From(doc.RootElement);
			}
			catch (JsonException e)
			{
				throw new Exception("JSON Parse: " + e.Message, e);
			}
		}

		static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var obj = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject())
						obj.Add(p.Name, From(p.Value));
					return obj;
				case JsonValueKind.Array:
					var arr = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray())
						arr.Add(From(item));
					return arr;
				case JsonValueKind.String:
					return new JSONData(e.GetString());
				case JsonValueKind.Number:
					return new JSONData(e.GetRawText(), JSONData.Kind.Number);
				case JsonValueKind.True:
				case JsonValueKind.False:
					return new JSONData(e.GetRawText(), JSONData.Kind.Bool);
				default:
					// A JSON null becomes an empty value that is written back as null; the
					// SimpleJSON 1.x parser keeps the unquoted token's text, so Value there reads
					// "null".
					return new JSONData(string.Empty, JSONData.Kind.Null);
			}
		}
	}

	public class JSONClass : JSONNode
	{
		readonly List<KeyValuePair<string, JSONNode>> m_Items = new List<KeyValuePair<string, JSONNode>>();

		int IndexOf(string key) => m_Items.FindIndex(p => p.Key == key);

		public override JSONNode this[string aKey]
		{
			get { int i = IndexOf(aKey); return i >= 0 ? m_Items[i].Value : new JSONLazyCreator(this, aKey); }
			set { int i = IndexOf(aKey); if (i >= 0) m_Items[i] = new KeyValuePair<string, JSONNode>(aKey, value); else m_Items.Add(new KeyValuePair<string, JSONNode>(aKey, value)); }
		}

		public override JSONNode this[int aIndex]
		{
			get => aIndex >= 0 && aIndex < m_Items.Count ? m_Items[aIndex].Value : null;
			set { if (aIndex >= 0 && aIndex < m_Items.Count) m_Items[aIndex] = new KeyValuePair<string, JSONNode>(m_Items[aIndex].Key, value); }
		}

		public override int Count => m_Items.Count;

		public override void Add(string aKey, JSONNode aItem)
		{
			if (string.IsNullOrEmpty(aKey))
				aKey = Guid.NewGuid().ToString();
			this[aKey] = aItem;
		}

		internal override void Write(Utf8JsonWriter w)
		{
			w.WriteStartObject();
			foreach (var p in m_Items)
			{
				w.WritePropertyName(p.Key);
				if (p.Value is null)
					w.WriteNullValue();
				else
					p.Value.Write(w);
			}
			w.WriteEndObject();
		}
	}

	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get => aIndex >= 0 && aIndex < m_List.Count ? m_List[aIndex] : new JSONLazyCreator(this);
			set { if (aIndex >= 0 && aIndex < m_List.Count) m_List[aIndex] = value; else m_List.Add(value); }
		}

		public override JSONNode this[string aKey] { get => new JSONLazyCreator(this); set => m_List.Add(value); }
		public override int Count => m_List.Count;
		public override void Add(string aKey, JSONNode aItem) => m_List.Add(aItem);

		internal override void Write(Utf8JsonWriter w)
		{
			w.WriteStartArray();
			foreach (JSONNode n in m_List)
			{
				if (n is null)
					w.WriteNullValue();
				else
					n.Write(w);
			}
			w.WriteEndArray();
		}
	}

	public class JSONData : JSONNode
	{
		internal enum Kind { String, Number, Bool, Null }

		string m_Data;
		Kind m_Kind;

		public JSONData(string aData) { m_Data = aData ?? string.Empty; }
		internal JSONData(string aData, Kind kind) { m_Data = aData; m_Kind = kind; }

		public override string Value { get => m_Data; set { m_Data = value ?? string.Empty; m_Kind = Kind.String; } }

		/// <summary>
		/// Numbers and booleans are written bare here, in the form they were parsed from;
		/// SimpleJSON 1.x writes every JSONData as a quoted string.
		/// </summary>
		internal override void Write(Utf8JsonWriter w)
		{
			switch (m_Kind)
			{
				case Kind.Number: w.WriteRawValue(m_Data); break;
				case Kind.Bool: w.WriteBooleanValue(m_Data == "true"); break;
				case Kind.Null: w.WriteNullValue(); break;
				default: w.WriteStringValue(m_Data); break;
			}
		}
	}

	internal class JSONLazyCreator : JSONNode
	{
		JSONNode m_Node;
		readonly string m_Key;

		public JSONLazyCreator(JSONNode aNode) { m_Node = aNode; }
		public JSONLazyCreator(JSONNode aNode, string aKey) { m_Node = aNode; m_Key = aKey; }

		void Set(JSONNode aVal)
		{
			if (m_Key == null)
				m_Node.Add(aVal);
			else
				m_Node.Add(m_Key, aVal);
			m_Node = null;
		}

		public override JSONNode this[int aIndex] { get => new JSONLazyCreator(this); set { var tmp = new JSONArray(); tmp.Add(value); Set(tmp); } }
		public override JSONNode this[string aKey] { get => new JSONLazyCreator(this, aKey); set { var tmp = new JSONClass(); tmp.Add(aKey, value); Set(tmp); } }
		public override void Add(JSONNode aItem) { var tmp = new JSONArray(); tmp.Add(aItem); Set(tmp); }
		public override void Add(string aKey, JSONNode aItem) { var tmp = new JSONClass(); tmp.Add(aKey, aItem); Set(tmp); }
		public override string ToString() => string.Empty;
		internal override void Write(Utf8JsonWriter w) => w.WriteStringValue(string.Empty);
	}
}
