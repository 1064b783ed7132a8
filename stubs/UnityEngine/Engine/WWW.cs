// Stand-in for UnityEngine.WWW (Unity engine): real HTTP GET with System.Net.Http on a worker thread (file:// URLs read the
// file); isDone/progress/error/text/bytes/texture/assetBundle as Unity gives them; a coroutine can yield it.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(100) };

		readonly string m_Url;
		volatile bool m_IsDone;
		volatile float m_Progress;
		string m_Error;
		byte[] m_Bytes = Array.Empty<byte>();
		AssetBundle m_AssetBundle;
		bool m_Disposed;

		public WWW(string url)
		{
			m_Url = url;
			PlayerLoopStandIn.NetworkStarted();
			Task.Run(() => Fetch(url));
		}

		async Task Fetch(string url)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = "/" + Uri.UnescapeDataString(url.Substring("file://".Length)).TrimStart('/');
					if (File.Exists(path))
						m_Bytes = File.ReadAllBytes(path);
					else
						m_Error = "Couldn't open file " + path;
					return;
				}
				using HttpResponseMessage response = await s_Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
				long? length = response.Content.Headers.ContentLength;
				using Stream body = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
				using var ms = new MemoryStream();
				var buffer = new byte[16384];
				int n;
				while ((n = await body.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
				{
					ms.Write(buffer, 0, n);
					if (length > 0)
						m_Progress = Math.Min(0.99f, (float)ms.Length / length.Value);
				}
				m_Bytes = ms.ToArray();
				if (!response.IsSuccessStatusCode)
					m_Error = string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
			}
			catch (Exception e)
			{
				m_Error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
				if (e.InnerException != null || !(e is HttpRequestException || e is TaskCanceledException))
					m_Error += " (" + (e.InnerException ?? e).Message + ")";
			}
			finally
			{
				m_Progress = 1f;
				m_IsDone = true;
				PlayerLoopStandIn.NetworkFinished();
			}
		}

		public string url => m_Url;
		public bool isDone => m_IsDone;
		public float progress => m_IsDone ? 1f : m_Progress;
		public override bool keepWaiting => !m_IsDone;
		public string error => m_IsDone ? m_Error : null;

		public byte[] bytes => m_IsDone ? m_Bytes : Array.Empty<byte>();

		public string text
		{
			get
			{
				if (!m_IsDone)
					return string.Empty;
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}

		public Texture2D texture
		{
			get
			{
				var tex = new Texture2D(2, 2) { name = Path.GetFileName(m_Url) };
				if (m_IsDone)
					tex.LoadImage(m_Bytes);
				return tex;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (m_IsDone && tex != null)
				tex.LoadImage(m_Bytes);
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (!m_IsDone || m_Error != null || m_Disposed)
					return null;
				if (m_AssetBundle == null)
					m_AssetBundle = AssetBundle.FromBytes(m_Bytes, Path.GetFileNameWithoutExtension(new Uri(m_Url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(m_Url).AbsolutePath : m_Url));
				return m_AssetBundle;
			}
		}

		/// <summary>
		/// Only sets a flag that makes assetBundle give null; the fetch keeps running and the bytes
		/// stay. Unity's Dispose aborts the request and frees its data.
		/// </summary>
		public void Dispose()
		{
			m_Disposed = true;
		}

		public static string EscapeURL(string s) => s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+");
	}
}
