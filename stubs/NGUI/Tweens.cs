// Stand-in for the NGUI UI kit: tweens (UITweener, TweenAlpha, TweenScale, TweenPosition),
// ActiveAnimation with the AnimationOrTween.Direction it takes, and TypewriterEffect.
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Forward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public bool ignoreTimeScale = true;
    public GameObject eventReceiver;
    public string callWhenFinished;

    [System.NonSerialized] float mFactor;
    [System.NonSerialized] bool mForward = true;
    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float step = duration > 0 ? delta / duration : 1;
        mFactor += mForward ? step : -step;
        // A little slack so that float sums of frame times end the tween on the frame they should.
        bool done = duration <= 0 || (mForward ? mFactor >= 0.99999f : mFactor <= 0.00001f);
        if (done) mFactor = mForward ? 1 : 0;
        OnUpdate(mFactor);
        if (done) Finish();
    }

    void Finish()
    {
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
    }

    // Back to the start of the current direction (from when forward, to when reverse), applied at once.
    public void ResetToBeginning()
    {
        mFactor = mForward ? 0 : 1;
        OnUpdate(mFactor);
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;

    // The widget's alpha; 1 on an object without one.
    float CurrentAlpha()
    {
        UIWidget w = GetComponent<UIWidget>();
        return w != null ? w.alpha : 1;
    }

    protected override void OnUpdate(float factor)
    {
        float a = Mathf.Lerp(from, to, factor);
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = a;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = go.GetComponent<TweenAlpha>();
        if (comp == null) comp = go.AddComponent<TweenAlpha>();
        comp.from = comp.CurrentAlpha();
        comp.to = alpha;
        comp.duration = duration;
        comp.PlayForward();
        comp.ResetToBeginning();
        // A tween of no length takes its end value at once, as NGUI's does.
        if (duration <= 0) { comp.OnUpdate(1); comp.enabled = false; }
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class ActiveAnimation : MonoBehaviour
{
    // Plays the default clip forward (speed 1) or backward (speed -1); a reverse play that sits at
    // the start begins from the end, as NGUI's does.
    public static ActiveAnimation Play(Animation anim, AnimationOrTween.Direction playDirection)
    {
        if (anim.clip != null)
        {
            AnimationState state = anim[anim.clip.name];
            bool reverse = playDirection == AnimationOrTween.Direction.Reverse;
            state.speed = reverse ? -1 : 1;
            if (reverse && state.time == 0) state.time = state.length;
            else if (!reverse && state.time >= state.length) state.time = 0;
            anim.Play();
        }
        ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
        if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
        return aa;
    }
}

// The typewriter on a label: the text shows whole here, so Reset has nothing to restart.
public class TypewriterEffect : MonoBehaviour
{
    public void Reset() { }
}
