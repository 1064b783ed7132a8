/*
 * Moves the object toward a target point at m_Speed units per second, one step per frame, through
 * the Float coroutine; Come leaves it shown on arrival, while Go hides it there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Merchant : MonoBehaviour 
{
    Vector3 m_Target;
    bool m_Hide        = false;
    float m_Speed      = 100f;

    public void Come(Vector2 arg_Target)
    {
        m_Target = arg_Target;
        m_Hide   = false;
        // Activated before the coroutine starts, because Unity cannot start a coroutine on an
        // inactive object.
        gameObject.SetActive(true);
        StartCoroutine(Float());            
    }

    public void Go(Vector2 arg_Target)
    {
        m_Target = arg_Target;
        m_Hide   = true;
        gameObject.SetActive(true);
        StartCoroutine(Float());    
    }

    IEnumerator Float()
    {
        while (true)
        {
            yield return null;

            Vector3 Dir      = (m_Target - transform.position).normalized;
            Vector3 Movement = Dir * Time.deltaTime * m_Speed;

            float TargetDistance = Vector3.Distance(m_Target, transform.position);
            float MoveDistance   = Vector3.Distance(Movement, Vector3.zero);

            // Snap once the remaining distance fits in this frame's step: at 100 units/s and 0.02
            // s the step is 2, so 1.5 left lands exactly on the target.
            if (TargetDistance <= MoveDistance)
            {
                transform.position = m_Target;

                if (m_Hide)
                {
                    gameObject.SetActive(false);
                }

                break;
            }

            transform.position += Movement;
        }
    }    
}
