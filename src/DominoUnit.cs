/*
 * Tracks one domino from its first domino contact until it lies down, and recolors it along the
 * way. OnCollisionEnter reacts only to a Domino-layer contact while the game runs, plays sound
 * once, and starts TweenColor. TweenColor waits until the domino counts as down, sets IsDown,
 * plays m_Gradient over TweenColorDuration, and asks GameManager whether all dominoes are down. It
 * then makes a tipped domino kinematic. The Dimensions helpers give the child BoxCollider's size
 * in world units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DominoUnit : MonoBehaviour
{
    public Rigidbody m_Rigidbody;
    public Renderer m_Renderer;

    public Gradient m_Gradient;

    /// <summary>
    /// Counts as down by speed instead of tilt, and gets an extra downward push when it falls.
    /// </summary>
    public bool IsFallenUnit;
    public bool IsDown { get => b_IsDown; }
    bool b_IsDown;
    bool b_IsCollision;
    bool b_Sound;
    void Start()
    {
        if (GameManager.Instance != null)
        {
            // Spin cap from the current level, applied once at start.
            m_Rigidbody.maxAngularVelocity = GameManager.Instance.m_CurrentLevel.MaxAngleSpeed;
        }
    }
    void FixedUpdate()
    {
        if (IsDown || !b_IsCollision) return;
        // While falling, the spin is multiplied by the level's TimeScale each physics step; 0.9
        // keeps 90 percent per step and slows the topple.
        m_Rigidbody.angularVelocity *= GameManager.Instance.m_CurrentLevel.TimeScale;
    }
    void OnCollisionEnter(Collision collision)
    {
        if (GameManager.Instance == null || GameManager.Instance.IsGameOver) return;
        // Dominoes that are kinematic, down or already falling ignore contacts, and only another
        // Domino-layer body starts a fall.
        if (m_Rigidbody.isKinematic || b_IsDown || b_IsCollision || collision.gameObject.layer != (int)GameSetting.Layer.Domino) return;

        if (!b_Sound)
        {
            b_Sound = true;
            GameManager.Instance.PlayDominoSound();
            TUtility.Vibrate(2);
        }

        b_IsCollision = true;
        StartCoroutine(TweenColor());
    }

    IEnumerator TweenColor()
    {
        yield return new WaitUntil(() => !m_Rigidbody.IsSleeping());
        if (IsFallenUnit)
        {
            yield return new WaitUntil(() => m_Rigidbody.velocity.magnitude > GameSetting.FallenThreshold);
        }
        else
        {
            // An upright domino counts as down once it tilts past AngleThreshold degrees.
            yield return new WaitUntil(() => Vector3.Angle(transform.up, Vector3.up) > GameSetting.AngleThreshold);
        }
        if (IsFallenUnit) m_Rigidbody.AddForce(Vector3.down * 15, ForceMode.VelocityChange);
        b_IsDown = true;
        float duration = 0;
        yield return new WaitWhile(() =>
        {
            m_Renderer.material.color = m_Gradient.Evaluate(duration / GameSetting.TweenColorDuration);
            duration += Time.deltaTime;
            return (duration < GameSetting.TweenColorDuration);
        });

        if (!GameManager.Instance.IsGameOver)
        {
            GameManager.Instance.CheckDominoAllDown();
        }
        if (!IsFallenUnit)
        {
            // Waits until the domino sleeps or lies past 45 degrees; only a tipped domino becomes
            // kinematic, which locks it in place.
            yield return new WaitUntil(() => m_Rigidbody.IsSleeping() || Vector3.Angle(transform.up, Vector3.up) > 45);

            if (Vector3.Angle(transform.up, Vector3.up) > 45) m_Rigidbody.isKinematic = true;
        }
        b_IsCollision = false;
    }

    void Reset()
    {
        // Unity calls Reset in the editor to fill these references from the same GameObject.
        m_Renderer = GetComponent<Renderer>();
        m_Rigidbody = GetComponent<Rigidbody>();
    }

    public Vector3 Position { get { return gameObject.transform.position; } }

    public Vector3 Dimensions
    {
        get
        {
            // Collider size times each axis of its lossy scale, so a size of (1, 2, 0.2) at scale
            // 0.5 gives (0.5, 1, 0.1); the lookup runs on every call, including each derived
            // property.
            BoxCollider box = gameObject.GetComponentInChildren<BoxCollider>();

            return new Vector3(box.size.x * box.transform.lossyScale.x,
                               box.size.y * box.transform.lossyScale.y,
                               box.size.z * box.transform.lossyScale.z);
        }
    }
    public float Height { get { return Dimensions.y; } }
    public float Width { get { return Dimensions.x; } }
    public float Thickness { get { return Dimensions.z; } }
    public float HalfHeight { get { return Height / 2.0f; } }
    public float HalfWidth { get { return Width / 2.0f; } }
    public float HalfThickness { get { return Thickness / 2.0f; } }
}
