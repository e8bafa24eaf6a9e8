using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GalmeRel
{
    /// <summary>
    /// Float helpers for graphics and geometry code. Most wrappers widen to double, call
    /// System.Math and narrow the result back to float. Min, Max and Clamp use plain comparisons,
    /// so the position of a NaN argument decides whether it passes through: Min(NaN, 1) returns 1,
    /// Min(1, NaN) returns NaN, and Clamp(NaN, a, b) returns NaN. Mod keeps the sign of value, so
    /// Mod2PI of a negative angle stays negative.
    /// </summary>
    public static class MathF
    {
        /// <summary>
        /// System.Math.PI rounded to the nearest float. TWO_PI and the other multiples are derived
        /// from this rounded value.
        /// </summary>
        public const float PI = (float)System.Math.PI;
        /// <summary>
        /// An absolute tolerance for IsZero and IsOne that is not scaled to the size of the values.
        /// Just above 1 it spans about eight float steps.
        /// </summary>
        public const float ZERO_TOLERANCE = 1E-06f;
        public const float TWO_PI = 2 * PI;
        public const float PI_OVER_TWO = PI / 2;
        public const float PI_OVER_FOUR = PI / 4;
        // The same constants under the names other callers use.
        public const float Pi = PI;
        public const float TwoPi = TWO_PI;
        public const float HalfPi = PI_OVER_TWO;
        public const float Pi_Over_2 = PI_OVER_TWO;

        /// <summary>
        /// Returns the angle whose cosine is the given value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Acos(float f) => (float)System.Math.Acos(f);

        /// <summary>
        /// Returns the angle whose tangent is the given value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Atan(float x) => (float)System.Math.Atan(x);

        /// <summary>
        /// Returns the angle whose tangent is the quotient of the two values.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Atan2(float x, float y) => (float)System.Math.Atan2(x, y);

        /// <summary>
        /// Returns the smallest integral value greater than or equal to the given value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Ceiling(float f) => (float)System.Math.Ceiling(f);

        /// <summary>
        /// Returns the cosine of the given angle.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Cos(float f) => (float)System.Math.Cos(f);

        /// <summary>
        /// Returns the largest integral value less than or equal to the given value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Floor(float f) => (float)System.Math.Floor(f);

        /// <summary>
        /// Raises x to the power of y.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Pow(float x, float y) => (float)System.Math.Pow(x, y);

        /// <summary>
        /// Returns the value raised to the power of two.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Exp2(float f) => f * f;

        /// <summary>
        /// Rounds the value to the given number of fractional digits.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Round(float f, int digits = 0) => (float)System.Math.Round(f, digits);

        /// <summary>
        /// Returns the sine of the given angle.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Sin(float f) => (float)System.Math.Sin(f);

        /// <summary>
        /// Returns the square root of the given value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Sqrt(float f) => (float)System.Math.Sqrt(f);

        /// <summary>
        /// Returns the tangent of the given angle.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Tan(float f) => (float)System.Math.Tan(f);

        /// <summary>
        /// Returns the absolute value of the given value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Abs(this float f) => System.Math.Abs(f);

        /// <summary>
        /// Computes the binomial coefficient "n choose k".
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static long BinomialCoefficient(int n, int k)
        {
            long result = 1;
            for (int i = 1; i <= k; i++)
                result = checked(result * (n - k + i)) / i;
            return result;
        }

        /// <summary>
        /// Clamps the value between zero and one.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Saturate(float x)
        {
            // NaN fails the x > 0f test, so it comes out as 0 rather than NaN.
            var clamped = x > 0f ? x : 0f;
            return clamped < 1f ? clamped : 1f;
        }

        /// <summary>
        /// Checks whether two values are within epsilon of one another.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool EpsilonEquals(this float f, float other, float epsilon)
        {
            float diff = f - other;
            // Both ends are inclusive, so a difference of exactly epsilon counts as equal. A NaN
            // operand makes both tests false.
            return -epsilon <= diff && diff <= epsilon;
        }

        /// <summary>
        /// Checks whether the number is greater than zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsPositive(this float number) => number > 0f;

        /// <summary>
        /// Checks whether the number is less than zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsNegative(this float number) => number < 0f;

        /// <summary>
        /// Given an integer, this function returns its factorial.
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static long Factorial(int n)
        {
            long result = 1;
            // Any n of one or less, negatives included, yields 1. The product fits in a long only
            // up to n = 20. Past that, the multiplication here is not checked and wraps around
            // unless the build turns on overflow checking.
            for (; n > 1; --n)
                result *= n;
            return result;
        }

        /// <summary>
        /// Maps a range of floats to a given floating point range.
        /// </summary>
        /// <param name="numbers">Floats to map.</param>
        /// <param name="from">Lower bound of the range.</param>
        /// <param name="to">Upper bound of the range.</param>
        /// <returns>Mapped range of floats.</returns>
        public static System.Collections.Generic.IEnumerable<float> Map(
            this System.Collections.Generic.IEnumerable<float> numbers, float from, float to)
        {
            // Min, Max and Select each walk the input, so copying to an array enumerates the
            // source only once. An empty sequence makes Min throw InvalidOperationException.
            var nums = numbers.ToArray();
            var min = nums.Min();
            var max = nums.Max();

            // This is the slope of the mapping: the smallest input lands on from and the largest
            // on to. Example: {2, 4, 6} mapped to 0..1 gives m = 0.25 and yields 0, 0.5, 1.
            var m = max == min ? 0f : (to - from) / (max - min);
            // Select is lazy, so the mapped values are computed again, from the array above, each
            // time the result is enumerated.
            return nums.Select(a => ((a - min) * m + from));
        }

        /// <summary>
        /// Remaps a float from one float range to another range.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="from1">Lower bound of the value's current range.</param>
        /// <param name="to1">Upper bound of the value's current range.</param>
        /// <param name="from2">Lower bound of the value's target range.</param>
        /// <param name="to2">Upper bound of the value's target range.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float ReMapValueToRange(float value, float from1, float to1, float from2, float to2)
            => (value - from1) / (to1 - from1) * (to2 - from2) + from2;

        /// <summary>
        /// Swaps two objects.
        /// </summary>
        /// <typeparam name="T">Type of value to swap.</typeparam>
        /// <param name="x"></param>
        /// <param name="y"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Swap<T>(ref T x, ref T y)
        {
            T temp = x;
            x = y;
            y = temp;
        }

        /// <summary>
        /// Convert radians to degrees.
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float ToDegrees(float angle) => angle / PI * 180.0f;

        /// <summary>
        /// Convert degrees to radians.
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float ToRadians(float angle) => (float)(System.Math.PI * angle) / 180.0f;

        /// <summary>
        /// Returns the minimum of two single precision floating point values.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Min(float left, float right) => left < right ? left : right;

        /// <summary>
        /// Returns the maximum of two single precision floating point values.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Max(float left, float right) => left > right ? left : right;

        /// <summary>
        /// Calculates if a floating point value is approximately zero.
        /// </summary>
        /// <param name="a">Left hand value.</param>
        /// <returns>True if the value is close to zero.</returns>
        public static bool IsZero(float a) => System.Math.Abs(a) < ZERO_TOLERANCE;

        /// <summary>
        /// Calculates if a floating point value is approximately one.
        /// </summary>
        /// <param name="a">Left hand value.</param>
        /// <returns>True if the value is close to one.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsOne(float a) => IsZero(a - 1.0f);

        /// <summary>
        /// Calculates if two floating point values are within a certain number of representations of one another.
        /// </summary>
        /// <param name="a">Left hand value.</param>
        /// <param name="b">Right hand value.</param>
        /// <param name="epsilon">Distance in representation between the two numbers.</param>
        /// <returns>True if the values are within the epsilon value.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool WithinEpsilon(float a, float b, float epsilon)
        {
            float difference = a - b;
            // This is the same test as EpsilonEquals, but the bounds are compared in double. The
            // difference itself was already rounded to float on the line above.
            return (-(double)epsilon <= difference && (double)difference <= epsilon);
        }

        /// <summary>
        /// Convert revolutions to degrees
        /// </summary>
        /// <param name="revolution"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float RevolutionsToDegrees(float revolution) => revolution * 360.0f;

        /// <summary>
        /// Convert revolutions to radians
        /// </summary>
        /// <param name="revolution"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float RevolutionsToRadians(float revolution) => revolution * TWO_PI;

        /// <summary>
        /// Convert revolutions to gradians.
        /// </summary>
        /// <param name="revolution"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float RevolutionsToGradians(float revolution) => revolution * 400.0f;

        /// <summary>
        /// Convert degrees to revolutions.
        /// </summary>
        /// <param name="degree"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float DegreesToRevolutions(float degree) => degree / 360.0f;

        /// <summary>
        /// Convert degrees to radians.
        /// </summary>
        /// <param name="degree"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float DegreesToRadians(float degree) => degree * 0.017453292f;

        /// <summary>
        /// Convert radians to revolutions.
        /// </summary>
        /// <param name="radian"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float RadiansToRevolutions(float radian) => radian / TWO_PI;

        /// <summary>
        /// Convert radians to gradians.
        /// </summary>
        /// <param name="radian"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float RadiansToGradians(float radian) => radian * 63.661976f;

        /// <summary>
        /// Convert gradians to revolutions.
        /// </summary>
        /// <param name="gradian"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float GradiansToRevolutions(float gradian) => gradian / 400.0f;

        /// <summary>
        /// Convert gradians to degrees.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float GradiansToDegrees(float gradian) => gradian * 0.9f;

        /// <summary>
        /// Convert gradians to radians.
        /// </summary>
        /// <param name="gradian"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float GradiansToRadians(float gradian) => gradian * 0.015707964f;

        /// <summary>
        /// Convert radians to degrees.
        /// </summary>
        /// <param name="radian"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float RadiansToDegrees(float radian) => radian * 57.295776f;

        /// <summary>
        /// Takes a floating point value and ensures it is between a minimum and maximum value.
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <param name="min">Minimum value the value parameter can be.</param>
        /// <param name="max">Maximum value the value parameter can be.</param>
        /// <returns>Returns the value parameter if within the range. Returns the min parameter
        /// if the value parameter is less than it. Otherwise, it returns the max parameter.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        /// <summary>
        /// Takes an integer value and ensures it is between a minimum and maximum value.
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <param name="min">Minimum value the value parameter can be.</param>
        /// <param name="max">Maximum value the value parameter can be.</param>
        /// <returns>Returns the value parameter if within the range. Returns the min parameter
        /// if the value parameter is less than it. Otherwise, it returns the max parameter.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

        /// <summary>
        /// Linearly interpolate between two numbers.
        /// </summary>
        /// <param name="from">The number to start at.</param>
        /// <param name="to">The number to end at.</param>
        /// <param name="amount">How far to interpolate between the two values.</param>
        /// <returns>The interpolated value.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static double Lerp(double from, double to, double amount) =>
            ((1 - amount) * from) + (amount * to);

        /// <summary>
        /// Linearly interpolate between two numbers.
        /// </summary>
        /// <param name="from">The number to start at.</param>
        /// <param name="to">The number to end at.</param>
        /// <param name="amount">How far to interpolate between the two values.</param>
        /// <returns>The interpolated value.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Lerp(this float from, float to, float amount) =>
            ((1 - amount) * from) + (amount * to);

        /// <summary>
        /// Linearly interpolate between two bytes.
        /// </summary>
        /// <param name="from">The number to start at.</param>
        /// <param name="to">The number to end at.</param>
        /// <param name="amount">How far to interpolate between the two values.</param>
        /// <returns>The interpolated value.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static byte Lerp(byte from, byte to, float amount) => (byte)Lerp((float)from, (float)to, amount);

        /// <summary>
        /// Linearly interpolate between two numbers.
        /// </summary>
        /// <param name="from">The number to start at.</param>
        /// <param name="to">The number to end at.</param>
        /// <param name="amount">How far to interpolate between the two values.</param>
        /// <returns>The interpolated value.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Float2 Lerp(Float2 from, Float2 to, float amount) =>
            new Float2(Lerp(from.X, to.X, amount), Lerp(from.Y, to.Y, amount));

        /// <summary>
        /// Smoothly makes a transition from one number to another, using the Hermite transformation.
        /// </summary>
        /// <param name="amount">Value between 1 and 0 that indicates how far to transition between the
        /// two endpoints.</param>
        /// <returns>Returns the amount value capped between one and zero.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float SmoothStep(float amount) => (amount <= 0) ? 0 : (amount >= 1) ? 1 :
            amount * amount * (3f - 2f * amount);

        /// <summary>
        /// Smoothly makes a transition from one number to another, using the Perlin transformation.
        /// </summary>
        /// <param name="amount">Value between 1 and 0 that indicates how far to transition between the
        /// two endpoints.</param>
        /// <returns>Returns the amount value capped between one and zero.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float SmootherStep(float amount) => (amount <= 0) ? 0 : (amount >= 1) ? 1 :
            amount * amount * amount * (amount * (amount * 6f - 15f) + 10f);

        /// <summary>
        /// Returns the modulus of the value. If the modulo is zero, the value is returned unchanged.
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <param name="modulo">Modulus of the value parameter.</param>
        /// <returns>Modulus of the value parameter.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Mod(float value, float modulo) => (modulo == 0f) ? value :
            value % modulo;

        /// <summary>
        /// The modulus of the value by 2*PI.
        /// </summary>
        /// <param name="value">Value to find the modulus of.</param>
        /// <returns>Modulus of the value by two pi.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float Mod2PI(float value) => Mod(value, TWO_PI);

        /// <summary>
        /// Integer wrap function.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int Wrap(int value, int min, int max)
        {
            if (min > max)
                throw new ArgumentException($"min {min} should be less than or equal to max {max}", nameof(min));

            // Both bounds are inclusive, so the range counts max - min + 1 values. Example:
            // Wrap(10, 0, 9) gives 0.
            var range = max - min + 1;
            if (value < min)
            {
                var diff = min - value;
                // Adds whole ranges until value is at or above min. diff / range + 1 may add one
                // range more than needed, and the modulo below removes it. Example: min 0, range
                // 10, value -25 gives diff 25 and adds 30, making 5.
                value += range * (diff / range + 1);
            }

            // C# % takes the sign of the dividend, so value must already be at or above min here,
            // which the shift above guarantees. Example: Wrap(-1, 0, 9) shifts -1 to 9 and returns
            // 9; Wrap(12, 0, 9) returns 2.
            return min + ((value - min) % range);
        }

        public static float Wrap(float value, float min, float max)
        {
            // Bounds this close would make dRange below zero or nearly zero, so min is returned
            // before the division. This check runs before the ordering check, so bounds within
            // 0.0001 of each other never throw.
            if (WithinEpsilon(min, max, 0.0001f))
            {
                return min;
            }

            // The arithmetic runs in double, so the quotient, Floor and the range multiplication
            // lose less precision before the final narrowing to float.
            double dMin = min;
            double dMax = max;
            double dValue = value;
            if (dMin > dMax)
            {
                throw new ArgumentException($"min {min} should be less than or equal to max {max}", nameof(min));
            }

            var dRange = dMax - dMin;
            // Floor keeps the result in [min, max) for values below min as well as above, and max
            // itself maps to min. Example: Wrap(-30, 0, 360) gives 330 and Wrap(370, 0, 360) gives
            // 10.
            return (float)(dMin + (dValue - dMin) - dRange * System.Math.Floor((dValue - dMin) / dRange));
        }


        /// <summary>
        /// Given some parameters, computes a 2D gauss function.
        /// </summary>
        /// <param name="amplitude"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="centerX"></param>
        /// <param name="centerY"></param>
        /// <param name="sigmaX"></param>
        /// <param name="sigmaY"></param>
        /// <returns></returns>
        public static float Gauss(float amplitude, float x, float y, float centerX,
                                  float centerY, float sigmaX, float sigmaY)
            => (float)Gauss((double)amplitude, x, y, centerX, centerY, sigmaX, sigmaY);

        /// <summary>
        /// <see cref="Gauss(float, float, float, float, float, float, float)"/>
        /// </summary>
        /// <param name="amplitude"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="centerX"></param>
        /// <param name="centerY"></param>
        /// <param name="sigmaX"></param>
        /// <param name="sigmaY"></param>
        /// <returns></returns>
        public static double Gauss(double amplitude, double x, double y, double centerX, double centerY,
            double sigmaX, double sigmaY)
        {
            var xPart = (x - centerX);
            var yPart = (y - centerY);

            // Each axis has its own spread, so the falloff is elliptical when sigmaX and sigmaY
            // differ.
            var pow1 = ((xPart * xPart) / (2 * sigmaX * sigmaX));
            var pow2 = ((yPart * yPart) / (2 * sigmaY * sigmaY));

            // The result is not normalized: the peak equals amplitude at the center. One sigma
            // away along x alone gives amplitude * e^-0.5, about 0.607 * amplitude.
            return (amplitude * (System.Math.Exp(-(pow1 + pow2))));
        }

        /// <summary>
        /// Computes the direction and up vectors given a tilt and a pan.
        /// </summary>
        /// <param name="tilt"></param>
        /// <param name="pan"></param>
        /// <param name="dir"></param>
        /// <param name="up"></param>
        public static void CalculateDirectionAndUpVectors(float tilt, float pan, out Float3 dir, out Float3 up)
        {
            // The starting frame looks along +Z with +Y up.
            dir = new Float3(0, 0, 1);
            up = new Float3(0, 1, 0);

            // Tilt comes first. It turns the view about the axis perpendicular to the starting
            // forward and up vectors, which pitches it before the pan.
            var rot = Float4x4.RotationAxis(Float3.Cross(dir, up), tilt);
            dir = Float3.TransformNormal(dir, rot);
            up = Float3.TransformNormal(up, rot);

            var worldUp = new Float3(0, 1, 0);
            // Pan turns about the fixed world up axis, not the tilted up vector, so the view turns
            // around the vertical without rolling. Swapping the two steps would tilt about a side
            // axis that no longer matches the panned view.
            Float4x4.RotationAxis(ref worldUp, pan, out rot);

            // Both vectors receive the same pan, so they stay perpendicular to each other.
            dir = Float3.TransformNormal(dir, rot);
            up = Float3.TransformNormal(up, rot);
        }

        /// <summary>
        /// Takes a ray and transforms it to a coordinate space based on the transformation matrix.
        /// </summary>
        /// <param name="ray"></param>
        /// <param name="transform"></param>
        /// <returns></returns>
        public static Shapes2.Ray<Float3> TransformRayToCoordinateSpace(Shapes2.Ray<Float3> ray, Float4x4 transform)
        {
            var rayOrigin = ray.Origin;
            var rayDir = ray.Direction;

            // The ray goes through the inverse. This takes it from the space the matrix maps into
            // back to the matrix's source space, for example from world space into an object's
            // local space given that object's world matrix.
            transform.Invert();

            // The origin is a position and the direction is a vector, so each goes through its own
            // transform call.
            var transformedOrigin = Float3.TransformCoordinate(rayOrigin, transform);
            var transformedDir = Float3.TransformNormal(rayDir, transform);

            return new Shapes2.Ray<Float3>(transformedOrigin, transformedDir);
        }
    }
}
