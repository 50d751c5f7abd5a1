/*
 * Holds one script-side value in a small tagged struct: a type tag, an overlapping numeric slot
 * for flags and numbers, and an object reference for text, tables and user data. The To* methods
 * convert from whatever kind is stored. Text that cannot be parsed gives false or zero instead of
 * throwing. The Set overloads retag the value. The nested Reader<T> and Writer<T> classes expose
 * one delegate per C# type, filled on first use by ReaderInit and WriterInit, with a user-data
 * fallback for any other type. Because the struct is copied on assignment, writer delegates return
 * the changed copy.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
namespace Common
{
    /// <summary>
    /// lua变量与C#变量的桥接
    /// </summary>
    public struct SValue
    {
        public enum Type
        {
            Nil, UserData, Bool, Integer, Int64, Double, String, Table,
        }

        /// <summary>
        /// Shared nil value; the getter returns a copy each time, so changing the result never
        /// affects this field.
        /// </summary>
        private static SValue _nil;
        static SValue()
        {
            // Nil is the first enum member, so a default SValue is already nil; this assignment
            // only makes that explicit.
            _nil._val.type = Type.Nil;
            _nil.obj = null;
        }
        public static SValue nil
        {
            get
            {
                return _nil;
            }
        }

        /// <summary>
        /// Explicit layout puts the tag at byte 0 and every payload field at byte 4, on top of each
        /// other, so only the field matching the tag holds a meaningful value; reading another one
        /// reinterprets the same bytes.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        struct __Value
        {
            [FieldOffset(0)]
            internal Type type;
            [FieldOffset(4)]
            internal bool bVal;
            [FieldOffset(4)]
            internal int iVal;
            [FieldOffset(4)]
            internal long iVal64;
            [FieldOffset(4)]
            internal double dVal;
        }

        __Value _val;

        /// <summary>
        /// Reference slot used by String, Table and UserData; the numeric and flag setters null it
        /// only when the tag changes.
        /// </summary>
        object obj;

        public Type valueType { get { return _val.type; } }

        /// <summary>
        /// Numbers are true when non-zero; text goes through bool.TryParse, so "True" gives true
        /// but "1" gives false, and Nil, Table and UserData also give false.
        /// </summary>
        public bool ToBoolean()
        {
            if (_val.type == Type.Bool)
                return _val.bVal;
            if (_val.type == Type.Double)
                return _val.dVal == 0 ? false : true;
            if (_val.type == Type.Integer)
                return _val.iVal == 0 ? false : true;
            if (_val.type == Type.Int64)
                return _val.iVal64 == 0 ? false : true;
            if (_val.type == Type.String)
            {
                bool result;
                if (bool.TryParse(obj as string, out result))
                {
                    return result;
                }
            }
            return false;
        }
        /// <summary>
        /// Double is truncated toward zero, so 2.9 gives 2 and -2.9 gives -2; text rejected by
        /// Int64.TryParse, and Nil, Table or UserData, give 0.
        /// </summary>
        public Int64 ToInt64()
        {
            if (_val.type == Type.Integer)
                return _val.iVal;
            if (_val.type == Type.Double)
                return (long)_val.dVal;
            if (_val.type == Type.Int64)
                return _val.iVal64;
            if (_val.type == Type.Bool)
                return _val.bVal ? 1 : 0;
            if (_val.type == Type.String)
            {
                Int64 result;
                if (Int64.TryParse(obj as string, out result))
                {
                    return result;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same rules as ToInt64 but in 32 bits: in the default unchecked context an Int64 of
        /// 4294967297 keeps only its low 32 bits and gives 1.
        /// </summary>
        public int ToInteger()
        {
            if (_val.type == Type.Integer)
                return _val.iVal;
            if (_val.type == Type.Double)
                return (int)_val.dVal;
            if (_val.type == Type.Int64)
                return (int)_val.iVal64;
            if (_val.type == Type.Bool)
                return _val.bVal ? 1 : 0;
            if (_val.type == Type.String)
            {
                int result;
                if (int.TryParse(obj as string, out result))
                {
                    return result;
                }
            }
            return 0;
        }
        /// <summary>
        /// Widens any numeric kind to double; Bool gives 1 or 0, and text that Double.TryParse
        /// rejects gives 0.
        /// </summary>
        public Double ToNumber()
        {
            if (_val.type == Type.Double)
                return _val.dVal;
            if (_val.type == Type.Integer)
                return (double)_val.iVal;
            if (_val.type == Type.Int64)
                return (double)_val.iVal64;
            if (_val.type == Type.Bool)
                return _val.bVal ? 1 : 0;
            if (_val.type == Type.String)
            {
                Double result;
                if (Double.TryParse(obj as string, out result))
                {
                    return result;
                }
            }
            return 0;
        }
        /// <summary>
        /// Nil and Table both give the literal text "null", while String returns the stored
        /// reference itself.
        /// </summary>
        public override string ToString()
        {
            if (_val.type == Type.String)
                return obj as string;
            if (_val.type == Type.Integer)
                return _val.iVal.ToString();
            if (_val.type == Type.Int64)
                return _val.iVal64.ToString();
            if (_val.type == Type.Double)
                return _val.dVal.ToString();
            if (_val.type == Type.Bool)
                return _val.bVal.ToString();
            if (_val.type == Type.UserData && obj != null)
                return obj.ToString();
            return "null";
        }
        /// <summary>
        /// Gives null for every kind except UserData, so a stored string or table cannot be reached
        /// through this method.
        /// </summary>
        public object ToUserData()
        {
            if (_val.type == Type.UserData)
                return obj;
            return null;
        }
        public DataTable ToTable()
        {
            if (_val.type == Type.Table)
                return obj as DataTable;
            return null;
        }

        /// <summary>
        /// Always replaces the reference; the payload bytes keep whatever the previous kind left
        /// there.
        /// </summary>
        public void SetUserData(object val)
        {
            _val.type = Type.UserData;
            obj = val;
        }
        /// <summary>
        /// The reference is cleared only on a kind change, because when the tag already matches it
        /// is already null; after that only the payload is overwritten.
        /// </summary>
        public void Set(bool val)
        {
            if (_val.type != Type.Bool)
            {
                _val.type = Type.Bool;
                obj = null;
            }

            _val.bVal = val;
        }
        public void Set(int val)
        {
            if (_val.type != Type.Integer)
            {
                _val.type = Type.Integer;
                obj = null;
            }

            _val.iVal = val;
        }
        public void Set(long val)
        {
            if (_val.type != Type.Int64)
            {
                _val.type = Type.Int64;
                obj = null;
            }

            _val.iVal64 = val;
        }
        public void Set(double val)
        {
            if (_val.type != Type.Double)
            {
                _val.type = Type.Double;
                obj = null;
            }

            _val.dVal = val;
        }
        /// <summary>
        /// Stored as Double, so a float comes back widened through ToNumber, e.g. 0.1f reads as
        /// 0.100000001490116.
        /// </summary>
        public void Set(float val)
        {
            if (_val.type != Type.Double)
            {
                _val.type = Type.Double;
                obj = null;
            }

            _val.dVal = val;
        }
        public void Set(string val)
        {
            _val.type = Type.String;
            obj = val;
        }
        /// <summary>
        /// Tables are kept by reference, so changes to the table are seen through every copy of
        /// this SValue.
        /// </summary>
        public void Set(DataTable val)
        {
            _val.type = Type.Table;
            obj = val;
        }
        /// <summary>
        /// Each Get overload forwards to the matching To* method, so the out parameter's type
        /// selects the conversion.
        /// </summary>
        public void Get(out bool val)
        {
            val = ToBoolean();
        }
        public void Get(out int val)
        {
            val = ToInteger();
        }
        public void Get(out long val)
        {
            val = ToInt64();
        }
        public void Get(out double val)
        {
            val = ToNumber();
        }
        public void Get(out float val)
        {
            val = (float)ToNumber();
        }
        public void Get(out string val)
        {
            val = ToString();
        }
        public void Get(out DataTable val)
        {
            val = ToTable();
        }

        /// <summary>
        /// Its static constructor installs reader delegates for the built-in types; DoInit is
        /// empty, and calling it only makes sure that constructor has run.
        /// </summary>
        internal static class ReaderInit
        {
            static ReaderInit()
            {
                SValue.Reader<bool>._invoke = o => o.ToBoolean();
                // The small integer types go through ToInteger and an unchecked narrowing cast, so
                // 300 read as byte gives 44.
                SValue.Reader<char>._invoke = o => (char)o.ToInteger();
                SValue.Reader<byte>._invoke = o => (byte)o.ToInteger();
                SValue.Reader<sbyte>._invoke = o => (sbyte)o.ToInteger();
                SValue.Reader<short>._invoke = o => (short)o.ToInteger();
                SValue.Reader<ushort>._invoke = o => (ushort)o.ToInteger();
                SValue.Reader<int>._invoke = o => (int)o.ToInteger();
                SValue.Reader<uint>._invoke = o => (uint)o.ToInteger();
                SValue.Reader<long>._invoke = o => o.ToInt64();
                // A negative Int64 read as ulong wraps, so -1 gives ulong.MaxValue.
                SValue.Reader<ulong>._invoke = o => (ulong)o.ToInt64();
                SValue.Reader<string>._invoke = o => o.ToString();
                SValue.Reader<float>._invoke = o => (float)o.ToNumber();
                SValue.Reader<double>._invoke = o => o.ToNumber();
                SValue.Reader<DataTable>._invoke = o => o.ToTable();
                SValue.Reader<object>._invoke = o => o.ToUserData();
            }

            public static void DoInit()
            {

            }
        }
        /// <summary>
        /// Reader&lt;T&gt;.invoke turns an SValue into a T; for types that ReaderInit does not
        /// list, the fallback casts the user data, and that cast fails for an object of another
        /// type.
        /// </summary>
        public class Reader<T>
        {
            internal static Func<SValue, T> _invoke = null;
            public static Func<SValue, T> invoke
            {
                get
                {
                    // Null means ReaderInit assigned nothing for T, so the user-data cast is used.
                    return _invoke ?? _default;
                }
            }

            /// <summary>
            /// The first use of any Reader&lt;T&gt; runs this, which runs ReaderInit's static
            /// constructor once and fills every listed type's delegate before invoke is read.
            /// </summary>
            static Reader()
            {
                ReaderInit.DoInit();
            }

            private static T F_D(SValue val)  //SValue.Reader T Default
            {
                return (T)val.ToUserData();
            }
            internal static Func<SValue, T> _default = F_D;
        }
        /// <summary>
        /// Mirrors ReaderInit for writers; char, byte, sbyte, short and ushort reach Set(int)
        /// through implicit widening, while uint and ulong are cast to the signed type, so uint
        /// 4294967295 is stored as Integer -1.
        /// </summary>
        internal static class WriterInit
        {
            static WriterInit()
            {
                // SValue is a struct, so s is the lambda's own copy; the caller must keep the
                // returned value, because its original stays unchanged.
                SValue.Writer<bool>._invoke = (SValue s, bool v) => { s.Set(v); return s; };
                SValue.Writer<char>._invoke = (SValue s, char v) => { s.Set(v); return s; };
                SValue.Writer<byte>._invoke = (SValue s, byte v) => { s.Set(v); return s; };
                SValue.Writer<sbyte>._invoke = (SValue s, sbyte v) => { s.Set(v); return s; };
                SValue.Writer<short>._invoke = (SValue s, short v) => { s.Set(v); return s; };
                SValue.Writer<ushort>._invoke = (SValue s, ushort v) => {s.Set(v); return s; };
                SValue.Writer<int>._invoke = (SValue s, int v) => { s.Set(v); return s; };
                SValue.Writer<uint>._invoke = (SValue s, uint v) => { s.Set((int)v); return s; };
                SValue.Writer<long>._invoke = (SValue s, long v) => { s.Set(v); return s; };
                SValue.Writer<ulong>._invoke = (SValue s, ulong v) => { s.Set((long)v); return s; };
                SValue.Writer<string>._invoke = (SValue s, string v) => { s.Set(v); return s; };
                SValue.Writer<float>._invoke = (SValue s, float v) => { s.Set(v); return s; };
                SValue.Writer<double>._invoke = (SValue s, double v) => { s.Set(v); return s; };
                SValue.Writer<DataTable>._invoke = (SValue s, DataTable v) => { s.Set(v); return s; };
                SValue.Writer<object>._invoke = (SValue s, object v) => { s.SetUserData(v); return s; };
            }

            public static void DoInit()
            {

            }
        }
        /// <summary>
        /// Writer&lt;T&gt;.invoke stores a T into an SValue and returns the result; types without
        /// an entry in WriterInit are stored as user data, which boxes value types.
        /// </summary>
        public class Writer<T>
        {
            internal delegate void TW(ref SValue sv, T v);
            internal static Func<SValue, T, SValue> _invoke = null;
            public static Func<SValue, T, SValue> invoke
            {
                get
                {
                    return _invoke ?? _default;
                }
            }

            /// <summary>
            /// Works like Reader: the first use runs WriterInit's static constructor once.
            /// </summary>
            static Writer()
            {
                WriterInit.DoInit();
            }

            private static SValue F_C(SValue val, T value)  //SValue.Writer T Default
            {
                val.SetUserData(value);
                return val;
            }
            internal static Func<SValue, T, SValue> _default = F_C;

        }

    }

}
