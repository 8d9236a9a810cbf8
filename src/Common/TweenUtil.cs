/*
 * Chains a LeanTween float tween with an ease, a per-step callback and a completion callback, and
 * returns it.
 */
using System;

namespace Common
{
    public static class TweenUtil
    {
        public static LTDescr Value(float from, float to, float time, LeanTweenType ease, Action<float> onUpdate, Action onComplete)
        {
            return LeanTween.value(from, to, time).setEase(ease).setOnUpdate(onUpdate).setOnComplete(onComplete);
        }
    }
}
