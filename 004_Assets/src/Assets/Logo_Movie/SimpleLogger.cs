/*
 * Component whose public method writes a fixed message to Unity's console.
 */
using UnityEngine;

public class SimpleLogger : MonoBehaviour 
{
	public void PrintSomething() 
	{
        Debug.Log("I'm here.");
	}
}
