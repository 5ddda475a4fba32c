// Stand-in for the SQL dialect of the Microsoft Jet 4.0 engine behind System.Data.OleDb: the Jet
// SQL the program sends is rewritten into SQLite SQL, and the Jet functions it calls are supplied
// as SQLite functions.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Rewrites Jet SQL into SQLite SQL: parameters by position, TOP n, @@IDENTITY, the
    /// [SELECT ...]. derived table, UPDATE over a join, "+" on text, and Jet DDL.
    /// </summary>
    internal static class JetSql
    {
        private sealed class Tok
        {
            // w word, q quoted or qualified name, s string, n number, p parameter, i @@IDENTITY, o operator.
            public readonly char Kind;
            public string Text;
            public readonly bool Space;

            public Tok(char kind, string text, bool space = true)
            {
                Kind = kind;
                Text = text;
                Space = space;
            }
        }

        private sealed class Piece
        {
            public string Text;
            public bool Space;
            public int Type; // 0 operand, 1 arithmetic operator, 2 anything else
            public bool Name;
        }

        private static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "AS", "ON", "JOIN", "INNER", "LEFT", "RIGHT", "OUTER",
            "CROSS", "GROUP", "BY", "ORDER", "HAVING", "IN", "IS", "LIKE", "BETWEEN", "CASE", "WHEN", "THEN", "ELSE",
            "END", "SET", "VALUES", "INTO", "UPDATE", "DELETE", "INSERT", "DISTINCT", "TOP", "UNION", "ALL", "ASC",
            "DESC", "EXISTS", "LIMIT", "ESCAPE", "COLLATE", "DEFAULT", "PRIMARY", "KEY", "REFERENCES", "CONSTRAINT",
            "UNIQUE", "CHECK", "FOREIGN", "CREATE", "ALTER", "DROP", "TABLE", "INDEX", "ADD", "COLUMN"
        };

        private static readonly string[] ArithmeticOperators = { "+", "-", "*", "/", "%", "||" };

        // Jet DDL type names and the declared SQLite types they become: COUNTER is an AutoNumber,
        // TEXT and DECIMAL keep their size, a Memo is TEXT.
        private static readonly Dictionary<string, string> JetTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "COUNTER", "COUNTER" }, { "AUTOINCREMENT", "COUNTER" }, { "LONG", "INTEGER" }, { "INT", "INTEGER" }, { "INTEGER", "INTEGER" },
            { "TEXT", "TEXT" }, { "STRING", "TEXT" }, { "NVARCHAR", "TEXT" }, { "MEMO", "TEXT" }, { "BIT", "BIT" },
            { "DATE", "DATETIME" }, { "DATETIME", "DATETIME" }, { "CURRENCY", "CURRENCY" }, { "DECIMAL", "DECIMAL" },
            { "DOUBLE", "DOUBLE" }, { "OLEOBJECT", "OLEOBJECT" }
        };

        private static readonly object Registration = new object();

        private static bool registered;

        /// <summary>
        /// Makes the Jet functions the program's SQL calls known to every SQLite connection opened after.
        /// </summary>
        internal static void RegisterFunctions()
        {
            lock (Registration)
            {
                if (registered)
                {
                    return;
                }
                SqliteFunction.RegisterFunction(typeof(JetIsNumeric));
                SqliteFunction.RegisterFunction(typeof(JetVal));
                SqliteFunction.RegisterFunction(typeof(JetLen));
                SqliteFunction.RegisterFunction(typeof(JetAdd));
                registered = true;
            }
        }

        /// <summary>
        /// Translates one Jet statement. Jet binds parameters by position: each distinct @name, in
        /// the order it first appears, takes the next value, so they become @p0, @p1, ...
        /// </summary>
        internal static string Translate(string sql, SqliteConnection connection, out int parameterCount)
        {
            List<Tok> t = Lex(sql, true);
            while (t.Count > 0 && t[t.Count - 1].Text == ";")
            {
                t.RemoveAt(t.Count - 1);
            }
            parameterCount = NumberParameters(t);
            if (t.Count < 2)
            {
                return Emit(t, 0, t.Count);
            }
            if (Is(t[0], "CREATE") || Is(t[0], "ALTER") || Is(t[0], "DROP"))
            {
                return Ddl(t, connection);
            }
            RewriteTop(t);
            if (Is(t[0], "UPDATE"))
            {
                RewriteUpdate(t);
            }
            return Emit(t, 0, t.Count);
        }

        private static List<Tok> Lex(string s, bool jet)
        {
            List<Tok> list = new List<Tok>();
            bool space = false;
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    space = true;
                    i++;
                    continue;
                }
                if (c == '\'')
                {
                    i = Skip(s, i, c);
                    list.Add(new Tok('s', s.Substring(start, i - start), space));
                }
                else if (c == '[' && jet && IsDerivedTable(s, i))
                {
                    // Jet's derived table [SELECT ...]. AS alias becomes (SELECT ...) AS alias.
                    int close = s.IndexOf(']', i);
                    list.Add(new Tok('o', "(", space));
                    list.AddRange(Lex(s.Substring(i + 1, close - i - 1), true));
                    list.Add(new Tok('o', ")", false));
                    i = close + 2;
                }
                else if (c == '[' || c == '"' || char.IsLetter(c) || c == '_')
                {
                    StringBuilder name = new StringBuilder();
                    bool plain = true;
                    while (true)
                    {
                        int partStart = i;
                        if (s[i] == '[' || s[i] == '"')
                        {
                            i = Skip(s, i, s[i] == '[' ? ']' : s[i]);
                            plain = false;
                        }
                        else if (s[i] == '*')
                        {
                            i++;
                        }
                        else
                        {
                            while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '$'))
                            {
                                i++;
                            }
                        }
                        string part = s.Substring(partStart, i - partStart);
                        // After a dot every part is a name, even a word SQLite reserves (TypeIndicator.Index).
                        name.Append(jet && !plain && char.IsLetter(part[0]) ? "[" + part + "]" : part);
                        if (i + 1 < s.Length && s[i] == '.' && (s[i + 1] == '[' || s[i + 1] == '"' || s[i + 1] == '*' || s[i + 1] == '_' || char.IsLetter(s[i + 1])))
                        {
                            name.Append('.');
                            i++;
                            plain = false;
                        }
                        else
                        {
                            break;
                        }
                    }
                    list.Add(new Tok(plain ? 'w' : 'q', name.ToString(), space));
                }
                else if (char.IsDigit(c) || c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1]))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.'))
                    {
                        i++;
                    }
                    if (i + 1 < s.Length && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                    {
                        i += 2;
                        while (i < s.Length && char.IsDigit(s[i]))
                        {
                            i++;
                        }
                    }
                    list.Add(new Tok('n', s.Substring(start, i - start), space));
                }
                else if (c == '@' || c == '?')
                {
                    i++;
                    while (c == '@' && i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@'))
                    {
                        i++;
                    }
                    string text = s.Substring(start, i - start);
                    list.Add(new Tok(text.StartsWith("@@") ? 'i' : 'p', text, space));
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                    int length = two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "==" || two == "||" ? 2 : 1;
                    // Jet joins texts with & and writes date literals as #...#, but here both
                    // signs pass on as plain operators, and SQLite reads & as a bitwise AND.
                    list.Add(new Tok('o', s.Substring(i, length), space));
                    i += length;
                }
                space = false;
            }
            return list;
        }

        private static int Skip(string s, int i, char close)
        {
            for (i++; i < s.Length; i++)
            {
                if (s[i] != close)
                {
                    continue;
                }
                if (close != ']' && i + 1 < s.Length && s[i + 1] == close)
                {
                    i++;
                    continue;
                }
                return i + 1;
            }
            return i;
        }

        private static bool IsDerivedTable(string s, int i)
        {
            int close = s.IndexOf(']', i);
            if (close < 0 || close + 1 >= s.Length || s[close + 1] != '.')
            {
                return false;
            }
            string body = s.Substring(i + 1, close - i - 1).TrimStart();
            return body.Length > 6 && body.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase) && char.IsWhiteSpace(body[6]);
        }

        private static int NumberParameters(List<Tok> t)
        {
            List<string> names = new List<string>();
            foreach (Tok k in t.Where(k => k.Kind == 'p'))
            {
                int n = k.Text == "?" ? -1 : names.FindIndex(x => string.Equals(x, k.Text, StringComparison.OrdinalIgnoreCase));
                if (n < 0)
                {
                    n = names.Count;
                    names.Add(k.Text);
                }
                k.Text = "@p" + n;
            }
            return names.Count;
        }

        private static bool Is(Tok k, string word)
        {
            return k.Kind == 'w' && string.Equals(k.Text, word, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsOp(Tok k, string op)
        {
            return k.Kind == 'o' && k.Text == op;
        }

        private static string Unquote(string name)
        {
            return name.Trim('[', ']', '"');
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static int Close(List<Tok> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (IsOp(t[i], "("))
                {
                    depth++;
                }
                else if (IsOp(t[i], ")") && --depth == 0)
                {
                    return i;
                }
            }
            return t.Count;
        }

        private static int Find(List<Tok> t, int start, int end, string word)
        {
            int depth = 0;
            for (int i = start; i < end; i++)
            {
                if (IsOp(t[i], "("))
                {
                    depth++;
                }
                else if (IsOp(t[i], ")"))
                {
                    depth--;
                }
                else if (depth == 0 && Is(t[i], word))
                {
                    return i;
                }
            }
            return -1;
        }

        private static List<List<Tok>> Split(List<Tok> t, int start, int end)
        {
            List<List<Tok>> items = new List<List<Tok>> { new List<Tok>() };
            for (int i = start; i < end; i++)
            {
                if (IsOp(t[i], ","))
                {
                    items.Add(new List<Tok>());
                    continue;
                }
                int last = IsOp(t[i], "(") ? Math.Min(Close(t, i), end - 1) : i;
                items[items.Count - 1].AddRange(t.GetRange(i, last - i + 1));
                i = last;
            }
            return items;
        }

        private static string Text(List<Tok> t)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Tok k in t)
            {
                sb.Append(k.Space && sb.Length > 0 ? " " : "").Append(k.Text);
            }
            return sb.ToString();
        }

        /// <summary>
        /// SELECT [DISTINCT] TOP n ... becomes SELECT ... LIMIT n at the end of the same query.
        /// </summary>
        private static void RewriteTop(List<Tok> t)
        {
            // Jet's TOP n also returns every row tied with the nth one under ORDER BY, and it
            // accepts TOP n PERCENT. The LIMIT n written here stops at exactly n rows, and a
            // PERCENT after the number gets no special handling.
            for (int i = 1; i + 1 < t.Count; i++)
            {
                if (!Is(t[i], "TOP") || t[i + 1].Kind != 'n' || !(Is(t[i - 1], "SELECT") || Is(t[i - 1], "DISTINCT")))
                {
                    continue;
                }
                string count = t[i + 1].Text;
                t.RemoveRange(i, 2);
                int end = i;
                for (int depth = 0; end < t.Count; end++)
                {
                    if (IsOp(t[end], "("))
                    {
                        depth++;
                    }
                    else if (IsOp(t[end], ")") && depth-- == 0)
                    {
                        break;
                    }
                }
                t.Insert(end, new Tok('w', "LIMIT"));
                t.Insert(end + 1, new Tok('n', count));
            }
        }

        /// <summary>
        /// The column assigned in SET loses its table prefix, and Jet's UPDATE over a join
        /// (UPDATE a INNER JOIN b ON ... SET a.c = ... WHERE ...) becomes SQLite's
        /// UPDATE a AS jet_target SET c = ... FROM (SELECT rowid AS jet_rowid, * FROM a) AS a INNER JOIN b ON ...
        /// WHERE jet_target.rowid = a.jet_rowid AND (...).
        /// </summary>
        private static void RewriteUpdate(List<Tok> t)
        {
            int set = Find(t, 1, t.Count, "SET");
            if (set < 0)
            {
                return;
            }
            int where = Find(t, set, t.Count, "WHERE");
            if (where < 0)
            {
                where = t.Count;
            }
            string target = null;
            for (int i = set + 1, depth = 0; i < where; i++)
            {
                depth += IsOp(t[i], "(") ? 1 : IsOp(t[i], ")") ? -1 : 0;
                int dot = t[i].Text.LastIndexOf('.');
                if (depth == 0 && t[i].Kind == 'q' && dot > 0 && (i == set + 1 || IsOp(t[i - 1], ",")))
                {
                    target = target ?? t[i].Text.Substring(0, dot);
                    t[i].Text = t[i].Text.Substring(dot + 1);
                }
            }
            if (target == null || !t.GetRange(1, set - 1).Any(k => Is(k, "JOIN")))
            {
                return;
            }
            // The target's row is matched through its rowid, which a table inside a parenthesised
            // join does not show; the target is read through a subquery that names it jet_rowid.
            int at = -1;
            for (int i = 1; i < set && at < 0; i++)
            {
                bool tablePosition = i == 1 || IsOp(t[i - 1], "(") || Is(t[i - 1], "JOIN");
                at = tablePosition && t[i].Kind != 'o' && Unquote(t[i].Text).Equals(Unquote(target), StringComparison.OrdinalIgnoreCase) ? i : -1;
            }
            if (at < 0)
            {
                return;
            }
            string table = t[at].Text;
            List<Tok> update = new List<Tok> { new Tok('w', "UPDATE"), new Tok('q', table), new Tok('w', "AS"), new Tok('w', "jet_target") };
            update.AddRange(t.GetRange(set, where - set));
            update.Add(new Tok('w', "FROM"));
            update.AddRange(t.GetRange(1, at - 1));
            update.AddRange(Lex("(SELECT rowid AS jet_rowid, * FROM " + table + ")", true));
            update.Add(new Tok('w', "AS"));
            update.Add(new Tok('q', table));
            update.AddRange(t.GetRange(at + 1, set - at - 1));
            update.Add(new Tok('w', "WHERE"));
            update.Add(new Tok('q', "jet_target.rowid"));
            update.Add(new Tok('o', "="));
            update.Add(new Tok('q', target + ".jet_rowid"));
            if (where < t.Count)
            {
                update.Add(new Tok('w', "AND"));
                update.Add(new Tok('o', "("));
                update.AddRange(t.GetRange(where + 1, t.Count - where - 1));
                update.Add(new Tok('o', ")"));
            }
            t.Clear();
            t.AddRange(update);
        }

        /// <summary>
        /// Writes the tokens out. Jet's "+" joins two texts and adds numbers, so each binary "+"
        /// becomes JET_ADD(left, right) over the operands of the same additive expression.
        /// </summary>
        private static string Emit(List<Tok> t, int start, int end)
        {
            List<Piece> pieces = new List<Piece>();
            for (int i = start; i < end; i++)
            {
                Tok k = t[i];
                Piece last = pieces.Count > 0 ? pieces[pieces.Count - 1] : null;
                if (IsOp(k, "("))
                {
                    int close = Close(t, i);
                    string group = "(" + Emit(t, i + 1, Math.Min(close, end)) + ")";
                    i = close;
                    if (last != null && last.Name)
                    {
                        // A function call is one operand.
                        last.Text += group;
                        last.Name = false;
                        continue;
                    }
                    pieces.Add(new Piece { Text = group, Space = k.Space, Type = 0 });
                    continue;
                }
                int type = 0;
                if (k.Kind == 'o')
                {
                    type = !ArithmeticOperators.Contains(k.Text) ? 2 : k.Text == "*" && (last == null || last.Type != 0) ? 0 : 1;
                }
                else if (k.Kind == 'w' && Keywords.Contains(k.Text))
                {
                    type = 2;
                }
                pieces.Add(new Piece
                {
                    Text = k.Kind == 'i' ? "last_insert_rowid()" : k.Text,
                    Space = k.Space,
                    Type = type,
                    Name = type == 0 && (k.Kind == 'w' || k.Kind == 'q')
                });
            }

            StringBuilder sb = new StringBuilder();
            for (int r = 0; r < pieces.Count;)
            {
                int j = r;
                for (bool wantOperand = true; j < pieces.Count && pieces[j].Type != 2; j++)
                {
                    bool operand = pieces[j].Type == 0;
                    if (operand != wantOperand && !(wantOperand && (pieces[j].Text == "+" || pieces[j].Text == "-")))
                    {
                        break;
                    }
                    wantOperand = !operand;
                }
                if (j == r)
                {
                    j = r + 1;
                }
                sb.Append(pieces[r].Space && sb.Length > 0 ? " " : "").Append(Additive(pieces, r, j));
                r = j;
            }
            return sb.ToString();
        }

        private static string Additive(List<Piece> pieces, int start, int end)
        {
            string result = null;
            string op = null;
            StringBuilder term = new StringBuilder();
            for (int k = start; k <= end; k++)
            {
                bool split = k == end || pieces[k].Type == 1 && (pieces[k].Text == "+" || pieces[k].Text == "-") && k > start && pieces[k - 1].Type == 0;
                if (!split)
                {
                    term.Append(pieces[k].Space && term.Length > 0 ? " " : "").Append(pieces[k].Text);
                    continue;
                }
                result = result == null ? term.ToString() : op == "+" ? "JET_ADD(" + result + ", " + term + ")" : result + " - " + term;
                op = k < end ? pieces[k].Text : null;
                term.Clear();
            }
            return result;
        }

        private static string Ddl(List<Tok> t, SqliteConnection connection)
        {
            // Jet index names belong to their table, while SQLite's span the whole database, so
            // here the ON table part is left out and the name alone picks the index.
            if (Is(t[0], "DROP") && Is(t[1], "INDEX"))
            {
                // Jet names the table as well: DROP INDEX x ON t.
                return "DROP INDEX " + t[2].Text;
            }
            if (Is(t[0], "CREATE") && Find(t, 1, t.Count, "INDEX") > 0)
            {
                int with = Find(t, 1, t.Count, "WITH");
                if (with > 0)
                {
                    // WITH PRIMARY makes the index unique.
                    t.RemoveRange(with, t.Count - with);
                    // Jet's WITH options are PRIMARY, DISALLOW NULL and IGNORE NULL, and of these
                    // only PRIMARY makes the index unique and the table's primary key. Here any of
                    // them becomes UNIQUE, and no primary key is made.
                    t.Insert(1, new Tok('w', "UNIQUE"));
                }
                return Emit(t, 0, t.Count);
            }
            if (Is(t[0], "CREATE") && Is(t[1], "TABLE") && t.Count > 3)
            {
                return "CREATE TABLE " + t[2].Text + " (" + string.Join(", ", Split(t, 4, Close(t, 3)).Select(d => Column(d, false))) + ")";
            }
            if (Is(t[0], "ALTER") && Is(t[1], "TABLE") && t.Count > 4)
            {
                return Alter(t, connection);
            }
            return Emit(t, 0, t.Count);
        }

        private static bool IsConstraint(Tok k)
        {
            return Is(k, "CONSTRAINT") || Is(k, "PRIMARY") || Is(k, "FOREIGN");
        }

        private static int TypeEnd(List<Tok> d)
        {
            return d.Count > 2 && IsOp(d[2], "(") ? Math.Min(Close(d, 2) + 1, d.Count) : Math.Min(2, d.Count);
        }

        /// <summary>
        /// A Jet column definition with SQLite type names: COUNTER/AUTOINCREMENT, LONG, TEXT(n),
        /// STRING(n), MEMO, YESNO/BIT, DATE, CURRENCY, DOUBLE, OLEOBJECT. Text columns compare
        /// without regard to case, as Jet's do.
        /// </summary>
        private static string Column(List<Tok> d, bool adding)
        {
            if (d.Count < 2 || IsConstraint(d[0]))
            {
                return Text(d);
            }
            int typeEnd = TypeEnd(d);
            string size = typeEnd > 2 ? Text(d.GetRange(2, typeEnd - 2)) : "";
            List<Tok> tail = d.GetRange(typeEnd, d.Count - typeEnd);
            int with = tail.FindIndex(k => Is(k, "WITH"));
            if (with >= 0)
            {
                // WITH COMPRESSION
                tail.RemoveRange(with, Math.Min(2, tail.Count - with));
            }
            if (tail.Count > 0 && Is(tail[tail.Count - 1], "DEFAULT"))
            {
                tail.RemoveAt(tail.Count - 1);
            }
            int notNull = tail.FindIndex(k => Is(k, "NOT"));
            if (adding && notNull >= 0 && !tail.Any(k => Is(k, "DEFAULT")))
            {
                // Jet adds a NOT NULL column to a filled table and leaves the old rows empty;
                // SQLite refuses that, so the column is added without the rule.
                tail.RemoveRange(notNull, Math.Min(2, tail.Count - notNull));
            }
            string type;
            if (!JetTypes.TryGetValue(d[1].Text, out type))
            {
                type = d[1].Text + size;
            }
            else if (type == "COUNTER")
            {
                int key = tail.FindIndex(k => Is(k, "PRIMARY"));
                // Jet numbers an AutoNumber column whether or not it is the primary key. Here only
                // a COUNTER followed by PRIMARY KEY is numbered, and any other COUNTER becomes a
                // plain INTEGER.
                type = key < 0 ? "INTEGER" : "INTEGER PRIMARY KEY AUTOINCREMENT";
                if (key >= 0)
                {
                    tail.RemoveRange(key, Math.Min(2, tail.Count - key));
                }
            }
            else if (type == "TEXT" || type == "DECIMAL")
            {
                // SQLite keeps the declared size only as text. Unlike Jet, it does not reject a
                // text longer than TEXT(n), does not hold DECIMAL(p,s) or CURRENCY values to fixed
                // decimals, and lets a column take values of another type that Jet would refuse.
                type += size;
            }
            bool text = type.StartsWith("TEXT");
            if (text && !tail.Any(k => Is(k, "COLLATE")))
            {
                // SQLite's NOCASE folds only the ASCII letters A to Z, whereas Jet compares every
                // letter, accented ones included, without regard to case.
                tail.Add(new Tok('w', "COLLATE"));
                tail.Add(new Tok('w', "NOCASE"));
            }
            string rest = Emit(tail, 0, tail.Count);
            return d[0].Text + " " + type + (rest.Length > 0 ? " " + rest : "");
        }

        private static string Alter(List<Tok> t, SqliteConnection connection)
        {
            string table = t[2].Text;
            string verb = t[3].Text.ToUpperInvariant();
            int at = Is(t[4], "COLUMN") ? 5 : 4;
            List<Tok> rest = t.GetRange(at, t.Count - at);
            if (verb == "ADD")
            {
                List<List<Tok>> defs = Split(rest, 0, rest.Count);
                if (defs.Any(d => d.Any(k => IsConstraint(k))))
                {
                    // Keys and constraints can only come with a new table; new columns go before
                    // the table's constraints, new constraints after them.
                    return Rebuild(connection, table, items =>
                    {
                        int constraints = items.FindIndex(i => IsConstraint(Lex(i, false)[0]));
                        items.InsertRange(constraints < 0 ? items.Count : constraints, defs.Where(d => !IsConstraint(d[0])).Select(d => Column(d, false)));
                        items.AddRange(defs.Where(d => IsConstraint(d[0])).Select(Text));
                    });
                }
                return string.Join(";\n", defs.Select(d => "ALTER TABLE " + table + " ADD COLUMN " + Column(d, true)));
            }
            if (verb == "DROP" && Is(rest[0], "CONSTRAINT") && rest.Count > 1)
            {
                string name = Unquote(rest[1].Text);
                return Rebuild(connection, table, items => items.RemoveAll(i =>
                {
                    List<Tok> d = Lex(i, false);
                    return Is(d[0], "CONSTRAINT") && Unquote(d[1].Text).Equals(name, StringComparison.OrdinalIgnoreCase);
                }));
            }
            if (verb == "DROP")
            {
                return "ALTER TABLE " + table + " DROP COLUMN " + rest[0].Text;
            }
            if (verb == "ALTER")
            {
                string column = Unquote(rest[0].Text);
                return Rebuild(connection, table, items =>
                {
                    int index = items.FindIndex(i => Unquote(Lex(i, false)[0].Text).Equals(column, StringComparison.OrdinalIgnoreCase));
                    items[index] = AlterColumn(Lex(items[index], false), rest);
                });
            }
            return Emit(t, 0, t.Count);
        }

        /// <summary>
        /// ALTER COLUMN c SET DEFAULT v, or ALTER COLUMN c newtype: the new type keeps the
        /// column's other rules unless the statement gives its own.
        /// </summary>
        private static string AlterColumn(List<Tok> old, List<Tok> change)
        {
            int typeEnd = TypeEnd(old);
            List<Tok> rules = old.GetRange(typeEnd, old.Count - typeEnd);
            if (change.Count > 1 && Is(change[1], "SET"))
            {
                int at = rules.FindIndex(k => Is(k, "DEFAULT"));
                if (at >= 0)
                {
                    rules.RemoveRange(at, Math.Min(2, rules.Count - at));
                }
                rules.AddRange(change.GetRange(2, change.Count - 2));
                return Text(old.GetRange(0, typeEnd)) + " " + Emit(rules, 0, rules.Count);
            }
            if (TypeEnd(change) == change.Count)
            {
                int collate = rules.FindIndex(k => Is(k, "COLLATE"));
                if (collate >= 0)
                {
                    rules.RemoveRange(collate, Math.Min(2, rules.Count - collate));
                }
                change = change.Concat(rules).ToList();
            }
            return Column(change, false);
        }

        /// <summary>
        /// SQLite changes a column or a constraint only by building the table anew: the new
        /// definition, the rows copied over, the old table dropped, its indexes made again.
        /// </summary>
        private static string Rebuild(SqliteConnection connection, string table, Action<List<string>> change)
        {
            string name = Unquote(table);
            List<string> columns = new List<string>();
            List<string> indexes = new List<string>();
            string sql;
            using (SqliteCommand command = new SqliteCommand("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @n COLLATE NOCASE", connection))
            {
                command.Parameters.Add(new SqliteParameter("@n", name));
                sql = (string)command.ExecuteScalar();
                if (sql == null)
                {
                    throw new InvalidOperationException("Table '" + name + "' does not exist.");
                }
                command.CommandText = "SELECT sql FROM sqlite_master WHERE type = 'index' AND tbl_name = @n COLLATE NOCASE AND sql IS NOT NULL";
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        indexes.Add(reader.GetString(0));
                    }
                }
                command.CommandText = "PRAGMA table_info(" + Quote(name) + ")";
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columns.Add(reader.GetString(1));
                    }
                }
            }
            List<Tok> t = Lex(sql, false);
            int open = t.FindIndex(k => IsOp(k, "("));
            List<string> items = Split(t, open + 1, Close(t, open)).Select(Text).ToList();
            change(items);
            string kept = string.Join(", ", items.Select(i => Unquote(Lex(i, false)[0].Text))
                                                 .Where(c => columns.Contains(c, StringComparer.OrdinalIgnoreCase)).Select(Quote));
            string rebuilt = Quote(name + "_jet_rebuild");
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE TABLE ").Append(rebuilt).Append(" (").Append(string.Join(", ", items)).Append(");\n");
            sb.Append("INSERT INTO ").Append(rebuilt).Append(" (").Append(kept).Append(") SELECT ").Append(kept).Append(" FROM ").Append(Quote(name)).Append(";\n");
            sb.Append("DROP TABLE ").Append(Quote(name)).Append(";\n");
            sb.Append("ALTER TABLE ").Append(rebuilt).Append(" RENAME TO ").Append(Quote(name)).Append(";\n");
            foreach (string index in indexes)
            {
                sb.Append(index).Append(";\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Jet's IsNumeric: true for a number or a text that reads as one.
        /// </summary>
        [SqliteFunction(Name = "ISNUMERIC", Arguments = 1, FuncType = FunctionType.Scalar)]
        internal sealed class JetIsNumeric : SqliteFunction
        {
            /// <summary>
            /// Returns 1 or 0.
            /// </summary>
            public override object Invoke(object[] args)
            {
                double number;
                return args[0] is long || args[0] is double || args[0] is string s && s.Trim().Length > 0
                       && double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out number) ? 1L : 0L;
            }
        }

        /// <summary>
        /// Jet's Val: the number at the start of a text, spaces ignored, 0 when there is none.
        /// </summary>
        [SqliteFunction(Name = "VAL", Arguments = 1, FuncType = FunctionType.Scalar)]
        internal sealed class JetVal : SqliteFunction
        {
            /// <summary>
            /// Returns the number as a Double.
            /// </summary>
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull || args[0] == null)
                {
                    return DBNull.Value;
                }
                string s = new string(Convert.ToString(args[0], CultureInfo.InvariantCulture).Where(c => !char.IsWhiteSpace(c)).ToArray());
                int i = s.Length > 0 && (s[0] == '-' || s[0] == '+') ? 1 : 0;
                while (i < s.Length && char.IsDigit(s[i]))
                {
                    i++;
                }
                // The Val of VBA behind Jet also reads an exponent and the &H and &O prefixes.
                // This one stops at the first character that is not a leading sign, a digit or the
                // single decimal point, so "1.5E3" gives 1.5 rather than 1500.
                if (i < s.Length && s[i] == '.')
                {
                    for (i++; i < s.Length && char.IsDigit(s[i]); i++)
                    {
                    }
                }
                double value;
                return double.TryParse(s.Substring(0, i), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0.0;
            }
        }

        /// <summary>
        /// Jet's Len: the length of the value as text.
        /// </summary>
        [SqliteFunction(Name = "LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
        internal sealed class JetLen : SqliteFunction
        {
            /// <summary>
            /// Returns the length, or NULL for NULL.
            /// </summary>
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull || args[0] == null)
                {
                    return DBNull.Value;
                }
                byte[] bytes = args[0] as byte[];
                return (long)(bytes != null ? bytes.Length : Convert.ToString(args[0], CultureInfo.InvariantCulture).Length);
            }
        }

        /// <summary>
        /// Jet's "+": two texts are joined, numbers (or a number and a numeric text) are added,
        /// NULL on either side gives NULL.
        /// </summary>
        [SqliteFunction(Name = "JET_ADD", Arguments = 2, FuncType = FunctionType.Scalar)]
        internal sealed class JetAdd : SqliteFunction
        {
            /// <summary>
            /// Returns the sum or the joined text.
            /// </summary>
            public override object Invoke(object[] args)
            {
                object x = args[0], y = args[1];
                if (x == null || y == null || x is DBNull || y is DBNull)
                {
                    return DBNull.Value;
                }
                if (x is long && y is long)
                {
                    return (long)x + (long)y;
                }
                double a, b;
                if (!(x is string && y is string) && Number(x, out a) && Number(y, out b))
                {
                    return a + b;
                }
                // In Jet, a number plus a text that does not read as a number is a type-mismatch
                // error. Here the two are joined as text, so 1 + 'abc' gives '1abc'.
                return Convert.ToString(x, CultureInfo.InvariantCulture) + Convert.ToString(y, CultureInfo.InvariantCulture);
            }

            private static bool Number(object value, out double number)
            {
                number = 0;
                if (value is long || value is double)
                {
                    number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    return true;
                }
                return double.TryParse(value as string, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            }
        }
    }
}
