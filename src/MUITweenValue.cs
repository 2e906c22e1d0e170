using UnityEngine;

public class MUITweenValue : UITweener
{
    public float startValue;
    public float endValue;
    public float CurveValue;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        CurveValue = startValue + (endValue - startValue) * factor;
    }

    public static MUITweenValue Begin(GameObject go, float duration, float endValue)
    {
        MUITweenValue tween = UITweener.Begin<MUITweenValue>(go, duration);
        tween.endValue = endValue;
        return tween;
    }
}
