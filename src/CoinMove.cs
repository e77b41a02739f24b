using UnityEngine;

/// <summary>
/// One pooled coin flying from a dead enemy: moves to its target over m_moveTime, then adds its
/// coins to the fight's total, shows the "+coins" pop-up, plays the coin sound and hides itself.
/// </summary>
public class CoinMove : MonoBehaviour
{
    public float m_moveTime = 0.5f;

    private Vector3 m_startPos;
    private Vector3 m_endPos;
    private int m_coinNum;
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
                FightUIManager.instance.CoinAllNum += m_coinNum;
                FightUIManager.instance.ShowAddCoin(transform.position, m_coinNum);
                FightUIManager.instance.CoinAudioPlay();
                gameObject.SetActive(false);
            }
        }
    }

    public void StartMove(Vector3 endPos, int coinNum)
    {
        m_startPos = transform.position;
        m_endPos = endPos;
        m_coinNum = coinNum;
        m_timer = 0;
        m_isMove = true;
    }
}
