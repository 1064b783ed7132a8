/*
 * On each left mouse press, restarts a child particle system and moves it to the press point,
 * converted to world coordinates through the camera named cam_Particle.
 */
using UnityEngine;

public class TouchParticle : MonoBehaviour {

    private ParticleSystem m_Particle;

    private int mUIWidth = 1280;
    private int mUIHeight = 720;

    private int mScreenWidth = Screen.width;
    private int mScreenHeight = Screen.height;

    void Awake()
    {
        // Activated but stopped, so nothing shows until the first press triggers Play.
        m_Particle = ObjectFinder.Seek(gameObject, "touch_particle").GetComponent<ParticleSystem>();
        m_Particle.gameObject.SetActive(true);
        m_Particle.Stop();
    }

    Vector2 calcurateTargetPos(Vector2 mousePos)
    {
        Camera camParticle = GameObject.Find("cam_Particle").GetComponent<Camera>();

        Vector2 calc = camParticle.ScreenToWorldPoint(mousePos);

        return calc;
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            // Clearing before Play removes leftover particles so each press starts a fresh burst.
            m_Particle.Clear();
            m_Particle.Play();
            // The Vector2 drops z, so the particle sits at local z of zero.
            m_Particle.transform.localPosition = calcurateTargetPos(Input.mousePosition);
        }
    }
}
