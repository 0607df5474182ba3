// Stand-in for DOTween: no tween runs here, so killing them is logged.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static void KillAll() { UnityEngine.Debug.Log("[dotween] kill all tweens"); }
    }
}
