/*
 * Save tests capture in each mode with two sensors, then answer the save dialogs with fresh
 * temporary paths taken from a queue. Each written file is parsed line by line: a data row holds
 * its number, then sensor 1's block, then sensor 2's. Each entry is compared with the stored
 * frames within a small relative tolerance. Modes 4 and 6 write a second file of further frame
 * entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        // The entries of a stored frame that each sensor's block of a row holds, in column order.
        private static readonly int[] Ten = Enumerable.Range(0, 10).ToArray();
        /// <summary>
        /// Stored frames keep the matrix row by row, so this order reads it down its columns. For
        /// example, entry 3 is row 1, column 0.
        /// </summary>
        private static readonly int[] Matrix = { 0, 3, 6, 1, 4, 7, 2, 5, 8 };
        private static readonly int[] Quaternion = { 0, 1, 2, 3 };

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        [InlineData(6)]
        public void SaveWritesTheCapturedFramesOfBothSensors(int mode)
        {
            // The entry lists are indexed by mode − 1: two modes of ten values each, two of
            // matrices and two of quaternions.
            int[][] columns = { Ten, Ten, Matrix, Matrix, Quaternion, Quaternion };
            // The second file holds entries 9 to 18 of the 19-value frames of mode 4, or entries 4
            // to 13 of the 14-value frames of mode 6.
            int[] physical = mode == 4 ? Enumerable.Range(9, 10).ToArray() : mode == 6 ? Enumerable.Range(4, 10).ToArray() : null;
            // Fresh names in the temp folder itself: Mono's file dialog remembers its last folder and
            // hangs on the next run if that folder is gone.
            string name = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid().ToString("N"));
            string[] files = { name + "-1.txt", name + "-2.txt" };
            var paths = new Queue<string>(files);
            try
            {
                using (var ui = new Ui())
                {
                    ui.Connect(2);
                    ui.Capture(mode, 700);
                    ui.Messages.Clear();
                    // Each save dialog takes the next path, so the queue shows how many dialogs
                    // appeared.
                    ui.OnDialog = f => Ui.ChooseFile(f, paths.Dequeue());
                    ui.Click("button_Save");

                    // One dialog and one "Saved" per file.
                    Assert.Equal(Enumerable.Repeat("Save Ok: Saved", physical == null ? 1 : 2), ui.Messages);
                    // With a single file, the second path is left unused in the queue.
                    Assert.Equal(physical == null ? 1 : 0, paths.Count);
                    ArrayList frames1 = ui.Get<ArrayList>("MyFrame"), frames2 = ui.Get<ArrayList>("MyFrame2");
                    Check(files[0], frames1, frames2, columns[mode - 1]);
                    if (physical != null)
                    {
                        Check(files[1], frames1, frames2, physical);
                    }
                    Assert.Equal(physical != null, File.Exists(files[1]));
                }
            }
            finally
            {
                // Runs even when an assertion fails; deleting a missing file does not throw.
                Array.ForEach(files, File.Delete);
            }
        }

        private static void Check(string path, ArrayList frames1, ArrayList frames2, int[] entries)
        {
            string[] lines = File.ReadAllLines(path);
            // Only data rows start with a digit; header lines such as "Frames:" are skipped.
            string[][] rows = lines.Where(l => l.Length > 0 && char.IsDigit(l[0])).Select(l => l.Split('\t')).ToArray();
            // The file holds every frame but the last, as its "Frames:" line says.
            Assert.Contains("Frames:\t\t\t" + rows.Length, lines);
            // The last captured frame is not written.
            Assert.Equal(frames1.Count - 1, rows.Length);
            Assert.True(rows.Length > 10);
            for (int i = 0; i < rows.Length; i++)
            {
                Assert.Equal((i + 1).ToString(), rows[i][0]);
                // Non-empty cells are the row number plus one block per sensor; in mode 5 that is
                // 1 + 2 × 4 = 9.
                Assert.Equal(1 + 2 * entries.Length, rows[i].Count(cell => cell.Length > 0));
                Array[] frames = { (Array)frames1[i], (Array)frames2[i] };
                for (int s = 0; s < 2; s++)
                {
                    for (int c = 0; c < entries.Length; c++)
                    {
                        double expected = Convert.ToDouble(frames[s].GetValue(entries[c]));
                        // Sensor s's entry c sits after the number and s earlier blocks. For
                        // example, with the 9-entry matrix, sensor 2's first entry is column 10.
                        double written = double.Parse(rows[i][1 + s * entries.Length + c], CultureInfo.InvariantCulture);
                        // The tolerance is 2e-6 relative to the value's size, and absolute for
                        // values below 1, which allows for the rounding of the written text.
                        Assert.True(Math.Abs(expected - written) <= 2e-6 * Math.Max(1, Math.Abs(expected)),
                            path + " row " + (i + 1) + " sensor " + (s + 1) + " entry " + entries[c] + ": " + written + " for " + expected);
                    }
                }
            }
        }
    }
}
