/*
 * An energy ball that either trails an owner object at a local offset or, once launched, flies
 * straight ahead. InitTargetFollow attaches it and Attack aims and releases it; Update does the
 * trailing or the flight each frame.
 */
using UnityEngine;

public class EmitterBall : MonoBehaviour {
    public float m_speed = 3f;
    public float m_damp;
    private bool m_isMove;
    private GameObject m_targetFollowFollow;
    private Vector3 m_startPos;
    private Vector3 m_targetFollowHitPos;
    private float m_timerMove;
    public Vector3 m_gap;

    public bool IsMove {
        get { return m_isMove; }
        set { m_isMove = value; }
    }

    public GameObject TargetFollow {
        set { m_targetFollowFollow = value; }
    }

    void Start() {
    }

    void Update() {
        if (!m_isMove) {
            if (m_targetFollowFollow) {
                Vector3 pos = m_targetFollowFollow.transform.right * m_gap.x;
                pos += m_targetFollowFollow.transform.up * m_gap.y;
                pos += m_targetFollowFollow.transform.forward * m_gap.z;

                // Lerping by deltaTime times m_damp eases toward the offset point, so a larger
                // m_damp closes the gap faster.
                transform.position = Vector3.Lerp(transform.position, m_targetFollowFollow.transform.position + pos, Time.deltaTime * m_damp);
            }
        }
        else {
            transform.Translate(Vector3.forward * m_speed * Time.deltaTime);
        }
    }

    public void InitTargetFollow(GameObject targetFollow, Vector3 gap) {
        m_targetFollowFollow = targetFollow;
        m_gap = gap;
        m_isMove = false;
    }

    public void Attack(GameObject target) {
        //瞄准
        Vector3 r = Random.Range(-0.5f, 0.5f) * target.transform.right;
        r += target.transform.up * Random.Range(-0.5f, 0.5f);
        r.z = 0;

        m_targetFollowHitPos = target.transform.position + r;

        transform.LookAt(m_targetFollowHitPos);
        m_isMove = true;
    }

    void OnTriggerEnter(Collider other) {
    }
}
