/*
 * Prefixes the names in SQL "create table", "create view" and "create function" statements with
 * the dbo owner, unless the name already starts with dbo. or [dbo]. (ignoring case). SetOwner
 * makes one regex pass per element type, and each pass works on the output of the previous one.
 * Each regex is built on first use and kept in a shared lookup. RunTests sends fixed inputs
 * through SetOwner, counts matches and mismatches in TestsPassed and TestsFailed, and logs every
 * mismatch.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ValteMex.Logging;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	internal static class SqlParser
	{
		static readonly Log log = new Log();
		/// <summary>
		/// RunTests resets these and Test increments them, so they hold the result of the latest
		/// run.
		/// </summary>
		internal static int TestsPassed, TestsFailed;
		/// <summary>
		/// Keyed by element type and filled lazily by SetOwnerForSqlElement, so each pattern is
		/// built only once.
		/// </summary>
		static Dictionary<string, Regex> regexLookup = new Dictionary<string, Regex>();

		internal static void RunTests()
		{
			TestsPassed = TestsFailed = 0;

			// Normal tests
			Test("create table t1(abc int)", "create table dbo.t1(abc int)");
			Test("create table dbo.t1(abc int)", "create table dbo.t1(abc int)");
			Test("declare @id int create table \nt1(abc int)", "declare @id int create table \ndbo.t1(abc int)");
			Test("declare @id int create table dbo.t1(abc int)", "declare @id int create table dbo.t1(abc int)");

			Test("create table [t1](abc int)", "create table dbo.[t1](abc int)");
			Test("create table [dbo].[t1](abc int)", "create table [dbo].[t1](abc int)");

			Test("create view v1 as select 1", "create view dbo.v1 as select 1");
			Test("create view dbo.v1 as select 1", "create view dbo.v1 as select 1");
			Test("declare @id int create view\n v1 as select 1", "declare @id int create view\n dbo.v1 as select 1");
			Test("declare @id int create view dbo.v1 as select 1", "declare @id int create view dbo.v1 as select 1");

			Test("create function f1 return int", "create function dbo.f1 return int");
			Test("create function dbo.f1 return int", "create function dbo.f1 return int");
			Test("declare @id int create function\n f1 return int", "declare @id int create function\n dbo.f1 return int");
			Test("declare @id int create function dbo.f1 return int", "declare @id int create function dbo.f1 return int");
		}

		static void Test(string inputSql, string expectedSql)
		{
			string actualSql = SetOwner(inputSql);
			if (actualSql != expectedSql)
			{
				TestsFailed++;
				log.DebugFormat("SQL did not match:");
				log.DebugFormat("  Expected: {0}", expectedSql);
				log.DebugFormat("  Actual:   {0}", actualSql);
			}
			else
				TestsPassed++;
		}

		internal static string SetOwner(string sql)
		{
			string tableMatched = SetOwnerForSqlElement("table", sql);
			string viewMatched = SetOwnerForSqlElement("view", tableMatched);
			string functionMatched = SetOwnerForSqlElement("function", viewMatched);

			return functionMatched;
		}

		private static string SetOwnerForSqlElement(string elementType, string sql)
		{
			if (!regexLookup.ContainsKey(elementType))
			{
				regexLookup[elementType] = MakeRegEx(elementType);
			}
			// Group 1 is "create <type>" plus any whitespace, and group 2 is the name token (word
			// characters, dots and brackets). For "create table [t1](abc int)" group 2 is "[t1]",
			// so the result is "create table dbo.[t1](abc int)". "[dbo].[t1]" is returned
			// unchanged.
			sql = regexLookup[elementType].Replace(sql, match =>
				match.Groups[2].Value.StartsWith("dbo.", StringComparison.InvariantCultureIgnoreCase) ||
				match.Groups[2].Value.StartsWith("[dbo].", StringComparison.InvariantCultureIgnoreCase)
					? match.ToString()
					: match.Result("$1dbo.$2"));
			return sql;
		}

		private static Regex MakeRegEx(string sqlElement)
		{
			// Not using Name to keep ungrouped $1, $2 working
			return new Regex(string.Format("(create {0}\\s*)([\\w\\.\\[\\]]+)", sqlElement),
							 RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
		}
	}
}
