/*
 * Checks the axis tree shown after a two-sensor capture. Each node's check box is clicked as a
 * mouse would click it, and the names of the hidden curves are compared with those that should be
 * hidden after each click. Ticks are tried per axis, per group (instrument, or the sensor itself
 * in quaternion mode) and per sensor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZedGraph;

namespace Tests
{
    public class TreeTests
    {
        /// <summary>
        /// After a capture with two sensors, clicking a check box in the axis tree hides or shows
        /// exactly the curves under it, and a parent follows its children.
        /// </summary>
        [Theory]
        [InlineData(2, "Acc Gyr Mag", "X Y Z")]
        [InlineData(5, "Cua", "W X Y Z")]
        public void TickingAxesAndSensorsHidesAndShowsTheirCurves(int mode, string kinds, string axes)
        {
            using (var ui = new Ui())
            {
                ui.Connect(2);
                ui.Capture(mode);
                TreeView tree = ui.Get<TreeView>("arbolEjes");
                // Builds a curve's field name. For example, sensor 2, "Acc", "X" gives
                // "MyLineCurveAccX2", while sensor 1 adds no suffix.
                Func<int, string, string, string> curve = (s, k, a) => "MyLineCurve" + k + a + (s == 1 ? "" : "2");
                var all = new List<string>();
                foreach (int s in new[] { 1, 2 })
                    foreach (string k in kinds.Split(' '))
                        all.AddRange(axes.Split(' ').Select(a => curve(s, k, a)));
                // Lists the invisible curves in the fixed order of all, so a comparison also
                // checks which curves are hidden.
                Func<string> hidden = () => string.Join(" ", all.Where(c => !ui.Get<LineItem>(c).IsVisible));

                foreach (int s in new[] { 1, 2 })
                {
                    TreeNode sensor = tree.Nodes["TechIMU" + s];
                    string[] k = kinds.Split(' ');
                    for (int g = 0; g < k.Length; g++)
                    {
                        // Below mode 5 the axes sit in a group per instrument; from mode 5 under the sensor.
                        TreeNode group = mode < 5 ? sensor.Nodes[g] : sensor;
                        string[] a = axes.Split(' ');
                        for (int i = 0; i < a.Length; i++)
                        {
                            // One click on an axis hides exactly its own curve, and a second click
                            // shows it again.
                            ClickCheckBox(tree, group.Nodes[i]);
                            Assert.Equal(curve(s, k[g], a[i]), hidden());
                            ClickCheckBox(tree, group.Nodes[i]);
                            Assert.Equal("", hidden());
                        }
                        // The group stays ticked until its last child is unticked.
                        for (int i = 0; i < a.Length; i++)
                        {
                            Assert.True(group.Checked);
                            ClickCheckBox(tree, group.Nodes[i]);
                        }
                        Assert.False(group.Checked);
                        Assert.Equal(string.Join(" ", a.Select(x => curve(s, k[g], x))), hidden());
                        for (int i = 0; i < a.Length; i++)
                        {
                            ClickCheckBox(tree, group.Nodes[i]);
                        }
                        Assert.True(group.Checked);
                        Assert.Equal("", hidden());
                    }

                    // Unticking a sensor hides only its own curves, which are told apart by the
                    // "2" suffix that only sensor 2's names end with.
                    ClickCheckBox(tree, sensor);
                    Assert.Equal(string.Join(" ", all.Where(c => c.EndsWith("2") == (s == 2))), hidden());
                    Assert.All(Descendants(sensor), n => Assert.False(n.Checked));
                    ClickCheckBox(tree, sensor);
                    Assert.Equal("", hidden());
                    Assert.All(Descendants(sensor), n => Assert.True(n.Checked));
                }
            }
        }

        private static IEnumerable<TreeNode> Descendants(TreeNode node)
        {
            // Depth first, each node before its children.
            return node.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Descendants(n)));
        }

        /// <summary>
        /// Clicks a node's check box as the mouse does: the button goes down and up on the box
        /// (where Mono's TreeView draws it), so AfterCheck comes ByMouse and Click follows.
        /// </summary>
        private static void ClickCheckBox(TreeView tree, TreeNode node)
        {
            node.EnsureVisible();
            // CheckBoxLeft is a non-public TreeView method giving the box's left edge for a node;
            // 5 pixels further lands inside the box.
            int x = (int)typeof(TreeView).GetMethod("CheckBoxLeft", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { node }) + 5;
            // Mouse messages pack y into the high 16 bits and x into the low 16.
            IntPtr at = (IntPtr)(((node.Bounds.Top + node.Bounds.Height / 2) << 16) | x);
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            // 0x201 and 0x202 are the left button's down and up messages, and a wParam of 1 marks
            // the left button as held.
            wndProc.Invoke(tree, new object[] { Message.Create(tree.Handle, 0x201, (IntPtr)1, at) });
            wndProc.Invoke(tree, new object[] { Message.Create(tree.Handle, 0x202, IntPtr.Zero, at) });
            // Runs the events queued by the two messages before the caller checks the tree.
            Application.DoEvents();
        }
    }
}
