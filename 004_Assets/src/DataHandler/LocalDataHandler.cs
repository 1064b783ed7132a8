using System.IO;
using System.Text;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Key/value store of one name kept as a JSON file in the persistent data path (&lt;name&gt;.dat).
/// </summary>
public class LocalDataHandler
{
	string m_FilePath;
	JSONNode m_JSONRoot;

	// arg_Create: make the file at once if it is not there yet
	public LocalDataHandler(string arg_Name, bool arg_Create = true)
	{
		m_FilePath = string.Format("{0}/{1}.dat", Application.persistentDataPath, arg_Name);

		if (File.Exists(m_FilePath))
			m_JSONRoot = JSON.Parse(File.ReadAllText(m_FilePath, Encoding.UTF8));
		if (m_JSONRoot == null)
			m_JSONRoot = JSON.Parse("{}");

		if (arg_Create && !File.Exists(m_FilePath))
			Save();
	}

	// null when the key was never written
	public string Read(string arg_Key)
	{
		JSONNode node = m_JSONRoot[arg_Key];
		if (node == null)
			return null;
		return node.Value;
	}

	public void Write(string arg_Key, string arg_Value)
	{
		m_JSONRoot[arg_Key] = arg_Value;
		Save();
	}

	void Save()
	{
		File.WriteAllText(m_FilePath, m_JSONRoot.ToString(), Encoding.UTF8);
	}
}
