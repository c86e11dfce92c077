// Part of the stand-in for the factory's Oracle database (PostgreSQL 15 + orafce): turns the Oracle forms that
// the report pages send and PostgreSQL rejects into PostgreSQL with Oracle's result. Outside string literals and
// comments it rewrites only these, and leaves all else as it is:
// a bare column alias that PostgreSQL takes only after AS (day, month, ...); a subquery in FROM without an alias;
// a bare SYSDATE; '' (NULL in Oracle); a mixed-case numeric format model of to_char/to_date ('hh24:Mi:ss');
// START WITH ... CONNECT BY x = PRIOR y with SYS_CONNECT_BY_PATH (a WITH RECURSIVE of the same rows and paths).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace OracleSql
{
    public static class OracleToPostgreSql
    {
        static readonly Regex TokenPattern = new Regex(@"\s+|--[^\n]*|/\*.*?\*/|'(?:[^']|'')*'|""[^""]*""|[A-Za-z_][\w$#]*|\d+(?:\.\d+)?|.",
            RegexOptions.Singleline);

        // PostgreSQL keywords that are no column alias without AS
        static readonly HashSet<string> AsOnlyAliases = new HashSet<string> { "day", "hour", "minute", "month", "second", "year" };

        // words that end a FROM item: a subquery followed by one of them has no alias
        static readonly HashSet<string> ClauseWords = new HashSet<string> { "where", "group", "order", "having", "union", "minus",
            "intersect", "start", "connect", "join", "left", "right", "inner", "full", "cross", "on" };

        static readonly HashSet<string> FormatFunctions = new HashSet<string> { "to_char", "to_date", "to_timestamp" };

        public static string Translate(string sql)
        {
            return ConnectByToRecursive(Tokenize(Rewrite(sql)));
        }

        static List<string> Tokenize(string sql)
        {
            return TokenPattern.Matches(sql).Cast<Match>().Select(m => m.Value).ToList();
        }

        static bool IsBlank(string token)
        {
            return char.IsWhiteSpace(token[0]) || token.StartsWith("--") || token.StartsWith("/*");
        }

        static bool IsWord(string token)
        {
            return char.IsLetter(token[0]) || token[0] == '_';
        }

        static string Lower(string token)
        {
            return token == null ? null : token.ToLowerInvariant();
        }

        /// <summary>The next token that is no space or comment, from index on.</summary>
        static int Next(List<string> tokens, int index)
        {
            while (index < tokens.Count && IsBlank(tokens[index])) index++;
            return index;
        }

        static string At(List<string> tokens, int index)
        {
            return index < tokens.Count ? tokens[index] : null;
        }

        class Level
        {
            public string Function;     // the word before the parenthesis
            public string Clause;       // the last select/from/where/... of this level
            public bool AliasNeeded;    // a subquery in FROM
        }

        static string Rewrite(string sql)
        {
            List<string> tokens = Tokenize(sql);
            var levels = new Stack<Level>();
            levels.Push(new Level());
            string previous = null;
            int aliases = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                string token = tokens[i], word = Lower(token);
                if (IsBlank(token)) continue;
                string next = Lower(At(tokens, Next(tokens, i + 1)));
                Level level = levels.Peek();
                if (token == "(")
                {
                    levels.Push(new Level
                    {
                        Function = previous != null && IsWord(previous) ? Lower(previous) : null,
                        AliasNeeded = next == "select" && (Lower(previous) == "from" || Lower(previous) == "join" || (previous == "," && level.Clause == "from"))
                    });
                }
                else if (token == ")" && levels.Count > 1)
                {
                    if (levels.Pop().AliasNeeded && (next == null || next == ")" || next == "," || ClauseWords.Contains(next)))
                        tokens[i] += " sq" + ++aliases;
                }
                else if (word == "select" || word == "from" || word == "where" || word == "group" || word == "order" || word == "having")
                {
                    level.Clause = word;
                }
                else if (word == "sysdate" && next != "(")
                {
                    tokens[i] = "sysdate()";
                }
                else if (token == "''")
                {
                    tokens[i] = "NULL";
                }
                else if (AsOnlyAliases.Contains(word) && previous == ")")
                {
                    tokens[i] = "AS " + token;
                }
                else if (token.StartsWith("'") && previous == "," && FormatFunctions.Contains(level.Function)
                    && Regex.IsMatch(token, @"^'[yYmMdDhHiIsS0-9 :/.,_-]*'$"))
                {
                    tokens[i] = token.ToUpperInvariant();
                }
                previous = token;
            }
            return string.Concat(tokens);
        }

        /// <summary>
        /// SELECT list FROM source alias START WITH condition CONNECT BY x = PRIOR y [rest], with
        /// SYS_CONNECT_BY_PATH(expression, separator) in the list, as a recursive query of the same rows and paths.
        /// </summary>
        static string ConnectByToRecursive(List<string> tokens)
        {
            int connect = tokens.FindIndex(t => Lower(t) == "connect");
            if (connect < 0) return string.Concat(tokens);
            int[] depth = new int[tokens.Count + 1];
            for (int i = 0; i < tokens.Count; i++)
                depth[i + 1] = depth[i] + (tokens[i] == "(" ? 1 : 0) - (tokens[i] == ")" ? 1 : 0);
            int d = depth[connect];
            // the query block: from the SELECT of this depth before CONNECT to the end of the depth
            int select = connect, end = connect;
            while (!(Lower(tokens[select]) == "select" && depth[select] == d)) select--;
            while (end < tokens.Count && depth[end] >= d && !(tokens[end] == ")" && depth[end] == d)) end++;
            Func<int, string, int> find = (from, word) =>
            {
                for (int i = from; i < end; i++)
                    if (depth[i] == d && Lower(tokens[i]) == word) return i;
                return -1;
            };
            Func<int, int, string> text = (from, to) => string.Concat(tokens.Skip(from).Take(to - from));
            int from_ = find(select, "from"), start = find(select, "start"), prior = find(connect, "prior");
            int rest = end;
            foreach (int clause in new[] { find(prior, "group"), find(prior, "order") })
                if (clause >= 0) rest = Math.Min(rest, clause);
            // source and its alias: the last word before START
            int alias = start - 1;
            while (IsBlank(tokens[alias])) alias--;
            string source = text(from_ + 1, alias), aliasName = tokens[alias];
            string condition = text(Next(tokens, start + 1) + 1, connect);
            string child = text(Next(tokens, connect + 1) + 1, tokens.LastIndexOf("=", prior)).Trim();
            string parent = text(prior + 1, rest).Trim();
            Func<string, string, string> column = (name, table) => table + "." + name.Substring(name.LastIndexOf('.') + 1);
            // SYS_CONNECT_BY_PATH(expression, separator) in the select list
            string list = text(select + 1, from_);
            Match path = Regex.Match(list, @"SYS_CONNECT_BY_PATH\s*\((.*?),\s*('(?:[^']|'')*')\s*\)", RegexOptions.IgnoreCase);
            string expression = path.Groups[1].Value, separator = path.Groups[2].Value;
            list = list.Replace(path.Value, aliasName + ".path__");
            string recursive = "(WITH RECURSIVE cb__ AS (SELECT " + aliasName + ".*, CAST(" + separator + " || " + expression + " AS text) path__ FROM "
                + source + " " + aliasName + " WHERE " + condition
                + " UNION ALL SELECT " + aliasName + ".*, cb__.path__ || " + separator + " || " + expression + " FROM " + source + " " + aliasName
                + " JOIN cb__ ON " + column(child, aliasName) + " = " + column(parent, "cb__") + ") SELECT * FROM cb__) " + aliasName + " ";
            return text(0, select + 1) + list + "FROM " + recursive + text(rest, tokens.Count);
        }
    }
}
