// Stand-in for DOTween's TweenSettingsExtensions, TweenExtensions and shortcut extensions (DO* methods on Unity objects).
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (!t.started) t.delay = delay; return t; }
        /// <summary>
        /// In this stub loops are set even on a tween that has already started, unlike DOTween,
        /// which ignores SetLoops once the tween has started.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween { t.autoKill = autoKill; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.SetFrom(); return t; }

        public static Sequence Append(this Sequence s, Tween t) => s.Add(s.duration, t);
        public static Sequence Join(this Sequence s, Tween t) => s.Add(s.lastAt, t);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Add(atPosition, t);
        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.InsertCallback(s.duration, callback);
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) =>
            s.Add(atPosition, new Sequence { onComplete = callback });
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
    }

    public static class ShortcutExtensions
    {
        static T On<T>(this T t, object target) where T : Tween { t.target = target; return t; }

        public static Tweener DOMove(this Transform tr, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(() => tr.position, v => tr.position = snapping ? Snap(v) : v, endValue, duration).On(tr);
        public static Tweener DOMoveY(this Transform tr, float endValue, float duration, bool snapping = false) =>
            DOTween.To(() => tr.position.y, y => tr.position = new Vector3(tr.position.x, snapping ? Mathf.Round(y) : y, tr.position.z), endValue, duration).On(tr);
        public static Tweener DOLocalMove(this Transform tr, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(() => tr.localPosition, v => tr.localPosition = snapping ? Snap(v) : v, endValue, duration).On(tr);
        public static Tweener DOScale(this Transform tr, Vector3 endValue, float duration) =>
            DOTween.To(() => tr.localScale, v => tr.localScale = v, endValue, duration).On(tr);
        public static Tweener DOScale(this Transform tr, float endValue, float duration) =>
            tr.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOPunchScale(this Transform tr, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            DOTween.Punch(() => tr.localScale, v => tr.localScale = v, punch, duration, vibrato, elasticity).On(tr);

        public static Tweener DOAnchorPos(this RectTransform rt, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.To(() => rt.anchoredPosition, v => rt.anchoredPosition = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v, endValue, duration).On(rt);
        public static Tweener DOAnchorPosX(this RectTransform rt, float endValue, float duration, bool snapping = false) =>
            DOTween.To(() => rt.anchoredPosition.x, x => rt.anchoredPosition = new Vector2(snapping ? Mathf.Round(x) : x, rt.anchoredPosition.y), endValue, duration).On(rt);

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) =>
            DOTween.To(() => g.alpha, a => g.alpha = a, endValue, duration).On(g);
        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            DOTween.To(() => g.color.a, a => { Color c = g.color; c.a = a; g.color = c; }, endValue, duration).On(g);
        public static Tweener DOColor(this Graphic g, Color endValue, float duration) =>
            DOTween.To(() => g.color, c => g.color = c, endValue, duration).On(g);
        public static Tweener DOFillAmount(this Image image, float endValue, float duration) =>
            DOTween.To(() => image.fillAmount, f => image.fillAmount = f, endValue, duration).On(image);
        public static Tweener DOValue(this Slider slider, float endValue, float duration, bool snapping = false) =>
            DOTween.To(() => slider.value, v => slider.value = snapping ? Mathf.Round(v) : v, endValue, duration).On(slider);

        static Vector3 Snap(Vector3 v) => new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
    }
}
