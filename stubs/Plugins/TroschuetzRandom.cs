// Stand-in for the Troschuetz.Random library's GammaDistribution, in the namespace the game
// imports (Troschuetz.Random). Written from its caller (Minigame/FishGenerationLogic): shape Alpha,
// scale Theta (mean Alpha * Theta), NextDouble() a gamma sample. Sampled by the Marsaglia-Tsang
// method, with the u^(1/alpha) boost for alpha < 1, on System.Random.
using System;

namespace Troschuetz.Random
{
    public class GammaDistribution
    {
        static readonly System.Random s_seeds = new System.Random();

        readonly System.Random m_random;
        double m_alpha = 1;
        double m_theta = 1;

        /// <summary>Gamma(1, 1), seeded from a shared source so instances made together differ.</summary>
        public GammaDistribution()
        {
            int seed;
            lock (s_seeds) seed = s_seeds.Next();
            m_random = new System.Random(seed);
        }

        /// <summary>The shape; must be a finite number above 0.</summary>
        public double Alpha
        {
            get { return m_alpha; }
            set { m_alpha = CheckPositive(value, "Alpha"); }
        }

        /// <summary>The scale; must be a finite number above 0.</summary>
        public double Theta
        {
            get { return m_theta; }
            set { m_theta = CheckPositive(value, "Theta"); }
        }

        public double NextDouble()
        {
            if (m_alpha >= 1) return SampleShapeAtLeastOne(m_alpha) * m_theta;
            // Gamma(a) = Gamma(a + 1) * U^(1/a) for a < 1.
            return SampleShapeAtLeastOne(m_alpha + 1) * Math.Pow(OpenUniform(), 1.0 / m_alpha) * m_theta;
        }

        double SampleShapeAtLeastOne(double alpha)
        {
            double d = alpha - 1.0 / 3.0;
            double c = 1.0 / Math.Sqrt(9.0 * d);
            while (true)
            {
                double x, v;
                do
                {
                    x = StandardNormal();
                    v = 1.0 + c * x;
                } while (v <= 0);
                v = v * v * v;
                double u = OpenUniform();
                double x2 = x * x;
                if (u < 1.0 - 0.0331 * x2 * x2) return d * v;
                if (Math.Log(u) < 0.5 * x2 + d * (1.0 - v + Math.Log(v))) return d * v;
            }
        }

        /// <summary>Uniform on (0, 1], so its logarithm is finite.</summary>
        double OpenUniform() { return 1.0 - m_random.NextDouble(); }

        /// <summary>Box-Muller.</summary>
        double StandardNormal()
        {
            return Math.Sqrt(-2.0 * Math.Log(OpenUniform())) * Math.Cos(2.0 * Math.PI * m_random.NextDouble());
        }

        static double CheckPositive(double value, string name)
        {
            if (!(value > 0) || double.IsInfinity(value))
                throw new ArgumentOutOfRangeException(name, value, name + " must be a finite number above 0.");
            return value;
        }
    }
}
