/*
 * Finds inputs where a predicate flips or where a function reaches a target value, treating the
 * function as rising with its input. BinarySearchOpen doubles a step until the predicate fails and
 * then passes that bracket to BinarySearch, which halves it. The one-ended Bisection overload
 * first brackets the target by doubling or halving a trial point. It then calls the bounded
 * Bisection, which narrows the bracket using random sample points instead of midpoints.
 */
using System;
using Math = System.Math;

namespace GalmeRel
{
    public class BisectionHelper
    {
        /// <summary>
        /// Expects criteria to hold at start. The step doubles while start+step still satisfies
        /// criteria; for criteria x &lt; 10, start 0 and step 1 it tries 1, 2, 4 and 8, stops at
        /// 16, and then searches [0, 16]. A step no larger than epsilon/2 returns start without
        /// calling criteria.
        /// </summary>
        public static float BinarySearchOpen(Func<float, bool> criteria, float start, float startStep, float epsilon)
        {
            float value = start;
            float step = startStep;

            if (Math.Abs(step) > epsilon / 2f)
            {
                while (criteria(start+step))
                    step *= 2f;

                return BinarySearch(criteria, start, start+step, epsilon);
            }
            return value;
        }

        /// <summary>
        /// Keeps start where criteria holds and end where it fails, and returns end once they are
        /// within epsilon, so the result lies on the failing side. For x &lt; 10 on [0, 16] the
        /// bracket becomes [8, 16], then [8, 12], then [8, 10], and then closes from below while
        /// end stays 10. A range already within epsilon returns start.
        /// </summary>
        public static float BinarySearch(Func<float, bool> criteria, float start, float end, float epsilon)
        {
            float value = start;

            while (Math.Abs(end - start) > epsilon)
            {
                float step = (end - start)/2f;
                float middle = start + step;

                if (criteria(middle))
                    start = middle;
                else
                    end = middle;

                value = end;
            }

            return value;
        }

        public enum BisectionConstraint
        {
            DontCare,
            NotGreater,
            NotLess,
        }

        /// <summary>
        /// Stops when two successive samples differ by less than half of epsilon, or when a sample
        /// lies within half of epsilon of target and meets the constraint. A sample above target
        /// moves end to it and one below moves start up. With NotGreater a close sample above
        /// target still moves end, and with NotLess a close sample below moves start.
        /// </summary>
        public static float Bisection(Func<float, float> f, float target, float epsilon, float start, float end, BisectionConstraint constraint)
        {
            epsilon = epsilon / 2.0f;
            Random r = new Random();
            float y, mid;
            float oldy = f(start);

            int i = 0;
            while (true)
            {
                i++;

                // Sampling a uniform point in the bracket instead of its midpoint means repeated
                // calls can return different values.
                float rand = (float)r.NextDouble(); //random in [0..1]
                mid = start + (end - start) * rand;

                y = (f(mid));

                if (Math.Abs(y-oldy) < epsilon)
                    return mid;

                oldy = y;

                float v = y - target;
                if (Math.Abs(v) < (epsilon))
                {
                    if (constraint == BisectionConstraint.DontCare)
                        break;
                    if (constraint == BisectionConstraint.NotGreater)
                    {
                        if (y <= target)
                            break;

                        else
                            end = mid;
                    }
                    if (constraint == BisectionConstraint.NotLess)
                    {
                        if (y >= target)
                            break;

                        else
                            start = mid;
                    }
                }
                else if (v > 0)
                {
                    //go to the left
                    end = mid;
                }
                else
                {
                    // go to the right
                    start = mid;
                }
            }
            return mid;
        }
        /// <summary>
        /// Before bisecting, finds a bracket. The trial end starts at twice start when target lies
        /// above f(start) and at half otherwise, and it keeps doubling or halving until f(end)
        /// crosses target. For f(x) = x, target 5 and start 1 it tries 2, 4 and 8, then bisects [4,
        /// 8].
        /// </summary>
        public static float Bisection(Func<float, float> f, float target, float epsilon, float start = 1.0f, BisectionConstraint constraint = BisectionConstraint.DontCare)
        {
            float fstart = f(start);
            if (Math.Abs(fstart - target) <= epsilon)
                return start;
            // Doubling or halving zero would never move, so start is nudged off zero by epsilon.
            if (Math.Abs(start - 0) < epsilon)
                start += epsilon;

            float end;
            float lastStart = start;
            float lastFStart = fstart;
            bool travelDirection = target > fstart;
            if (travelDirection)
                end = start * 2;
            else end = start / 2;

            int c = 0;
            while (true)
            {
                c++;
                float fend = f(end);
                bool newTravelDirection = fend < target;
                if (newTravelDirection != travelDirection)
                {
                    break;
                }
                float fstart_last_delta = Math.Abs(fend - lastFStart);
                travelDirection = newTravelDirection;
                lastFStart = fend;
                lastStart = end;
                if (travelDirection)
                {
                    if (end > 0)  //first try by powers of 2 increased and half decreased  
                        end = end * 2;
                    else
                    {
                        end = end / 2;
                        // When a step barely changes f, end flips sign so the search can continue
                        // through negative inputs.
                        if (fstart_last_delta < epsilon)// changes are very small
                            end = -end;
                    }
                }
                else
                {
                    if (end > 0)
                    {
                        end /= 2;
                        if (fstart_last_delta < epsilon)// changes are very small
                            end = -end;
                    }
                    else
                        end = end * 2;
                }
            }
            if (Math.Abs(lastFStart - target) <= epsilon)
                return lastStart;

            if (travelDirection)
                return Bisection(f, target, epsilon, lastStart, end, constraint);
            return Bisection(f, target, epsilon, end, lastStart, constraint);
        }
    }
}
