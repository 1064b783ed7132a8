/*
 * Unity component that only carries one public integer, Value.
 */
using UnityEngine;

public class slottag_General : MonoBehaviour
{
	public int Value;
}
