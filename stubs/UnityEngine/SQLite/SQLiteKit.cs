// Stand-in for the SQLiteKit Unity plug-in (SQLiteDB, SQLiteQuery): hands on to Microsoft.Data.Sqlite. OpenStream takes the database from a
// stream: plain SQL text is executed into an in-memory database (a binary SQLite file is copied into memory). A query runs on its first Step
// and runs again after it reached the end, as sqlite3_step does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
	internal SqliteConnection m_Connection;

	void OpenInMemory()
	{
		Close();
		m_Connection = new SqliteConnection("Data Source=:memory:");
		m_Connection.Open();
	}

	public void OpenStream(string name, Stream stream)
	{
		if (stream.CanSeek)
			stream.Seek(0, SeekOrigin.Begin);
		var ms = new MemoryStream();
		stream.CopyTo(ms);
		byte[] data = ms.ToArray();
		OpenInMemory();
		byte[] magic = Encoding.ASCII.GetBytes("SQLite format 3\0");
		if (data.Length >= magic.Length && data.AsSpan(0, magic.Length).SequenceEqual(magic))
		{
			string tmp = Path.Combine(Path.GetTempPath(), "sqlitekit-" + Guid.NewGuid().ToString("N") + ".db");
			File.WriteAllBytes(tmp, data);
			try
			{
				using (var file = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = tmp, Pooling = false }.ToString()))
				{
					file.Open();
					file.BackupDatabase(m_Connection);
				}
			}
			finally
			{
				File.Delete(tmp);
			}
			return;
		}
		int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
		string sql = Encoding.UTF8.GetString(data, skip, data.Length - skip);
		using (SqliteCommand cmd = m_Connection.CreateCommand())
		{
			cmd.CommandText = sql;
			cmd.ExecuteNonQuery();
		}
	}

	void Close()
	{
		m_Connection?.Dispose();
		m_Connection = null;
	}
}

public class SQLiteQuery
{
	readonly SQLiteDB m_DB;
	readonly string m_Sql;
	SqliteCommand m_Command;
	SqliteDataReader m_Reader;
	Dictionary<string, object> m_Row;

	public SQLiteQuery(SQLiteDB db, string query)
	{
		if (db == null || db.m_Connection == null)
			throw new Exception("SQLite: the database is not open.");
		m_DB = db;
		m_Sql = query;
		m_Command = db.m_Connection.CreateCommand();
		m_Command.CommandText = query;
		m_Command.Prepare();
	}

	public bool Step()
	{
		if (m_Command == null)
		{
			m_Command = m_DB.m_Connection.CreateCommand();
			m_Command.CommandText = m_Sql;
		}
		if (m_Reader == null)
		{
			m_Reader = m_Command.ExecuteReader();
		}
		if (!m_Reader.Read())
		{
			Reset();
			return false;
		}
		m_Row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < m_Reader.FieldCount; i++)
			m_Row[m_Reader.GetName(i)] = m_Reader.IsDBNull(i) ? null : m_Reader.GetValue(i);
		return true;
	}

	public void Reset()
	{
		m_Reader?.Dispose();
		m_Reader = null;
		m_Row = null;
	}

	public void Release()
	{
		Reset();
		m_Command?.Dispose();
		m_Command = null;
	}

	object Field(string field)
	{
		if (m_Row == null)
			throw new Exception("SQLite: no row (Step() first): " + field);
		if (!m_Row.TryGetValue(field, out object v))
			throw new Exception("SQLite: field not found: " + field);
		return v;
	}

	public bool IsNULL(string field) => Field(field) == null;

	public string GetString(string field)
	{
		switch (Field(field))
		{
			case null: return null;
			case string s: return s;
			case byte[] b: return Encoding.UTF8.GetString(b);
			case double d: return d.ToString("R", CultureInfo.InvariantCulture);
			case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
			case object o: return o.ToString();
		}
	}

	public int GetInteger(string field) => (int)GetLong(field);

	long GetLong(string field)
	{
		switch (Field(field))
		{
			case null: return 0;
			case long l: return l;
			case double d: return (long)d;
			case string s: return long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v
				: double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double dv) ? (long)dv : 0;
			default: return 0;
		}
	}
}
