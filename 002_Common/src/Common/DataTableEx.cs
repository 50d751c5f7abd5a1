/*
 * Holds data of mixed kinds in two independent parts, a string-keyed dictionary and an index-keyed
 * list, where each entry is a Value cell pairing a type tag with either an unboxed payload or an
 * object reference. Typed getters look an entry up and pass it through lenient converters that
 * return 0, false, empty or identity on a mismatch instead of throwing. The generic Get<T>,
 * TryGet<T>, Set<T> and Add<T> go through Reader<T> and Writer<T>, which are static per-type
 * delegate slots. ReaderInit and WriterInit fill those slots for built-in kinds on first use, and
 * any other type is stored as UserData. Tables nest by storing a DataTableEx as a Table value, and
 * ToString walks them recursively into indented text.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using System.Runtime.InteropServices;

namespace Common
{
    public class DataTableEx
    {
        /// <summary>
        /// The underlying type is int, a 4-byte tag that the payload fields of __Value sit right
        /// after at offset 4. Nil is 0, so a zero-initialised __Value reads as Nil.
        /// </summary>
        public enum DataType : int
        {
            Nil = 0,
            UserData,
            Bool,
            Integer,
            Double,
            String,
            Table,
            Vector2,
            Vector3,
            Vector4,
            Quaternion,
            Color4f,
            Color32,
        }

        /// <summary>
        /// A tagged cell: valueType says which of the overlapping payload fields in _val, or the
        /// obj reference, holds the current data. Conversions never throw on a kind mismatch; they
        /// fall back to a zero-like default.
        /// </summary>
        public class Value
        {
            /// <summary>
            /// Every payload field starts at offset 4, so they all share the same bytes; writing
            /// one overwrites the others, and only the field matching type is meaningful.
            /// </summary>
            [StructLayout(LayoutKind.Explicit)]
            internal struct __Value
            {
                [FieldOffset(0)]
                internal DataType type;

                [FieldOffset(4)]
                internal bool bVal;
                [FieldOffset(4)]
                internal int iVal;
                [FieldOffset(4)]
                internal long iVal64;
                [FieldOffset(4)]
                internal double dVal;
                [FieldOffset(4)]
                internal Vector2 vec2;
                [FieldOffset(4)]
                internal Vector3 vec3;
                [FieldOffset(4)]
                internal Vector4 vec4;
                [FieldOffset(4)]
                internal Quaternion quat;
                [FieldOffset(4)]
                internal Color color4f;
                [FieldOffset(4)]
                internal Color32 color32;
            }

            /// <summary>
            /// Holds the type tag and all unboxed payloads; reference payloads (string, table, user
            /// data) live in obj instead.
            /// </summary>
            internal __Value _val;

            // For object
            private object obj;

            /// <summary>
            /// _val is zero-initialised anyway, so this only makes the Nil tag explicit.
            /// </summary>
            public Value()
            {
                _val.type = DataType.Nil;
            }
            public Value(bool value)
            {
                _val.type = DataType.Bool;
                _val.bVal = value;
            }
            public Value(int value)
            {
                _val.type = DataType.Integer;
                _val.iVal = value;
            }
            public Value(double value)
            {
                _val.type = DataType.Double;
                _val.dVal = value;
            }
            public Value(string value)
            {
                _val.type = DataType.String;
                // A null string is replaced by string.Empty here, so this constructor never leaves
                // a String value with a null reference; Set(string) does not make this
                // substitution.
                obj = value != null ? value : string.Empty;
            }
            public Value(DataTableEx value)
            {
                _val.type = DataType.Table;
                obj = value;
            }

            public Value(Vector2 value)
            {
                _val.type = DataType.Vector2;
                _val.vec2 = value;
            }
            public Value(Vector3 value)
            {
                _val.type = DataType.Vector3;
                _val.vec3 = value;
            }
            public Value(Vector4 value)
            {
                _val.type = DataType.Vector4;
                _val.vec4 = value;
            }
            public Value(Quaternion value)
            {
                _val.type = DataType.Quaternion;
                _val.quat = value;
            }
            public Value(Color value)
            {
                _val.type = DataType.Color4f;
                _val.color4f = value;
            }
            public Value(Color32 value)
            {
                _val.type = DataType.Color32;
                _val.color32 = value;
            }

            public DataType valueType { get { return _val.type; } }

            /// <summary>
            /// Numbers are true when non-zero; strings go through bool.TryParse, which accepts only
            /// "true" or "false" ignoring case, so "1" or "yes" give false. Every other kind,
            /// including vectors and tables, gives false.
            /// </summary>
            public bool ToBoolean()
            {
                bool v = false;

                switch (_val.type)
                {
                    case DataType.Bool:
                        v = _val.bVal;
                        break;
                    case DataType.Double:
                        v = _val.dVal != 0;
                        break;
                    case DataType.Integer:
                        v = _val.iVal != 0;
                        break;
                    case DataType.String:
                        {
                            bool result;
                            if (bool.TryParse(obj as string, out result))
                                v = result;
                            else
                                v = false;
                        }
                        break;
                    default:
                        v = false;
                        break;
                }

                return v;
            }
            /// <summary>
            /// The Double case casts, truncating toward zero: 2.9 gives 2 and -2.9 gives -2.
            /// Strings must be whole-number text for int.TryParse, so "3.5" gives 0 rather than 3.
            /// </summary>
            public int ToInteger()
            {
                int v = 0;

                switch (_val.type)
                {
                    case DataType.Bool:
                        v = _val.bVal ? 1 : 0;
                        break;
                    case DataType.Double:
                        v = (int)_val.dVal;
                        break;
                    case DataType.Integer:
                        v = _val.iVal;
                        break;
                    case DataType.String:
                        {
                            int result;
                            if (int.TryParse(obj as string, out result))
                                v = result;
                            else
                                v = default(int);
                        }
                        break;
                    default:
                        v = default(int);
                        break;
                }

                return v;
            }

            /// <summary>
            /// Integer and Bool widen exactly to double; strings parse with double.TryParse under
            /// the current culture, so whether "1,5" or "1.5" parses depends on the thread's
            /// culture. Unparseable text and every other kind give 0.
            /// </summary>
            public double ToNumber()
            {
                double v = 0;

                switch (_val.type)
                {
                    case DataType.Bool:
                        v = _val.bVal ? 1 : 0;
                        break;
                    case DataType.Double:
                        v = _val.dVal;
                        break;
                    case DataType.Integer:
                        v = _val.iVal;
                        break;
                    case DataType.String:
                        {
                            double result;
                            if (double.TryParse(obj as string, out result))
                                v = result;
                            else
                                v = default(double);
                        }
                        break;
                    default:
                        v = default(double);
                        break;
                }

                return v;
            }

            /// <summary>
            /// Declared with new, so it hides rather than overrides object.ToString: a call through
            /// an object-typed reference, or string.Format on the Value itself, still yields the
            /// type name. Vectors, colours, tables, user data and Nil all give string.Empty; a
            /// String set to null via Set(string) returns null.
            /// </summary>
            public new string ToString()
            {
                string v = null;
                switch (_val.type)
                {
                    case DataType.String:
                        v = obj as string;
                        break;
                    case DataType.Integer:
                        v = _val.iVal.ToString();
                        break;
                    case DataType.Double:
                        v = _val.dVal.ToString();
                        break;
                    case DataType.Bool:
                        v = _val.bVal.ToString();
                        break;
                    default:
                        v = string.Empty;
                        break;
                }

                return v;
            }

            /// <summary>
            /// Returns the stored table only when tagged Table, else null; a Table set with a null
            /// reference also gives null.
            /// </summary>
            public DataTableEx ToTable()
            {
                DataTableEx v = null;
                switch (_val.type)
                {
                    case DataType.Table:
                        v = obj as DataTableEx;
                        break;
                    default:
                        v = default(DataTableEx);
                        break;
                }

                return v;
            }

            /// <summary>
            /// Only UserData returns obj; a String or Table value is not exposed here even though
            /// it also lives in obj.
            /// </summary>
            public object ToUserData()
            {
                object v = null;
                switch (_val.type)
                {
                    case DataType.UserData:
                        v = obj;
                        break;
                }

                return v;
            }

            /// <summary>
            /// Replaces the kind unconditionally and keeps val as given, including null or a boxed
            /// value type.
            /// </summary>
            public void SetUserData(object val)
            {
                _val.type = DataType.UserData;
                obj = val;
            }

            /// <summary>
            /// These overloads clear obj only when the kind changes, so a String or Table reference
            /// is dropped on switching to a numeric kind; rewriting the same kind just updates the
            /// payload.
            /// </summary>
            public void Set(bool val) { if (_val.type != DataType.Bool) { _val.type = DataType.Bool; obj = null; } _val.bVal = val; }
            public void Set(int val) { if (_val.type != DataType.Integer) { _val.type = DataType.Integer; obj = null; } _val.iVal = val; }
            public void Set(double val) { if (_val.type != DataType.Double) { _val.type = DataType.Double; obj = null; } _val.dVal = val; }
            /// <summary>
            /// A float is widened to double and tagged Double, so it reads back through ToNumber;
            /// there is no separate float kind.
            /// </summary>
            public void Set(float val) { if (_val.type != DataType.Double) { _val.type = DataType.Double; obj = null; } _val.dVal = val; }
            public void Set(string val) { _val.type = DataType.String; obj = val; }
            public void Set(DataTableEx val) { _val.type = DataType.Table; obj = val; }

            /// <summary>
            /// The struct setters overwrite the tag and the shared payload bytes but leave obj as
            /// it was.
            /// </summary>
            public void Set(Vector2 val) { _val.type = DataType.Vector2; _val.vec2 = val; }
            public void Set(Vector3 val) { _val.type = DataType.Vector3; _val.vec3 = val; }
            public void Set(Vector4 val) { _val.type = DataType.Vector4; _val.vec4 = val; }
            public void Set(Quaternion val) { _val.type = DataType.Quaternion; _val.quat = val; }
            public void Set(Color val) { _val.type = DataType.Color4f; _val.color4f = val; }
            public void Set(Color32 val) { _val.type = DataType.Color32; _val.color32 = val; }

            /// <summary>
            /// Each of these overloads delegates to the lenient To* converters above, so a
            /// mismatched kind yields the converter's default rather than throwing; the float
            /// overload narrows the double result.
            /// </summary>
            public void Get(out bool val) { val = ToBoolean(); }
            public void Get(out int val) { val = ToInteger(); }
            public void Get(out double val) { val = ToNumber(); }
            public void Get(out float val) { val = (float)ToNumber(); }
            public void Get(out string val) { val = ToString(); }
            public void Get(out DataTableEx val) { val = ToTable(); }

            /// <summary>
            /// Struct kinds get no conversion: the tag must match exactly, otherwise a neutral
            /// value is returned, Quaternion.identity for rotations and zero or default for the
            /// rest.
            /// </summary>
            public void Get(out Vector2 val) { if (_val.type == DataType.Vector2) { val = _val.vec2; } else { val = Vector2.zero; } }
            public void Get(out Vector3 val) { if (_val.type == DataType.Vector3) { val = _val.vec3; } else { val = Vector3.zero; } }
            public void Get(out Vector4 val) { if (_val.type == DataType.Vector4) { val = _val.vec4; } else { val = Vector4.zero; } }
            public void Get(out Quaternion val) { if (_val.type == DataType.Quaternion) { val = _val.quat; } else { val = Quaternion.identity; } }
            public void Get(out Color val) { if (_val.type == DataType.Color4f) { val = _val.color4f; } else { val = default(Color); } }
            public void Get(out Color32 val) { if (_val.type == DataType.Color32) { val = _val.color32; } else { val = default(Color32); } }
        }

        /// <summary>
        /// The static constructor runs once, on the first call to DoInit from any Reader&lt;T&gt;
        /// static constructor, and registers converters for every built-in kind in one pass.
        /// Narrowing casts run in the default unchecked context: an Integer 300 read as byte wraps
        /// to 44, and -1 read as uint becomes 4294967295.
        /// </summary>
        internal static class ReaderInit
        {
            static ReaderInit()
            {
                Reader<bool>._invoke = s => { return s.ToBoolean(); };
                Reader<char>._invoke = s => { return (char)s.ToInteger(); };
                Reader<byte>._invoke = s => { return (byte)s.ToInteger(); };
                Reader<sbyte>._invoke = s => { return (sbyte)s.ToInteger(); };
                Reader<short>._invoke = s => { return (short)s.ToInteger(); };
                Reader<ushort>._invoke = s => { return (ushort)s.ToInteger(); };
                Reader<int>._invoke = s => { return (int)s.ToInteger(); };
                Reader<uint>._invoke = s => { return (uint)s.ToInteger(); };
                Reader<string>._invoke = s => { return s.ToString(); };
                Reader<float>._invoke = s => { return (float)s.ToNumber(); };
                Reader<double>._invoke = s => { return s.ToNumber(); };
                Reader<DataTableEx>._invoke = s => { return s.ToTable(); };
                // object maps to UserData only, so Get<object> on an Integer or String value
                // returns null rather than a boxed number or text.
                Reader<object>._invoke = s => { return s.ToUserData(); };

                // Reads the overlapped field directly through the internal _val, with the same
                // exact-tag rule and fallbacks as Value.Get.
                Reader<Vector2>._invoke = s => { return s.valueType == DataType.Vector2 ? s._val.vec2 : Vector2.zero; };
                Reader<Vector3>._invoke = s => { return s.valueType == DataType.Vector3 ? s._val.vec3 : Vector3.zero; };
                Reader<Vector4>._invoke = s => { return s.valueType == DataType.Vector4 ? s._val.vec4 : Vector4.zero; };
                Reader<Quaternion>._invoke = s => { return s.valueType == DataType.Quaternion ? s._val.quat : Quaternion.identity; };
                Reader<Color>._invoke = s => { return s.valueType == DataType.Color4f ? s._val.color4f : default(Color); };
                Reader<Color32>._invoke = s => { return s.valueType == DataType.Color32 ? s._val.color32 : default(Color32); };
            }
            /// <summary>
            /// Has no body; calling it is what forces the static constructor above to run.
            /// </summary>
            public static void DoInit() { }
        }

        /// <summary>
        /// Mirror of ReaderInit. All integral types are stored as Integer through an int cast, so a
        /// uint above int.MaxValue is kept as a negative number: 4294967295 becomes -1, and
        /// Reader&lt;uint&gt; casts it back to 4294967295.
        /// </summary>
        internal static class WriterInit
        {
            static WriterInit()
            {
                Writer<bool>._invoke = (s, v) => { s.Set(v); };
                Writer<char>._invoke = (s, v) => { s.Set((int)v); };
                Writer<byte>._invoke = (s, v) => { s.Set((int)v); };
                Writer<sbyte>._invoke = (s, v) => { s.Set((int)v); };
                Writer<short>._invoke = (s, v) => { s.Set((int)v); };
                Writer<ushort>._invoke = (s, v) => { s.Set((int)v); };
                Writer<int>._invoke = (s, v) => { s.Set((int)v); };
                Writer<uint>._invoke = (s, v) => { s.Set((int)v); };
                Writer<string>._invoke = (s, v) => { s.Set(v); };
                Writer<float>._invoke = (s, v) => { s.Set((double)v); };
                Writer<double>._invoke = (s, v) => { s.Set(v); };
                Writer<DataTableEx>._invoke = (s, v) => { s.Set(v); };
                // Writing through Writer<object> always tags UserData, even when the runtime
                // object is a string or a DataTableEx, so Get<string> on that entry then gives
                // string.Empty.
                Writer<object>._invoke = (s, v) => { s.SetUserData((object)v); };

                Writer<Vector2>._invoke = (s, v) => { s.Set(v); };
                Writer<Vector3>._invoke = (s, v) => { s.Set(v); };
                Writer<Vector4>._invoke = (s, v) => { s.Set(v); };
                Writer<Quaternion>._invoke = (s, v) => { s.Set(v); };
                Writer<Color>._invoke = (s, v) => { s.Set(v); };
                Writer<Color32>._invoke = (s, v) => { s.Set(v); };
            }
            public static void DoInit() { }
        }

        /// <summary>
        /// Per-type cache of a Value-to-T converter; each closed generic type has its own static
        /// fields, so after first use a lookup is one field read.
        /// </summary>
        public class Reader<T>
        {
            /// <summary>
            /// Assigned by ReaderInit for built-in types; stays null for any other T, which makes
            /// invoke fall back to _default.
            /// </summary>
            internal static Func<Value, T> _invoke;

            internal static Func<Value, T> _default;
            public static Func<Value, T> invoke
            {
                get { return _invoke ?? _default; }
            }

            /// <summary>
            /// _invoke is nulled before DoInit, not after: with the order swapped, the null would
            /// erase the converter ReaderInit may have just stored for this T. For an unregistered
            /// T, _default casts the UserData object to T, so the stored object must be a T; a
            /// non-UserData value yields null, which a value-type T cannot unbox.
            /// </summary>
            static Reader()
            {
                _invoke = null;
                _default = val => { return (T)val.ToUserData(); };

                ReaderInit.DoInit();
            }
        }

        /// <summary>
        /// Same scheme as Reader&lt;T&gt; in the write direction; an unregistered T is boxed and
        /// stored as UserData, so it reads back only through Get&lt;T&gt; with a matching T.
        /// </summary>
        public class Writer<T>
        {
            internal static Action<Value, T> _invoke;

            internal static Action<Value, T> _default;
            public static Action<Value, T> invoke
            {
                get { return _invoke ?? _default; }
            }

            static Writer()
            {
                _invoke = null;
                _default = (val, value) => { val.SetUserData((object)value); };

                WriterInit.DoInit();
            }
        }

        /// <summary>
        /// Named entries; keys use the dictionary's default string comparer, which is ordinal and
        /// case-sensitive.
        /// </summary>
        Dictionary<string, Value> m_table = new Dictionary<string, Value>();
        /// <summary>
        /// Positional entries, independent of m_table; slots may be null (gaps left by index-based
        /// Set) or m_defaultValue (removed entries).
        /// </summary>
        List<Value> m_array = new List<Value>();

        /// <summary>
        /// A single shared Nil placeholder written into removed array slots; Set&lt;T&gt;(int)
        /// replaces it with a fresh Value rather than writing into it, so one write cannot change
        /// every removed slot at once.
        /// </summary>
        Value m_defaultValue = new Value();

        /// <summary>
        /// 构造类
        /// </summary>
        public DataTableEx() { }

        /// <summary>
        /// 判断table是否存在
        /// </summary>
        void _CheckTable()
        {
            if (null == m_table)
            {
                m_table = new Dictionary<string, Value>();
            }
        }

        /// <summary>
        /// 判断array是否存在
        /// </summary>
        void _CheckArray()
        {
            if (null == m_array)
            {
                m_array = new List<Value>();
            }
        }

        public Value GetValue(string name)
        {
            Value val = null;
            // Returns the live Value, not a copy, so changes made through it show in the table;
            // missing keys give null, and a null name throws ArgumentNullException from the
            // dictionary.
            if (m_table.TryGetValue(name, out val))
            {
                return val;
            }

            return null;
        }

        public Value GetValue(int index)
        {
            // Out-of-range indices give null instead of throwing; a removed slot returns the
            // shared Nil placeholder, and a gap slot returns null.
            if (m_array.Count > index && index >= 0)
            {
                return m_array[index];
            }

            return null;
        }

        /// <summary>
        /// 获得 整形
        /// </summary>
        public int GetInteger(string name)
        {
            // The typed getters all follow one pattern: a missing key or index gives the fallback
            // (0, false, string.Empty or null), otherwise the Value's lenient converter decides,
            // so a missing entry and one that fails to convert look the same.
            Value val = GetValue(name);
            if (val != null)
                return val.ToInteger();

            return 0;
        }

        /// <summary>
        /// 获得 整形
        /// </summary>
        public int GetInteger(int index)
        {
            Value val = GetValue(index);
            if (val != null)
                return val.ToInteger();

            return 0;
        }

        /// <summary>
        /// 获得 数字
        /// </summary>
        public double GetNumber(string name)
        {
            Value val = GetValue(name);
            if (val != null)
                return val.ToNumber();

            return 0;
        }

        /// <summary>
        /// 获得 数字
        /// </summary>
        public double GetNumber(int index)
        {
            Value val = GetValue(index);
            if (val != null)
                return val.ToNumber();

            return 0;
        }

        /// <summary>
        /// 获得布尔值
        /// </summary>
        public bool GetBoolean(string name)
        {
            Value val = GetValue(name);
            if (val != null)
                return val.ToBoolean();

            return false;
        }

        /// <summary>
        /// 获得布尔值
        /// </summary>
        public bool GetBoolean(int index)
        {
            Value val = GetValue(index);
            if (val != null)
                return val.ToBoolean();

            return false;
        }

        /// <summary>
        /// 获得字符串
        /// </summary>
        public string GetString(string name)
        {
            // A String value stored as null via Set returns null here, while a missing key returns
            // string.Empty.
            Value val = GetValue(name);
            if (val != null)
                return val.ToString();

            return string.Empty;
        }

        /// <summary>
        /// 获得字符串
        /// </summary>
        public string GetString(int index)
        {
            Value val = GetValue(index);
            if (val != null)
                return val.ToString();

            return string.Empty;
        }

        /// <summary>
        /// 获得UserData
        /// </summary>
        public object GetUserData(string name)
        {
            Value val = GetValue(name);
            if (val != null)
                return val.ToUserData();

            return null;
        }

        /// <summary>
        /// 获得UserData
        /// </summary>
        public object GetUserData(int index)
        {
            Value val = GetValue(index);
            if (val != null)
                return val.ToUserData();

            return null;
        }

        /// <summary>
        /// 获得表格
        /// </summary>
        public DataTableEx GetTable(string name)
        {
            Value val = GetValue(name);
            if (val != null)
                return val.ToTable();

            return null;
        }

        /// <summary>
        /// 获得表格
        /// </summary>
        public DataTableEx GetTable(int index)
        {
            Value val = GetValue(index);
            if (val != null)
                return val.ToTable();

            return null;
        }

        /// <summary>
        /// 获得对象
        /// </summary>
        public bool TryGet<T>(string name, out T value)
        {
            // Returns true whenever the name exists, even if the stored kind cannot convert to T;
            // the value then holds the converter's fallback, so the flag means presence, not a
            // successful read.
            Value val = GetValue(name);
            if (val != null)
            {
                value = DataTableEx.Reader<T>.invoke(val);
                return true;
            }

            value = default(T);
            return false;
        }

        /// <summary>
        /// 获得对象
        /// </summary>
        public T Get<T>(string name)
        {
            // Unlike TryGet, gives no way to tell a missing name from a stored default.
            Value val = GetValue(name);
            if (val != null)
                return DataTableEx.Reader<T>.invoke(val);

            return default(T);
        }

        /// <summary>
        /// 获得对象
        /// </summary>
        public T Get<T>(int index)
        {
            Value val = GetValue(index);
            if (val != null)
                return DataTableEx.Reader<T>.invoke(val);

            return default(T);
        }

        /// <summary>
        /// 设置对象
        /// </summary>
        public void Set<T>(string name, T value)
        {
            _CheckTable();

            Value val = null;
            // Existing entries are rewritten in place through the writer, keeping the same Value
            // object, so a reference obtained earlier from GetValue sees the new data and kind.
            if (m_table.TryGetValue(name, out val))
            {
                DataTableEx.Writer<T>.invoke(val, value);
            }
            else
            {
                val = new Value();
                DataTableEx.Writer<T>.invoke(val, value);

                m_table.Add(name, val);
            }
        }

        public bool Set<T>(int index, T value)
        {
            if (index < 0)
                return false;

            // Grows the list with null slots up to and including index: with Count 2 and index 4,
            // dif is 3, adding slots 2, 3 and 4, and slots 2 and 3 stay null afterwards. When
            // index is already inside the list, dif is zero or negative and nothing is added.
            int dif = index - m_array.Count + 1;
            for (int i = 0; i < dif; i++)
            {
                m_array.Add(null);
            }

            Value val = m_array[index];
            // A null gap or the shared removal placeholder is swapped for a new Value so that the
            // write lands in a cell owned by this slot alone.
            if (val == null || val == m_defaultValue)
                m_array[index] = val = new Value();

            DataTableEx.Writer<T>.invoke(val, value);
            return true;
        }

        /// <summary>
        /// 存在名称
        /// </summary>
        public bool Contains(string name, DataType type = DataType.Nil)
        {
            Value val = GetValue(name);
            if (val != null)
            {
                // && binds tighter than ||, so this reads: with a specific type, the stored kind
                // must equal it; with Nil, any non-Nil kind counts. Asking for Nil therefore never
                // matches a Nil value.
                return val.valueType == type && type != DataType.Nil || type == DataType.Nil && val.valueType != DataType.Nil;
            }

            return false;
        }

        /// <summary>
        /// 数据存在
        /// </summary>
        public bool Contains(int index, DataType type = DataType.Nil)
        {
            Value val = GetValue(index);
            if (val != null)
            {
                // Same rule as the named overload; gap slots and removed slots both report false.
                return val.valueType == type && type != DataType.Nil || type == DataType.Nil && val.valueType != DataType.Nil;
            }

            return false;
        }

        /// <summary>
        /// 添加table数据
        /// </summary>
        public bool Add<T>(string name, T value)
        {
            // Unlike Set<T>, an existing name is left untouched and false is returned; the new
            // Value is built only after this check.
            if (m_table.ContainsKey(name))
            {
                return false;
            }

            Value val = new Value();
            DataTableEx.Writer<T>.invoke(val, value);
            m_table.Add(name, val);

            return true;
        }

        /// <summary>
        /// 获得table键列
        /// </summary>
        public List<string> GetTableKeys()
        {
            if (null == m_table || null == m_table.Keys)
            {
                return null;
            }

            // The keys are copied, so callers may Remove entries while looping over the result.
            return new List<string>(m_table.Keys);
        }

        /// <summary>
        /// Clear数组内容
        /// </summary>
        public void ClearArray() { m_array.Clear(); }

        /// <summary>
        /// Clear表格内容
        /// </summary>
        public void ClearTable() { m_table.Clear(); }

        /// <summary>
        /// Clear全部
        /// </summary>
        public void Clear()
        {
            // Clears only this table's two parts; nested tables are left intact and may still be
            // referenced elsewhere.
            m_array.Clear();
            m_table.Clear();
        }

        /// <summary>
        /// 获得数组数量
        /// </summary>
        public int GetArrayCount()
        {
            // Counts gap and removed slots too, so it is one past the highest index set since the
            // last clear, not the number of live entries.
            return m_array.Count;
        }

        /// <summary>
        /// 获得表格数量
        /// </summary>
        public int GetTableCount()
        {
            return m_table.Count;
        }

        /// <summary>
        /// 添加数组数据
        /// </summary>
        public bool Add<T>(int index, T value)
        {
            // Forwards to Set<T>(int), so unlike Add<T>(string) it overwrites an existing slot and
            // does not shift later entries.
            return Set(index, value);
        }

        /// <summary>
        /// 移除名称
        /// </summary>
        public bool Remove(string name)
        {
            return m_table.Remove(name);
        }

        /// <summary>
        /// 移除数组
        /// </summary>
        public bool Remove(int index)
        {
            // Marks the slot with the shared Nil placeholder instead of removing it, so later
            // indices keep their positions and GetArrayCount is unchanged.
            if (null != m_array && m_array.Count > index)
            {
                m_array[index] = m_defaultValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 转化为字符
        /// </summary>
        internal string ToString(int level)
        {
            // Writes named entries first, in the dictionary's enumeration order, then array
            // entries after a blank line; each line is indented by level tabs, and nested tables
            // recurse with level + 1. For a table with a = 1 and t holding b = 2, level 0 gives "a
            // = 1\n", then "t:\n", then "\tb = 2\n" followed by an extra "\n".
            StringBuilder sb = new StringBuilder();

            foreach (var kv in m_table)
            {
                string name = kv.Key;
                Value val = kv.Value;

                if (level > 0) { sb.Append('\t', level); }

                if (val.valueType != DataType.Table)
                {
                    sb.Append(string.Format("{0} = {1}\n", name, val.ToString()));
                }
                else
                {
                    DataTableEx childTable = val.ToTable();
                    sb.Append(string.Format("{0}:\n", name));
                    // A Table value whose reference is null still prints its header, followed by
                    // an empty line.
                    sb.Append(string.Format("{0}\n", childTable != null ? childTable.ToString(level + 1) : string.Empty));
                }
            }

            if (m_array.Count > 0)
            {
                sb.Append("\n");

                for (int i = 0; i < m_array.Count; ++i)
                {
                    Value val = m_array[i];

                    if (level > 0) { sb.Append('\t', level); }

                    // Gap slots (null) and removed slots (the Nil placeholder) are skipped, but
                    // the labels keep the real indices, so the printed numbering can jump.
                    if (val == null || val.valueType == DataType.Nil)
                    {
                        continue;
                    }

                    if (val.valueType != DataType.Table)
                    {
                        sb.Append(string.Format("[{0}] = {1}\n", i, val.ToString()));
                    }
                    else
                    {
                        DataTableEx childTable = val.ToTable();
                        sb.Append(string.Format("[{0}]:\n", i));
                        sb.Append(string.Format("{0}\n", childTable != null ? childTable.ToString(level + 1) : string.Empty));
                    }
                }
            }


            return sb.ToString();
        }

        /// <summary>
        /// 转化为字符
        /// </summary>
        override public string ToString()
        {
            // Overrides object.ToString, unlike Value.ToString, so string formatting of a table
            // prints the full dump starting at level 0.
            return ToString(0);
        }
    }
}
