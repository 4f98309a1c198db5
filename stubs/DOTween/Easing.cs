// Stand-in for DOTween's easing (DG.Tweening.Core.Easing) and plugin options namespace: the usual ease curves,
// Elastic mapped to Back and Bounce to Quad.
using System;
using DG.Tweening;

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        public static float Evaluate(Ease ease, float x)
        {
            if (ease == Ease.Linear) return x;
            if (ease == Ease.Unset) ease = Ease.OutQuad;
            int family = ((int)ease - 2) / 3, kind = ((int)ease - 2) % 3;
            if (kind == 0) return In(family, x);
            if (kind == 1) return 1 - In(family, 1 - x);
            return x < 0.5f ? In(family, 2 * x) / 2 : 1 - In(family, 2 - 2 * x) / 2;
        }

        // The ease-in curve of each family, in the order of the Ease enum (Sine, Quad, Cubic, Quart, Quint, Expo, Circ, Elastic, Back, Bounce).
        static float In(int family, float x)
        {
            switch (family)
            {
                case 0: return 1 - MathF.Cos(x * MathF.PI / 2);
                case 2: return x * x * x;
                case 3: return x * x * x * x;
                case 4: return x * x * x * x * x;
                case 5: return x <= 0 ? 0 : MathF.Pow(2, 10 * x - 10);
                case 6: return 1 - MathF.Sqrt(Math.Max(0, 1 - x * x));
                // Elastic takes the Back curve and Bounce the Quad curve, unlike DOTween's own
                // eases.
                case 7: case 8: return 2.70158f * x * x * x - 1.70158f * x * x;
                default: return x * x;
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    // The game only imports this namespace; tweens here take no plugin options.
    public struct NoOptions { }
}
