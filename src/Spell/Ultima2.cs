/*
 * Drives an expanding effect at a fixed point. GetIterator raises step slowly up to 300, then
 * keeps raising it while alpha falls to 0, one change per yield. Paint passes DrawCircle 24 points
 * whose X is step, with Y at a quarter of step for the first 12 and at step for the rest.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Effect;
using Alnodor;
using Scene;
#pragma warning disable 162

namespace Effect {
    /// <summary>
    /// アルテマ2
    /// </summary>
    class アルテマ2 : Base, IEffect {
        int x, y;
        float step;
        int alpha = 255;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public アルテマ2(int x, int y) {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// 制御点を取得
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetIterator() {
            alpha = 255;
            while (step < 300) {
                // The increase grows with step: from 0 it adds .25, then .25 + .25/60, so early
                // frames barely move.
                step += .25f + step / 60;
                yield return true;
            }
            while (alpha > 0) {
                step += .25f + step / 100;
                // Alpha falls by 3 per frame, so from 255 it reaches 0 after exactly 85 frames.
                alpha -= 3;
                if (alpha < 0) {
                    alpha = 0;
                }
                yield return true;
            }
        }

        /// <summary>
        /// 表示
        /// </summary>
        public void Paint() {
            PointF[] points = new PointF[24];
            for (int i = 0; i < points.Length; ++i) {
                float s = step;
                points[i].X = s;
                // Indices below 12, half of the 24 points, get Y reduced to a quarter of X.
                points[i].Y = i < points.Length / 2 ? s / 4 : s;
            }
            // The second colour uses half the alpha by integer division, e.g. 127 at full 255.
            peldaria.DrawCircle(x, y, points, Color.FromArgb(alpha, 255, 255, 0), Color.FromArgb(alpha / 2, 255, 255, 255));
        }
    }
}
