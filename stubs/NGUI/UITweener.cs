// Small working replacement for NGUI's UITweener, written from its callers: a factor from 0 to 1
// over duration seconds, shaped by animationCurve, then the finish callbacks.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    private float factor;

    public static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T tweener = go.GetComponent<T>();
        if (tweener == null)
        {
            tweener = go.AddComponent<T>();
        }
        tweener.duration = duration;
        tweener.Play();
        return tweener;
    }

    public void Play()
    {
        factor = 0f;
        enabled = true;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    private void Update()
    {
        factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
        OnUpdate(animationCurve.Evaluate(factor), factor == 1f);
        if (factor == 1f)
        {
            enabled = false;
            // A fresh list first, so a callback that restarts this tween waits for its next finish.
            List<EventDelegate> finished = onFinished;
            onFinished = new List<EventDelegate>();
            EventDelegate.Execute(finished);
            onFinished.AddRange(finished);
        }
    }
}
