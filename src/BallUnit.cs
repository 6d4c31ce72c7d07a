/*
 * Runs the ball from skin setup through a shot to the end of its run. Init builds the selected
 * skin model and caches the rigidbody, trail and renderer, and Shot sets the launch velocity and
 * the predicted first bounce. FixedUpdate rolls the model, adds downward acceleration, and raises
 * drag after a domino hit or three collisions. Below speed 5 it starts the fade and, if no domino
 * was hit, ends the shot and asks GameManager to check the dominoes. OnCollisionEnter redirects
 * the first wall bounce, and it slows the ball and pushes each domino the ball hits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallUnit : MonoBehaviour
{
    /// <summary>
    /// True from the moment Shot is called.
    /// </summary>
    public bool IsShotOver { get => IsShot; }

    private Rigidbody m_Rig;
    private MeshRenderer m_Renderer;
    private TrailRenderer m_Trail;

    /// <summary>
    /// Set on a domino hit; it keeps drag rising and stops the low-speed check from ending the
    /// shot.
    /// </summary>
    private bool b_IsCollision;
    private bool IsShot;
    private bool IsOver;
    private bool IsFade;

    /// <summary>
    /// Skin already built; Init returns early while it matches the selected skin, so repeat calls
    /// rebuild only after a skin change.
    /// </summary>
    private string skinKey = string.Empty;

    private Vector3 defaultPos;
    private int collisionCount;

    /// <summary>
    /// Predicted bounce given by Shot, applied only to the first contact afterwards.
    /// </summary>
    private Vector3? firstReflectDir;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        if (skinKey == GameData.GetSkinUse())
            return;
        skinKey = GameData.GetSkinUse();

        if (m_Renderer != null)
            Destroy(m_Renderer.transform.parent.gameObject);
        GameObject skinModel = Instantiate(SkinSetting.Instance.GetSkinData(skinKey).Prefab, transform);
        skinModel.transform.localPosition = Vector3.zero;

        m_Rig = GetComponent<Rigidbody>();
        m_Trail = skinModel.GetComponentInChildren<TrailRenderer>();
        m_Renderer = skinModel.GetComponentInChildren<MeshRenderer>();
        if (m_Trail != null) m_Trail.gameObject.SetActive(false);

        defaultPos = transform.position;
        // Keeps the speed used to push the ball out of overlaps at or below the shot speed.
        m_Rig.maxDepenetrationVelocity = GameSetting.BallSpeed;
        m_Rig.maxAngularVelocity = 100;
    }

    void FixedUpdate()
    {
        // Visual roll: the axis is perpendicular to up and to the velocity, and the angle per step
        // grows with speed.
        transform.Rotate(Vector3.Cross(Vector3.up, m_Rig.velocity), m_Rig.velocity.magnitude * GameSetting.BallRotateFactor, Space.World);
        m_Rig.AddForce(Vector3.down * 9.8f, ForceMode.Acceleration);

        if (IsOver || !IsShot) return;

        if (b_IsCollision || collisionCount >= 3)
        {
            // Each step moves drag about 10 times deltaTime of the way toward 3, which is a fifth
            // of the way at a 0.02 step.
            m_Rig.drag = Mathf.Lerp(m_Rig.drag, 3, Time.deltaTime * 10);
        }
        if (m_Rig.velocity.magnitude < 5)
        {
            // IsFade makes the fade start only once.
            if (!IsFade)
            {
                IsFade = true;
                StartCoroutine(FadeRenderer());
            }
            if (!b_IsCollision)
            {
                IsOver = true;
                GameManager.Instance.CheckDominoAllDown();
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        collisionCount++;
        if (m_Rig.velocity.magnitude > 5)
        {
            TUtility.Vibrate(2);
            Common.PlaySoundEffect("Common:bounce");
        }
        // Only the first contact after Shot, and only with a Default-layer collider, is
        // redirected; speed is kept but the direction becomes the predicted bounce.
        if (collisionCount == 1 && collision.collider.gameObject.layer == (int)GameSetting.Layer.Default && firstReflectDir != null)
        {
            m_Rig.velocity = m_Rig.velocity.magnitude * firstReflectDir.Value;
        }

        // Everything below applies only to Domino-layer contacts.
        if (collision.collider.gameObject.layer != (int)GameSetting.Layer.Domino) return;

        // Halves the ball's speed on every domino hit, and each hit also pushes that domino along
        // the horizontal direction of the contact and tips it over that way.
        m_Rig.velocity *= 0.5f;

        // Offset from the ball's center to the first contact point, flattened onto the ground
        // plane to give the push direction.
        Vector3 contactOffset = collision.contacts[0].point - transform.position;
        Vector3 pushDir = Vector3.ProjectOnPlane(contactOffset, Vector3.up).normalized;
        Vector3 pushForce = pushDir * GameSetting.PushForce;
        collision.rigidbody.AddForce(pushForce, ForceMode.VelocityChange);

        Vector3 torque = Vector3.Cross(Vector3.up, contactOffset);
        collision.rigidbody.AddTorque(torque.normalized * GameSetting.PushTorque, ForceMode.VelocityChange);

        b_IsCollision = true;
    }

    public void Shot(Vector3 force, Vector3? firstReflect)
    {
        firstReflectDir = firstReflect;
        // Resetting the count makes the next contact the one that firstReflectDir redirects.
        collisionCount = 0;
        m_Rig.velocity = force;
        IsShot = true;

        if (m_Trail != null)
        {
            m_Trail.gameObject.SetActive(true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // A trigger tagged Finish ends the shot at any speed.
        if (other.gameObject.tag == "Finish")
        {
            IsOver = true;
            GameManager.Instance.CheckDominoAllDown();
        }
    }
    IEnumerator FadeRenderer()
    {
        // Renderer.materials returns per-renderer instances, so the fade does not alter shared
        // material assets.
        MeshRenderer[] renderer = gameObject.GetComponentsInChildren<MeshRenderer>();
        List<Material> List_Mat = new List<Material>();
        foreach (var item in renderer)
            List_Mat.AddRange(item.materials);

        if (m_Trail != null)
        {
            m_Trail.gameObject.SetActive(false);
        }

        float duration = 0;
        Color[] startColor = new Color[List_Mat.Count];
        Color[] endColor = new Color[List_Mat.Count];
        for (int i = 0; i < List_Mat.Count; i++)
        {
            List_Mat[i].shader = GameSetting.TransparentShader;
            startColor[i] = List_Mat[i].GetColor("_Color");
            endColor[i] = startColor[i];
            endColor[i].a = 0;
        }
        yield return new WaitWhile(() =>
        {
            for (int i = 0; i < List_Mat.Count; i++)
                List_Mat[i].SetColor("_Color", Color.Lerp(startColor[i], endColor[i], duration));
            duration += Time.deltaTime;
            // Fades alpha to 0 over about one second. The transparent shader must be set
            // first, or the alpha change would not show.
            return (duration < 1);
        });
    }
}
