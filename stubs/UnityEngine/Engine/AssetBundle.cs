// Stand-in for UnityEngine.AssetBundle (Unity engine): a bundle file is a zip archive whose entries are the assets (asset name = entry
// file name without extension), or any other file, which is then one asset answering every name; assets are read as Resources reads files;
// a missing asset is a blank placeholder if art, else the prefab a host or test registered under its name.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		sealed class Entry
		{
			public string Name;
			public string Extension;
			public byte[] Bytes;
		}

		readonly List<Entry> m_Entries = new List<Entry>();
		Entry m_Whole;

		internal static AssetBundle FromBytes(byte[] data, string name)
		{
			if (data == null || data.Length == 0)
				return null;
			var bundle = new AssetBundle { name = name };
			if (data.Length > 4 && data[0] == (byte)'P' && data[1] == (byte)'K' && data[2] == 3 && data[3] == 4)
			{
				using var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
				foreach (ZipArchiveEntry e in zip.Entries)
				{
					if (e.FullName.EndsWith("/"))
						continue;
					using var ms = new MemoryStream();
					using (Stream s = e.Open())
						s.CopyTo(ms);
					bundle.m_Entries.Add(new Entry { Name = e.FullName, Extension = Path.GetExtension(e.Name), Bytes = ms.ToArray() });
				}
			}
			else
			{
				bundle.m_Whole = new Entry { Name = name, Extension = string.Empty, Bytes = data };
			}
			return bundle;
		}

		Entry FindEntry(string assetName)
		{
			if (m_Whole != null)
				return m_Whole;
			string wanted = assetName.Replace('\\', '/');
			foreach (Entry e in m_Entries)
			{
				string full = e.Name;
				string noExt = full.Substring(0, full.Length - e.Extension.Length);
				if (string.Equals(full, wanted, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(noExt, wanted, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(Path.GetFileName(noExt), wanted, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(Path.GetFileName(full), wanted, StringComparison.OrdinalIgnoreCase))
					return e;
			}
			return null;
		}

		public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));

		public Object LoadAsset(string name, Type type)
		{
			if (m_Destroyed)
				return null;
			Entry e = FindEntry(name);
			if (e == null)
				return AssetReader.IsArt(type ?? typeof(Object)) ? AssetReader.Placeholder(type, Path.GetFileName(name)) : Resources.Registered(name);
			return AssetReader.Read(e.Bytes, e.Extension, Path.GetFileName(name), type ?? typeof(Object));
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			m_Entries.Clear();
			m_Whole = null;
			m_Destroyed = true;
		}
	}

	public static class Caching
	{
		public static bool CleanCache() => true;
	}
}
