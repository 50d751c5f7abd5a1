/*
 * Provides static helpers for Unity code: float and int bit tricks, angles, distances and
 * directions, vector and colour arithmetic, matrix and quaternion operations, and camera frustum
 * culling. Many float routines reinterpret the IEEE 754 bits through unsafe pointer casts or the
 * IntOrFloat overlay. InvSqrt feeds the Fast direction helpers and, through FastSqrt1, the Fast
 * distance helpers. Matrices use mRC for row R, column C and transform column vectors, a layout
 * shared by ToMatrix4, CreateFromSRT, the transform helpers and frustum extraction. Frustum planes
 * live in static fields that are refreshed per frame and camera, and TestSphereWithCameraFustrum
 * fetches them before testing.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 一些常用的数学工具库
/// </summary>
public static class MathLib
{

    /// <summary>
    /// Overlays an int, a uint and a float on the same four bytes, so writing one field and reading
    /// another reinterprets the bits without any numeric conversion. IntToFloat uses this overlay
    /// instead of pointer casts.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    struct IntOrFloat
    {
        /// <summary>
        /// FieldOffset(0) on every field is what makes them alias. Moving any field to another
        /// offset would turn the reinterpretation into separate storage.
        /// </summary>
        [FieldOffset(0)]
        public int i;
        [FieldOffset(0)]
        public UInt32 u;
        [FieldOffset(0)]
        public float f;

        /// <summary>
        /// A struct constructor must assign every field before returning, so all three are written.
        /// Because they share storage, only the last write, i, survives.
        /// </summary>
        public IntOrFloat(int _i)
        {
            f = 0;
            u = 0;
            i = _i;
        }

        /// <summary>
        /// Same rule as the int constructor, except that f is written last and so determines the
        /// stored bits.
        /// </summary>
        public IntOrFloat(float _f)
        {
            i = 0;
            u = 0;
            f = _f;
        }
    };


    /// <summary>
    /// Coefficients of the plane a*x + b*y + c*z + d = 0. Planes built by _GetCameraFustrumPlanes
    /// have (a, b, c) of unit length, so evaluating a point gives its signed distance, positive on
    /// the inner side of the frustum.
    /// </summary>
    public struct GPlane
    {
        public float a, b, c, d;
    }

    /// <summary>
    /// Field mRC holds row R, column C. Mul and ToMatrix3 follow that convention, so column C holds
    /// the image of basis axis C.
    /// </summary>
    public struct Matrix3x3
    {
        public float m00;
        public float m01;
        public float m02;
        public float m10;
        public float m11;
        public float m12;
        public float m20;
        public float m21;
        public float m22;
    }

    /// <summary>
    /// These are float constants so they mix with Mathf without casts. PI2 is also the upper bound
    /// of the angles returned by CalculatePitch, CalculateYaw and NormalizeRadian.
    /// </summary>
    public const float PI2 = 2.0f * (float)Math.PI;
    public const float PI_Div2 = 0.5f * (float)Math.PI;
    public const float PI_Div4 = 0.25f * (float)Math.PI;
    public const float PI_Div8 = 0.125f * (float)Math.PI;
    /// <summary>
    /// Mathf.Sqrt is not a compile-time constant, so these are static readonly and are computed
    /// once when the type initializes.
    /// </summary>
    public static readonly float Sqrt2 = Mathf.Sqrt(2);
    public static readonly float Sqrt2Half = Mathf.Sqrt(2) * 0.5f;

    // 快速计算绝对值（避免了条件判断）
    public static unsafe float FastAbs(float fval)
    {
        // Reading the float's storage as an int exposes the sign in bit 31. Clearing it with
        // 0x7fffffff yields the magnitude for every value, and -0.0 becomes +0.0.
        int val = *(int*)&fval;
        val &= 0x7fffffff;
        return *(float*)&val;
    }

    // 快速进行取反运算（将会在有效数吗前面增加一个符号，避免了乘以-1的计算）
    public static unsafe float Negate(float fval)
    {
        // Flipping bit 31 changes only the sign and leaves exponent and mantissa alone, so 2.5
        // becomes -2.5 and 0.0 becomes -0.0.
        uint val = *(uint*)&fval;
        val ^= 0x80000000;
        return *(float*)&val;
    }

    // 快速将float转换为int，不会有类型转换操作
    public static unsafe int F2I(float fval)
    {
        // Returns the raw bit pattern, not a rounded value: F2I(1.0f) is 1065353216 (0x3F800000),
        // and I2F of that number gives 1.0f back.
        return *(int*)&fval;
    }

    // 快速将int转换为float，不会有类型转换操作
    public static unsafe float I2F(int ival)
    {
        // Inverse of F2I. Every int maps to some float bit pattern, including infinities and NaNs.
        return *(float*)&ival;
    }

    // 快速求sqrt 采用float的指数部分实现，存在误差（需要自己根据输入调整误差参数）
    public static unsafe float FastSqrt1(float fval)
    {
        // Bits 23 to 30 of the pattern hold the biased exponent. A zero field means the input is 0
        // or subnormal, and both cases return 0 instead of going through InvSqrt.
        int tmp = *(int*)&fval;
        // 阶码为0（零或非规格化数）时直接返回0
        if (((tmp >> 23) & 0xff) == 0)
        {
            return 0;
        }

        // 注意还需要乘以fval
        return fval * InvSqrt(fval);
    }

    // 快速求sqrt 采用float的指数部分实现，存在误差（需要自己根据输入调整误差参数）
    public static unsafe float FastSqrt2(float fval)
    {
        // Works purely on bits. Subtracting the bias 127 from the exponent field, halving, and
        // adding the bias back halves the exponent, which is exact for powers of four. For 4.0f
        // (0x40800000): minus 0x3F800000 gives 0x01000000, shifting gives 0x00800000, and adding
        // the bias gives 0x40000000 = 2.0f. For 2.0f the shifted-out exponent bit lands in the
        // mantissa, giving 1.5 rather than about 1.414.
        int tmp = *(int*)&fval;

        // 取绝对值
        tmp &= 0x7fffffff;

        // 将float的阶码位置移到int的尾数部分
        tmp -= (127 << 23);

        // 将得到的结果除以2
        tmp >>= 1;

        // 将除以2的结果调整为移动到指数部分
        tmp += (127 << 23);

        // The sign bit was cleared first, so a negative input returns the root of its magnitude:
        // FastSqrt2(-4.0f) is 2.0f.
        return *(float*)&tmp;
    }

    // 我们需要知道几点:
    // 使用欧拉指数法表示一个浮点数
    // n=M*2^E(M是整个浮点数的有效位数，E被称为阶码，阶码的表示E=M*b^e（其中b为底数，e为指数）)
    // 浮点数在内存中的表示包含三个部分：符号位、阶码和尾数
    // 自然底数问题：对于一个指数x，2^x=2^[a+z]=2^a*2^z
    // 快速求1/sqrt 采用位增量实现，误差为1%。如果需要更精确的值，可以使用newton-raphson牛顿-拉弗逊迭代法，但很可惜，还是比libc慢
    public static unsafe float InvSqrt(float x)
    {
        // xhalf is taken from the original x before its bits are reused, because the Newton step
        // below needs x/2.
        float xhalf = 0.5f * x;
        int i = *(int*)&x;
        // Shifting the bits right roughly halves the exponent, and subtracting from the constant
        // negates it. Together these give a first estimate of 1/sqrt(x) from integer arithmetic
        // alone.
        i = 0x5f375a86 - (i >> 1);
        float y = *(float*)&i;
        // The step y*(1.5 - x/2*y*y) is applied once and not repeated. As a result, vectors from
        // GetDirectionFast and GetDirection_XOZ_Fast are only approximately unit length.
        y = y * (1.5f - xhalf * y * y); // 一次牛顿迭代
        return y;
    }

    // 快速clamp01操作，根据浮点数值表示特性，如果是负数，则符号位会变为1，因此检查一下符号位即可
    public static unsafe float Clamp01(float fval)
    {
        // Clamps without branches by zeroing negatives twice. An arithmetic shift of the bits by
        // 31 gives an all-ones mask for negative values and zero otherwise, and ANDing with the
        // complement of the mask turns negatives into +0.
        int nMask;
        int nAnd = *(int*)&fval;

        nMask = nAnd >> 31;
        nAnd &= ~nMask;

        // After the first pass the value is max(fval, 0). Taking 1 minus it turns anything above 1
        // into a negative number, so the same trick can cap the top.
        float clampVal = *(float*)&nAnd;
        clampVal = 1.0f - clampVal;

        nAnd = *(int*)&clampVal;
        nMask = nAnd >> 31;
        nAnd &= ~nMask;

        clampVal = *(float*)&nAnd;
        // Undoing the 1 - v restores the orientation. Traces: 1.5 goes 1.5, -0.5, 0, 1; -2 goes 0,
        // 1, 1, 0; 0.3 goes 0.3, 0.7, 0.7, 0.3 up to rounding.
        clampVal = 1.0f - clampVal;

        return clampVal;
    }

    /// <summary>
    /// Maps fval linearly so that A becomes 0 and B becomes 1, clamps with Clamp01, then maps back.
    /// With A = 10 and B = 20: 15 gives 0.5 and returns 15; 25 gives 1.5, clamps to 1 and returns
    /// 20; 5 returns 10. Swapping A and B still clamps to the same interval.
    /// </summary>
    public static float ClampAB(float fval, float A, float B)
    {
        /*
         * a到b区间,为了方便操作,通过线性方程转成0-1区间操作
         * 线性方程x'=kx+d,因为0对应a,1对应b,有 
         *           0=ka+d     -> 
         *           1=kb+d     ->
         * 解这个方程组,得到k= 1/(b-a), d = -a/(b-a)
         */
        fval -= A;
        fval /= (B - A);
        fval = MathLib.Clamp01(fval);
        fval *= (B - A);
        fval += A;
        return fval;
    }


    public static unsafe float ClampNonnegative(float fval)
    {
        // Same sign-mask step as the first half of Clamp01. Negatives, including -0.0, become
        // +0.0, other values pass through unchanged, and there is no upper bound.
        int ret = *(int*)&fval;
        int nMask = ret >> 31;
        ret &= ~nMask;
        float result = *(float*)&ret;
        return result;
    }

    // 注意此方法通过加魔数取整（四舍五入），只适用于较小的数值
    public static unsafe int FloatToInt(float fval)
    {
        // Adding the constant pushes the integer part into the low mantissa bits, where the float
        // addition rounds to the nearest representable value. For 3.0f the sum is 12582915.0f,
        // whose low 23 bits hold 4194307; subtracting 4194304 returns 3. For -2.0f the sum is
        // 12582910.0f, and the same steps give -2.
        fval += 1.2582912E7f;
        int nRet = *(int*)&fval;
        nRet &= 0x7FFFFF;
        nRet -= 4194304;

        return nRet;
    }

    // 注意此方式不同于标准转换方式，只是拼一个float
    public static float IntToFloat(int ival)
    {
        // Builds a float without an int-to-float conversion. Adding the bit pattern of 12582912.0f
        // to ival places ival in the mantissa, and subtracting that same float removes the offset.
        // For ival = 3 the bits become those of 12582915.0f, and 12582915 - 12582912 gives 3.0f.
        // For ival = -1 the result is 12582911 - 12582912 = -1.0f.
        IntOrFloat tmp = new IntOrFloat(0);
        IntOrFloat tmp2 = new IntOrFloat(0);

        tmp.i = ival;

        // 对应float中的0x4B400000
        tmp2.i = 1262485504;

        tmp.i += tmp2.i;

        tmp.f -= tmp2.f;
        return tmp.f;
    }

    /// <summary>
    /// Returns the unbiased exponent field, which is floor(log2) for positive normal floats: 8.0f
    /// gives 130 - 127 = 3, 10.0f also gives 3, and 0.5f gives -1. Zero gives -127, and negative
    /// inputs carry the sign bit into the shift, so they do not give a logarithm.
    /// </summary>
    public static unsafe int IntLog2(float fval)
    {
        int ret = *(int*)&fval;

        return (ret >> 23) - 127;
    }

    /// <summary>
    /// Largest power of two not above x, found as half of the smallest power of two above x. For x
    /// = 5, CeilPowerOfTwo(6) = 8, halved to 4. For x = 8, CeilPowerOfTwo(9) = 16, halved to 8.
    /// </summary>
    public static int FloorPowerOfTwo(int x)
    {
        return CeilPowerOfTwo(x + 1) >> 1;
    }

    // find the right power2
    public static int CeilPowerOfTwo(int x)
    {
        // Decrementing first keeps exact powers of two unchanged. The shifts copy the highest set
        // bit into every lower bit, and the increment then carries into the next power. For 5: 4
        // is 100, which smears to 111 = 7, plus one gives 8. For 8: 7 stays 7 and gives 8. An
        // input of 0 wraps to -1, all bits stay set, and the result is 0.
        x--;
        x |= x >> 1;
        x |= x >> 2;
        x |= x >> 4;
        x |= x >> 8;
        x |= x >> 16;
        x++;
        return x;
    }

    // see the bit representation of the int: for all finite number, if and only if his bit rep has one single 1, will the ret be 0
    public static bool IsPowerOfTwo(int x)
    {
        // x & (x - 1) clears the lowest set bit, so it is 0 only when at most one bit is set. The
        // x > 0 test then rejects 0 and int.MinValue, which has only the sign bit set.
        return ((x & (x - 1)) == 0) && (x > 0);
    }

    // 分治法统计二进制中1的个数
    public static int BitCount(int x)
    {
        // Counts bits in parallel, summing neighbouring counts in fields of 2, 4, 8, 16 and 32
        // bits. For x = 7 (binary 111) this line leaves 6, whose 2-bit fields 01 and 10 hold
        // counts 1 and 2; the next line adds them to 3. The masks discard sign bits copied in by
        // the arithmetic shifts, so negative inputs count correctly and -1 gives 32.
        x -= (x >> 1) & 0x55555555;                // reuse input as temporary
        x = (x >> 2 & 0x33333333) + (x & 0x33333333);     // temp
        // Because + binds tighter than &, this masks the sum (x >> 4) + x, which leaves each
        // byte's count in that byte's low nibble.
        x = (x >> 4) + x & 0x0f0f0f0f;            // temp
        x += x >> 8;                              // temp
        // After the two shift-adds the low byte holds the total. & 0x3F keeps the six bits needed
        // for counts up to 32 and drops the partial sums above them.
        return (x + (x >> 16)) & 0x3F;
    }

    // bit倒置
    public static int BitReverse(int x)
    {
        // Swaps adjacent bits, then 2-bit pairs, nibbles, bytes and finally 16-bit halves, which
        // together reverse all 32 bits. Each mask drops the sign bits an arithmetic shift brings
        // in. BitReverse(1) is int.MinValue and BitReverse(6) is 0x60000000.
        x = ((x >> 1) & 0x55555555) | ((x & 0x55555555) << 1);
        x = ((x >> 2) & 0x33333333) | ((x & 0x33333333) << 2);
        x = ((x >> 4) & 0x0f0f0f0f) | ((x & 0x0f0f0f0f) << 4);
        x = ((x >> 8) & 0x00ff00ff) | ((x & 0x00ff00ff) << 8);
        return ((x >> 16) & 0x0000ffff) | ((x & 0x0000ffff) << 16);
    }

    // 绝对值计算
    public static int Abs(int x)
    {
        // y is 0 for non-negative x and -1 otherwise. XOR with -1 gives ~x, and subtracting -1
        // adds one, so -5 becomes 4 + 1 = 5. int.MinValue maps to itself because its magnitude
        // does not fit in an int.
        int y = x >> 31;
        return (x ^ y) - y;         // or: (x+y)^y
    }

    // 快速求绝对值
    public static unsafe float Abs(float f)
    {
        // Same sign-bit clear as FastAbs, exposed under the Abs overload set.
        int i = *(int*)&f;
        i &= 0x7FFFFFFF;
        return *(float*)(&i);
    }

    /// <summary>
    /// 计算某个方向的俯仰角
    /// </summary>
    /// <param name="dir">要计算的方向</param>
    /// <returns>俯仰角</returns>
    public static float CalculatePitch(Vector3 dir)
    {
        // Measures the angle in radians between dir and its projection onto the XZ plane. Upward
        // directions are reported as PI2 minus that angle, so directions at or below the
        // horizontal fall in [0, π/2] and upward ones in [3π/2, 2π). For (1, 1, 0) the angle is
        // π/4 and the result is 7π/4.
        Vector3 xz_dir = dir;        // XZ平面朝向
        xz_dir.y = 0;
        xz_dir.Normalize();

        dir.Normalize();
        float cos_theta = Vector3.Dot(xz_dir, dir);       // 余弦值
        // Rounding can push the dot product of two unit vectors slightly past ±1, where Mathf.Acos
        // returns NaN, so it is clamped first.
        cos_theta = (cos_theta > 1.0f) ? 1.0f : cos_theta;
        cos_theta = (cos_theta < -1.0f) ? -1.0f : cos_theta;

        float theta = Mathf.Acos(cos_theta); // 弧度
        // A straight-up dir projects to a zero vector, which Normalize leaves at zero. The dot
        // product is then 0, giving π/2, and since y > 0 the result is 3π/2.
        if (dir.y > 0)
        {
            theta = MathLib.PI2 - theta;
        }

        return theta;
    }

    /// <summary>
    /// 计算某个方向的水平偏角
    /// </summary>
    /// <param name="dir">要计算的方向</param>
    /// <returns>水平偏角</returns>
    public static float CalculateYaw(Vector3 dir)
    {
        // Angle in the XZ plane measured from +Z, in radians within [0, 2π). Directions with x >=
        // 0 get the acos of their Z component, and those with x < 0 get 2π minus it. (1, 0, 0)
        // gives π/2, (0, 0, -1) gives π and (-1, 0, 0) gives 3π/2. A dir with no XZ component
        // normalizes to zero and yields π/2.
        dir.y = 0;
        dir = dir.normalized;
        Vector3 axis = new Vector3(0, 0, 1);
        float cos_theta = Vector3.Dot(axis, dir);       // 余弦值
        cos_theta = (cos_theta > 1.0f) ? 1.0f : cos_theta;
        cos_theta = (cos_theta < -1.0f) ? -1.0f : cos_theta;

        float theta = Mathf.Acos(cos_theta); // 弧度
        if (dir.x < 0)
        {
            theta = MathLib.PI2 - theta;
        }

        return theta;
    }


    /// <summary>
    /// 角度标准化函数,统一区域为0~360°
    /// </summary>
    /// <param name="degree"></param>
    /// <returns></returns>
    public static float NormalizeAngle(float degree)
    {
        // C# % keeps the sign of the dividend, so negative inputs stay negative after the
        // remainder and need the +360: -30 gives -30 and then 330, while 725 gives 5.
        degree = degree % 360;
        if (degree < 0.0f)
            degree += 360.0f;
        return degree;
    }

    /// <summary>
    /// 弧度标准化函数
    /// </summary>
    /// <param name="radian"></param>
    /// <returns></returns>
    public static float NormalizeRadian(float radian)
    {
        // Same scheme in radians with PI2 as the period: -π/2 becomes 3π/2.
        radian = radian % MathLib.PI2;
        if (radian < 0.0f)
            radian += MathLib.PI2;
        return radian;
    }



    /// <summary>
    /// Lifts a 2D point onto the XZ plane, sending its y to Z with height 0. ToVector2_XOZ is the
    /// inverse projection.
    /// </summary>
    public static Vector3 ToVector3_XOZ(ref Vector2 point)
    {
        return new Vector3(point.x, 0, point.y);
    }


    /// <summary>
    /// The by-value overloads marked Obsolete receive copies of their struct arguments. The ref
    /// overloads read the caller's variables directly, and several Obsolete ones simply forward to
    /// them.
    /// </summary>
    [Obsolete("Please use: ToVector2_XOZ( ref Vector3 point )")]
    public static Vector2 ToVector2_XOZ(Vector3 point)
    {
        return new Vector2(point.x, point.z);
    }

    public static Vector2 ToVector2_XOZ(ref Vector3 point)
    {
        return new Vector2(point.x, point.z);
    }

    /// <summary>
    /// Only x and z are read; y and w are dropped.
    /// </summary>
    public static Vector2 ToVector2_XOZ(ref Vector4 point)
    {
        return new Vector2(point.x, point.z);
    }

    // 两点在XZ平面上重合时返回Vector3.left
    public static Vector3 GetDirection_XOZ_Fast(ref Vector3 start, ref Vector3 end)
    {
        // Unit direction from start to end projected onto XZ; y of the result is always 0.
        float fX = end.x - start.x;
        float fZ = end.z - start.z;
        float fSqr = fX * fX + fZ * fZ;
        // float.Epsilon is the smallest positive float, so this branch fires only when the squared
        // XZ length is zero or underflows, meaning the points coincide in XZ.
        if (fSqr <= float.Epsilon)
        {
            return Vector3.left;
        }

        // InvSqrt gives an approximate reciprocal square root, so the length of the result is near
        // but not exactly 1. GetDirection_XOZ is the exact variant.
        float fHalfInvSqrt = InvSqrt(fSqr);
        return new Vector3(fX * fHalfInvSqrt, 0, fZ * fHalfInvSqrt);
    }

    // 两点在XZ平面上重合时返回Vector3.left
    public static Vector3 GetDirection_XOZ(ref Vector3 start, ref Vector3 end)
    {
        float fX = end.x - start.x;
        float fZ = end.z - start.z;
        float fSqr = fX * fX + fZ * fZ;
        // 1 / Mathf.Sqrt(0) would be infinity, and 0 times infinity is NaN, so coincident points
        // return Vector3.left instead.
        if (fSqr <= float.Epsilon)
        {
            return Vector3.left;
        }

        // The reciprocal is computed once and multiplied into both components, replacing two
        // divisions.
        float fInvSqrt = 1 / Mathf.Sqrt(fSqr);
        return new Vector3(fX * fInvSqrt, 0, fZ * fInvSqrt);
    }

    [Obsolete("Please use: GetDirection_XOZ( ref Vector3 start, ref Vector3 end )")]
    public static Vector3 GetDirection_XOZ(Vector3 start, Vector3 end)
    {
        return GetDirection_XOZ(ref start, ref end);
    }

    // 快速求2维单位方向
    public static Vector2 GetDirectionFast(ref Vector2 start, ref Vector2 end)
    {
        // Same scheme as GetDirection_XOZ_Fast but over x and y; coincident points give
        // Vector2.left.
        float fX = end.x - start.x;
        float fY = end.y - start.y;
        float fSqr = fX * fX + fY * fY;
        if (fSqr <= float.Epsilon)
        {
            return Vector2.left;
        }

        float fHalfSqrt = InvSqrt(fSqr);
        return new Vector2(fX * fHalfSqrt, fY * fHalfSqrt);
    }

    // 快速求3维单位方向
    public static Vector3 GetDirectionFast(ref Vector3 start, ref Vector3 end)
    {
        // Uses all three axes. Coincident points give Vector3.left, not a zero vector, so callers
        // always receive a non-zero direction.
        float fX = end.x - start.x;
        float fY = end.y - start.y;
        float fZ = end.z - start.z;
        float fSqr = fX * fX + fY * fY + fZ * fZ;
        if (fSqr <= float.Epsilon)
        {
            return Vector3.left;
        }

        float fHalfSqrt = InvSqrt(fSqr);
        return new Vector3(fX * fHalfSqrt, fY * fHalfSqrt, fZ * fHalfSqrt);
    }


    [Obsolete("Please use: GetDirectionFast( ref Vector2 start, ref Vector2 end )")]
    public static Vector2 GetDirectionFast(Vector2 start, Vector2 end)
    {
        return GetDirectionFast(ref start, ref end);
    }

    [Obsolete("Please use: GetDirectionFast( ref Vector3 start, ref Vector3 end )")]
    public static Vector3 GetDirectionFast(Vector3 start, Vector3 end)
    {
        return GetDirectionFast(ref start, ref end);
    }

    // 求2维单位方向
    public static Vector2 GetDirection(ref Vector2 start, ref Vector2 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;
        float fSqr = fX * fX + fY * fY;
        if (fSqr <= float.Epsilon)
        {
            return Vector2.left;
        }

        float fInvSqrt = 1 / Mathf.Sqrt(fSqr);
        return new Vector2(fX * fInvSqrt, fY * fInvSqrt);
    }

    // 求3维单位方向
    public static Vector3 GetDirection(ref Vector3 start, ref Vector3 end)
    {
        // Exact 3D counterpart of GetDirectionFast, with the same Vector3.left result for
        // coincident points.
        float fX = end.x - start.x;
        float fY = end.y - start.y;
        float fZ = end.z - start.z;
        float fSqr = fX * fX + fY * fY + fZ * fZ;
        if (fSqr <= float.Epsilon)
        {
            return Vector3.left;
        }

        float fInvSqrt = 1 / Mathf.Sqrt(fSqr);
        return new Vector3(fX * fInvSqrt, fY * fInvSqrt, fZ * fInvSqrt);
    }

    [Obsolete("Please use: GetDirection( ref Vector2 start, ref Vector2 end )")]
    public static Vector2 GetDirection(Vector2 start, Vector2 end)
    {
        return GetDirection(ref start, ref end);
    }

    [Obsolete("Please use: GetDirection( ref Vector3 start, ref Vector3 end )")]
    public static Vector3 GetDirection(Vector3 start, Vector3 end)
    {
        return GetDirection(ref start, ref end);
    }


    [Obsolete("Please use: GetDistance_XOZ( ref Vector3 start, ref Vector3 end )")]
    public static float GetDistance_XOZ(Vector3 start, Vector3 end)
    {
        float fX = end.x - start.x;
        float fZ = end.z - start.z;
        return Mathf.Sqrt(fX * fX + fZ * fZ);
    }

    // 求XZ平面上的距离
    public static float GetDistance_XOZ(ref Vector3 start, ref Vector3 end)
    {
        // Height differences are ignored: from (0, 0, 0) to (3, 10, 4) the result is 5.
        float fX = end.x - start.x;
        float fZ = end.z - start.z;
        return Mathf.Sqrt(fX * fX + fZ * fZ);
    }

    [Obsolete("Please use: GetDistance_XOZ_Fast( ref Vector3 start, ref Vector3 end )")]
    public static float GetDistance_XOZ_Fast(Vector3 start, Vector3 end)
    {
        float fX = end.x - start.x;
        float fZ = end.z - start.z;
        return FastSqrt1(fX * fX + fZ * fZ);
    }

    /// <summary>
    /// FastSqrt1 returns 0 for coincident points and otherwise an approximate distance, because it
    /// multiplies the squared length by InvSqrt of it.
    /// </summary>
    public static float GetDistance_XOZ_Fast(ref Vector3 start, ref Vector3 end)
    {
        float fX = end.x - start.x;
        float fZ = end.z - start.z;
        return FastSqrt1(fX * fX + fZ * fZ);
    }

    [Obsolete("Please use: GetDistanceSq_XOZ( ref Vector3 start, ref Vector3 end )")]
    public static float GetDistanceSq_XOZ(Vector3 start, Vector3 end)
    {
        float fX = end.x - start.x;
        float fZ = end.z - start.z;
        return fX * fX + fZ * fZ;
    }

    /// <summary>
    /// Skips the square root, so results should be compared against a squared range, for example 25
    /// for a range of 5.
    /// </summary>
    public static float GetDistanceSq_XOZ(ref Vector3 start, ref Vector3 end)
    {
        float fX = end.x - start.x;
        float fZ = end.z - start.z;
        return fX * fX + fZ * fZ;
    }

    [Obsolete("Please use: GetDistance( ref Vector2 start, ref Vector2 end )")]
    public static float GetDistance(Vector2 start, Vector2 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;

        return Mathf.Sqrt(fX * fX + fY * fY);
    }

    public static float GetDistance(ref Vector2 start, ref Vector2 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;

        return Mathf.Sqrt(fX * fX + fY * fY);
    }

    [Obsolete("Please use: GetDistance( ref Vector3 start, ref Vector3 end )")]
    public static float GetDistance(Vector3 start, Vector3 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;
        float fZ = end.z - start.z;

        return Mathf.Sqrt(fX * fX + fY * fY + fZ * fZ);
    }

    // 标准求距离
    public static float GetDistance(ref Vector3 start, ref Vector3 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;
        float fZ = end.z - start.z;

        return Mathf.Sqrt(fX * fX + fY * fY + fZ * fZ);
    }

    [Obsolete("Please use: GetDistanceFast( ref Vector2 start, ref Vector2 end )")]
    public static float GetDistanceFast(Vector2 start, Vector2 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;

        return FastSqrt1(fX * fX + fY * fY);
    }

    [Obsolete("Please use: GetDistanceFast( ref Vector3 start, ref Vector3 end )")]
    public static float GetDistanceFast(Vector3 start, Vector3 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;
        float fZ = end.z - start.z;

        return FastSqrt1(fX * fX + fY * fY + fZ * fZ);
    }

    public static float GetDistanceFast(ref Vector2 start, ref Vector2 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;

        return FastSqrt1(fX * fX + fY * fY);
    }
    public static float GetDistanceFast(ref Vector3 start, ref Vector3 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;
        float fZ = end.z - start.z;

        return FastSqrt1(fX * fX + fY * fY + fZ * fZ);
    }

    public static float GetDistanceSq(ref Vector2 start, ref Vector2 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;

        return fX * fX + fY * fY;
    }

    [Obsolete("Please use: GetDistanceSq( ref Vector2 start, ref Vector2 end )")]
    public static float GetDistanceSq(Vector2 start, Vector2 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;

        return fX * fX + fY * fY;
    }

    public static float GetDistanceSq(ref Vector3 start, ref Vector3 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;
        float fZ = end.z - start.z;

        return fX * fX + fY * fY + fZ * fZ;
    }

    [Obsolete("Please use: GetDistanceSq( ref Vector3 start, ref Vector3 end )")]
    public static float GetDistanceSq(Vector3 start, Vector3 end)
    {
        float fX = end.x - start.x;
        float fY = end.y - start.y;
        float fZ = end.z - start.z;

        return fX * fX + fY * fY + fZ * fZ;
    }


    // 求不小于v的最小的2的n次方
    public static uint Right_PowerOf2(uint v)
    {
        // Doubles r from 1 until it reaches v: 0 and 1 both give 1, 5 gives 8, and 8 gives 8.
        // CeilPowerOfTwo, by contrast, returns 0 for 0.
        uint r = 1;
        while (r < v)
        {
            r <<= 1;
        }
        return r;
    }


    // 点积
    public static float VectorDot(ref Vector2 a, ref Vector2 b)
    {
        // Spelled out by component, with ref parameters so the vectors are not passed as copies.
        return a.x * b.x + a.y * b.y;
    }

    // 点积
    public static float VectorDot(ref Vector3 a, ref Vector3 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    // 点积
    public static float VectorDot(ref Vector4 a, ref Vector4 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    }


    // 随机产生一个Vector3
    public static Vector3 RandomVector3()
    {
        // Each component is drawn from [-1, 1] and the vector is then normalized to unit length.
        // Normalize would leave it at zero only if all three components came out near zero.
        Vector3 ret = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f));
        ret.Normalize();
        return ret;
    }

    // 随机产生一个Vector2
    public static Vector2 RandomVector2()
    {
        Vector2 ret = new Vector2(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f));
        ret.Normalize();
        return ret;
    }

    // 计算一个现有状态
    public static float CalculateRatio(int currentNum, int fullNum)
    {
        // A fullNum of 0 returns 0 instead of dividing. Otherwise the quotient is clamped to [0,
        // 1]: 3 of 4 gives 0.75, 5 of 4 gives 1, and -1 of 4 gives 0.
        if (fullNum == 0)
            return 0;

        float ratio = (float)currentNum / (float)fullNum;
        ratio = Mathf.Clamp(ratio, 0, 1);
        return ratio;
    }

    public static void ToMatrix3(ref Matrix3x3 o, ref Quaternion q)
    {
        float xx, yy, yz, xz, xy, zz, wx, wy, wz;
        // Converts a unit quaternion to a rotation matrix. Doubling x, y and z first lets each
        // product below carry the factor 2 the formula needs. The formula expects q to have length
        // 1, as QNormalize provides; the identity quaternion (0, 0, 0, 1) gives the identity
        // matrix.
        var x2 = q.x + q.x;
        var y2 = q.y + q.y;
        var z2 = q.z + q.z;
        xx = q.x * x2;
        xy = q.x * y2;
        xz = q.x * z2;
        yy = q.y * y2;
        yz = q.y * z2;
        zz = q.z * z2;
        wx = q.w * x2;
        wy = q.w * y2;
        wz = q.w * z2;

        // Column 0 receives the image of the X axis, matching the mRC convention used by Mul and
        // TransformCoord.
        o.m00 = 1.0f - (yy + zz);
        o.m10 = xy + wz;
        o.m20 = xz - wy;

        o.m01 = xy - wz;
        o.m11 = 1.0f - (xx + zz);
        o.m21 = yz + wx;

        o.m02 = xz + wy;
        o.m12 = yz - wx;
        o.m22 = 1.0f - (xx + yy);
    }

    public static void ToMatrix4(ref Matrix4x4 o, ref Quaternion q)
    {
        // Same rotation block as ToMatrix3. It also writes all sixteen entries, setting the
        // translation column and bottom row to those of the identity, so whatever o held before is
        // discarded.
        float xx, yy, yz, xz, xy, zz, wx, wy, wz;
        var x2 = q.x + q.x;
        var y2 = q.y + q.y;
        var z2 = q.z + q.z;
        xx = q.x * x2;
        xy = q.x * y2;
        xz = q.x * z2;
        yy = q.y * y2;
        yz = q.y * z2;
        zz = q.z * z2;
        wx = q.w * x2;
        wy = q.w * y2;
        wz = q.w * z2;

        o.m00 = 1.0f - (yy + zz);
        o.m10 = xy + wz;
        o.m20 = xz - wy;
        o.m30 = 0;

        o.m01 = xy - wz;
        o.m11 = 1.0f - (xx + zz);
        o.m21 = yz + wx;
        o.m31 = 0;

        o.m02 = xz + wy;
        o.m12 = yz - wx;
        o.m22 = 1.0f - (xx + yy);
        o.m32 = 0;

        o.m03 = 0;
        o.m13 = 0;
        o.m23 = 0;
        o.m33 = 1;
    }

    public static void Mul(ref Matrix3x3 o, ref Matrix3x3 m1, ref Matrix3x3 m2)
    {
        // Computes o = m1 * m2 entry by entry. o is written while m1 and m2 are still being read,
        // so o must not be the same variable as either input, or later entries would use
        // overwritten values.
        o.m00 = m1.m00 * m2.m00 + m1.m01 * m2.m10 + m1.m02 * m2.m20;
        o.m01 = m1.m00 * m2.m01 + m1.m01 * m2.m11 + m1.m02 * m2.m21;
        o.m02 = m1.m00 * m2.m02 + m1.m01 * m2.m12 + m1.m02 * m2.m22;
        o.m10 = m1.m10 * m2.m00 + m1.m11 * m2.m10 + m1.m12 * m2.m20;
        o.m11 = m1.m10 * m2.m01 + m1.m11 * m2.m11 + m1.m12 * m2.m21;
        o.m12 = m1.m10 * m2.m02 + m1.m11 * m2.m12 + m1.m12 * m2.m22;
        o.m20 = m1.m20 * m2.m00 + m1.m21 * m2.m10 + m1.m22 * m2.m20;
        o.m21 = m1.m20 * m2.m01 + m1.m21 * m2.m11 + m1.m22 * m2.m21;
        o.m22 = m1.m20 * m2.m02 + m1.m21 * m2.m12 + m1.m22 * m2.m22;
    }

    public static void Mul(ref Matrix4x4 o, ref Matrix4x4 m1, ref Matrix4x4 m2)
    {
        // Same as the 3x3 version. Transforming by o equals transforming by m2 first and then by
        // m1, and o must again be a variable distinct from both inputs.
        o.m00 = m1.m00 * m2.m00 + m1.m01 * m2.m10 + m1.m02 * m2.m20 + m1.m03 * m2.m30;
        o.m01 = m1.m00 * m2.m01 + m1.m01 * m2.m11 + m1.m02 * m2.m21 + m1.m03 * m2.m31;
        o.m02 = m1.m00 * m2.m02 + m1.m01 * m2.m12 + m1.m02 * m2.m22 + m1.m03 * m2.m32;
        o.m03 = m1.m00 * m2.m03 + m1.m01 * m2.m13 + m1.m02 * m2.m23 + m1.m03 * m2.m33;
        o.m10 = m1.m10 * m2.m00 + m1.m11 * m2.m10 + m1.m12 * m2.m20 + m1.m13 * m2.m30;
        o.m11 = m1.m10 * m2.m01 + m1.m11 * m2.m11 + m1.m12 * m2.m21 + m1.m13 * m2.m31;
        o.m12 = m1.m10 * m2.m02 + m1.m11 * m2.m12 + m1.m12 * m2.m22 + m1.m13 * m2.m32;
        o.m13 = m1.m10 * m2.m03 + m1.m11 * m2.m13 + m1.m12 * m2.m23 + m1.m13 * m2.m33;
        o.m20 = m1.m20 * m2.m00 + m1.m21 * m2.m10 + m1.m22 * m2.m20 + m1.m23 * m2.m30;
        o.m21 = m1.m20 * m2.m01 + m1.m21 * m2.m11 + m1.m22 * m2.m21 + m1.m23 * m2.m31;
        o.m22 = m1.m20 * m2.m02 + m1.m21 * m2.m12 + m1.m22 * m2.m22 + m1.m23 * m2.m32;
        o.m23 = m1.m20 * m2.m03 + m1.m21 * m2.m13 + m1.m22 * m2.m23 + m1.m23 * m2.m33;
        o.m30 = m1.m30 * m2.m00 + m1.m31 * m2.m10 + m1.m32 * m2.m20 + m1.m33 * m2.m30;
        o.m31 = m1.m30 * m2.m01 + m1.m31 * m2.m11 + m1.m32 * m2.m21 + m1.m33 * m2.m31;
        o.m32 = m1.m30 * m2.m02 + m1.m31 * m2.m12 + m1.m32 * m2.m22 + m1.m33 * m2.m32;
        o.m33 = m1.m30 * m2.m03 + m1.m31 * m2.m13 + m1.m32 * m2.m23 + m1.m33 * m2.m33;
    }

    public static void CreateFromSRT(ref Matrix4x4 rotM, ref Vector3 scale, ref Quaternion rot, ref Vector3 trans)
    {
        // ToMatrix4 first overwrites rotM entirely, so its previous contents never matter. Scaling
        // column j by scale component j gives R * S. The translation column is 0 after ToMatrix4,
        // so the += amounts to setting it, producing T * R * S: points are scaled, then rotated,
        // then moved.
        ToMatrix4(ref rotM, ref rot);
        rotM.m00 *= scale.x;
        rotM.m10 *= scale.x;
        rotM.m20 *= scale.x;

        rotM.m01 *= scale.y;
        rotM.m11 *= scale.y;
        rotM.m21 *= scale.y;

        rotM.m02 *= scale.z;
        rotM.m12 *= scale.z;
        rotM.m22 *= scale.z;

        rotM.m03 += trans.x;
        rotM.m13 += trans.y;
        rotM.m23 += trans.z;
    }

    public static void CreateFromSRT(ref Matrix4x4 rotM, ref Quaternion rot, ref Vector3 trans)
    {
        // Rotation plus translation, with unit scale.
        ToMatrix4(ref rotM, ref rot);

        rotM.m03 += trans.x;
        rotM.m13 += trans.y;
        rotM.m23 += trans.z;
    }

    public static void CreateFromSRT(ref Matrix4x4 rotM, ref Vector3 scale, ref Quaternion rot)
    {
        // Rotation and scale, with a zero translation column left by ToMatrix4.
        ToMatrix4(ref rotM, ref rot);
        rotM.m00 *= scale.x;
        rotM.m10 *= scale.x;
        rotM.m20 *= scale.x;

        rotM.m01 *= scale.y;
        rotM.m11 *= scale.y;
        rotM.m21 *= scale.y;

        rotM.m02 *= scale.z;
        rotM.m12 *= scale.z;
        rotM.m22 *= scale.z;
    }

    public static void TransformCoord(ref Vector3 o, ref Matrix4x4 mat, ref Vector3 p)
    {
        // Applies the 3x4 affine part, treating p as a point with w = 1 and ignoring row 3, so it
        // equals MultiplyPoint3x4. Matrices with a projective bottom row need MultiplyPoint
        // instead.
        o.x = (p.x * mat.m00) + (p.y * mat.m01) + (p.z * mat.m02) + mat.m03;
        o.y = (p.x * mat.m10) + (p.y * mat.m11) + (p.z * mat.m12) + mat.m13;
        o.z = (p.x * mat.m20) + (p.y * mat.m21) + (p.z * mat.m22) + mat.m23;
    }

    public static Vector3 TransformCoord(ref Matrix4x4 mat, ref Vector3 p)
    {
        return new Vector3(
            (p.x * mat.m00) + (p.y * mat.m01) + (p.z * mat.m02) + mat.m03,
            (p.x * mat.m10) + (p.y * mat.m11) + (p.z * mat.m12) + mat.m13,
            (p.x * mat.m20) + (p.y * mat.m21) + (p.z * mat.m22) + mat.m23
            );
    }

    public static Vector3 MultiplyPoint(ref Matrix4x4 mat, ref Vector3 v)
    {
        // Full projective transform: row 3 gives w, and the three affine results are divided by
        // it. For affine matrices w is 1; with a projection matrix this performs the perspective
        // divide.
        Vector3 vResult = new Vector3();

        vResult.x = mat.m00 * v.x + mat.m01 * v.y + mat.m02 * v.z + mat.m03;
        vResult.y = mat.m10 * v.x + mat.m11 * v.y + mat.m12 * v.z + mat.m13;
        vResult.z = mat.m20 * v.x + mat.m21 * v.y + mat.m22 * v.z + mat.m23;
        float w = mat.m30 * v.x + mat.m31 * v.y + mat.m32 * v.z + mat.m33;
        // Taking 1/w once and multiplying replaces three divisions.
        w = 1.0f / w;

        vResult.x *= w;
        vResult.y *= w;
        vResult.z *= w;

        return vResult;
    }

    // Transforms a point by a 3x4 matrix.
    public static Vector3 MultiplyPoint3x4(ref Matrix4x4 mat, ref Vector3 v)
    {
        return new Vector3(
            mat.m00 * v.x + mat.m01 * v.y + mat.m02 * v.z + mat.m03,
            mat.m10 * v.x + mat.m11 * v.y + mat.m12 * v.z + mat.m13,
            mat.m20 * v.x + mat.m21 * v.y + mat.m22 * v.z + mat.m23
            );
    }

    // Transforms a direction by this matrix.
    public static Vector3 MultiplyVector(ref Matrix4x4 mat, ref Vector3 v)
    {
        // Drops the translation column, so directions are rotated and scaled but not moved; (1, 0,
        // 0) comes back as column 0 of mat.
        return new Vector3(
            mat.m00 * v.x + mat.m01 * v.y + mat.m02 * v.z,
            mat.m10 * v.x + mat.m11 * v.y + mat.m12 * v.z,
            mat.m20 * v.x + mat.m21 * v.y + mat.m22 * v.z
            );
    }

    public static void MultiplyPoint(ref Vector3 result, ref Matrix4x4 mat, ref Vector3 v)
    {
        // result must not be the same variable as v, since v.x and v.y are read again after
        // result.x is written.
        result.x = mat.m00 * v.x + mat.m01 * v.y + mat.m02 * v.z + mat.m03;
        result.y = mat.m10 * v.x + mat.m11 * v.y + mat.m12 * v.z + mat.m13;
        result.z = mat.m20 * v.x + mat.m21 * v.y + mat.m22 * v.z + mat.m23;
        float w = mat.m30 * v.x + mat.m31 * v.y + mat.m32 * v.z + mat.m33;
        w = 1.0f / w;

        result.x *= w;
        result.y *= w;
        result.z *= w;
    }

    // Transforms a point by a 3x4 matrix.
    public static void MultiplyPoint3x4(ref Vector3 result, ref Matrix4x4 mat, ref Vector3 v)
    {
        // As with MultiplyPoint, result must be a different variable from v, because v is read
        // after result.x is written.
        result.x = mat.m00 * v.x + mat.m01 * v.y + mat.m02 * v.z + mat.m03;
        result.y = mat.m10 * v.x + mat.m11 * v.y + mat.m12 * v.z + mat.m13;
        result.z = mat.m20 * v.x + mat.m21 * v.y + mat.m22 * v.z + mat.m23;
    }

    // Transforms a direction by this matrix.
    public static void MultiplyVector(ref Vector3 result, ref Matrix4x4 mat, ref Vector3 v)
    {
        // result must again differ from v; the reads of v after result.x is set would otherwise
        // see the new value.
        result.x = mat.m00 * v.x + mat.m01 * v.y + mat.m02 * v.z;
        result.y = mat.m10 * v.x + mat.m11 * v.y + mat.m12 * v.z;
        result.z = mat.m20 * v.x + mat.m21 * v.y + mat.m22 * v.z;
    }

    // 0 transform vector 3
    // 注意第三列不会参与计算，无论input有没有值, 这相当于把输入点Z设置成了0
    public static Vector3 TransformCoordXY(ref Matrix4x4 mat, ref Vector3 p)
    {
        // Same as TransformCoord with p.z taken as 0: column 2 of mat is never read.
        return new Vector3(
            (p.x * mat.m00) + (p.y * mat.m01) + mat.m03,
            (p.x * mat.m10) + (p.y * mat.m11) + mat.m13,
            (p.x * mat.m20) + (p.y * mat.m21) + mat.m23
            );
    }

    // 0 transform vector 3
    // 注意第三列不会参与计算，无论input有没有值, 这相当于把输入点Z设置成了0
    public static void TransformCoordXY(ref Vector3 result, ref Matrix4x4 mat, ref Vector3 p)
    {
        // Same aliasing rule as the other ref-result transforms: result must not be p.
        result.x = (p.x * mat.m00) + (p.y * mat.m01) + mat.m03;
        result.y = (p.x * mat.m10) + (p.y * mat.m11) + mat.m13;
        result.z = (p.x * mat.m20) + (p.y * mat.m21) + mat.m23;
    }

    /*===========================================================================
     * Matrix4x4
     * ===========================================================================*/


    // Setting column 0.
    public static void Matrix_SetColumn0(ref Matrix4x4 mat, ref Vector4 value)
    {
        // Writes column 0 in the mRC layout, which is where the X axis maps to. The Vector4
        // overloads also set row 3, while the Vector3 overloads leave it untouched.
        mat.m00 = value.x;
        mat.m10 = value.y;
        mat.m20 = value.z;
        mat.m30 = value.w;
    }

    // Setting column 0.
    public static void Matrix_SetColumn0(ref Matrix4x4 mat, ref Vector3 value)
    {
        mat.m00 = value.x;
        mat.m10 = value.y;
        mat.m20 = value.z;
    }

    // Setting column 1.
    public static void Matrix_SetColumn1(ref Matrix4x4 mat, ref Vector4 value)
    {
        mat.m01 = value.x;
        mat.m11 = value.y;
        mat.m21 = value.z;
        mat.m31 = value.w;
    }

    // Setting column 1.
    public static void Matrix_SetColumn1(ref Matrix4x4 mat, ref Vector3 value)
    {
        mat.m01 = value.x;
        mat.m11 = value.y;
        mat.m21 = value.z;
    }

    // Setting column 2.
    public static void Matrix_SetColumn2(ref Matrix4x4 mat, ref Vector4 value)
    {
        mat.m02 = value.x;
        mat.m12 = value.y;
        mat.m22 = value.z;
        mat.m32 = value.w;
    }

    // Setting column 2.
    public static void Matrix_SetColumn2(ref Matrix4x4 mat, ref Vector3 value)
    {
        mat.m02 = value.x;
        mat.m12 = value.y;
        mat.m22 = value.z;
    }

    // Setting column 3.
    public static void Matrix_SetColumn3(ref Matrix4x4 mat, ref Vector4 value)
    {
        // Column 3 holds the translation that TransformCoord and MultiplyPoint3x4 add to every
        // point.
        mat.m03 = value.x;
        mat.m13 = value.y;
        mat.m23 = value.z;
        mat.m33 = value.w;
    }

    // Setting column 3.
    public static void Matrix_SetColumn3(ref Matrix4x4 mat, ref Vector3 value)
    {
        mat.m03 = value.x;
        mat.m13 = value.y;
        mat.m23 = value.z;
    }


    /*===========================================================================
     * 各种运算
     * ==========================================================================*/
    

    /// <summary>
    /// a+b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Vector2 Add(ref Vector2 a, ref Vector2 b)
    {
        // The ref overloads in this section work component by component without going through
        // Unity's operators; the Self variants modify their first argument in place.
        return new Vector2(a.x + b.x, a.y + b.y);
    }

    /// <summary>
    ///  a+b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Vector3 Add(ref Vector3 a, ref Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    /// <summary>
    ///  a+b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Vector4 Add(ref Vector4 a, ref Vector4 b)
    {
        return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
    }

    /// <summary>
    ///  a+b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Color Add(ref Color a, ref Color b)
    {
        // Colour channels are added without clamping, so sums can exceed 1.
        return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
    }

    /// <summary>
    /// a+=b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public static void AddSelf(ref Vector2 a, ref Vector2 b)
    {
        a.x += b.x;
        a.y += b.y;
    }

    /// <summary>
    /// a+=b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public static void AddSelf(ref Vector3 a, ref Vector3 b)
    {
        a.x += b.x;
        a.y += b.y;
        a.z += b.z;
    }

    /// <summary>
    /// a+=b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public static void AddSelf(ref Vector4 a, ref Vector4 b)
    {
        a.x += b.x;
        a.y += b.y;
        a.z += b.z;
        a.w += b.w;
    }

    /// <summary>
    /// a+=b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public static void AddSelf(ref Color a, ref Color b)
    {
        a.r += b.r;
        a.g += b.g;
        a.b += b.b;
        a.a += b.a;
    }

    /// <summary>
    /// a-b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Vector2 Sub(ref Vector2 a, ref Vector2 b)
    {
        return new Vector2(a.x - b.x, a.y - b.y);
    }

    /// <summary>
    /// a-b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Vector3 Sub(ref Vector3 a, ref Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    /// <summary>
    /// a-b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Vector4 Sub(ref Vector4 a, ref Vector4 b)
    {
        return new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
    }

    /// <summary>
    /// a-b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Color Sub(ref Color a, ref Color b)
    {
        return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);
    }

    /// <summary>
    /// a-=b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public static void SubSelf(ref Vector2 a, ref Vector2 b)
    {
        a.x -= b.x;
        a.y -= b.y;
    }

    /// <summary>
    /// a-=b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public static void SubSelf(ref Vector3 a, ref Vector3 b)
    {
        a.x -= b.x;
        a.y -= b.y;
        a.z -= b.z;
    }

    /// <summary>
    /// a-=b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public static void SubSelf(ref Vector4 a, ref Vector4 b)
    {
        a.x -= b.x;
        a.y -= b.y;
        a.z -= b.z;
        a.w -= b.w;
    }

    /// <summary>
    /// a-=b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public static void SubSelf(ref Color a, ref Color b)
    {
        a.r -= b.r;
        a.g -= b.g;
        a.b -= b.b;
        a.a -= b.a;
    }

    /// <summary>
    /// a*b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Vector2 Scale(ref Vector2 a, float b)
    {
        return new Vector2(a.x * b, a.y * b);
    }

    /// <summary>
    /// a*b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Vector3 Scale(ref Vector3 a, float b)
    {
        return new Vector3(a.x * b, a.y * b,a.z * b);
    }

    /// <summary>
    /// a*b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Vector4 Scale(ref Vector4 a, float b)
    {
        return new Vector4(a.x * b, a.y * b, a.z * b, a.w * b);
    }

    /// <summary>
    /// a*b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static Color Scale(ref Color a, float b)
    {
        return new Color(a.r * b, a.g * b, a.b * b, a.a * b);
    }

    /// <summary>
    /// a*=b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public static void ScaleSelf(ref Vector2 a, float b)
    {
        a.x *= b;
        a.y *= b;
    }

    /// <summary>
    /// a*=b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public static void ScaleSelf(ref Vector3 a, float b)
    {
        a.x *= b;
        a.y *= b;
        a.z *= b;
    }


    /// <summary>
    /// a*=b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public static void ScaleSelf(ref Vector4 a, float b)
    {
        a.x *= b;
        a.y *= b;
        a.z *= b;
        a.w *= b;
    }

    /// <summary>
    /// a*=b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public static void ScaleSelf(ref Color a, float b)
    {
        a.r *= b;
        a.g *= b;
        a.b *= b;
        a.a *= b;
    }


    /// <summary>
    /// t is not clamped: 0 gives a, 1 gives b, and 1.5 extrapolates half the span past b, so from 0
    /// to 10 the result is 15.
    /// </summary>
    public static Vector3 Lerp(ref Vector3 a, ref Vector3 b, float t)
    {
        return new Vector3(
                a.x + (b.x - a.x) * t,
                a.y + (b.y - a.y) * t,
                a.z + (b.z - a.z) * t
            );
    }

    public static Vector2 Lerp(ref Vector2 a, ref Vector2 b, float t)
    {
        return new Vector2(
                a.x + (b.x - a.x) * t,
                a.y + (b.y - a.y) * t
            );
    }

    public static Vector4 Lerp(ref Vector4 a, ref Vector4 b, float t)
    {
        return new Vector4(
                a.x + (b.x - a.x) * t,
                a.y + (b.y - a.y) * t,
                a.z + (b.z - a.z) * t,
                a.w + (b.w - a.w) * t
            );
    }

    public static Color Lerp(ref Color a, ref Color b, float t)
    {
        // Built as a Vector4 and converted with Unity's Vector4-to-Color conversion; channels are
        // not clamped.
        return (Color)new Vector4(
                a.r + (b.r - a.r) * t,
                a.g + (b.g - a.g) * t,
                a.b + (b.b - a.b) * t,
                a.a + (b.a - a.a) * t
            );
    }

    [Obsolete("Please use: Lerp( ref Vector3 a, ref Vector3 b, float t )")]
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return Lerp(ref a, ref b, t);
    }

    [Obsolete("Please use: Lerp( ref Vector2 a, ref Vector2 b, float t )")]
    public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
    {
        return Lerp(ref a, ref b, t);
    }

    [Obsolete("Please use: Lerp( ref Vector4 a, ref Vector4 b, float t )")]
    public static Vector4 Lerp(Vector4 a, Vector4 b, float t)
    {
        return Lerp(ref a, ref b, t);
    }

    [Obsolete("Please use: Lerp( ref Color a, ref Color b, float t )")]
    public static Color Lerp(Color a, Color b, float t)
    {
        return Lerp(ref a, ref b, t);
    }

    /*===========================================================================
     * Quaternion的运算
     * ==========================================================================*/

    /// <summary>
    /// 四元数归一化
    /// </summary>
    /// <param name="q"></param>
    public static void QNormalize(ref Quaternion q)
    {
        // The sum of squares is computed in float, and only the square root and scaling in double.
        // Quaternions with length at or below 1e-5 are left unchanged rather than divided by a
        // near-zero length, so a zero quaternion stays zero.
        double Magnitude = Math.Sqrt((double)(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w));
        if (Magnitude > (double)(1e-5f))
        {
            double Invsqrt = 1.0 / Magnitude;
            q.x = (float)((double)q.x * Invsqrt);
            q.y = (float)((double)q.y * Invsqrt);
            q.z = (float)((double)q.z * Invsqrt);
            q.w = (float)((double)q.w * Invsqrt);
        }
    }

    [Obsolete("Please use: Slerp( ref Quaternion a, ref Quaternion b, float t )")]
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        return Slerp(ref a, ref b, t);
    }

    /// <summary>
    /// 四元数球面插值
    /// </summary>
    /// <param name="a">开始量</param>
    /// <param name="b">目标量</param>
    /// <param name="t">差值0~1</param>
    /// <returns>均匀角速度旋转的四元数</returns>
    public static Quaternion Slerp(ref Quaternion a, ref Quaternion b, float t)
    {
        // 由于四元数的特性，任意四元数乘以-1都可以表示相同的旋转，
        // 因此这里我们需要检查四元数的夹角始终控制在(-180°,180°]。
        float fCos = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        // After this branch fCos is non-negative and qEnd is either b or -b. With t = 1 the result
        // can therefore be -b, which encodes the same rotation.
        Quaternion qEnd;
        if (fCos >= 0.0f)
        {
            qEnd = b;
        }
        else
        {
            fCos = -fCos;
            qEnd.x = -b.x;
            qEnd.y = -b.y;
            qEnd.z = -b.z;
            qEnd.w = -b.w;
        }

        // 获取插值因子
        float fFactor0;
        float fFactor1;
        // Rounding can make fCos slightly exceed 1. 1 - fCos is then negative, so such inputs take
        // the linear branch, and Mathf.Acos is never called with an argument above 1.
        if ((1.0f - fCos) > 1e-6f)
        {
            float fTheta = Mathf.Acos(fCos);
            float fInvSinTheta = 1 / Mathf.Sin(fTheta);
            // With θ the angle between a and qEnd, the weights sin((1 - t)θ)/sin θ and sin(tθ)/sin
            // θ give constant angular speed; t = 0 yields a and t = 1 yields qEnd.
            fFactor0 = Mathf.Sin((1.0f - t) * fTheta) * fInvSinTheta;
            fFactor1 = Mathf.Sin(t * fTheta) * fInvSinTheta;
        }
        else
        {
            // 夹角很小时(sin接近0)退化为线性插值
            fFactor0 = 1.0f - t;
            // a and qEnd are nearly equal here, so the plain blend stays close to unit length
            // without renormalizing.
            fFactor1 = t;
        }
        return new Quaternion(
            a.x * fFactor0 + qEnd.x * fFactor1,
            a.y * fFactor0 + qEnd.y * fFactor1,
            a.z * fFactor0 + qEnd.z * fFactor1,
            a.w * fFactor0 + qEnd.w * fFactor1);
    }

    /*===========================================================================
     * 视锥剔除计算
     * ==========================================================================*/

    // 使用一次矩阵乘法，之后再加减运算计算6个平面矩阵
    private static void _GetCameraFustrumPlanes(GPlane[] planes, Camera camera, FustrumPlaneMask fustrumPlaneMask = FustrumPlaneMask.All)
    {
        // Combining world-to-camera with the projection gives one world-to-clip matrix M. A point
        // is inside a clip boundary when clip w plus or minus clip x, y or z is non-negative. Each
        // such expression is a row sum or difference of M, so each plane's coefficients come
        // straight from row 3 combined with row 0, 1 or 2.
        Matrix4x4 worldToCameraMatrix = camera.worldToCameraMatrix;
        Matrix4x4 projMatrix = camera.projectionMatrix;

        // 使用矩阵乘法，一次性得到投影矩阵
        Matrix4x4 mat = Matrix4x4.identity;
        // Order matters: projMatrix * worldToCameraMatrix applies the view transform first. mat is
        // a separate variable, as Mul requires, and its identity starting value is fully
        // overwritten.
        Mul(ref mat, ref projMatrix, ref worldToCameraMatrix);

        // Left
        if ((fustrumPlaneMask & FustrumPlaneMask.Left) != 0)
        {
            float x = mat.m30 + mat.m00;
            float y = mat.m31 + mat.m01;
            float z = mat.m32 + mat.m02;
            float w = mat.m33 + mat.m03;
            // Dividing by the length of (a, b, c) makes each plane's value at a point a true
            // signed distance, which TestSphereWithPlanes compares with a radius. Planes whose bit
            // is clear in the mask keep whatever values the array already held.
            float invMag = 1.0f / Mathf.Sqrt(x * x + y * y + z * z);

            // Index order is 0 left, 1 right, 2 top, 3 bottom, 4 near, 5 far. The array needs at
            // least six entries when all bits are set.
            planes[0].a = x * invMag;
            planes[0].b = y * invMag;
            planes[0].c = z * invMag;
            planes[0].d = w * invMag;
        }

        // Right
        if ((fustrumPlaneMask & FustrumPlaneMask.Right) != 0)
        {
            float x = mat.m30 - mat.m00;
            float y = mat.m31 - mat.m01;
            float z = mat.m32 - mat.m02;
            float w = mat.m33 - mat.m03;
            float invMag = 1.0f / Mathf.Sqrt(x * x + y * y + z * z);

            planes[1].a = x * invMag;
            planes[1].b = y * invMag;
            planes[1].c = z * invMag;
            planes[1].d = w * invMag;
        }

        // Top
        if ((fustrumPlaneMask & FustrumPlaneMask.Top) != 0)
        {
            float x = mat.m30 - mat.m10;
            float y = mat.m31 - mat.m11;
            float z = mat.m32 - mat.m12;
            float w = mat.m33 - mat.m13;
            float invMag = 1.0f / Mathf.Sqrt(x * x + y * y + z * z);

            planes[2].a = x * invMag;
            planes[2].b = y * invMag;
            planes[2].c = z * invMag;
            planes[2].d = w * invMag;
        }

        // Bottom
        if ((fustrumPlaneMask & FustrumPlaneMask.Bottom) != 0)
        {
            float x = mat.m30 + mat.m10;
            float y = mat.m31 + mat.m11;
            float z = mat.m32 + mat.m12;
            float w = mat.m33 + mat.m13;
            float invMag = 1.0f / Mathf.Sqrt(x * x + y * y + z * z);

            planes[3].a = x * invMag;
            planes[3].b = y * invMag;
            planes[3].c = z * invMag;
            planes[3].d = w * invMag;
        }

        // Near
        if ((fustrumPlaneMask & FustrumPlaneMask.Near) != 0)
        {
            // Near and far come from row 2, the clip-space depth row, added to or subtracted from
            // row 3.
            float x = mat.m30 + mat.m20;
            float y = mat.m31 + mat.m21;
            float z = mat.m32 + mat.m22;
            float w = mat.m33 + mat.m23;
            float invMag = 1.0f / Mathf.Sqrt(x * x + y * y + z * z);

            planes[4].a = x * invMag;
            planes[4].b = y * invMag;
            planes[4].c = z * invMag;
            planes[4].d = w * invMag;
        }

        // Far
        if ((fustrumPlaneMask & FustrumPlaneMask.Far) != 0)
        {
            float x = mat.m30 - mat.m20;
            float y = mat.m31 - mat.m21;
            float z = mat.m32 - mat.m22;
            float w = mat.m33 - mat.m23;
            float invMag = 1.0f / Mathf.Sqrt(x * x + y * y + z * z);

            planes[5].a = x * invMag;
            planes[5].b = y * invMag;
            planes[5].c = z * invMag;
            planes[5].d = w * invMag;
        }
    }

    // 球体与视锥剔除检测
    public static bool TestSphereWithCameraFustrum(Vector3 center, float radius)
    {
        // Uses the cached planes for Camera.main. When there is no camera bok is false and the
        // result is false, so the sphere counts as not visible.
        bool bok = false;
        GPlane[] planes = GetCameraFustrumPlanes(out bok);
        return bok && TestSphereWithPlanes(planes, center, radius);
    }

    // 球体是否在前4个平面（左、右、上、下）的内侧
    public static unsafe bool TestSphereWithPlanes(GPlane[] planes, Vector3 center, float radius)
    {
        // fixed pins the array so the raw pointer stays valid while the planes are walked.
        // &planes[0] needs a non-empty array, and only indices 0 to 3 are read, so near and far
        // never reject a sphere.
        fixed (GPlane* pPlane = &planes[0])
        {
            GPlane* pP = pPlane;
            float fLength;
            // A sphere is rejected only when it lies wholly on the outer side of a plane. With
            // radius 2, a centre 3 units outside (value -3) returns false, while one 1 unit
            // outside (-1) still overlaps and testing continues.
            fLength = pP->a * center.x + pP->b * center.y + pP->c * center.z + pP->d;
            // 判断球心的分数值是否大于球的半径
            if (fLength < -radius)
            {
                return false;
            }
            pP++;
            fLength = pP->a * center.x + pP->b * center.y + pP->c * center.z + pP->d;
            if (fLength < -radius)
            {
                return false;
            }
            pP++;
            fLength = pP->a * center.x + pP->b * center.y + pP->c * center.z + pP->d;
            if (fLength < -radius)
            {
                return false;
            }
            pP++;
            fLength = pP->a * center.x + pP->b * center.y + pP->c * center.z + pP->d;
            if (fLength < -radius)
            {
                return false;
            }
        }

        // Reached whenever none of the four planes excludes the sphere on its own.
        return true;
    }

    /*================防止每个角色都进行frame剔除功能======================*/

    private static Camera _frameCalcedCamera = null;
    /// <summary>
    /// Together with _frameCalcedCamera, records which frame and camera _fustrumPlanes was last
    /// filled for; every caller shares these static fields.
    /// </summary>
    private static int _frameCalcedFustrum = 0;
    /// <summary>
    /// The single array GetCameraFustrumPlanes returns. Every call hands back this same instance,
    /// so its contents change whenever a later call recomputes, and writes by a caller persist
    /// until then.
    /// </summary>
    private static GPlane[] _fustrumPlanes = new GPlane[6];
    public static GPlane[] GetCameraFustrumPlanes(out bool isok, Camera userCamera = null)
    {
        // Falls back to Camera.main when no camera is passed. Planes are recomputed when the frame
        // number or camera differs from the cached ones, and on every call outside play mode;
        // otherwise repeated calls in one frame reuse the cached result.
        isok = true;
        Camera curCamera = userCamera ?? Camera.main;
        if (curCamera != null)
        {
            // editor模式下，每次都进行计算，保证修正摄像机时的即数据刷新
            if (Time.frameCount != _frameCalcedFustrum
                || (curCamera != _frameCalcedCamera)
                || !Application.isPlaying)
            {
                _GetCameraFustrumPlanes(_fustrumPlanes, curCamera);
                _frameCalcedFustrum = Time.frameCount;
                _frameCalcedCamera = curCamera;
            }
        }
        else
        {
            // With no camera the shared array is returned as last filled, all zeros before any
            // computation, and isok is false, so callers must check it.
            isok = false;
        }

        return _fustrumPlanes;
    }

    private const FustrumPlaneMask _fpMash = FustrumPlaneMask.All;
    /// <summary>
    /// One bit per plane, so flags can be combined to choose which planes _GetCameraFustrumPlanes
    /// refreshes. All sets every bit below the sign bit, which covers all six.
    /// </summary>
    public enum FustrumPlaneMask
    {
        Left = 1 << 0,
        Right = 1 << 1,
        Top = 1 << 2,
        Bottom = 1 << 3,
        Near = 1 << 4,
        Far = 1 << 5,
        All = 0x7fffffff
    };
}
