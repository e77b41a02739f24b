/*
 * A gun that trails an owner object at a local offset and, while shooting, keeps aiming at a hit
 * target. Shoot and StopShoot switch the aim mode, the animator state and the muzzle fire object.
 */
using UnityEngine;

public class EmitterGun : MonoBehaviour {
    public GameObject m_gunFire;
    public Transform m_firePoint;

    Animator m_anim;
    AnimatorHashID m_hash;

    public Vector3 m_gap;
    public float m_damp;

    public GameObject m_targetFollow;
    public GameObject m_targetHit;

    private bool m_isShoot;

    /// <summary>
    /// Caching in Awake makes the animator and hash lookup ready straight after Instantiate, before
    /// the owner calls Shoot or StopShoot.
    /// </summary>
    void Awake() {
        m_anim = GetComponent<Animator>();
        m_hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<AnimatorHashID>();
    }

    void Start() {
        m_gunFire.SetActive(false);
    }

    void Update() {
        if (m_targetFollow != null) {
            // When idle the gun eases toward the owner's rotation; when shooting it snaps to face
            // m_targetHit every frame.
            if (!m_isShoot) {
                transform.rotation = Quaternion.Lerp(transform.rotation, m_targetFollow.transform.rotation, Time.deltaTime * m_damp);
            }
            else {
                transform.LookAt(m_targetHit.transform.position);
            }

            // The offset is turned into world space through the owner's axes and approached by a
            // lerp scaled with m_damp.
            Vector3 pos = m_targetFollow.transform.right * m_gap.x;
            pos += m_targetFollow.transform.up * m_gap.y;
            pos += m_targetFollow.transform.forward * m_gap.z;
            transform.position = Vector3.Lerp(transform.position, m_targetFollow.transform.position + pos, Time.deltaTime * m_damp);
        }
    }

    public void Shoot(GameObject targetHit) {
        m_anim.SetInteger(m_hash.m_state, 9);
        m_targetHit = targetHit;
        m_isShoot = true;

        m_gunFire.SetActive(true);
    }

    public void StopShoot() {
        m_anim.SetInteger(m_hash.m_state, 10);
        m_isShoot = false;

        m_gunFire.SetActive(false);
    }

    public void FaceToPoint(Vector3 pos) {
        transform.LookAt(pos);
    }

    public void Destroy() {

    }
}
