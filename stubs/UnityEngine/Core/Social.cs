// Part of the Unity engine stand-in: Social sign-in, which always answers "not signed in".
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    internal sealed class LocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly ILocalUser s_LocalUser = new LocalUser();
        public static ILocalUser localUser { get { return s_LocalUser; } }
    }
}
