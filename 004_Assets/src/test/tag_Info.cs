/*
 * Stores one integer identifier on a scene object.
 */
using UnityEngine;

public class tag_Info : MonoBehaviour
{
	public int m_UID;
}
