// Part of the Unity engine stand-in: the player loop, one frame of 0.02 s game time per Step.
namespace UnityEngine
{
    public static class EngineLoop
    {
        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            Runtime.RunStarts();

            Time.s_FixedAccumulator += Time.FrameStep * (double)Time.timeScale;
            double step = Time.fixedDeltaTime;
            while (Time.s_FixedAccumulator >= step - 1e-9)
            {
                Time.s_FixedAccumulator -= step;
                Time.s_FixedTime += step;
                Time.s_InFixedStep = true;
                try
                {
                    Runtime.Broadcast("FixedUpdate");
                    Physics.Simulate(Time.fixedDeltaTime);
                }
                finally { Time.s_InFixedStep = false; }
            }

            Runtime.Broadcast("Update");
            Runtime.RunInvokes();
            Coroutines.RunUpdate();
            Runtime.Broadcast("LateUpdate");
            Coroutines.RunEndOfFrame();
            Runtime.ProcessDestroys();
            UnityEngine.SceneManagement.SceneManager.ProcessPendingLoad();
            Input.EndFrame();
        }

        // In the background no frames run.
        public static bool Paused { get; internal set; }

        // The application goes to the background (true) or comes back (false).
        public static void SendApplicationPause(bool paused)
        {
            Paused = paused;
            Runtime.BroadcastApplication("OnApplicationPause", paused);
            Runtime.BroadcastApplication("OnApplicationFocus", !paused);
        }
    }
}
