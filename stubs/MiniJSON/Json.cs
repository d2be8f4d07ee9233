// Stand-in for MiniJSON's Json class: reads JSON text into objects as Dictionary<string, object>,
// arrays as List<object>, integers as long, other numbers as double, true/false as bool and null as null,
// and writes such objects back as JSON text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>Parses JSON text; null when the text is null or not valid JSON.</summary>
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            Parser parser = new Parser(json);
            try
            {
                object value = parser.ParseValue(0);
                parser.SkipWhitespace();
                return parser.AtEnd ? value : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>Writes a value as JSON text.</summary>
        public static string Serialize(object obj)
        {
            StringBuilder builder = new StringBuilder();
            Writer.WriteValue(builder, obj);
            return builder.ToString();
        }

        private sealed class Parser
        {
            private const int MaxDepth = 512;

            private readonly string json;
            private int position;

            public Parser(string json)
            {
                this.json = json;
            }

            public bool AtEnd
            {
                get { return position >= json.Length; }
            }

            public void SkipWhitespace()
            {
                while (position < json.Length)
                {
                    char c = json[position];
                    if (c != ' ' && c != '\t' && c != '\n' && c != '\r')
                    {
                        break;
                    }
                    position++;
                }
            }

            public object ParseValue(int depth)
            {
                if (depth > MaxDepth)
                {
                    throw new FormatException("nested too deeply");
                }
                SkipWhitespace();
                if (AtEnd)
                {
                    throw new FormatException("value expected");
                }
                char c = json[position];
                switch (c)
                {
                    case '{':
                        return ParseObject(depth);
                    case '[':
                        return ParseArray(depth);
                    case '"':
                        return ParseString();
                    case 't':
                        ExpectWord("true");
                        return true;
                    case 'f':
                        ExpectWord("false");
                        return false;
                    case 'n':
                        ExpectWord("null");
                        return null;
                    default:
                        if (c == '-' || (c >= '0' && c <= '9'))
                        {
                            return ParseNumber();
                        }
                        throw new FormatException("unexpected character");
                }
            }

            private Dictionary<string, object> ParseObject(int depth)
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                position++; // '{'
                SkipWhitespace();
                if (Peek() == '}')
                {
                    position++;
                    return result;
                }
                while (true)
                {
                    SkipWhitespace();
                    if (Peek() != '"')
                    {
                        throw new FormatException("member name expected");
                    }
                    string key = ParseString();
                    SkipWhitespace();
                    Expect(':');
                    result[key] = ParseValue(depth + 1);
                    SkipWhitespace();
                    char c = Next();
                    if (c == '}')
                    {
                        return result;
                    }
                    if (c != ',')
                    {
                        throw new FormatException("',' or '}' expected");
                    }
                }
            }

            private List<object> ParseArray(int depth)
            {
                List<object> result = new List<object>();
                position++; // '['
                SkipWhitespace();
                if (Peek() == ']')
                {
                    position++;
                    return result;
                }
                while (true)
                {
                    result.Add(ParseValue(depth + 1));
                    SkipWhitespace();
                    char c = Next();
                    if (c == ']')
                    {
                        return result;
                    }
                    if (c != ',')
                    {
                        throw new FormatException("',' or ']' expected");
                    }
                }
            }

            private string ParseString()
            {
                position++; // opening quote
                StringBuilder builder = new StringBuilder();
                while (true)
                {
                    char c = Next();
                    if (c == '"')
                    {
                        return builder.ToString();
                    }
                    if (c < ' ')
                    {
                        throw new FormatException("control character in string");
                    }
                    if (c != '\\')
                    {
                        builder.Append(c);
                        continue;
                    }
                    char escape = Next();
                    switch (escape)
                    {
                        case '"': builder.Append('"'); break;
                        case '\\': builder.Append('\\'); break;
                        case '/': builder.Append('/'); break;
                        case 'b': builder.Append('\b'); break;
                        case 'f': builder.Append('\f'); break;
                        case 'n': builder.Append('\n'); break;
                        case 'r': builder.Append('\r'); break;
                        case 't': builder.Append('\t'); break;
                        case 'u': builder.Append(ParseHexChar()); break;
                        default: throw new FormatException("unknown escape");
                    }
                }
            }

            private char ParseHexChar()
            {
                if (position + 4 > json.Length)
                {
                    throw new FormatException("short \\u escape");
                }
                int code = 0;
                for (int i = 0; i < 4; i++)
                {
                    char c = json[position++];
                    int digit;
                    if (c >= '0' && c <= '9')
                    {
                        digit = c - '0';
                    }
                    else if (c >= 'a' && c <= 'f')
                    {
                        digit = c - 'a' + 10;
                    }
                    else if (c >= 'A' && c <= 'F')
                    {
                        digit = c - 'A' + 10;
                    }
                    else
                    {
                        throw new FormatException("bad \\u escape");
                    }
                    code = code * 16 + digit;
                }
                return (char)code;
            }

            private object ParseNumber()
            {
                int start = position;
                bool isInteger = true;
                if (Peek() == '-')
                {
                    position++;
                }
                if (Peek() == '0')
                {
                    position++;
                }
                else if (IsDigit(Peek()))
                {
                    SkipDigits();
                }
                else
                {
                    throw new FormatException("digit expected");
                }
                if (Peek() == '.')
                {
                    isInteger = false;
                    position++;
                    if (!IsDigit(Peek()))
                    {
                        throw new FormatException("digit expected after '.'");
                    }
                    SkipDigits();
                }
                if (Peek() == 'e' || Peek() == 'E')
                {
                    isInteger = false;
                    position++;
                    if (Peek() == '+' || Peek() == '-')
                    {
                        position++;
                    }
                    if (!IsDigit(Peek()))
                    {
                        throw new FormatException("digit expected in exponent");
                    }
                    SkipDigits();
                }
                string text = json.Substring(start, position - start);
                long integer;
                if (isInteger && long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out integer))
                {
                    return integer;
                }
                return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
            }

            private void SkipDigits()
            {
                while (IsDigit(Peek()))
                {
                    position++;
                }
            }

            private static bool IsDigit(char c)
            {
                return c >= '0' && c <= '9';
            }

            private void ExpectWord(string word)
            {
                if (string.CompareOrdinal(json, position, word, 0, word.Length) != 0)
                {
                    throw new FormatException(word + " expected");
                }
                position += word.Length;
            }

            private void Expect(char expected)
            {
                if (Next() != expected)
                {
                    throw new FormatException("'" + expected + "' expected");
                }
            }

            private char Peek()
            {
                return position < json.Length ? json[position] : '\0';
            }

            private char Next()
            {
                if (position >= json.Length)
                {
                    throw new FormatException("unexpected end");
                }
                return json[position++];
            }
        }

        private static class Writer
        {
            public static void WriteValue(StringBuilder builder, object value)
            {
                if (value == null)
                {
                    builder.Append("null");
                }
                else if (value is string)
                {
                    WriteString(builder, (string)value);
                }
                else if (value is bool)
                {
                    builder.Append((bool)value ? "true" : "false");
                }
                else if (value is IDictionary)
                {
                    WriteObject(builder, (IDictionary)value);
                }
                else if (value is IList)
                {
                    WriteArray(builder, (IList)value);
                }
                else if (value is char)
                {
                    WriteString(builder, value.ToString());
                }
                else if (value is float)
                {
                    WriteFloat(builder, (float)value);
                }
                else if (value is double)
                {
                    WriteDouble(builder, (double)value);
                }
                else if (value is sbyte || value is byte || value is short || value is ushort || value is int
                    || value is uint || value is long || value is ulong || value is decimal)
                {
                    builder.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
                }
                else
                {
                    WriteString(builder, value.ToString());
                }
            }

            private static void WriteObject(StringBuilder builder, IDictionary dictionary)
            {
                builder.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in dictionary)
                {
                    if (!first)
                    {
                        builder.Append(',');
                    }
                    first = false;
                    WriteString(builder, entry.Key.ToString());
                    builder.Append(':');
                    WriteValue(builder, entry.Value);
                }
                builder.Append('}');
            }

            private static void WriteArray(StringBuilder builder, IList list)
            {
                builder.Append('[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        builder.Append(',');
                    }
                    WriteValue(builder, list[i]);
                }
                builder.Append(']');
            }

            // JSON has no NaN or infinity; they are written as null.
            private static void WriteFloat(StringBuilder builder, float value)
            {
                if (float.IsNaN(value) || float.IsInfinity(value))
                {
                    builder.Append("null");
                    return;
                }
                builder.Append(value.ToString("R", CultureInfo.InvariantCulture));
            }

            private static void WriteDouble(StringBuilder builder, double value)
            {
                if (double.IsNaN(value) || double.IsInfinity(value))
                {
                    builder.Append("null");
                    return;
                }
                builder.Append(value.ToString("R", CultureInfo.InvariantCulture));
            }

            private static void WriteString(StringBuilder builder, string text)
            {
                builder.Append('"');
                foreach (char c in text)
                {
                    switch (c)
                    {
                        case '"': builder.Append("\\\""); break;
                        case '\\': builder.Append("\\\\"); break;
                        case '\b': builder.Append("\\b"); break;
                        case '\f': builder.Append("\\f"); break;
                        case '\n': builder.Append("\\n"); break;
                        case '\r': builder.Append("\\r"); break;
                        case '\t': builder.Append("\\t"); break;
                        default:
                            if (c < ' ')
                            {
                                builder.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                builder.Append(c);
                            }
                            break;
                    }
                }
                builder.Append('"');
            }
        }
    }
}
