using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Builds the SQL of a LocalDBManager query.
/// SELECT: Add(field) per column (none: "*"); UPDATE / INSERT: Add(field, value, type) per column.
/// </summary>
public class QueryBuilder
{
	public enum Style
	{
		SELECT,
		UPDATE,
		INSERT,
		DELETE,
	}

	public Style m_Style = Style.SELECT;
	public string m_TableName;

	string m_Condition;
	List<string> m_list_Fields = new List<string>();
	List<string> m_list_Values = new List<string>();

	public void SetCondition(string arg_Condition)
	{
		m_Condition = arg_Condition;
	}

	public void Add(string arg_Field)
	{
		m_list_Fields.Add(arg_Field);
	}

	// arg_Type 0: the value is written as it is (number), otherwise as quoted text
	public void Add(string arg_Field, string arg_Value, int arg_Type)
	{
		m_list_Fields.Add(arg_Field);
		// A null value is written as SQL NULL for either type. Type 0 values go in unquoted and
		// unescaped, so they must already be valid SQL. Other values have single quotes doubled:
		// it's becomes 'it''s'.
		if (arg_Value == null)
			m_list_Values.Add("NULL");
		else if (arg_Type == 0)
			m_list_Values.Add(arg_Value);
		else
			m_list_Values.Add("'" + arg_Value.Replace("'", "''") + "'");
	}

	public string GetQueryString()
	{
		StringBuilder sb = new StringBuilder();
		switch (m_Style)
		{
			case Style.SELECT:
				// With no fields added, SELECT * is built.
				sb.AppendFormat("SELECT {0} FROM {1}", m_list_Fields.Count > 0 ? string.Join(", ", m_list_Fields) : "*", m_TableName);
				break;
			case Style.UPDATE:
				sb.AppendFormat("UPDATE {0} SET ", m_TableName);
				// Fields and values pair by index, so every UPDATE column must come from the
				// three-argument Add.
				for (int i = 0; i < m_list_Fields.Count; i++)
					sb.AppendFormat("{0}{1}={2}", i > 0 ? ", " : string.Empty, m_list_Fields[i], m_list_Values[i]);
				break;
			case Style.INSERT:
				sb.AppendFormat("INSERT INTO {0} ({1}) VALUES ({2})", m_TableName, string.Join(", ", m_list_Fields), string.Join(", ", m_list_Values));
				// INSERT returns here, so a condition set on it is never added.
				return sb.ToString();
			case Style.DELETE:
				sb.AppendFormat("DELETE FROM {0}", m_TableName);
				break;
		}
		// A null or empty condition means no WHERE, so UPDATE and DELETE then apply to every row.
		if (!string.IsNullOrEmpty(m_Condition))
			sb.AppendFormat(" WHERE {0}", m_Condition);
		return sb.ToString();
	}

	// steps to the first row, runs the block if there is one, and releases the query
	public static void ConvinientBlock(SQLiteQuery arg_Query, Action arg_Block)
	{
		// Release runs whether or not a row was found.
		if (arg_Query.Step())
			arg_Block();
		arg_Query.Release();
	}
}
