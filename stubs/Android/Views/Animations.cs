// Stand-in for Android.Views.Animations, Android.Animation and Android.Views.InputMethods: animations that end at once (on the next turn of the UI thread) and the soft keyboard's state.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Animation
{
    public interface ITimeInterpolator : IJavaObject { float GetInterpolation(float input); }

    public abstract class Animator : Java.Lang.Object
    {
        public long Duration { get; private set; }
        public ITimeInterpolator Interpolator { get; private set; }
        public virtual Animator SetDuration(long duration) { Duration = duration; return this; }
        public void SetInterpolator(ITimeInterpolator value) => Interpolator = value;
        public event EventHandler AnimationEnd;
        /// <summary>Runs to its end values on the next turn of the UI thread, then raises AnimationEnd.</summary>
        public void Start() => new Handler().Post(() => { End(); AnimationEnd?.Invoke(this, EventArgs.Empty); });
        internal abstract void End();
    }

    /// <summary>Sets the target's property (translationY → TranslationY) to the last value.</summary>
    public class ObjectAnimator : Animator
    {
        object target;
        string property;
        float[] values;
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) =>
            new ObjectAnimator { target = target, property = char.ToUpperInvariant(propertyName[0]) + propertyName.Substring(1), values = values };
        internal override void End() => target.GetType().GetProperty(property)?.SetValue(target, values.Last());
    }

    public class AnimatorSet : Animator
    {
        readonly List<Animator> animators = new List<Animator>();
        public void Play(Animator anim) => animators.Add(anim);
        internal override void End() { foreach (var a in animators) a.End(); }
    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : Android.Animation.ITimeInterpolator { }

    /// <summary>An animation resource, named by its id.</summary>
    public class Animation : Java.Lang.Object
    {
        public Animation(int resId) { ResId = resId; }
        public int ResId { get; }
    }

    public static class AnimationUtils
    {
        public static Animation LoadAnimation(Context context, int id) => new Animation(id);
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }

    /// <summary>Whether the soft keyboard is shown.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsActive { get; private set; }
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags)
        {
            var was = IsActive;
            IsActive = false;
            return was;
        }
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsActive = !IsActive;
    }
}
