/*
 * Exposes a method that calls a named method on a chosen component, looked up by type name from
 * the editor menu.
 */
using UnityEngine;

public class AnimationEventInvoke : MonoBehaviour
{
    public MonoBehaviour Target;
    public string TargetType;
    public void DoEvent(string methodName)
    {
        Target.Invoke(methodName, 0f);
    }

    [ContextMenu("Init Target")]
    void InitTarget()
    {
        Target = Target.gameObject.GetComponent(TargetType) as MonoBehaviour;
    }
}
