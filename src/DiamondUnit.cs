/*
 * Collectible that adds a diamond through GameManager when a Domino-layer collider enters its
 * trigger, then destroys itself with a particle effect and a pickup sound.
 */
using UnityEngine;

public class DiamondUnit : MonoBehaviour
{
    public Animation m_Animation;

    private bool b_IsGet;

    void Start()
    {
        // A random 0 to 0.99 second delay staggers the idle animation across diamonds.
        Invoke("PlayMotion", Random.Range(0, 100) / 100f);
    }

    private void PlayMotion()
    {
        m_Animation.Play();
    }
    void OnTriggerEnter(Collider other)
    {
        // b_IsGet stops a second trigger in the same frame from counting before Destroy takes
        // effect.
        if (b_IsGet) return;
        if (other.gameObject.layer == (int)GameSetting.Layer.Domino)
        {
            b_IsGet = true;
            Destroy(gameObject);
            GameManager.Instance.AddDiamond();

            ParticleSystem particle = Instantiate(Resources.Load<ParticleSystem>("Particles/GetDiamond"));
            particle.transform.position = transform.position;
            Destroy(particle.gameObject, particle.main.duration);
            Common.PlaySoundEffect("Common:pickup");
        }
    }
}
