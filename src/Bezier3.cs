/*
 * Holds the three control points of a quadratic Bezier curve and evaluates points along it.
 */
using UnityEngine;

public class Bezier3 {

        public Vector3 a, b, c;

        public Bezier3(Vector3 a, Vector3 b, Vector3 c)
        {
            this.a = a;
            this.b = b;
            this.c = c;
        }

        public virtual Vector3 GetPoint(float t)
        {
            // Bernstein weights: t=0 gives a, t=1 gives c, and t=0.5 gives 0.25a + 0.5b + 0.25c. t
            // is not clamped.
            float t1 = 1 - t, t1_2 = t1 * t1, tt2 = 2 * t * t1, t_2 = t * t;
            return new Vector3(a.x * t1_2 + b.x * tt2 + c.x * t_2, a.y * t1_2 + b.y * tt2 + c.y * t_2, a.z * t1_2 + b.z * tt2 + c.z * t_2);
        }
}
