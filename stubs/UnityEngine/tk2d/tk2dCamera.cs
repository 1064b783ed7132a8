// Stand-in for 2D Toolkit (tk2d): tk2dCamera keeps the zoom factor it is given; nothing is drawn.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	[SerializeField] float zoomFactor = 1f;

	public float ZoomFactor { get => zoomFactor; set => zoomFactor = value; }
}
