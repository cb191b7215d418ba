// Stand-in for DOTween (DG.Tweening): a small working tween engine with only the members the game's
// scripts call. A hidden DontDestroyOnLoad behaviour advances every live top-level tween each frame;
// a sequence drives the tweens put into it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening {

public enum Ease { Linear, OutQuad }

public enum LoopType { Restart, Yoyo }

// FastBeyond360 goes all the way to the end angles (360 = a full turn).
public enum RotateMode { FastBeyond360 }

// The hidden behaviour on "[DOTween]": the engine calls its Update each frame.
public class DOTweenComponent : MonoBehaviour {
    void Update() {
        DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
    }
}

public static class DOTween {
    static readonly List<Tween> tweens = new List<Tween>();
    static DOTweenComponent driver;

    public static Sequence Sequence() {
        var s = new Sequence();
        Register(s);
        return s;
    }

    // Every new tween starts as a top-level one (a sequence takes it out when it is put in).
    internal static void Register(Tween t) {
        if (driver == null) {
            // None yet, or destroyed with the engine's objects: the tweens it drove went with it.
            tweens.Clear();
            var go = new GameObject("[DOTween]");
            driver = go.AddComponent<DOTweenComponent>();
            Object.DontDestroyOnLoad(go);
        }
        tweens.Add(t);
    }

    internal static void Unregister(Tween t) {
        tweens.Remove(t);
    }

    // Kills the top-level tweens that animate target.
    internal static void Kill(Object target) {
        foreach (Tween t in tweens) if (t.target == target) t.Kill();
    }

    // Tweens created during this step (by callbacks) start on the next one.
    internal static void Step(float deltaTime, float unscaledDeltaTime) {
        foreach (Tween t in tweens.ToArray()) {
            if (t.nested) continue;
            if (t.IsPlaying()) t.Advance(t.unscaled ? unscaledDeltaTime : deltaTime);
            if (!t.IsPlaying()) tweens.Remove(t);
        }
    }
}

public abstract class Tween {
    internal float duration;               // one loop
    internal Ease ease = Ease.OutQuad;
    internal bool unscaled;
    internal int loops = 1;                // -1: forever
    internal LoopType loopType;
    internal Action onStart, onComplete;
    internal Object target;                // the object it animates (none for a sequence)
    internal bool nested;                  // driven by a sequence
    internal float position;               // where it starts in its sequence
    bool started, completed, killed;
    float elapsed;                         // top-level: the time run so far
    float time = -1;                       // the time last applied, over all loops

    public bool IsPlaying() { return !killed && !completed; }

    public void Kill() { killed = true; }

    // Takes the start values.
    internal abstract void Begin();

    // Puts the tween at a time within one loop (0..duration), as played forwards.
    internal abstract void Apply(float localTime);

    internal void Advance(float deltaTime) {
        elapsed += deltaTime;
        Goto(elapsed);
    }

    // Puts the tween at time t counted from its start over all its loops (a sequence passes times
    // before the start or after the end too): it starts when t first reaches 0 and completes at its end.
    internal void Goto(float t) {
        if (killed) return;
        if ((object)target != null && target == null) {
            killed = true;
            return;
        }
        if (!started) {
            if (t < 0) return;
            started = true;
            Begin();
            if (onStart != null) onStart();
            if (killed) return;
        }
        int count = duration > 0 ? loops : 1;
        float full = count < 0 ? float.PositiveInfinity : duration * count;
        // Within 1e-5 of the end counts as the end, against float error summing frame times.
        float c = t >= full - 1e-5f ? full : Mathf.Clamp(t, 0, full);
        if (c == time) return;
        float previous = time;
        time = c;
        int loop = LoopOf(c, count);
        if (previous >= 0 && c > previous && loop > LoopOf(previous, count)) {
            // Past a loop's end: finish that loop, then set the new one going.
            Apply(Directed(LoopOf(previous, count), duration));
            Apply(Directed(loop, 0));
        }
        Apply(Directed(loop, c >= full ? duration : c - loop * duration));
        if (c < full) {
            completed = false;
        } else if (!completed) {
            completed = true;
            if (onComplete != null) onComplete();
        }
    }

    int LoopOf(float t, int count) {
        if (duration <= 0) return 0;
        int loop = (int)(t / duration);
        return count < 0 ? loop : Math.Min(loop, count - 1);
    }

    // Yoyo plays every second loop backwards.
    float Directed(int loop, float local) {
        return loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - local : local;
    }

    internal static float Evaluate(Ease ease, float f) {
        switch (ease) {
            case Ease.Linear: return f;
            default: return 1 - (1 - f) * (1 - f);
        }
    }
}

// A tween of values: begin takes the start values, update sets the values for an eased progress
// (exactly 1 at the end).
public class Tweener : Tween {
    readonly Action begin;
    readonly Action<float> update;

    internal Tweener(Object target, float duration, Action begin, Action<float> update) {
        this.target = target;
        this.duration = duration;
        this.begin = begin;
        this.update = update;
        DOTween.Register(this);
    }

    internal override void Begin() { begin(); }

    internal override void Apply(float localTime) {
        float f = duration > 0 ? Mathf.Clamp01(localTime / duration) : 1;
        update(f >= 1 ? 1 : Evaluate(ease, f));
    }
}

public class Sequence : Tween {
    readonly List<Tween> children = new List<Tween>();
    float last;                            // the sequence time last applied

    internal Sequence() { ease = Ease.Linear; }

    // Puts the tween at the current end.
    public Sequence Append(Tween t) { return Insert(duration, t); }

    public Sequence AppendInterval(float interval) {
        duration += interval;
        return this;
    }

    public Sequence Insert(float atPosition, Tween t) {
        DOTween.Unregister(t);
        t.nested = true;
        t.position = atPosition;
        children.Add(t);
        duration = Math.Max(duration, atPosition + (t.loops < 0 ? t.duration : t.duration * t.loops));
        return this;
    }

    internal override void Begin() { }

    // Moving forwards, children are set in order; moving back (a rewind), in reverse order, so that on a
    // property several children share, the earliest child's value is the one left.
    internal override void Apply(float localTime) {
        float t = localTime;
        if (ease != Ease.Linear && duration > 0) t = Evaluate(ease, Mathf.Clamp01(localTime / duration)) * duration;
        bool forwards = t >= last;
        last = t;
        for (int i = 0; i < children.Count; i++) {
            Tween child = children[forwards ? i : children.Count - 1 - i];
            child.Goto(t - child.position);
        }
    }
}

public static class TweenSettingsExtensions {
    public static T SetEase<T>(this T t, Ease ease) where T : Tween {
        t.ease = ease;
        return t;
    }

    // true: runs on unscaled time, so it keeps going while Time.timeScale is 0.
    public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween {
        t.unscaled = isIndependentUpdate;
        return t;
    }

    // -1 loops forever.
    public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween {
        t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
        t.loopType = loopType;
        return t;
    }

    public static T OnStart<T>(this T t, Action action) where T : Tween {
        t.onStart = action;
        return t;
    }

    // Fires when the last loop ends (never for a tween that loops forever).
    public static T OnComplete<T>(this T t, Action action) where T : Tween {
        t.onComplete = action;
        return t;
    }
}

public static class ShortcutExtensions {
    public static void DOKill(this Transform t) {
        DOTween.Kill(t);
    }

    public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) {
        return To(t, () => t.position, v => t.position = v, endValue, duration, snapping);
    }

    public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) {
        return To(t, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, endValue, duration, snapping);
    }

    public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) {
        return To(t, () => t.localPosition.x, x => { Vector3 p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration, snapping);
    }

    public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) {
        return To(t, () => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; }, endValue, duration, snapping);
    }

    public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode) {
        Vector3 from = Vector3.zero;
        return new Tweener(t, duration, () => from = t.localRotation.eulerAngles,
            p => t.localRotation = Quaternion.Euler(p >= 1 ? endValue : Vector3.LerpUnclamped(from, endValue, p)));
    }

    // Swings the local rotation by punch and back, vibrato times, each swing back smaller (elasticity:
    // how far past the start it swings back, 0..1); ends on the start rotation.
    public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) {
        int n = Math.Max(vibrato, 1) + 1;
        var offsets = new Vector3[n + 2];
        for (int i = 0; i < n; i++) {
            float decay = 1 - (float)i / n;
            offsets[i + 1] = punch * (i % 2 == 0 ? decay : -decay * elasticity);
        }
        Quaternion start = Quaternion.identity;
        return new Tweener(t, duration, () => start = t.localRotation,
            p => t.localRotation = p >= 1 ? start : start * Quaternion.Euler(Oscillate(offsets, p)));
    }

    // Shakes the local position vibrato times by up to strength, each shake turned (about z) by a fixed
    // pseudo-random angle of up to randomness degrees, so runs repeat; ends on the start position.
    public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false) {
        int n = Math.Max(vibrato, 1);
        var offsets = new Vector3[n + 2];
        for (int i = 0; i < n; i++) {
            float angle = randomness * Mathf.Sin(i * 12.9898f + 1);
            float size = (1 - (float)i / n) * (i % 2 == 0 ? 1 : -1);
            offsets[i + 1] = Quaternion.AngleAxis(angle, Vector3.forward) * strength * size;
        }
        Vector3 start = Vector3.zero;
        return new Tweener(t, duration, () => start = t.localPosition,
            p => t.localPosition = p >= 1 ? start : Snap(start + Oscillate(offsets, p), snapping));
    }

    public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) {
        return To(r, () => r.color.a, a => { Color c = r.color; c.a = a; r.color = c; }, endValue, duration, false);
    }

    public static Tweener DOFade(this Image image, float endValue, float duration) {
        return To(image, () => image.color.a, a => { Color c = image.color; c.a = a; image.color = c; }, endValue, duration, false);
    }

    public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) {
        return To(g, () => g.alpha, a => g.alpha = a, endValue, duration, false);
    }

    // Fades the volume.
    public static Tweener DOFade(this AudioSource s, float endValue, float duration) {
        return To(s, () => s.volume, v => s.volume = v, endValue, duration, false);
    }

    static Tweener To(Object target, Func<float> get, Action<float> set, float endValue, float duration, bool snapping) {
        float from = 0;
        return new Tweener(target, duration, () => from = get(),
            p => set(p >= 1 ? endValue : Snap(from + (endValue - from) * p, snapping)));
    }

    static Tweener To(Object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration, bool snapping) {
        Vector3 from = Vector3.zero;
        return new Tweener(target, duration, () => from = get(),
            p => set(p >= 1 ? endValue : Snap(Vector3.LerpUnclamped(from, endValue, p), snapping)));
    }

    static float Snap(float v, bool snapping) { return snapping ? Mathf.Round(v) : v; }

    static Vector3 Snap(Vector3 v, bool snapping) {
        return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
    }

    // The offset at progress p along straight lines through offsets (which start and end at zero).
    static Vector3 Oscillate(Vector3[] offsets, float p) {
        float s = Mathf.Clamp01(p) * (offsets.Length - 1);
        int i = Math.Min((int)s, offsets.Length - 2);
        return Vector3.LerpUnclamped(offsets[i], offsets[i + 1], s - i);
    }
}

}
