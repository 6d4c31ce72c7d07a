/*
 * Turns a drag on the ball into an aimed shot and a preview path. OnLevelStart finds the level's
 * ball, takes the line renderer and drag markers from GameManager, and enables the component,
 * which Awake leaves disabled until then. While b_IsDrag is set, OnDrag updates shotDir and
 * dragLength from the pointer, and Update raycasts them into a preview with at most one bounce.
 * OnEndDrag shoots the ball with shotDir and the predicted bounce if the drag passed
 * DragThreshold, then disables itself and tells GameManager the game has started.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class BallController : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static BallController Instance { get; private set; }
    private static Color EndColor = new Color(1, 1, 1, 0);
    private BallUnit m_Ball;
    private LineRenderer m_Line;
    private Transform m_DragPoint;
    private Transform m_DragLine;

    private RaycastHit hit;
    private Vector3 shotDir;
    /// <summary>
    /// Direction after the first bounce predicted by Update, or null when the aim ray hits nothing;
    /// it is passed to BallUnit.Shot so the real first bounce follows the preview.
    /// </summary>
    private Vector3? reflectDir;
    /// <summary>
    /// Preview points, rebuilt each frame during a drag and always starting at the ball; Update
    /// copies them into m_Line at the end.
    /// </summary>
    private List<Vector3> LinePoint = new List<Vector3>();

    /// <summary>
    /// Length of the aimed segment, from 0 up to GameSetting.LineMaxLength.
    /// </summary>
    private float dragLength;
    private float reflectLength;

    private bool b_IsDrag;
    /// <summary>
    /// Set by OnLevelStart; the drag handlers ignore input until m_Ball and the markers are
    /// assigned.
    /// </summary>
    private bool b_IsInit;

    void Awake()
    {
        Instance = this;
        // Starts disabled so Update cannot run before OnLevelStart has found m_Ball.
        enabled = false;
    }
    void OnDisable()
    {
        enabled = false;
    }
    public void OnLevelStart(GameObject levelObject)
    {
        b_IsInit = true;

        m_Ball = levelObject.GetComponentInChildren<BallUnit>();

        // The renderer and markers are fetched from GameManager once and reused on later levels,
        // while the ball is looked up again for each level.
        if (m_Line == null)
            m_Line = GameManager.Instance.m_LineRenderer;
        if (m_DragLine == null)
            m_DragLine = GameManager.Instance.m_DragLine;
        if (m_DragPoint == null)
            m_DragPoint = GameManager.Instance.m_DragPoint;
        enabled = true;
    }
    void Update()
    {
        if (!b_IsDrag) return;

        reflectLength = 0;
        LinePoint.Clear();
        LinePoint.Add(m_Ball.transform.position);
        // First cast follows the aim up to dragLength and tests only the Default and Domino
        // layers.
        if (Physics.Raycast(m_Ball.transform.position, shotDir, out hit, dragLength, 1 << (int)GameSetting.Layer.Default | 1 << (int)GameSetting.Layer.Domino))
        {
            // A Default-layer hit produces a bounce, while a Domino hit ends the path at the
            // contact point.
            if (hit.collider.gameObject.layer == (int)GameSetting.Layer.Default)
            {
                float ballRadius = m_Ball.transform.localScale.x / 2;
                // Steps back from the contact along the aim by the ball radius, which is half its
                // x scale, to get the ball center at impact; with scale 1 and a contact 4 units
                // away, the center point is 3.5 units from the ball.
                Vector3 centerHit = hit.point - (hit.point - m_Ball.transform.position).normalized * ballRadius;
                AddLinePoint(centerHit);
                reflectDir = Vector3.Reflect((hit.point - m_Ball.transform.position).normalized, hit.normal).normalized;
                // The rest of LineMaxLength is kept before the second cast overwrites hit, so the
                // two segments together stay within LineMaxLength.
                reflectLength = GameSetting.LineMaxLength - hit.distance;
                if (Physics.Raycast(centerHit, reflectDir.Value, out hit, reflectLength, 1 << LayerMask.NameToLayer("Default")))
                {
                    AddLinePoint(hit.point);
                }
                else
                {
                    // With nothing in the way, the bounce segment uses all of what remains; for
                    // example LineMaxLength 10 and a first hit 4 units away give a 6-unit bounce.
                    AddLinePoint(centerHit + reflectDir.Value * reflectLength);
                }
            }
            else
            {
                AddLinePoint(hit.point);
            }
        }
        else
        {
            // No hit means no predicted bounce, so the path is one straight segment of dragLength.
            reflectDir = null;
            AddLinePoint(m_Ball.transform.position + shotDir * dragLength);
        }

        // positionCount is set first because SetPositions fills only that many points.
        m_Line.positionCount = LinePoint.Count;
        m_Line.SetPositions(LinePoint.ToArray());
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A press while the main menu is open starts the level: it tracks levelStart, sending 0 as
        // the fourth value when the skin in use is limited and 1 otherwise, then closes all
        // windows and opens the gameplay window.
        UIMainMenu mainMenu = UIManager.Instance.GetOpenWindow<UIMainMenu>(EUIName.MainMenu);
        if (mainMenu != null)
        {
            RenveVanHelper.Track("levelStart", 1, GameData.GetSkinUse(), SkinManager.Instance.CheckUseSkinIsLimited() ? 0 : 1, GameData.GetThemeUse());
            UIManager.Instance.CloseAllWindow();
            UIManager.Instance.OpenWindow<UIGamePlay>(EUIName.GamePlay, (win) =>
            {
                win.Open(true);
            });
        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!b_IsInit) return;
        // Clears any old preview and computes the aim at once, so Update has shotDir and
        // dragLength on its first frame.
        m_Line.positionCount = 0;
        b_IsDrag = true;
        OnDrag(eventData);
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (!b_IsInit || !b_IsDrag) return;
        Vector2 ScreenPos = Camera.main.WorldToScreenPoint(m_Ball.transform.position);
        // The aim points from the pointer back toward the ball on screen, so pulling away from the
        // ball shoots the other way.
        Vector2 dir = ScreenPos - eventData.position;

        // Screen x and y map to world x and z, which keeps the shot horizontal.
        shotDir = new Vector3(dir.x, 0, dir.y).normalized;

        // Lerp clamps its factor, so the length grows linearly up to DragFactor pixels of drag and
        // then holds; with DragFactor 200, a 100-pixel drag gives half of LineMaxLength.
        dragLength = Mathf.Lerp(0, GameSetting.LineMaxLength, dir.magnitude / GameSetting.DragFactor);

        // The drag marker follows the pointer but stays within DragFactor pixels of the ball on
        // screen.
        UpdateDragPoint(ScreenPos - dir.normalized * Mathf.Clamp(dir.magnitude, 0, GameSetting.DragFactor), m_Ball.transform.position);
        if (PlayGuide.Instance != null)
            PlayGuide.Instance.HindHand();
        if (UIGamePlay.Instance != null)
            UIGamePlay.Instance.ActiveReplayButton(true);
    }

    /// <summary>
    /// Before appending, fills the gap from the last point with evenly spaced points about 0.5
    /// units apart: a 2.2-unit gap gives count 4 and three points at 1/4, 1/2 and 3/4 of the way,
    /// and gaps under 1 unit add none.
    /// </summary>
    private void AddLinePoint(Vector3 point)
    {
        if (LinePoint.Count >= 1)
        {
            Vector3 start = LinePoint[LinePoint.Count - 1];
            Vector3 end = point;
            int count = (int)(Vector3.Distance(start, end) / 0.5f);
            for (int i = 1; i < count; i++)
            {
                LinePoint.Add(Vector3.Lerp(start, end, i * 1f / count));
            }
        }
        LinePoint.Add(point);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!b_IsInit || !b_IsDrag) return;

        b_IsDrag = false;
        m_Line.positionCount = 0;
        Vector2 ScreenPos = Camera.main.WorldToScreenPoint(m_Ball.transform.position);

        // Releasing within DragThreshold pixels of the ball cancels the shot: the markers are
        // hidden but the ball does not move and the controller stays enabled.
        if (Vector2.Distance(ScreenPos, eventData.position) > GameSetting.DragThreshold)
        {
            // Launch velocity is the unit aim times BallSpeed.
            m_Ball.Shot(shotDir * GameSetting.BallSpeed, reflectDir);
            // Disabling stops Update from drawing any more previews after the shot.
            enabled = false;
            GameManager.Instance.SetGameStartState();
        }
        m_DragPoint.gameObject.SetActive(false);
        m_DragLine.gameObject.SetActive(false);

        TUtility.Vibrate(1);
    }

    private void UpdateDragPoint(Vector3 screenPos, Vector3 ballPos)
    {
        m_DragPoint.gameObject.SetActive(true);
        m_DragLine.gameObject.SetActive(true);

        // Depth is the ball's distance along the camera's forward axis, so the unprojected point
        // lies in the plane through the ball before y is snapped to the ball's height.
        screenPos.z = Vector3.Dot(ballPos - Camera.main.transform.position, Camera.main.transform.forward);
        Vector3 point = Camera.main.ScreenToWorldPoint(screenPos);
        point.y = ballPos.y;

        m_DragPoint.transform.position = point;
        m_DragLine.transform.position = ballPos;
        // The z scale is the marker distance divided by 1.9, and forward points from the marker to
        // the ball.
        m_DragLine.localScale = new Vector3(1f, 1f, Vector3.Distance(point, ballPos) / 1.9f);
        m_DragLine.forward = ballPos - point;
    }
}
