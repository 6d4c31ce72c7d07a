// Stand-in for DOTween (DG.Tweening): the global tween controls.
namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>Kills every live tween (completing them first when asked); returns how many were killed.</summary>
        public static int KillAll(bool complete = false)
        {
            SdkRunner runner = SdkRunner.Existing;
            return runner == null ? 0 : runner.KillAll(complete);
        }
    }
}
