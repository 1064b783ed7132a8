/*
 * Spins the two images under StopImg in opposite directions, by smooth degrees per physics tick,
 * and shows or hides the object through Show and Close.
 */
using UnityEngine;


public class ctl_ProductComplete : MonoBehaviour {
    GameObject m_RightTurn;
    GameObject m_LeftTurn;
    public int smooth=5;
    // Use this for initialization
    void Start() {
        m_RightTurn = ObjectFinder.Seek(gameObject, new[] { "StopImg", "RightTurn" });
        m_LeftTurn = ObjectFinder.Seek(gameObject, new[] { "StopImg", "LeftTurn" });
    }
	
	void FixedUpdate () {
        
        // The negative angle turns the right image the opposite way round the z axis from the left
        // one.
        m_RightTurn.transform.Rotate(Vector3.forward, -smooth);
        m_LeftTurn.transform.Rotate(Vector3.forward, smooth);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
