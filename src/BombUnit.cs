/*
 * Explodes when a Domino-layer body collides with it, or after a delay when another bomb's blast
 * reaches it. DoExplode pushes the rigidbodies within m_ExplosionRadius outward and schedules
 * nearby bombs to go off 0.15 seconds later, so blasts chain. It then destroys the bomb and plays
 * sound, vibration, a particle effect and a camera shake.
 */
using UnityEngine;

public class BombUnit : MonoBehaviour
{
    [SerializeField]
    private float m_ExplosionForce = 20f;
    [SerializeField]
    private float m_ExplosionRadius = 2f;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer != (int)GameSetting.Layer.Domino) return;
        DoExplode();
    }

    public void Explode(float delay)
    {
        Invoke(nameof(DoExplode), delay);
    }

    void DoExplode()
    {
        // Cancels a pending Explode so a bomb that is set off directly does not run DoExplode
        // again.
        CancelInvoke();
        Collider[] colliders = Physics.OverlapSphere(transform.position, m_ExplosionRadius);
        foreach (var hit in colliders)
        {
            if (hit.attachedRigidbody != null)
            {
                if (hit.attachedRigidbody.gameObject.CompareTag("Bomb"))
                {
                    hit.attachedRigidbody.GetComponent<BombUnit>().Explode(0.15f);
                }
                else
                {
                    // VelocityChange ignores mass, and the push weakens toward the edge of the
                    // radius.
                    hit.attachedRigidbody.AddExplosionForce(m_ExplosionForce, transform.position, m_ExplosionRadius, 0, ForceMode.VelocityChange);
                }
            }
        }
        Destroy(gameObject);
        Common.PlaySoundEffect("Common:boom");
        TUtility.Vibrate(3);
        ParticleSystem particle = TUtility.CreatParticle("boom");
        particle.transform.position = transform.position;
        Destroy(particle.gameObject, particle.main.duration);
        CameraShake camShake = Camera.main.gameObject.GetComponent<CameraShake>();
        // Adds a CameraShake if none is running, otherwise restarts the running one's timer.
        if (camShake == null) Camera.main.gameObject.AddComponent<CameraShake>();
        else camShake.ResetDuration();
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, m_ExplosionRadius);
    }
}
