/*
 * Parses every SQL script under database/ with the T-SQL parser into a table of procedures and
 * their declared parameters, then scans the DAL source files with regular expressions to rebuild
 * each stored procedure call and the parameters bound to it. Matches are processed in file order,
 * so a parameter belongs to whichever procedure its command variable was last given. Parse errors,
 * undefined procedures, undeclared or non-OUTPUT parameters and required parameters never sent all
 * go into one failure list, which a single assertion reports. NotYetCovered exempts whole DAL
 * files or single procedures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

namespace BELTATRO.Tests
{
    /// <summary>
    /// Checks the scripts in database/ against the stored procedure calls of the DALs (006, 007, 008).
    /// </summary>
    public class DatabaseSchemaTests
    {
        /// <summary>
        /// DAL files or procedures that database/ does not cover yet. Each entry names a DAL file
        /// ("XxxDAL.cs") or a procedure ("USP_..."); shrink this list as procedures are added.
        /// </summary>
        private static readonly string[] NotYetCovered =
        {
            // Procedures of covered DALs that no job calls (the README names them).
            "USP_Distribution_DeleteProductProductAttribute", "USP_Distribution_UpdateProductProductAttributeForNewSalesProduction",
            "USP_Distribution_UpdateProductProcessAttributeForNewSalesProduction",
            "USP_Distribution_GetPurchaseReceiptToWoodPattern", "USP_Distribution_GetWoodPatternsByWoodPatternTypeID",
            "USP_Distribution_DeletePickingList", "USP_Distribution_GetInventoriesForIntermediateProduct",
            "USP_Distribution_InsertInventTransLineBySerialForSales", "USP_Distribution_PostInventTransLineForProductionOrder", "USP_Distribution_CreateLot",
            "USP_Production_YK_GetProductManufacturingProcessesByProductID",
            // 008: production DALs that no Distribution job calls.
            "ConformityDAL.cs", "EquipmentDAL.cs", "ManufacturingProcessDAL.cs",
            "ProductionOrderDAL.cs", "ProductionOrderResultDAL.cs",
            "ProductionQualityCheckResultDAL.cs", "QualityCheckListDAL.cs", "QualityCheckPointDAL.cs", "QualityValueDAL.cs",
            "SalesProductionDAL.cs", "WorkerDAL.cs",
        };

        /// <summary>
        /// Parameters are keyed case-insensitively, so a difference in casing between a DAL and a
        /// script is not reported.
        /// </summary>
        private sealed class Procedure
        {
            public readonly Dictionary<string, ProcedureParameter> Parameters = new Dictionary<string, ProcedureParameter>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Walks up from the test output folder until a folder holds BELTATRO.sln, failing the test
        /// with a message if none does.
        /// </summary>
        private static string RepoRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BELTATRO.sln")))
                dir = dir.Parent;
            Assert.True(dir != null, "BELTATRO.sln not found above " + AppDomain.CurrentDomain.BaseDirectory);
            return dir.FullName;
        }

        private static Dictionary<string, Procedure> ParseDatabase(List<string> errors)
        {
            var procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);
            // Ordinal ordering makes the result deterministic: when two scripts define the same
            // procedure, the definition in the later file name wins at the assignment below.
            string[] scripts = Directory.GetFiles(Path.Combine(RepoRoot(), "database"), "*.sql").OrderBy(f => f, StringComparer.Ordinal).ToArray();
            Assert.NotEmpty(scripts);
            foreach (string script in scripts)
            {
                IList<ParseError> parseErrors;
                TSqlFragment fragment;
                using (var reader = new StreamReader(script))
                    fragment = new TSql180Parser(true).Parse(reader, out parseErrors);
                // Parse errors are formatted as file(line,column): message and become test
                // failures like any other mismatch.
                errors.AddRange(parseErrors.Select(e => $"{Path.GetFileName(script)}({e.Line},{e.Column}): {e.Message}"));
                foreach (var batch in ((TSqlScript)fragment).Batches)
                    foreach (var create in batch.Statements.OfType<ProcedureStatementBody>())
                    {
                        var procedure = new Procedure();
                        foreach (ProcedureParameter p in create.Parameters)
                            procedure.Parameters[p.VariableName.Value] = p;
                        // Only the base name is kept, so a schema-qualified and an unqualified
                        // definition of a procedure share one key.
                        procedures[create.ProcedureReference.Name.BaseIdentifier.Value] = procedure;
                    }
            }
            return procedures;
        }

        [Fact]
        public void ScriptsParseAndDefineEveryProcedureAndParameterTheDALsSend()
        {
            var failures = new List<string>();
            Dictionary<string, Procedure> procedures = ParseDatabase(failures);

            // Captures the command variable and the literal procedure name from assignments such
            // as cmd = GetSqlCommand("USP_X", ...).
            var command = new Regex(@"(\w+)\s*=\s*(?:this\.|base\.)?GetSqlCommand\(\s*""(\w+)""");
            // Captures the command variable, the parameter name and the rest of the call up to the
            // semicolon, which is searched for ParameterDirection.Output.
            var parameter = new Regex(@"AddSqlParameter\(\s*(\w+)\s*,\s*""(@\w+)""([^;]*);");
            string root = RepoRoot();
            // Directory.GetFiles without a search option reads only the top folder of each DAL
            // project.
            var dalFiles = new[] { "BELTATRO.DAL.Distribution", "BELTATRO.DAL.Infra", "BELTATRO.DAL.Production" }
                .SelectMany(d => Directory.GetFiles(Path.Combine(root, d), "*.cs"));
            foreach (string file in dalFiles)
            {
                string name = Path.GetFileName(file);
                if (NotYetCovered.Contains(name))
                    continue;
                // Block and line comments are removed first so commented-out calls are not
                // counted; Singleline lets a block comment span lines.
                string text = Regex.Replace(File.ReadAllText(file), @"/\*.*?\*/|//[^\n]*", "", RegexOptions.Singleline);
                // Helper methods that bind parameters to a SqlCommand argument: a call adds them to the caller's command.
                var helpers = new Dictionary<string, List<(string, bool)>>();
                var helperSpans = new List<(int Start, int End)>();
                foreach (Match h in Regex.Matches(text, @"void\s+(\w+)\(\s*SqlCommand\s+(\w+)"))
                {
                    // Brace matching: depth rises at each { and falls at each }, and the loop
                    // stops with end on the closing brace, e.g. body { if (x) { } } reaches depth
                    // 1, 2, 1, 0.
                    int end = text.IndexOf('{', h.Index), depth = 0;
                    do depth += text[end] == '{' ? 1 : text[end] == '}' ? -1 : 0; while (depth > 0 && ++end < text.Length);
                    // Only AddSqlParameter calls on the helper's own SqlCommand parameter are
                    // recorded for that helper, each with its output flag.
                    helpers[h.Groups[1].Value] = parameter.Matches(text.Substring(h.Index, end - h.Index)).Cast<Match>()
                        .Where(p => p.Groups[1].Value == h.Groups[2].Value)
                        .Select(p => (p.Groups[2].Value, p.Groups[3].Value.Contains("ParameterDirection.Output"))).ToList();
                    // Matches inside a helper body are later excluded, so the helper's own calls
                    // are attributed only through its callers.
                    helperSpans.Add((h.Index, end));
                }
                // With no helpers, (?!) never matches; an empty alternation would instead make the
                // pattern match any opening parenthesis.
                var helperCall = new Regex(@"\b(" + string.Join("|", helpers.Keys.DefaultIfEmpty("(?!)")) + @")\(\s*(\w+)\s*,");
                // Each call: the procedure a command variable was last given, and the parameters bound to it until then.
                var calls = new List<(string Proc, List<(string Name, bool Output)> Sent)>();
                var current = new Dictionary<string, List<(string, bool)>>();
                // The three kinds of match are merged and ordered by position, skipping those
                // inside helper bodies.
                foreach (Match m in command.Matches(text).Cast<Match>().Concat(parameter.Matches(text).Cast<Match>()).Concat(helperCall.Matches(text).Cast<Match>())
                    .Where(m => !helperSpans.Any(h => m.Index >= h.Start && m.Index < h.End)).OrderBy(m => m.Index))
                {
                    // A new GetSqlCommand starts a fresh parameter list; reassigning the same
                    // variable later leaves the earlier call with its own parameters.
                    if (m.Value.Contains("GetSqlCommand"))
                    {
                        var sent = new List<(string, bool)>();
                        calls.Add((m.Groups[2].Value, sent));
                        current[m.Groups[1].Value] = sent;
                    }
                    else if (helpers.TryGetValue(m.Groups[1].Value, out var bound))
                    {
                        // A helper called with a variable not yet given a procedure adds nothing.
                        if (current.TryGetValue(m.Groups[2].Value, out var sent))
                            sent.AddRange(bound);
                    }
                    else if (current.TryGetValue(m.Groups[1].Value, out var sent))
                        sent.Add((m.Groups[2].Value, m.Groups[3].Value.Contains("ParameterDirection.Output")));
                }
                // Procedures listed in NotYetCovered are skipped call by call, while listed files
                // were skipped whole above.
                foreach (var call in calls.Where(c => !NotYetCovered.Contains(c.Proc)))
                {
                    if (!procedures.TryGetValue(call.Proc, out Procedure procedure))
                    {
                        failures.Add($"{name}: {call.Proc} is not defined in database/");
                        continue;
                    }
                    // Each sent name must be declared, and a parameter sent as output must be
                    // declared OUTPUT; an input sent to an OUTPUT parameter passes.
                    foreach (var (sentName, output) in call.Sent)
                    {
                        if (!procedure.Parameters.TryGetValue(sentName, out ProcedureParameter declared))
                            failures.Add($"{name}: {call.Proc} does not declare {sentName}");
                        else if (output && declared.Modifier != ParameterModifier.Output)
                            failures.Add($"{name}: {call.Proc} does not declare {sentName} OUTPUT");
                    }
                    // A declared parameter without a default must be sent; one with a default,
                    // even = NULL, may be left out.
                    foreach (var declared in procedure.Parameters.Values.Where(p => p.Value == null))
                        if (!call.Sent.Any(s => string.Equals(s.Name, declared.VariableName.Value, StringComparison.OrdinalIgnoreCase)))
                            failures.Add($"{name}: {call.Proc} needs {declared.VariableName.Value}, which the DAL does not send");
                }
            }

            // Distinct keeps repeated identical failures, such as the same call made twice, from
            // appearing more than once in the message.
            Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures.Distinct()));
        }
    }
}
