// Stand-in for SQL Server: turns the T-SQL idioms the application's statements use into SQLite's
// dialect and splits batches into statements and procedure calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>
    ///     T-SQL to SQLite: WITH (NOLOCK) dropped, GetDate() as local time text, Isnull as ifnull,
    ///     + next to a string literal as ||, a batch split at its semicolons, and
    ///     "Exec proc args" / "proc args" read as procedure calls. [Brackets] SQLite takes as they are.
    /// </summary>
    internal static class TSql
    {
        /// <summary> Text form of date-times in the file; GetDate() gives the same form. </summary>
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        private static readonly Regex m_rxNoLock = new Regex(@"\bWITH\s*\(\s*NOLOCK\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex m_rxGetDate = new Regex(@"\bGETDATE\s*\(\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex m_rxIsNull = new Regex(@"\bISNULL\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex m_rxCall = new Regex(@"^\s*(?:(EXEC|EXECUTE)\s+)?\[?(\w+)\]?(?:\s+(.*))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        ///     Splits a batch at the semicolons (or the given separator) that stand outside
        ///     literals and names.
        /// </summary>
        internal static List<string> Split(string p_vsBatch, char p_vcSeparator = ';')
        {
            List<string> l_lstStatements = new List<string>();
            StringBuilder l_sbCurrent = new StringBuilder();
            char l_cQuote = '\0';
            foreach (char l_cChar in p_vsBatch)
            {
                if (l_cQuote != '\0')
                {
                    if (l_cChar == l_cQuote)
                    {
                        l_cQuote = '\0';
                    }
                }
                else if (l_cChar == '\'' || l_cChar == '"')
                {
                    l_cQuote = l_cChar;
                }
                else if (l_cChar == '[')
                {
                    l_cQuote = ']';
                }
                else if (l_cChar == p_vcSeparator)
                {
                    AddStatement(l_lstStatements, l_sbCurrent);
                    continue;
                }
                l_sbCurrent.Append(l_cChar);
            }
            AddStatement(l_lstStatements, l_sbCurrent);
            return l_lstStatements;
        }

        private static void AddStatement(List<string> p_vlstStatements, StringBuilder p_vsbCurrent)
        {
            if (p_vsbCurrent.ToString().Trim() != "")
            {
                p_vlstStatements.Add(p_vsbCurrent.ToString().Trim());
            }
            p_vsbCurrent.Length = 0;
        }

        /// <summary>
        ///     Translates one statement; string literals are left as they are.
        /// </summary>
        internal static string Translate(string p_vsStatement)
        {
            StringBuilder l_sbOut = new StringBuilder();
            int l_iPos = 0;
            while (l_iPos < p_vsStatement.Length)
            {
                int l_iQuote = p_vsStatement.IndexOf('\'', l_iPos);
                string l_sCode = l_iQuote < 0 ? p_vsStatement.Substring(l_iPos) : p_vsStatement.Substring(l_iPos, l_iQuote - l_iPos);
                l_sCode = m_rxNoLock.Replace(l_sCode, "");
                l_sCode = m_rxGetDate.Replace(l_sCode, "strftime('%Y-%m-%d %H:%M:%f','now','localtime')");
                l_sCode = m_rxIsNull.Replace(l_sCode, "ifnull(");
                l_sbOut.Append(JoinStrings(l_sCode, l_sbOut, l_iQuote >= 0));
                if (l_iQuote < 0)
                {
                    break;
                }
                int l_iEnd = l_iQuote + 1;
                while (l_iEnd < p_vsStatement.Length)
                {
                    if (p_vsStatement[l_iEnd] == '\'' && l_iEnd + 1 < p_vsStatement.Length && p_vsStatement[l_iEnd + 1] == '\'')
                    {
                        l_iEnd += 2;
                    }
                    else if (p_vsStatement[l_iEnd] == '\'')
                    {
                        break;
                    }
                    else
                    {
                        l_iEnd++;
                    }
                }
                l_iEnd = Math.Min(l_iEnd, p_vsStatement.Length - 1);
                l_sbOut.Append(p_vsStatement, l_iQuote, l_iEnd - l_iQuote + 1);
                l_iPos = l_iEnd + 1;
            }
            return l_sbOut.ToString();
        }

        /// <summary>
        ///     Turns each + of a code piece that has a string literal on either side into ||.
        /// </summary>
        private static string JoinStrings(string p_vsCode, StringBuilder p_vsbBefore, bool p_vbLiteralFollows)
        {
            bool l_bLiteralBefore = p_vsbBefore.Length > 0 && p_vsbBefore[p_vsbBefore.Length - 1] == '\'';
            StringBuilder l_sbCode = new StringBuilder(p_vsCode);
            for (int l_iCntr = 0; l_iCntr < l_sbCode.Length; l_iCntr++)
            {
                if (l_sbCode[l_iCntr] != '+')
                {
                    continue;
                }
                string l_sLeft = l_sbCode.ToString(0, l_iCntr);
                string l_sRight = l_sbCode.ToString(l_iCntr + 1, l_sbCode.Length - l_iCntr - 1);
                if ((l_sLeft.Trim() == "" && l_bLiteralBefore) || (l_sRight.Trim() == "" && p_vbLiteralFollows))
                {
                    l_sbCode.Remove(l_iCntr, 1).Insert(l_iCntr, "||");
                    l_iCntr++;
                }
            }
            return l_sbCode.ToString();
        }

        /// <summary>
        ///     Reads a statement as a procedure call: "Exec name args", or "name args" for a known
        ///     procedure. Returns false for any other statement.
        /// </summary>
        internal static bool TryReadCall(string p_vsStatement, out string p_sName, out List<string> p_lstArgs)
        {
            p_sName = null;
            p_lstArgs = new List<string>();
            Match l_objMatch = m_rxCall.Match(p_vsStatement);
            if (!l_objMatch.Success || (!l_objMatch.Groups[1].Success && !StoredProcedures.Exists(l_objMatch.Groups[2].Value)))
            {
                return false;
            }
            p_sName = l_objMatch.Groups[2].Value;
            string l_sArgs = l_objMatch.Groups[3].Success ? l_objMatch.Groups[3].Value : "";
            foreach (string l_sArg in Split(l_sArgs, ','))
            {
                p_lstArgs.Add(l_sArg);
            }
            return true;
        }

        /// <summary>
        ///     The value of a call argument: 'text', N'text', NULL or a number.
        /// </summary>
        internal static object ReadLiteral(string p_vsArg)
        {
            string l_sArg = p_vsArg.Trim();
            if (l_sArg.StartsWith("N'", StringComparison.OrdinalIgnoreCase))
            {
                l_sArg = l_sArg.Substring(1);
            }
            if (l_sArg.Length >= 2 && l_sArg.StartsWith("'") && l_sArg.EndsWith("'"))
            {
                return l_sArg.Substring(1, l_sArg.Length - 2).Replace("''", "'");
            }
            if (l_sArg.Equals("NULL", StringComparison.OrdinalIgnoreCase))
            {
                return DBNull.Value;
            }
            long l_lValue;
            if (long.TryParse(l_sArg, NumberStyles.Integer, CultureInfo.InvariantCulture, out l_lValue))
            {
                return l_lValue;
            }
            decimal l_dValue;
            if (decimal.TryParse(l_sArg, NumberStyles.Number, CultureInfo.InvariantCulture, out l_dValue))
            {
                return l_dValue;
            }
            throw new FormatException("Incorrect syntax near '" + l_sArg + "'.");
        }
    }
}
