/*
 * Provides static float, angle, vector and matrix helpers for Unity code, and several of them gain
 * speed by reading the IEEE 754 bits of a float through the overlapping fields of IntOrFloat. Each
 * method that uses the shared static _ifVal writes it before reading it within the same call, so
 * no value carries from one call to the next. FastSqrt1 reuses _ifVal through InvSqrt only after
 * it has taken what it needs. The distance and direction helpers use either Mathf.Sqrt or the
 * faster approximations FastSqrt1 and InvSqrt. The matrix helpers build and apply 4x4 transforms
 * whose translation sits in column 3 (m03, m13, m23).
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// 数学库
/// </summary>
public static class MathLib
{
    // 不完整的定点数
    [StructLayout(LayoutKind.Explicit)]
    private struct IntOrFloat
    {
        [FieldOffset(0)]
        public int I;
        [FieldOffset(0)]
        public uint U;
        [FieldOffset(0)]
        public float F;

        /// <summary>
        /// A struct constructor must assign every field, and because the fields overlap only the
        /// last assignment counts, so each constructor holds exactly the bits of its argument.
        /// </summary>
        public IntOrFloat(int _i)
        {
            F = 0;
            U = 0;
            I = _i;
        }

        public IntOrFloat(float _f)
        {
            I = 0;
            U = 0;
            F = _f;
        }
    };

    // 使用该定点数来进行一些不常规的操作，IEEE数据
    private static IntOrFloat _ifVal = new IntOrFloat(0);

    //-----------------------------------------------------------------------
    public const float PI2 = 2 * Mathf.PI;

    public const float PI_Div2 = Mathf.PI / 2f;

    public const float PI_Div4 = Mathf.PI / 4f;

    public const float PI_Div8 = Mathf.PI / 8f;

    //-----------------------------------------------------------------------
    // 快速计算绝对值，避免判断比较操作
    public static float FastAbs(float fval)
    {
        // Clearing bit 31, the sign bit, leaves exponent and mantissa untouched, so -3.5 becomes
        // 3.5 and -0.0 becomes +0.0 with no branch.
        _ifVal.F = fval;
        _ifVal.I &= 0x7fffffff;
        return _ifVal.F;
    }

    // 快速的取反
    public static float Negate(float fval)
    {
        _ifVal.F = fval;
        // Toggling the sign bit negates any value, and it also turns +0.0 into -0.0.
        _ifVal.U ^= 0x80000000;
        return _ifVal.F;
    }

    // 强制浮点数字转成整数，如果传入原来的整数，则是一个转换float的操作
    public static int F2I(float fval)
    {
        // No numeric conversion happens: 1.0f returns 0x3F800000 (1065353216), not 1.
        _ifVal.F = fval;
        return _ifVal.I;
    }

    // 将整数当做IEEE浮点数寄存器来看
    public static float I2F(int ival)
    {
        // Inverse of F2I, so I2F(0x3F800000) returns 1.0f.
        _ifVal.I = ival;
        return _ifVal.F;
    }

    // 牛顿迭代 计算流程：计算8位移码-->计算尾数-->牛顿迭代
    public static float FastSqrt1(float fval)
    {
        _ifVal.F = fval;
        int temp = (_ifVal.I >> 23) & 0x00ff;  //! 这里是求8位移码
        // An exponent field of 0 means the input is ±0 or subnormal, and those return 0 directly;
        // the 0xff mask drops the sign bit, so negative inputs are not caught here.
        if (temp == 0)
        {
            return 0;
        }
        // InvSqrt overwrites _ifVal, which is harmless because temp was already extracted;
        // x·(1/√x) = √x, so the result carries InvSqrt's approximation error.
        return fval * InvSqrt(fval);
    }

    // 牛顿迭代且不考虑异常规范化的值
    public static float FastSqrt2(float fval)
    {
        _ifVal.F = fval;
        // Clearing the sign bit first means the estimate is taken of |fval|.
        _ifVal.I &= 0x7fffffff;
        // Subtracting the bits of 1.0f and shifting right halves the offset from 1.0, which
        // roughly halves the exponent, and adding it back re-biases it: 4.0f (0x40800000) becomes
        // 0x01000000, then 0x00800000, then 0x40000000 = 2.0f, while 2.0f comes out as 0x3fc00000
        // = 1.5f against a true 1.414, because no refinement follows.
        _ifVal.I = _ifVal.I - 0x3f800000;
        _ifVal.I = _ifVal.I >> 1;
        _ifVal.I = _ifVal.I + 0x3f800000;
        return _ifVal.F;
    }

    // 快速开方获取1/sqrt(x)用于归一化向量
    public static float InvSqrt(float x)
    {
        // xhalf is taken before x is overwritten because the refinement step needs the original
        // input.
        float xhalf = 0.5f * x;
        _ifVal.F = x;
        // Shifting the bits right halves the exponent and subtracting them from the constant
        // negates it, which gives a rough first estimate of 1/√x read back as a float.
        _ifVal.I = 0x5f375a86 - (_ifVal.I >> 1);
        // One Newton-Raphson step y·(1.5 − 0.5x·y²) refines the estimate; no second step runs, so
        // the result stays approximate.
        x = _ifVal.F * (1.5f - xhalf * _ifVal.F * _ifVal.F);
        return x;
    }

    #region Clamp
    //----------------------------------------------------------------
    // 快速Clamp01操作，对于0~1的操作
    public static float Clamp01(float fval)
    {

        _ifVal.F = fval;
        // An arithmetic shift by 31 gives -1 (all ones) when the sign bit is set and 0 otherwise,
        // so ANDing with its complement turns any negative value into +0.0 and leaves other values
        // unchanged.
        int temp = _ifVal.I >> 31;
        _ifVal.I &= ~temp;

        // Mirroring to 1 − f lets the same negative test clip values above 1, and the second
        // mirror restores the orientation: 1.7 → 1.7 → −0.7 → 0 → 1; −0.3 → 0 → 1 → 0; 0.4 → 0.4 →
        // 0.6 → 0.4.
        _ifVal.F = 1.0f - _ifVal.F;
        temp = _ifVal.I >> 31;
        _ifVal.I &= ~temp;

        _ifVal.F = 1.0f - _ifVal.F;
        return _ifVal.F;
    }


    /// <summary>
    /// 将fval规划到固定区间A到B
    /// </summary>
    public static float ClampAB(float fval, float A, float B)
    {
        // Maps fval to a 0..1 position between A and B, clamps it with Clamp01 and maps it back; A
        // > B also works, e.g. A=10, B=0, fval=12 gives 2/(−10) = −0.2 → 0 → 10.
        fval = fval - A;
        fval = fval / (B - A);
        fval = Clamp01(fval);
        fval = fval * (B - A);
        fval = fval + A;
        return fval;
    }

    // 快速规范化到非负
    public static float ClampNonnegative(float fval)
    {
        _ifVal.F = fval;
        // Same sign-mask step as Clamp01, so negatives, including -0.0, come back as +0.0.
        int temp = _ifVal.I >> 31;
        _ifVal.I &= ~temp;
        return _ifVal.F;
    }
    //----------------------------------------------------------------
    #endregion

    #region IntAndFloat
    //----------------------------------------------------------------
    // 小数转整数
    public static int FloatToInt(float fval)
    {
        // 12582912 is 1.5·2^23, the float whose bits are 0x4b400000; adding it pushes the fraction
        // out of the mantissa, so the FPU rounds fval to a whole number (halves to even under the
        // default mode), and that number sits in the low mantissa bits offset by 0x400000.
        fval += 12582912.0f;
        _ifVal.F = fval;
        // Masking keeps the 23 mantissa bits and subtracting 0x400000 removes the offset: 3.0 →
        // 12582915.0 = 0x4B400003 → 3; −2.0 → 12582910.0 → 0x3FFFFE → −2; inputs must stay within
        // about ±2^22 to keep that exponent.
        _ifVal.I &= 0x007fffff;
        _ifVal.I -= 0x00400000;
        return _ifVal.I;
    }

    // 整数转小数
    public static float IntToFloat(int ival)
    {
        // Uses its own locals instead of _ifVal.
        IntOrFloat temp1 = new IntOrFloat(0);
        IntOrFloat temp2 = new IntOrFloat(0);
        temp1.I = ival;
        temp2.I = 0x4b400000;
        // Adding ival to the bits of 12582912.0f yields the float 12582912 + ival, and subtracting
        // 12582912.0f leaves ival: 5 → 0x4B400005 = 12582917.0 → 5.0, and −3 → 12582909.0 → −3.0,
        // for ival within about ±2^22.
        temp1.I += temp2.I;
        temp1.F -= temp2.F;
        return temp1.F;
    }
    //----------------------------------------------------------------
    #endregion

    /// <summary>
    /// 小数的二进制下log
    /// </summary>
    public static int IntLog2(float fval)
    {
        _ifVal.F = fval;
        // For a positive normal float the shifted bits are the biased exponent, so subtracting 127
        // gives floor(log2): 10.0 has exponent field 130 and yields 3, and 0.3 yields −2.
        return ((_ifVal.I >> 23) - 127);
    }

    public static readonly float Sqrt2 = Mathf.Sqrt(2.0f);
    public static readonly float Sqrt2Half = Mathf.Sqrt(2.0f) * 0.5f;

    public static float CalculatePitch(Vector3 dir)
    {
        // 求 pitch cos值
        // cosb = a*b / (|a|*|b|) 
        // 本时考虑的是水平姿态，即a水平，就不用除以|a|了 
        Vector3 mDir = dir;
        // Dotting the unit horizontal projection with the unit direction gives the cosine of the
        // elevation; for a vertical dir Unity's Normalize makes the projection zero, the dot is 0
        // and the result is π/2 or 3π/2.
        mDir.y = 0.0f;
        mDir.Normalize();
        dir.Normalize();

        float cosb = Vector3.Dot(mDir, dir);
        // Rounding can push the dot slightly beyond ±1, where Mathf.Acos would return NaN.
        if (cosb > 1.0f)
            cosb = 1.0f;
        if (cosb < -1.0f)
            cosb = -1.0f;
        float result = Mathf.Acos(cosb);
        // 考虑到如果是往下看的话，这里的判断
        if (dir.y > 0.0f)
        {
            // Acos alone gives 0..π/2 whether the direction points up or down, so upward
            // directions map to 2π − angle: (0,1,1) gives 7π/4 and (0,−1,1) gives π/4.
            result = MathLib.PI2 - result;
        }

        return result;
    }

    public static float CalculateYaw(Vector3 dir)
    {
        // Dropping y measures the angle in the XZ plane from +Z; a purely vertical dir normalizes
        // to zero and gives π/2.
        dir.y = 0.0f;
        dir = Vector3.Normalize(dir);
        Vector3 a = new Vector3(0, 0, 1);
        Vector3 b = dir;

        float cosb = Vector3.Dot(a, b);
        if (cosb > 1.0f)      // 边界纠正
            cosb = 1.0f;
        if (cosb < -1.0f)
            cosb = -1.0f;

        float result = Mathf.Acos(cosb);

        if (dir.x < 0)
        {
            // Negative x maps to 2π − angle, so the result covers 0..2π going from +Z toward +X:
            // (1,0,0) gives π/2, (0,0,−1) gives π and (−1,0,0) gives 3π/2.
            result = MathLib.PI2 - result;
        }
        return result;
    }

    //-----------------------------------------------------------------
    // unity里面旋转的角度范围是-360,360
    public static float NormalizeAngle(float degree)
    {
        // C# % keeps the sign of the dividend, so −90 stays −90 until the correction makes it 270,
        // and 720 gives 0.
        degree %= 360f;
        if (degree < 0)
            degree += 360f;
        return degree;
    }
    //-----------------------------------------------------------------
    // 归一化到0 - 2PI之间
    public static float NormalizeRadian(float radian)
    {
        // Same wrapping in radians, so −π/2 becomes 3π/2.
        radian %= PI2;
        if (radian < 0)
            radian += PI2;
        return radian;
    }
    //-----------------------------------------------------------------
    public static Vector3 ToVector3_XOZ(ref Vector2 point)
    {
        // The 2D y component becomes z and the height is 0; ToVector2_XOZ does the reverse by
        // dropping y.
        return new Vector3(point.x, 0, point.y);
    }
    //-----------------------------------------------------------------
    public static Vector2 ToVector2_XOZ(Vector3 point)
    {
        return new Vector2(point.x, point.z);
    }
    //-----------------------------------------------------------------
    public static Vector2 ToVector2_XOZ(ref Vector3 point)
    {
        return new Vector2(point.x, point.z);
    }
    //-----------------------------------------------------------------
    public static Vector3 GetDirection_XOZ_Fast(ref Vector3 start, ref Vector3 end)
    {
        float dx = end.x - start.x;
        float dz = end.z - start.z;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        // float.Epsilon is the smallest positive subnormal, so only a squared distance of 0 or
        // that single value takes this branch and gets Vector3.left as a fallback, and any larger
        // separation is normalized.
        if (squareDist <= float.Epsilon)
        {
            return Vector3.left;
        }

        // InvSqrt is approximate, so the length of the result is close to 1 but not exact;
        // GetDirection_XOZ uses Mathf.Sqrt instead.
        float invLength = InvSqrt(squareDist);
        return new Vector3(dx * invLength, 0, dz * invLength);
    }
    //-----------------------------------------------------------------
    public static Vector3 GetDirection_XOZ(ref Vector3 start, ref Vector3 end)
    {
        float dx = end.x - start.x;
        float dz = end.z - start.z;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        if (squareDist <= float.Epsilon)
        {
            return Vector3.left;
        }

        float length = Mathf.Sqrt(squareDist);
        float invLength = 1.0f / length;
        return new Vector3(dx * invLength, 0, dz * invLength);
    }
    //-----------------------------------------------------------------
    public static Vector3 GetDirection_XOZ(Vector3 start, Vector3 end)
    {
        // Copies the arguments into parameters so that the ref overload also serves temporaries.
        return GetDirection_XOZ(ref start, ref end);
    }
    //-----------------------------------------------------------------
    public static Vector2 GetDirectionFast(ref Vector2 start, ref Vector2 end)
    {
        float dx = end.x - start.x;
        float dz = end.y - start.y;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        if (squareDist <= float.Epsilon)
        {
            // Same coincident-point fallback as the XOZ version, in 2D.
            return Vector2.left;
        }

        float invLength = InvSqrt(squareDist);
        return new Vector2(dx * invLength, dz * invLength);
    }
    //-----------------------------------------------------------------
    public static Vector2 GetDirection(ref Vector2 start, ref Vector2 end)
    {
        float dx = end.x - start.x;
        float dz = end.y - start.y;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        if (squareDist <= float.Epsilon)
        {
            return Vector2.left;
        }

        float length = Mathf.Sqrt(squareDist);
        float invLength = 1.0f / length;
        return new Vector2(dx * invLength, dz * invLength);
    }
    //-----------------------------------------------------------------
    public static Vector2 GetDirection(Vector2 start, Vector2 end)
    {
        return GetDirection(ref start, ref end);
    }
    //-----------------------------------------------------------------
    public static float GetDistance_XOZ(Vector3 start, Vector3 end)
    {
        float dx = end.x - start.x;
        float dz = end.z - start.z;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        return Mathf.Sqrt(squareDist);
    }
    //-----------------------------------------------------------------
    public static float GetDistance_XOZ(ref Vector3 start, ref Vector3 end)
    {
        float dx = end.x - start.x;
        float dz = end.z - start.z;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        return Mathf.Sqrt(squareDist);
    }
    //-----------------------------------------------------------------
    public static float GetDistance_XOZ_Fast(Vector3 start, Vector3 end)
    {
        float dx = end.x - start.x;
        float dz = end.z - start.z;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        // FastSqrt1 returns 0 when the squared distance is 0 or subnormal, and an approximation
        // otherwise.
        return FastSqrt1(squareDist);
    }
    //-----------------------------------------------------------------
    public static float GetDistance_XOZ_Fast(ref Vector3 start, ref Vector3 end)
    {
        float dx = end.x - start.x;
        float dz = end.z - start.z;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        return FastSqrt1(squareDist);
    }
    //-----------------------------------------------------------------
    public static float GetDistanceSq_XOZ(Vector3 start, Vector3 end)
    {
        float dx = end.x - start.x;
        float dz = end.z - start.z;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        // Skips the root, so callers compare the result against a squared threshold.
        return squareDist;
    }
    //-----------------------------------------------------------------
    public static float GetDistanceSq_XOZ(ref Vector3 start, ref Vector3 end)
    {
        float dx = end.x - start.x;
        float dz = end.z - start.z;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        return squareDist;
    }
    //-----------------------------------------------------------------
    public static float GetDistance(Vector2 start, Vector2 end)
    {
        float dx = end.x - start.x;
        float dz = end.y - start.y;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        return Mathf.Sqrt(squareDist);
    }
    //-----------------------------------------------------------------
    public static float GetDistance(ref Vector2 start, ref Vector2 end)
    {
        float dx = end.x - start.x;
        float dz = end.y - start.y;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        return Mathf.Sqrt(squareDist); ;
    }
    //-----------------------------------------------------------------
    public static float GetDistanceFast(Vector2 start, Vector2 end)
    {
        float dx = end.x - start.x;
        float dz = end.y - start.y;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        return FastSqrt1(squareDist);
    }
    //-----------------------------------------------------------------
    public static float GetDistanceSq(ref Vector2 start, ref Vector2 end)
    {
        float dx = end.x - start.x;
        float dz = end.y - start.y;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        return squareDist;
    }
    //-----------------------------------------------------------------
    public static float GetDistanceSq(Vector2 start, Vector2 end)
    {
        float dx = end.x - start.x;
        float dz = end.y - start.y;
        // 平面距离方形
        float squareDist = dx * dx + dz * dz;
        return squareDist;
    }
    //-----------------------------------------------------------------
    /// <summary>
    /// 返回v向上最接近的2次幂大小
    /// </summary>
    public static uint Right_PowerOf2(uint v)
    {
        uint size = 1;
        // Doubles from 1 until v is reached: 0 and 1 give 1, 5 gives 8 and 8 stays 8.
        while (size < v)
            size <<= 1;
        return size;
    }
    //-----------------------------------------------------------------
    public static float VectorDot(ref Vector2 a, ref Vector2 b)
    {
        return a.x * b.x + a.y * b.y;
    }

    public static float VectorDot(ref Vector3 a, ref Vector3 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }
    //-----------------------------------------------------------------
    public static float VectorDot(ref Vector4 a, ref Vector4 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    }
    //-----------------------------------------------------------------
    public static Vector3 RandomVector3()
    {
        Vector3 v = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
        // The random components are scaled to unit length; a draw near zero makes Unity's
        // Normalize return a zero vector.
        v.Normalize();
        return v;
    }
    //-----------------------------------------------------------------
    public static Vector2 RandomVector2()
    {
        Vector2 v = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
        v.Normalize();
        return v;
    }

    /// <summary>
    /// 计算当前比率
    /// </summary>
    public static float CalculateRatio(int currentNum, int fullNum)
    {
        // A zero total returns 0 instead of dividing; otherwise the ratio is clamped, so 3 of 4
        // gives 0.75, 5 of 4 gives 1 and −1 of 4 gives 0.
        if(fullNum == 0)
        {
            return 0.0f;
        }

        float result = (float)currentNum / (float)fullNum;
        result = UnityEngine.Mathf.Clamp(result, 0.0f, 1.0f);
        return result;
    }

    public static ulong MakeUInt32ToUInt64High(ulong value)
    {
        // Moves the low 32 bits into the high half, so 1 becomes 0x100000000, and any bits already
        // above 31 are shifted out.
        return value << 32;
    }
    /// <summary>
    /// 判断某数是否为2的次幂
    /// 思路：如果它存在某2的次幂会相等，将该2的次幂取非，则二者进行与操作会使得两二进制数位中出现不相等的bit，则不相等
    /// </summary>
    public static bool IsPowerOfTwo(int x)
    {
        // ~x + 1 is −x in two's complement, and x & −x keeps only the lowest set bit, so 8 gives 8
        // (true) while 12 gives 4 (false).
        return (x != 0) && (((x & (~x + 1)) == x));
    }

    public static int CeilPowerOfTwo(int x)
    {
        // Decrementing first keeps exact powers unchanged, the shifts copy the highest set bit
        // into every lower bit, and the increment carries into the next power: 5 → 4 → 7 → 8; 8 →
        // 7 → 7 → 8; 1 → 0 → 0 → 1.
        x--;
        x |= x >> 1;
        x |= x >> 2;
        x |= x >> 4;
        x |= x >> 8;
        x |= x >> 16;
        x++;

        return x;
    }
    #region 矩阵部分
    // *.) 矩阵的构建并不是一个刚体变换，他是图形学的一个矩阵的内部实现
    // cos -sin 0    for zoy plane
    // sin cos 0
    // 0   0   1
    // 
    // cos 0 -sin    for xoz plane
    // 0   1   0
    // sin 0 cos 
    // 
    // 1   0   0
    // 0   cos -sin  for xoy plane
    // 0   sin cos
    public struct Matrix3x3
    {
        /// <summary>
        /// Fields are M{row}{column}, as Mul indexes them.
        /// </summary>
        public float M00;
        public float M01;
        public float M02;
        public float M10;
        public float M11;
        public float M12;
        public float M20;
        public float M21;
        public float M22;
    }
    //-----------------------------------------------------------------

    public static void ToMatrix3(ref Matrix3x3 o, ref Quaternion q)
    {
        float ux, uy, uz, vx, vy, vz, wx, wy, wz;

        // Doubling the components folds the formula's factor 2 into each product (ux = 2x², uy =
        // 2wx); the formula assumes a unit quaternion, and (0,0,0,1) gives the identity.
        float x = q.x + q.x;
        float y = q.y + q.y;
        float z = q.z + q.z;

        ux = q.x * x;
        vx = q.x * y;
        wx = q.x * z;

        vy = q.y * y;
        wy = q.y * z;
        wz = q.z * z;

        uy = q.w * x;
        uz = q.w * y;
        vz = q.w * z;

        o.M00 = 1.0f - (vy + wz);
        o.M10 = vx + vz;
        o.M20 = wx - uy;

        o.M01 = vx - vz;
        o.M11 = 1.0f - (ux + wz);
        o.M21 = wy + uz;

        o.M02 = wx + uy;
        o.M12 = wy - uz;
        o.M22 = 1.0f - (ux + vy);
    }
    //-----------------------------------------------------------------
    public static void ToMatrix4(ref Matrix4x4 o, ref Quaternion q)
    {
        float ux, uy, uz, vx, vy, vz, wx, wy, wz;

        float x = q.x + q.x;
        float y = q.y + q.y;
        float z = q.z + q.z;

        ux = q.x * x;
        vx = q.x * y;
        wx = q.x * z;

        vy = q.y * y;
        wy = q.y * z;
        wz = q.z * z;

        uy = q.w * x;
        uz = q.w * y;
        vz = q.w * z;

        // All 16 entries are overwritten, so the incoming matrix may hold anything, and
        // CreateFromSRT can add translation to m03, m13 and m23 because they start at 0.
        o.m00 = 1.0f - (vy + wz);
        o.m10 = vx + vz;
        o.m20 = wx - uy;
        o.m30 = 0;

        o.m01 = vx - vz;
        o.m11 = 1.0f - (ux + wz);
        o.m21 = wy + uz;
        o.m31 = 0;

        o.m02 = wx + uy;
        o.m12 = wy - uz;
        o.m22 = 1.0f - (ux + vy);
        o.m32 = 0;

        o.m03 = 0;
        o.m13 = 0;
        o.m23 = 0;
        o.m33 = 1.0f;
    }
    //-----------------------------------------------------------------
    public static void Mul(ref Matrix3x3 o, ref Matrix3x3 m1, ref Matrix3x3 m2)
    {
        // Computes o = m1 × m2 entry by entry; o must be a different variable from m1 and m2, or
        // the later sums would read entries that were already overwritten.
        o.M00 = m1.M00 * m2.M00 + m1.M01 * m2.M10 + m1.M02 * m2.M20;
        o.M01 = m1.M00 * m2.M01 + m1.M01 * m2.M11 + m1.M02 * m2.M21;
        o.M02 = m1.M00 * m2.M02 + m1.M01 * m2.M12 + m1.M02 * m2.M22;
        o.M10 = m1.M10 * m2.M00 + m1.M11 * m2.M10 + m1.M12 * m2.M20;
        o.M11 = m1.M10 * m2.M01 + m1.M11 * m2.M11 + m1.M12 * m2.M21;
        o.M12 = m1.M10 * m2.M02 + m1.M11 * m2.M12 + m1.M12 * m2.M22;
        o.M20 = m1.M20 * m2.M00 + m1.M21 * m2.M10 + m1.M22 * m2.M20;
        o.M21 = m1.M20 * m2.M01 + m1.M21 * m2.M11 + m1.M22 * m2.M21;
        o.M22 = m1.M20 * m2.M02 + m1.M21 * m2.M12 + m1.M22 * m2.M22;
    }
    //-----------------------------------------------------------------
    public static void Mul(ref Matrix4x4 o, ref Matrix4x4 m1, ref Matrix4x4 m2)
    {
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
    //-----------------------------------------------------------------
    public static void CreateFromSRT(ref Matrix4x4 rotM, ref Vector3 scale, ref Quaternion rot, ref Vector3 trans)
    {
        // 旋转矩阵（缩放的逆* 旋转 * 缩放）
        ToMatrix4(ref rotM, ref rot);

        // 以行为标准的
        rotM.m00 *= scale.x;
        // Scaling column j by the j-th scale component gives R·S, so points scale along local axes
        // before rotating, and adding trans afterwards yields T·R·S in the form TransformCoord
        // applies.
        rotM.m10 *= scale.x;
        rotM.m20 *= scale.x;
        rotM.m01 *= scale.y;
        rotM.m11 *= scale.y;
        rotM.m21 *= scale.y;
        rotM.m02 *= scale.z;
        rotM.m12 *= scale.z;
        rotM.m22 *= scale.z;

        // 加上局部坐标
        rotM.m03 += trans.x;
        rotM.m13 += trans.y;
        rotM.m23 += trans.z;
    }
    //-----------------------------------------------------------------
    public static void CreateFromSRT(ref Matrix4x4 rotM, ref Quaternion rot, ref Vector3 trans)
    {
        // 旋转矩阵（缩放的逆* 旋转 * 缩放）
        ToMatrix4(ref rotM, ref rot);

        // 加上局部坐标
        rotM.m03 += trans.x;
        // Adds rather than sets, which relies on ToMatrix4 having zeroed column 3.
        rotM.m13 += trans.y;
        rotM.m23 += trans.z;
    }
    //-----------------------------------------------------------------

    public static void CreateFromSRT(ref Matrix4x4 rotM, ref Vector3 scale, ref Quaternion rot)
    {
        // 旋转矩阵（缩放的逆* 旋转 * 缩放）
        ToMatrix4(ref rotM, ref rot);

        // Same scaling as the first overload but with no translation, so column 3 stays (0,0,0,1).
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
    //-----------------------------------------------------------------
    public static void TransformCoord(ref Vector3 o, ref Matrix4x4 mat, ref Vector3 p)
    {
        // Treats p as a column vector with w = 1, so column 3 adds translation; row 3 is ignored,
        // so no perspective divide happens.
        o.x = p.x * mat.m00 + p.y * mat.m01 + p.z * mat.m02 + mat.m03;
        o.y = p.x * mat.m10 + p.y * mat.m11 + p.z * mat.m12 + mat.m13;
        o.z = p.x * mat.m20 + p.y * mat.m21 + p.z * mat.m22 + mat.m23;
    }
    //-----------------------------------------------------------------
    public static Vector3 TransformCoord(ref Matrix4x4 mat, ref Vector3 p)
    {
        return new Vector3(p.x * mat.m00 + p.y * mat.m01 + p.z * mat.m02 + mat.m03,
            p.x * mat.m10 + p.y * mat.m11 + p.z * mat.m12 + mat.m13,
            p.x * mat.m20 + p.y * mat.m21 + p.z * mat.m22 + mat.m23);
    }
    //-----------------------------------------------------------------
    public static Vector3 TransformCoordXY(ref Matrix4x4 mat, ref Vector3 p)
    {
        // p.z is ignored, as if the point lay at z = 0, yet all three output components,
        // translation included, are computed.
        return new Vector3(p.x * mat.m00 + p.y * mat.m01 + mat.m03,
           p.x * mat.m10 + p.y * mat.m11 + mat.m13,
           p.x * mat.m20 + p.y * mat.m21 + mat.m23);
    }
    //-----------------------------------------------------------------
    #endregion
}
