// A stand-in for SQL Server's T-SQL dialect: rewrites the T-SQL constructs the BLL sends into what MariaDB
// (sql_mode=MSSQL) runs with the same meaning. Only the constructs the code sends are handled.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class TSql
    {
        const RegexOptions I = RegexOptions.IgnoreCase;
        // a masked string literal, a parameter, or cast(...) : the operands of + string concatenation
        const string Operand = @"(?:'\u0001\d+'|(?<!@)@\w+|\bcast\s*\([^()]*(?:\([^()]*\)[^()]*)*\))";
        static readonly Regex Concat = new Regex(Operand + @"(?:\s*\+\s*" + Operand + ")+", I);
        static readonly Regex Top = new Regex(@"\bselect\s+top\s+(\d+)\s+", I);

        public static string Rewrite(string sql)
        {
            // string literals are masked so that nothing inside them is rewritten
            List<string> literals = new List<string>();
            string s = Regex.Replace(sql, "'(?:[^']|'')*'", m => { literals.Add(m.Value); return "'\u0001" + (literals.Count - 1) + "'"; });
            s = string.Join(";", s.Split(';').Select(Statement));
            return Regex.Replace(s, @"'\u0001(\d+)'", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        static string Statement(string s)
        {
            s = Regex.Replace(s, @"(?<![@\w])limit\b", "`limit`", I);                  // reserved column name
            s = Regex.Replace(s, @"\bdbo\.", "", I);
            s = Regex.Replace(s, @"^(\s*delete\s+)(?!from\b)", "$1from ", I);
            s = Regex.Replace(s, @"\bisnull\s*\(", "ifnull(", I);
            s = Regex.Replace(s, @"\bgetdate\s*\(\s*\)", "now()", I);
            s = Regex.Replace(s, @"\blen\s*\(", "char_length(", I);
            s = Calls(s, "datediff", DateDiff);
            s = Calls(s, "convert", Convert);
            s = Concat.Replace(s, m => m.Value.Contains("'")
                ? "concat(" + string.Join(",", Regex.Split(m.Value, @"\s*\+\s*(?![^()]*\))")) + ")" : m.Value);
            s = IfNotExists(s);
            for (Match m = Top.Match(s); m.Success; m = Top.Match(s))
            {
                string n = m.Groups[1].Value;
                int open = m.Index - 1;
                while (open >= 0 && char.IsWhiteSpace(s[open])) open--;
                if (open >= 0 && s[open] == '(')
                {
                    // (select top n ...) -> (select * from (select ... limit n) t), also allowed inside IN
                    int close = Close(s, open);
                    string inner = "select " + s.Substring(m.Index + m.Length, close - m.Index - m.Length);
                    s = s.Substring(0, open) + "(select * from (" + inner + " limit " + n + ") t_top" + open + ")" + s.Substring(close + 1);
                }
                else
                {
                    s = s.Substring(0, m.Index) + "select " + s.Substring(m.Index + m.Length).TrimEnd() + " limit " + n + " ";
                }
            }
            return s;
        }

        // datediff(day, a, b) -> datediff(b, a)
        static string DateDiff(List<string> a)
        {
            string unit = a[0].Trim().ToLowerInvariant();
            return a.Count == 3 && (unit == "day" || unit == "dd" || unit == "d") ? "datediff(" + a[2] + "," + a[1] + ")" : null;
        }

        // convert(type, x[, style]) -> cast(x as type) or the style's date format cut to the type's length
        static string Convert(List<string> a)
        {
            Match t = Regex.Match(a[0].Trim(), @"^(n?var)?char\s*\(\s*(\d+)\s*\)$", I);
            if (a.Count == 3 && t.Success)
            {
                int style = int.Parse(a[2].Trim());
                string format = style == 24 || style == 108 ? "%H:%i:%s" : style == 120 ? "%Y-%m-%d %H:%i:%s" : null;
                if (format != null) return "left(date_format(" + a[1] + ",'" + format + "')," + t.Groups[2].Value + ")";
            }
            if (a.Count == 2)
                return "cast(" + a[1] + " as " + (t.Success ? "char(" + t.Groups[2].Value + ")" : a[0].Trim()) + ")";
            return null;
        }

        // Rewrites each call name(args) whose rewriter returns non-null, innermost calls included.
        static string Calls(string s, string name, System.Func<List<string>, string> rewrite)
        {
            Regex call = new Regex(@"\b" + name + @"\s*\(", I);
            int from = 0;
            for (Match m = call.Match(s, from); m.Success; m = call.Match(s, from))
            {
                int open = m.Index + m.Length - 1, close = Close(s, open);
                List<string> args = Args(s.Substring(open + 1, close - open - 1));
                for (int i = 0; i < args.Count; i++) args[i] = Calls(args[i], name, rewrite);
                string r = rewrite(args);
                if (r == null) { from = open + 1; continue; }
                s = s.Substring(0, m.Index) + r + s.Substring(close + 1);
                from = m.Index + r.Length;
            }
            return s;
        }

        // if not exists(q) insert into t(cols) values (vals) -> insert into t(cols) select vals from dual where not exists(q)
        static string IfNotExists(string s)
        {
            Match m = Regex.Match(s, @"^\s*if\s+not\s+exists\s*\(", I);
            if (!m.Success) return s;
            int close = Close(s, m.Length - 1);
            Match ins = Regex.Match(s.Substring(close + 1), @"^\s*(insert\s+into\s+[^(]+\([^)]*\))\s*values\s*\((.*)\)\s*$", I | RegexOptions.Singleline);
            if (!ins.Success) return s;
            return ins.Groups[1].Value + " select " + ins.Groups[2].Value + " from dual where not exists" + s.Substring(m.Length - 1, close - m.Length + 2);
        }

        static int Close(string s, int open)
        {
            int depth = 0;
            for (int i = open; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')' && --depth == 0) return i;
            }
            return s.Length - 1;
        }

        static List<string> Args(string s)
        {
            List<string> args = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
                else if (s[i] == ',' && depth == 0) { args.Add(s.Substring(start, i - start)); start = i + 1; }
            }
            args.Add(s.Substring(start));
            return args;
        }
    }
}
