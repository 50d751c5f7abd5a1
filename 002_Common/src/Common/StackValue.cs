/*
 * Holds one value of a tagged kind, either a number or flag in an overlapped field or a string or
 * object reference, and converts it to any other kind on request. Setters switch the tag and clear
 * the reference when moving to a numeric kind. Getters never fail: when a kind does not convert,
 * they fall back to false, 0 or the text "null".
 */
using System;
using System.Runtime.InteropServices;

namespace Common {
    public struct StackValue {
        /// <summary>
        /// Nil is the zero member, so a default StackValue reads as Nil.
        /// </summary>
        public enum Type {
            Nil,
            UserData,
            Bool,
            Integer,
            Int64,
            Double,
            String,
        }

        /// <summary>
        /// All payload fields share offset 4 after the tag, so only the field matching the tag
        /// holds a meaningful value, and writing one overwrites the others.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct __Value {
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

        private static StackValue _nil;
        private __Value _val;
        /// <summary>
        /// Holds the string for the String kind and the object for UserData; for every other kind
        /// it is null.
        /// </summary>
        private object obj;

        static StackValue() {
            _nil._val.type = Type.Nil;
            _nil.obj = null;
        }

        public static StackValue nil {
            get { return _nil; }
        }

        public Type valueType {
            get { return _val.type; }
        }

        public bool ToBoolean() {
            if (_val.type == Type.Bool) {
                return _val.bVal;
            }
            else if (_val.type == Type.Double) {
                // Any nonzero number is true; NaN compares unequal to 0, so it is true as well.
                return _val.dVal == 0 ? false : true;
            }
            else if (_val.type == Type.Integer) {
                return _val.iVal == 0 ? false : true;
            }
            else if (_val.type == Type.Int64) {
                return _val.iVal64 == 0 ? false : true;
            }
            else if (_val.type == Type.String) {
                bool result;
                // The text must be a recognised boolean word such as "true" or "False"; "1" or any
                // unparsable text yields false.
                if (bool.TryParse((string)obj, out result)) {
                    return result;
                }
                else {
                    return false;
                }
            }

            return false;
        }

        public long ToInt64() {
            if (_val.type == Type.Integer) {
                return _val.iVal;
            }
            else if (_val.type == Type.Double) {
                // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
                return (long)_val.dVal;
            }
            else if (_val.type == Type.Int64) {
                return _val.iVal64;
            }
            else if (_val.type == Type.Bool) {
                return _val.bVal ? 1L : 0L;
            }
            else if (_val.type == Type.String) {
                long result;
                if (long.TryParse((string)obj, out result)) {
                    return result;
                }
                else {
                    return 0;
                }
            }

            return 0;
        }

        public int ToInteger() {
            if (_val.type == Type.Integer) {
                return _val.iVal;
            }
            else if (_val.type == Type.Double) {
                return (int)_val.dVal;
            }
            else if (_val.type == Type.Int64) {
                // Keeps only the low 32 bits, so 4294967297 becomes 1.
                return (int)_val.iVal64;
            }
            else if (_val.type == Type.Bool) {
                return _val.bVal ? 1 : 0;
            }
            else if (_val.type == Type.String) {
                int result;
                // The as cast lets a null string fail parsing and give 0.
                if (int.TryParse(obj as string, out result)) {
                    return result;
                }
                else {
                    return 0;
                }
            }

            return 0;
        }

        public double ToNumber() {
            if (_val.type == Type.Double) {
                return _val.dVal;
            }
            else if (_val.type == Type.Integer) {
                return _val.iVal;
            }
            else if (_val.type == Type.Int64) {
                // Longs beyond 2^53 may lose precision when widened to double.
                return _val.iVal64;
            }
            else if (_val.type == Type.Bool) {
                return _val.bVal ? 1 : 0;
            }
            else if (_val.type == Type.String) {
                double result;
                if (double.TryParse((string)obj, out result)) {
                    return result;
                }
                else {
                    return 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// Numbers are formatted with the current culture, and Nil gives the literal text "null".
        /// </summary>
        public override string ToString() {
            if (_val.type == Type.String) {
                return (string)obj;
            }
            else if (_val.type == Type.Integer) {
                return _val.iVal.ToString();
            }
            else if (_val.type == Type.Int64) {
                return _val.iVal64.ToString();
            }
            else if (_val.type == Type.Double) {
                return _val.dVal.ToString();
            }
            else if (_val.type == Type.Bool) {
                return _val.bVal.ToString();
            }
            else if (_val.type == Type.UserData) {
                // Calls the stored object's own ToString.
                if (obj != null) {
                    return obj.ToString();
                }
            }

            return "null";
        }

        public object ToUserData() {
            if (_val.type == Type.UserData) {
                return obj;
            }
            else {
                return null;
            }
        }

        /// <summary>
        /// The kind and the reference change together, while the numeric payload is left as it was.
        /// </summary>
        public void SetUserData(object val) {
            _val.type = Type.UserData;
            obj = val;
        }

        public void Set(bool val) {
            // The reference is cleared only when the kind changes, since numeric kinds never hold
            // one.
            if (_val.type != Type.Bool) {
                _val.type = Type.Bool;
                obj = null;
            }
            _val.bVal = val;
        }

        public void Set(int val) {
            if (_val.type != Type.Integer) {
                _val.type = Type.Integer;
                obj = null;
            }
            _val.iVal = val;
        }

        public void Set(long val) {
            if (_val.type != Type.Int64) {
                _val.type = Type.Int64;
                obj = null;
            }
            _val.iVal64 = val;
        }

        public void Set(double val) {
            if (_val.type != Type.Double) {
                _val.type = Type.Double;
                obj = null;
            }
            _val.dVal = val;
        }

        public void Set(float val) {
            if (_val.type != Type.Double) {
                _val.type = Type.Double;
                obj = null;
            }
            // The value is stored widened to double, so it reports its kind as Double.
            _val.dVal = (double)val;
        }

        public void Set(string val) {
            _val.type = Type.String;
            // A null string is stored with the String kind, not as Nil.
            obj = val;
        }

        public void Get(out bool val) {
            val = ToBoolean();
        }

        public void Get(out int val) {
            val = ToInteger();
        }

        public void Get(out long val) {
            val = ToInt64();
        }

        public void Get(out double val) {
            val = ToNumber();
        }

        public void Get(out float val) {
            // Narrows the double conversion, so large values may round.
            val = (float)ToNumber();
        }

        public void Get(out string val) {
            // Uses this struct's ToString, so the same conversion rules apply.
            val = ToString();
        }

    }
}
