using UnityEngine;

/// <summary>
/// One pooled diamond flying from a head-shot enemy: moves to its target over m_moveTime, then
/// refreshes the diamond count on screen and hides itself.
/// </summary>
public class DiamondMove : MonoBehaviour
{
    public float m_moveTime = 0.5f;

    private Vector3 m_startPos;
    private Vector3 m_endPos;
    private float m_timer;
    private bool m_isMove;

    void Update()
    {
        if (m_isMove)
        {
            m_timer += Time.deltaTime;
            transform.position = Vector3.Lerp(m_startPos, m_endPos, m_timer / m_moveTime);
            if (m_timer >= m_moveTime)
            {
                m_isMove = false;
                // FightUIManager has already counted the diamond when it sent this one off.
                FightUIManager.instance.ShowDiamondNum();
                gameObject.SetActive(false);
            }
        }
    }

    public void StartMove(Vector3 endPos)
    {
        m_startPos = transform.position;
        m_endPos = endPos;
        m_timer = 0;
        m_isMove = true;
    }
}
