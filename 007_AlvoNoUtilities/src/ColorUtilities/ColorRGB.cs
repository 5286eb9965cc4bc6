/*
 * Holds a mutable RGBA color as four bytes, converts implicitly to System.Drawing.Color and
 * explicitly back, and builds colors from hue, saturation and lightness. The H, S and L properties
 * read those values back through Color on the same 0 to 1 scales FromHSLA takes.
 */
using System;
using System.Drawing;

namespace AlvoNo.Utilities.ColorUtilities
{
    public class ColorRGB
    {
        /// <summary>
        /// Public byte fields, so each channel is limited to 0 to 255 by its type and nothing else
        /// validates it.
        /// </summary>
        public byte R, G, B, A;

        /// <summary>
        /// The default is opaque white.
        /// </summary>
        public ColorRGB()
        {
            R = 255;
            G = 255;
            B = 255;
            A = 255;
        }

        public ColorRGB(Color value)
        {
            this.R = value.R;
            this.G = value.G;
            this.B = value.B;
            this.A = value.A;
        }

        public static implicit operator Color(ColorRGB rgb)
        {
            return Color.FromArgb(rgb.A, rgb.R, rgb.G, rgb.B);
        }

        public static explicit operator ColorRGB(Color c)
        {
            return new ColorRGB(c);
        }

        public static ColorRGB FromHSL(double H, double S, double L)
        {
            // An alpha of 1 scales to 255, so the result is fully opaque.
            return FromHSLA(H, S, L, 1f);
        }

        /// <summary>
        /// Converts HSL color (Hue, Saturation and Lightness) to RGB.
        /// </summary>
        /// <param name="H">hue (0..1)</param>
        /// <param name="S">saturation (0..1)</param>
        /// <param name="L">lightness (0..1)</param>
        /// <param name="A">alpha channel (0..1)</param>
        /// <returns>created Color</returns>
        public static ColorRGB FromHSLA(double H, double S, double L, double A)
        {
            // Only the upper bound is clamped; a negative alpha makes Convert.ToByte throw
            // OverflowException below.
            if (A > 1)
                A = 1;

            double v;
            double r, g, b;

            r = L;   // default to gray
            g = L;
            b = L;

            // v is the largest channel value: for L 0.5 and S 1, v = 0.5 × 2 = 1.
            v = (L <= 0.5) ? (L * (1.0 + S)) : (L + S - L * S);

            if (v > 0)
            {
                double m;
                double sv;
                int sextant;
                double fract, vsf, mid1, mid2;

                // m is the smallest channel, here 1 − 1 = 0. Multiplying the hue by 6 picks one of
                // six sectors, and fract is the position inside that sector.
                m = L + L - v;
                sv = (v - m) / v;
                H *= 6.0;
                sextant = (int)H;
                fract = H - sextant;
                vsf = v * sv * fract;
                mid1 = m + vsf;
                mid2 = v - vsf;

                // H 0 gives sextant 0 and fract 0, so mid1 = m and the result is (v, m, m) = (1,
                // 0, 0), which is pure red.
                switch (sextant)
                {
                    case 0:
                        r = v;
                        g = mid1;
                        b = m;
                        break;
                    case 1:
                        r = mid2;
                        g = v;
                        b = m;
                        break;
                    case 2:
                        r = m;
                        g = v;
                        b = mid1;
                        break;
                    case 3:
                        r = m;
                        g = mid2;
                        b = v;
                        break;
                    case 4:
                        r = mid1;
                        g = m;
                        b = v;
                        break;
                    case 5:
                        r = v;
                        g = m;
                        b = mid2;
                        break;
                }
            }
            // Convert.ToByte rounds half to even, so an alpha of 0.5 gives 127.5 and becomes 128.
            return new ColorRGB
            {
                R = Convert.ToByte(r * 255.0f),
                G = Convert.ToByte(g * 255.0f),
                B = Convert.ToByte(b * 255.0f),
                A = Convert.ToByte(A * 255.0f)
            };
        }

        /// <summary>
        /// GetHue returns degrees from 0 to 360, which are divided by 360 onto the 0 to 1 scale; a
        /// gray color reports hue 0.
        /// </summary>
        public float H => ((Color)this).GetHue() / 360.0f;

        public float S => ((Color)this).GetSaturation();

        public float L => ((Color)this).GetBrightness();
    }
}
