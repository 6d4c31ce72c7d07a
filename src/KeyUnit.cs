/*
 * Collectible key: when a Domino-layer collider enters its trigger it is destroyed once,
 * GameManager gets a key, and a particle effect and pickup sound play where it stood.
 */
using UnityEngine;

public class KeyUnit : MonoBehaviour
{
    private bool b_IsGet;

    void OnTriggerEnter(Collider other)
    {
        if (b_IsGet) return;
        if (other.gameObject.layer == (int)GameSetting.Layer.Domino)
        {
            b_IsGet = true;
            Destroy(gameObject);
            GameManager.Instance.AddKey();

            ParticleSystem particle = Instantiate(Resources.Load<ParticleSystem>("Particles/yaoshi"));
            particle.transform.position = transform.position;
            Destroy(particle.gameObject, particle.main.duration);
            Common.PlaySoundEffect("Common:pickup");
        }
    }
}
