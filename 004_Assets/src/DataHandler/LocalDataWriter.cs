/*
 * Stores string values by key in LocalData.cfg, a JSON file under the persistent data path.
 * Initialize creates it with a version entry or opens it, parses it into m_JSONRoot and closes the
 * stream; Read answers from that tree, and Write updates it and rewrites the whole file.
 */
using UnityEngine;
using System.IO;
using SimpleJSON;

public class LocalDataWriter
{
	/// <summary>
	/// Stays non-null after Initialize even though the stream is closed, which is what
	/// IsItInitialized tests.
	/// </summary>
	static FileStream m_fs_LocalData;
	static string m_FilePath = string.Empty;
    static JSONNode m_JSONRoot;

	public static void Initialize()
	{
		m_FilePath = string.Format("{0}/{1}", Application.persistentDataPath, "LocalData.cfg");

		if(!File.Exists(m_FilePath))
		{
			m_fs_LocalData = new FileStream(m_FilePath, FileMode.Create);

			string Data = "{\"version\": \"1.0\" }";
            byte[] data = StringToByte(Data);

			// This write leaves the position at the end, so the load below seeks back to 0 first.
			m_fs_LocalData.Write(data,0,data.Length);
		}
		else
		{
			//파일스트림 열기
			m_fs_LocalData = new FileStream(m_FilePath, FileMode.Open);
		}

		//LOAD
        byte[] readData = new byte[m_fs_LocalData.Length];

        //파일의 가장 첫번째 부터 읽기
        m_fs_LocalData.Seek(0, SeekOrigin.Begin);

        //읽기
        m_fs_LocalData.Read(readData, 0, (int)m_fs_LocalData.Length);
      	
		//데이터 JSONNode형태로 whole기 
		m_JSONRoot = JSON.Parse(ByteToString(readData));

		m_fs_LocalData.Close();
	}

	public static void Write(string arg_Key,string arg_Data)
	{
		if(false == IsItInitialized())
		{
			return;
		}

		//Key값으로 원하는 Data찾기
		m_JSONRoot[arg_Key] = arg_Data;
		byte[] buffer = StringToByte(m_JSONRoot.ToString());

		//저장
		m_fs_LocalData = new FileStream(m_FilePath, FileMode.Open);
		m_fs_LocalData.Seek(0,SeekOrigin.Begin);
		m_fs_LocalData.Write(buffer,0,buffer.Length);
		// SetLength trims leftover bytes when the new JSON is shorter, e.g. a 40-byte file
		// rewritten with 30 bytes drops its last 10.
		m_fs_LocalData.SetLength(buffer.Length);

		m_fs_LocalData.Close();
	}

	public static string Read(string Key)
	{
		if(false == IsItInitialized())
		{
			return null;
		}
		return (string)m_JSONRoot[Key];
	}

	static bool IsItInitialized()
	{
		if(m_fs_LocalData == null)
		{
			LogMessage.Print("LocalDataWrite has not been initialized!");
			return false;
		}

		return true;
	}

	//인코딩

	static string ByteToString(byte[] strByte)
	{
		string str = System.Text.Encoding.UTF8.GetString(strByte);
		return str;
	}

	static byte[] StringToByte(string str)
	{
		byte[] StrByte = System.Text.Encoding.UTF8.GetBytes(str);
		return StrByte;
	}
}
