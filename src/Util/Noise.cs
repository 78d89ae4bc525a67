/*
 * Three-dimensional gradient (Perlin) noise, mapped from [-1, 1] to [0, 1].
 */
using System;

namespace Util
{
    public static class Noise
    {
        // 256 shuffled values repeated twice, so that lookups of index + 1 need no wrapping.
        private static readonly int[] permutation = BuildPermutation();

        /// <summary>
        /// Smooth noise that is 0.5 at every integer lattice point and varies between them.
        /// </summary>
        public static float GetNoise(float x, float y, float z)
        {
            double floorX = Math.Floor(x);
            double floorY = Math.Floor(y);
            double floorZ = Math.Floor(z);

            int cellX = (int)floorX & 255;
            int cellY = (int)floorY & 255;
            int cellZ = (int)floorZ & 255;

            double fx = x - floorX;
            double fy = y - floorY;
            double fz = z - floorZ;

            double u = Fade(fx);
            double v = Fade(fy);
            double w = Fade(fz);

            int[] p = permutation;
            int a = p[cellX] + cellY;
            int aa = p[a] + cellZ;
            int ab = p[a + 1] + cellZ;
            int b = p[cellX + 1] + cellY;
            int ba = p[b] + cellZ;
            int bb = p[b + 1] + cellZ;

            double noise = Lerp(w,
                Lerp(v,
                    Lerp(u, Grad(p[aa], fx, fy, fz), Grad(p[ba], fx - 1, fy, fz)),
                    Lerp(u, Grad(p[ab], fx, fy - 1, fz), Grad(p[bb], fx - 1, fy - 1, fz))),
                Lerp(v,
                    Lerp(u, Grad(p[aa + 1], fx, fy, fz - 1), Grad(p[ba + 1], fx - 1, fy, fz - 1)),
                    Lerp(u, Grad(p[ab + 1], fx, fy - 1, fz - 1), Grad(p[bb + 1], fx - 1, fy - 1, fz - 1))));

            return (float)Math.Max(0.0, Math.Min(1.0, (noise + 1.0) * 0.5));
        }

        private static double Fade(double t)
        {
            return t * t * t * (t * (t * 6 - 15) + 10);
        }

        private static double Lerp(double t, double a, double b)
        {
            return a + t * (b - a);
        }

        /// <summary>
        /// Dot product of the offset with one of twelve edge gradients picked by the hash.
        /// </summary>
        private static double Grad(int hash, double x, double y, double z)
        {
            int h = hash & 15;
            double u = h < 8 ? x : y;
            double v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
            return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
        }

        private static int[] BuildPermutation()
        {
            int[] values = new int[256];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = i;
            }

            // A fixed seed gives the same noise on every run.
            Random random = new Random(1);
            for (int i = values.Length - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                int swap = values[i];
                values[i] = values[j];
                values[j] = swap;
            }

            int[] doubled = new int[512];
            for (int i = 0; i < doubled.Length; i++)
            {
                doubled[i] = values[i & 255];
            }
            return doubled;
        }
    }
}
