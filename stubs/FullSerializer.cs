// Stands in for FullSerializer's fsData: a JSON value (null, bool, integer, double, string, list, dictionary).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace FullSerializer
{
    /// <summary>
    /// Reading it as the wrong kind (AsString of a number, ...) throws InvalidOperationException.
    /// ToString gives compact JSON text.
    /// </summary>
    public sealed class fsData
    {
        /// <summary>
        /// Unlike FullSerializer's fsData, this stub has no IsNull, IsDouble, IsList, IsDictionary,
        /// AsDouble or AsList. A double or list stored here can be written out as text but cannot
        /// be read back as that kind.
        /// </summary>
        readonly object _value;

        /// <summary>The null value.</summary>
        public fsData()
        {
        }

        public fsData(bool boolean)
        {
            _value = boolean;
        }

        public fsData(long i64)
        {
            _value = i64;
        }

        public fsData(double f)
        {
            _value = f;
        }

        public fsData(string str)
        {
            _value = str;
        }

        public fsData(List<fsData> list)
        {
            _value = list;
        }

        public fsData(Dictionary<string, fsData> dict)
        {
            _value = dict;
        }

        public static fsData CreateDictionary()
        {
            return new fsData(new Dictionary<string, fsData>());
        }

        public bool IsBool
        {
            get { return _value is bool; }
        }

        public bool IsInt64
        {
            get { return _value is long; }
        }

        public bool IsString
        {
            get { return _value is string; }
        }

        public bool AsBool
        {
            get { return Cast<bool>(); }
        }

        public long AsInt64
        {
            get { return Cast<long>(); }
        }

        public string AsString
        {
            get { return Cast<string>(); }
        }

        public Dictionary<string, fsData> AsDictionary
        {
            get { return Cast<Dictionary<string, fsData>>(); }
        }

        T Cast<T>()
        {
            if (_value is T value)
            {
                return value;
            }
            throw new InvalidOperationException("Unable to cast <" + this + "> to type " + typeof(T).Name);
        }

        public override string ToString()
        {
            StringBuilder json = new StringBuilder();
            Write(json, this);
            return json.ToString();
        }

        static void Write(StringBuilder json, fsData data)
        {
            object value = data == null ? null : data._value;
            switch (value)
            {
                case null:
                    json.Append("null");
                    break;
                case bool b:
                    json.Append(b ? "true" : "false");
                    break;
                case long l:
                    json.Append(l.ToString(CultureInfo.InvariantCulture));
                    break;
                case double d:
                    // A whole number keeps a ".0", so that it reads back as a double.
                    string number = d.ToString("R", CultureInfo.InvariantCulture);
                    json.Append(number);
                    if (number.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0)
                    {
                        json.Append(".0");
                    }
                    break;
                case string s:
                    WriteString(json, s);
                    break;
                case List<fsData> list:
                    json.Append('[');
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (i > 0)
                        {
                            json.Append(',');
                        }
                        Write(json, list[i]);
                    }
                    json.Append(']');
                    break;
                case Dictionary<string, fsData> dict:
                    json.Append('{');
                    bool first = true;
                    foreach (KeyValuePair<string, fsData> entry in dict)
                    {
                        if (!first)
                        {
                            json.Append(',');
                        }
                        first = false;
                        WriteString(json, entry.Key);
                        json.Append(':');
                        Write(json, entry.Value);
                    }
                    json.Append('}');
                    break;
            }
        }

        static void WriteString(StringBuilder json, string s)
        {
            json.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': json.Append("\\\""); break;
                    case '\\': json.Append("\\\\"); break;
                    case '\n': json.Append("\\n"); break;
                    case '\r': json.Append("\\r"); break;
                    case '\t': json.Append("\\t"); break;
                    case '\b': json.Append("\\b"); break;
                    case '\f': json.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            json.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            json.Append(c);
                        }
                        break;
                }
            }
            json.Append('"');
        }
    }
}
