/*
 * Checks the automatic project processing helpers against a throwaway folder tree. GetListOfFiles
 * and GetDescriptionOfProjectNames see only project files exactly one folder below the given root,
 * and a missing root yields an empty list. AppendLogInfoToOutput adds one line per call to
 * output.txt, and ClearOutputFileWithResults removes that file.
 */
using System;
using System.IO;
using Priteza.MiroTo.Diagnostics;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The automatic project processing of the diagnostics: the projects it finds, one folder down, and
    /// the numbered list and the log it writes.
    /// </summary>
    public class AutoProjectProcessingTests
    {
        [Fact]
        public void ProjectsOneFolderDownAreListedAndLogged()
        {
            string folder = Path.Combine(Path.GetTempPath(), "AutoProjectProcessing-" + Guid.NewGuid().ToString("N"));
            try
            {
                // Top.vpr sits at the root and Deep.vpr two levels down, so Kitchen.vpr is the
                // only project one folder down; Notes.txt checks that the pattern filters by
                // extension.
                Directory.CreateDirectory(Path.Combine(folder, "Kitchen", "Old"));
                File.WriteAllText(Path.Combine(folder, "Top.vpr"), "");
                File.WriteAllText(Path.Combine(folder, "Kitchen", "Kitchen.vpr"), "");
                File.WriteAllText(Path.Combine(folder, "Kitchen", "Notes.txt"), "");
                File.WriteAllText(Path.Combine(folder, "Kitchen", "Old", "Deep.vpr"), "");

                // Neither the folder's own files nor those further down count.
                Assert.Equal(new[] { Path.Combine(folder, "Kitchen", "Kitchen.vpr") }, AutoProjectProcessing.GetListOfFiles(folder, "*.vpr"));
                // The description numbers projects from PR0 and ends each entry with a newline.
                Assert.Equal("PR0: " + Path.Combine(folder, "Kitchen", "Kitchen.vpr") + Environment.NewLine, AutoProjectProcessing.GetDescriptionOfProjectNames(folder));
                Assert.Empty(AutoProjectProcessing.GetListOfFiles(Path.Combine(folder, "Missing"), "*.vpr"));

                string output = Path.Combine(folder, "Results");
                // The test never creates the Results folder, so the first append has to make it.
                AutoProjectProcessing.AppendLogInfoToOutput(output, "first");
                AutoProjectProcessing.AppendLogInfoToOutput(output, "second");
                Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(Path.Combine(output, "output.txt")));
                AutoProjectProcessing.ClearOutputFileWithResults(output);
                Assert.False(File.Exists(Path.Combine(output, "output.txt")));
            }
            finally
            {
                // The recursive delete runs in finally, so the tree goes even when an assertion
                // failed first.
                Directory.Delete(folder, true);
            }
        }
    }
}
