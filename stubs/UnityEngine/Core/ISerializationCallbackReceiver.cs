// Part of the Unity engine stand-in: the callbacks JsonUtility (and Unity's serializer) call around serialization.
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
