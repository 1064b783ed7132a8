// Stand-in for MasterAudio (DarkTonic): the scripts only name its namespace; sound goes through the project's AudioManager.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio : MonoBehaviour
	{
	}
}
