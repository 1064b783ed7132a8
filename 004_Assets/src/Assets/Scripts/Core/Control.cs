using UnityEngine;

/// <summary>
/// Base of the small UI controls (frames, text blocks, toggles).
/// </summary>
public class Control : MonoBehaviour
{
}
