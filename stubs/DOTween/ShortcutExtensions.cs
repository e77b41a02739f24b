// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions/ShortcutExtensions46) (DOTween can't run here).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Moves transform.position.x to endValue.
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.position.x, p =>
            {
                float x = start + (endValue - start) * p;
                Vector3 pos = target.position;
                pos.x = x;
                target.position = pos;
            });
        }

        // Shakes localPosition around where it was, fading out, and ends back there. The shake
        // directions follow a fixed pattern (randomness is not used), so runs repeat exactly.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool snapping)
        {
            Vector3 start = Vector3.zero;
            int shakes = Math.Max(2, (int)(vibrato * duration));
            Tweener t = new Tweener(target, duration, () => start = target.localPosition, p =>
            {
                Vector3 offset = Vector3.zero;
                if (p < 1f)
                {
                    int k = (int)(p * shakes);
                    float fade = 1f - (float)k / shakes;
                    offset = new Vector3(strength.x * (k % 2 == 0 ? 1 : -1), strength.y * ((k / 2) % 2 == 0 ? 1 : -1), strength.z * ((k / 3) % 2 == 0 ? 1 : -1)) * fade;
                }
                Vector3 pos = start + offset;
                if (snapping) pos = new Vector3((float)Math.Round(pos.x), (float)Math.Round(pos.y), (float)Math.Round(pos.z));
                target.localPosition = pos;
            });
            t.eased = false;
            return t;
        }

        // Scales transform.localScale to endValue.
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localScale, p => target.localScale = start + (endValue - start) * p);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Image target, float endValue, float duration) { return Fade(target, endValue, duration); }

        public static Tweener DOFade(this Text target, float endValue, float duration) { return Fade(target, endValue, duration); }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = default(Color);
            return new Tweener(target, duration, () => start = target.color, p => target.color = new Color(
                start.r + (endValue.r - start.r) * p, start.g + (endValue.g - start.g) * p,
                start.b + (endValue.b - start.b) * p, start.a + (endValue.a - start.a) * p));
        }

        // Moves color.a to endValue.
        static Tweener Fade(Graphic target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.color.a, p =>
            {
                Color c = target.color;
                c.a = start + (endValue - start) * p;
                target.color = c;
            });
        }
    }
}
