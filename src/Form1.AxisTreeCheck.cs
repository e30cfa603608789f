/*
 * Keeps the visibility of plot curves in step with the check boxes of a tree whose roots are
 * sensors and whose lower nodes are groups, axes or components. When a node is checked or
 * unchecked, the handler first pushes the new state down to the node's direct children, and
 * setting Checked on each child raises AfterCheck again, so the whole subtree is visited. It then
 * finds the sensor the node belongs to by converting a Tag further up the tree to an integer from
 * 1 to 4, and sets IsVisible on the matching curve fields. The form-level option value picks
 * between two layouts. Below 4, each sensor has Acce, Gyro and Magn groups with X/Y/Z axes. From 4
 * up, each sensor has four Cua curves W/X/Y/Z as well as the same three groups. Finally the graph
 * controls are invalidated so the change gets painted.
 */
using System;
using System.Windows.Forms;

namespace EntornoDesarrolloAlgoritmo {
    public partial class Form1 : Form {

        /// <summary>
        /// Runs once for every node whose Checked value changes, whether the user clicked it or the
        /// loop below set it. Every branch copies e.Node.Checked straight into IsVisible, so a
        /// curve follows the most recent node that touched it. Checking or unchecking a child never
        /// updates its parent, so a parent can stay checked while all of its curves are hidden.
        /// </summary>
        private void arbolEjes_AfterCheck_1(object sender, TreeViewEventArgs e) {
            // Sensor number from 1 to 4, read from a Tag. Any other value, including the 0 that
            // Convert.ToInt32 gives for a null Tag, matches no case in any switch and changes no
            // curve.
            int numeroSensor = 0;
            // Only direct children are set here, but each assignment fires this handler for that
            // child, which then sets its own children. Take a sensor root with three groups of
            // three axes: one click on the root runs the handler thirteen times, and each run
            // invalidates the graphs.
            for (int i = 0; i < e.Node.Nodes.Count; i++) {
                // Every child gets the parent's value. The children's handlers run and finish
                // before this node's own curves change further down, but all of them use the same
                // Checked value, so the final visibility does not depend on that order.
                e.Node.Nodes[i].Checked = e.Node.Checked;
            }
            // Sensor-axis mode. Each sensor owns nine curves, three axes each for Acce, Gyro and
            // Magn, drawn across three graph controls. Curve fields for sensor 1 have no suffix,
            // and those for sensors 2 to 4 end in the sensor number.
            if (option < 4) {
                // A node without a parent is a sensor root, and its own Tag is the sensor number.
                // For example, checking a root tagged 2 shows all nine curves whose names end in
                // 2.
                if (e.Node.Parent == null) {
                    // Convert.ToInt32 accepts a boxed integer or a numeric string as the Tag. A
                    // non-numeric string Tag throws FormatException, and that exception escapes
                    // this event handler.
                    numeroSensor = System.Convert.ToInt32(e.Node.Tag);
                    // Only cases 1 to 4 exist. Adding a fifth sensor root means adding its own
                    // case, and its own curve fields, to every switch in this method.
                    switch (numeroSensor) {
                        case 1:
                            MyLineCurveAccX.IsVisible = e.Node.Checked;
                            MyLineCurveAccY.IsVisible = e.Node.Checked;
                            MyLineCurveAccZ.IsVisible = e.Node.Checked;
                            MyLineCurveGyrX.IsVisible = e.Node.Checked;
                            MyLineCurveGyrY.IsVisible = e.Node.Checked;
                            MyLineCurveGyrZ.IsVisible = e.Node.Checked;
                            MyLineCurveMagX.IsVisible = e.Node.Checked;
                            MyLineCurveMagY.IsVisible = e.Node.Checked;
                            MyLineCurveMagZ.IsVisible = e.Node.Checked;
                            break;
                        case 2:
                            MyLineCurveAccX2.IsVisible = e.Node.Checked;
                            MyLineCurveAccY2.IsVisible = e.Node.Checked;
                            MyLineCurveAccZ2.IsVisible = e.Node.Checked;
                            MyLineCurveGyrX2.IsVisible = e.Node.Checked;
                            MyLineCurveGyrY2.IsVisible = e.Node.Checked;
                            MyLineCurveGyrZ2.IsVisible = e.Node.Checked;
                            MyLineCurveMagX2.IsVisible = e.Node.Checked;
                            MyLineCurveMagY2.IsVisible = e.Node.Checked;
                            MyLineCurveMagZ2.IsVisible = e.Node.Checked;
                            break;
                        case 3:
                            MyLineCurveAccX3.IsVisible = e.Node.Checked;
                            MyLineCurveAccY3.IsVisible = e.Node.Checked;
                            MyLineCurveAccZ3.IsVisible = e.Node.Checked;
                            MyLineCurveGyrX3.IsVisible = e.Node.Checked;
                            MyLineCurveGyrY3.IsVisible = e.Node.Checked;
                            MyLineCurveGyrZ3.IsVisible = e.Node.Checked;
                            MyLineCurveMagX3.IsVisible = e.Node.Checked;
                            MyLineCurveMagY3.IsVisible = e.Node.Checked;
                            MyLineCurveMagZ3.IsVisible = e.Node.Checked;
                            break;
                        case 4:
                            MyLineCurveAccX4.IsVisible = e.Node.Checked;
                            MyLineCurveAccY4.IsVisible = e.Node.Checked;
                            MyLineCurveAccZ4.IsVisible = e.Node.Checked;
                            MyLineCurveGyrX4.IsVisible = e.Node.Checked;
                            MyLineCurveGyrY4.IsVisible = e.Node.Checked;
                            MyLineCurveGyrZ4.IsVisible = e.Node.Checked;
                            MyLineCurveMagX4.IsVisible = e.Node.Checked;
                            MyLineCurveMagY4.IsVisible = e.Node.Checked;
                            MyLineCurveMagZ4.IsVisible = e.Node.Checked;
                            break;
                    }

                } else {
                    // A group node sits directly under a sensor root and is tagged Acce, Gyro or
                    // Magn. Checking it switches all three axis curves of that group, and the
                    // sensor number comes from the parent root's Tag.
                    if (e.Node.Tag == "Acce") {
                        numeroSensor = System.Convert.ToInt32(e.Node.Parent.Tag);
                        switch (numeroSensor) {
                            case 1:
                                MyLineCurveAccX.IsVisible = e.Node.Checked;
                                MyLineCurveAccY.IsVisible = e.Node.Checked;
                                MyLineCurveAccZ.IsVisible = e.Node.Checked;
                                break;
                            case 2:
                                MyLineCurveAccX2.IsVisible = e.Node.Checked;
                                MyLineCurveAccY2.IsVisible = e.Node.Checked;
                                MyLineCurveAccZ2.IsVisible = e.Node.Checked;
                                break;
                            case 3:
                                MyLineCurveAccX3.IsVisible = e.Node.Checked;
                                MyLineCurveAccY3.IsVisible = e.Node.Checked;
                                MyLineCurveAccZ3.IsVisible = e.Node.Checked;
                                break;
                            case 4:
                                MyLineCurveAccX4.IsVisible = e.Node.Checked;
                                MyLineCurveAccY4.IsVisible = e.Node.Checked;
                                MyLineCurveAccZ4.IsVisible = e.Node.Checked;
                                break;
                        }
                    } else {
                        // Same rule as the Acce branch, applied to the three Gyr curves of the
                        // sensor named by the parent's Tag.
                        if (e.Node.Tag == "Gyro") {
                            numeroSensor = System.Convert.ToInt32(e.Node.Parent.Tag);
                            switch (numeroSensor) {
                                case 1:
                                    MyLineCurveGyrX.IsVisible = e.Node.Checked;
                                    MyLineCurveGyrY.IsVisible = e.Node.Checked;
                                    MyLineCurveGyrZ.IsVisible = e.Node.Checked;
                                    break;
                                case 2:
                                    MyLineCurveGyrX2.IsVisible = e.Node.Checked;
                                    MyLineCurveGyrY2.IsVisible = e.Node.Checked;
                                    MyLineCurveGyrZ2.IsVisible = e.Node.Checked;
                                    break;
                                case 3:
                                    MyLineCurveGyrX3.IsVisible = e.Node.Checked;
                                    MyLineCurveGyrY3.IsVisible = e.Node.Checked;
                                    MyLineCurveGyrZ3.IsVisible = e.Node.Checked;
                                    break;
                                case 4:
                                    MyLineCurveGyrX4.IsVisible = e.Node.Checked;
                                    MyLineCurveGyrY4.IsVisible = e.Node.Checked;
                                    MyLineCurveGyrZ4.IsVisible = e.Node.Checked;
                                    break;
                            }
                        } else {
                            // Same rule again for the three Mag curves. A child whose Tag matches
                            // none of the three group names is treated as an axis node and handled
                            // by the Index tests below.
                            if (e.Node.Tag == "Magn") {
                                numeroSensor = System.Convert.ToInt32(e.Node.Parent.Tag);
                                switch (numeroSensor) {
                                    case 1:
                                        MyLineCurveMagX.IsVisible = e.Node.Checked;
                                        MyLineCurveMagY.IsVisible = e.Node.Checked;
                                        MyLineCurveMagZ.IsVisible = e.Node.Checked;
                                        break;
                                    case 2:
                                        MyLineCurveMagX2.IsVisible = e.Node.Checked;
                                        MyLineCurveMagY2.IsVisible = e.Node.Checked;
                                        MyLineCurveMagZ2.IsVisible = e.Node.Checked;
                                        break;
                                    case 3:
                                        MyLineCurveMagX3.IsVisible = e.Node.Checked;
                                        MyLineCurveMagY3.IsVisible = e.Node.Checked;
                                        MyLineCurveMagZ3.IsVisible = e.Node.Checked;
                                        break;
                                    case 4:
                                        MyLineCurveMagX4.IsVisible = e.Node.Checked;
                                        MyLineCurveMagY4.IsVisible = e.Node.Checked;
                                        MyLineCurveMagZ4.IsVisible = e.Node.Checked;
                                        break;
                                }
                            } else {
                                // Axis nodes sit two levels under the root. Their position among
                                // their siblings picks the axis (Index 0 is X, 1 is Y, 2 is Z),
                                // and their parent's Tag picks the group. Index follows the order
                                // of the parent's Nodes collection, so reordering or inserting
                                // axis nodes changes which curve each one drives.
                                if (e.Node.Index == 0 && e.Node.Parent.Tag == "Acce") {
                                    // For an axis node the sensor number is two levels up, on the
                                    // grandparent root, not on the immediate parent.
                                    numeroSensor = System.Convert.ToInt32(e.Node.Parent.Parent.Tag);
                                    switch (numeroSensor) {
                                        case 1:
                                            MyLineCurveAccX.IsVisible = e.Node.Checked;
                                            break;
                                        case 2:
                                            MyLineCurveAccX2.IsVisible = e.Node.Checked;
                                            break;
                                        case 3:
                                            MyLineCurveAccX3.IsVisible = e.Node.Checked;
                                            break;
                                        case 4:
                                            MyLineCurveAccX4.IsVisible = e.Node.Checked;
                                            break;
                                    }
                                } else {
                                    // Index 1 under the Acce group drives the Acc Y curve, with
                                    // the same grandparent lookup for the sensor number.
                                    if (e.Node.Index == 1 && e.Node.Parent.Tag == "Acce") {
                                        numeroSensor = System.Convert.ToInt32(e.Node.Parent.Parent.Tag);
                                        switch (numeroSensor) {
                                            case 1:
                                                MyLineCurveAccY.IsVisible = e.Node.Checked;
                                                break;
                                            case 2:
                                                MyLineCurveAccY2.IsVisible = e.Node.Checked;
                                                break;
                                            case 3:
                                                MyLineCurveAccY3.IsVisible = e.Node.Checked;
                                                break;
                                            case 4:
                                                MyLineCurveAccY4.IsVisible = e.Node.Checked;
                                                break;
                                        }
                                    } else {
                                        // Index 2, the last axis under Acce, drives the Acc Z
                                        // curve. A higher Index under Acce fails every remaining
                                        // test and changes nothing.
                                        if (e.Node.Index == 2 && e.Node.Parent.Tag == "Acce") {
                                            numeroSensor = System.Convert.ToInt32(e.Node.Parent.Parent.Tag);
                                            switch (numeroSensor) {
                                                case 1:
                                                    MyLineCurveAccZ.IsVisible = e.Node.Checked;
                                                    break;
                                                case 2:
                                                    MyLineCurveAccZ2.IsVisible = e.Node.Checked;
                                                    break;
                                                case 3:
                                                    MyLineCurveAccZ3.IsVisible = e.Node.Checked;
                                                    break;
                                                case 4:
                                                    MyLineCurveAccZ4.IsVisible = e.Node.Checked;
                                                    break;
                                            }
                                        } else {
                                            // The same three Index tests repeat for the Gyro
                                            // group, mapping 0, 1 and 2 to the Gyr X, Y and Z
                                            // curves.
                                            if (e.Node.Index == 0 && e.Node.Parent.Tag == "Gyro") {
                                                numeroSensor = System.Convert.ToInt32(e.Node.Parent.Parent.Tag);
                                                switch (numeroSensor) {
                                                    case 1:
                                                        MyLineCurveGyrX.IsVisible = e.Node.Checked;
                                                        break;
                                                    case 2:
                                                        MyLineCurveGyrX2.IsVisible = e.Node.Checked;
                                                        break;
                                                    case 3:
                                                        MyLineCurveGyrX3.IsVisible = e.Node.Checked;
                                                        break;
                                                    case 4:
                                                        MyLineCurveGyrX4.IsVisible = e.Node.Checked;
                                                        break;
                                                }
                                            } else {
                                                // Example: unchecking the node at Index 1 under the
                                                // Gyro group of the root tagged 3 lands in case 3
                                                // here and hides MyLineCurveGyrY3. The other Gyr
                                                // curves of that sensor are left as they were.
                                                if (e.Node.Index == 1 && e.Node.Parent.Tag == "Gyro") {
                                                    numeroSensor = System.Convert.ToInt32(e.Node.Parent.Parent.Tag);
                                                    switch (numeroSensor) {
                                                        case 1:
                                                            MyLineCurveGyrY.IsVisible = e.Node.Checked;
                                                            break;
                                                        case 2:
                                                            MyLineCurveGyrY2.IsVisible = e.Node.Checked;
                                                            break;
                                                        case 3:
                                                            MyLineCurveGyrY3.IsVisible = e.Node.Checked;
                                                            break;
                                                        case 4:
                                                            MyLineCurveGyrY4.IsVisible = e.Node.Checked;
                                                            break;
                                                    }
                                                } else {
                                                    // Gyro Index 2 drives the Gyr Z curve of the
                                                    // grandparent's sensor.
                                                    if (e.Node.Index == 2 && e.Node.Parent.Tag == "Gyro") {
                                                        numeroSensor = System.Convert.ToInt32(e.Node.Parent.Parent.Tag);
                                                        switch (numeroSensor) {
                                                            case 1:
                                                                MyLineCurveGyrZ.IsVisible = e.Node.Checked;
                                                                break;
                                                            case 2:
                                                                MyLineCurveGyrZ2.IsVisible = e.Node.Checked;
                                                                break;
                                                            case 3:
                                                                MyLineCurveGyrZ3.IsVisible = e.Node.Checked;
                                                                break;
                                                            case 4:
                                                                MyLineCurveGyrZ4.IsVisible = e.Node.Checked;
                                                                break;
                                                        }
                                                    } else {
                                                        // Axis nodes under the Magn group follow the same
                                                        // mapping from Index to axis, this time onto the Mag
                                                        // curves.
                                                        if (e.Node.Index == 0 && e.Node.Parent.Tag == "Magn") {
                                                            numeroSensor = System.Convert.ToInt32(e.Node.Parent.Parent.Tag);
                                                            switch (numeroSensor) {
                                                                case 1:
                                                                    MyLineCurveMagX.IsVisible = e.Node.Checked;
                                                                    break;
                                                                case 2:
                                                                    MyLineCurveMagX2.IsVisible = e.Node.Checked;
                                                                    break;
                                                                case 3:
                                                                    MyLineCurveMagX3.IsVisible = e.Node.Checked;
                                                                    break;
                                                                case 4:
                                                                    MyLineCurveMagX4.IsVisible = e.Node.Checked;
                                                                    break;
                                                            }
                                                        } else {
                                                            if (e.Node.Index == 1 && e.Node.Parent.Tag == "Magn") {
                                                                numeroSensor = System.Convert.ToInt32(e.Node.Parent.Parent.Tag);
                                                                switch (numeroSensor) {
                                                                    case 1:
                                                                        MyLineCurveMagY.IsVisible = e.Node.Checked;
                                                                        break;
                                                                    case 2:
                                                                        MyLineCurveMagY2.IsVisible = e.Node.Checked;
                                                                        break;
                                                                    case 3:
                                                                        MyLineCurveMagY3.IsVisible = e.Node.Checked;
                                                                        break;
                                                                    case 4:
                                                                        MyLineCurveMagY4.IsVisible = e.Node.Checked;
                                                                        break;
                                                                }
                                                            } else {
                                                                // A node that reaches here without matching, such as
                                                                // one nested deeper or one with an unknown parent
                                                                // tag, updates no curve. The graphs below are still
                                                                // invalidated.
                                                                if (e.Node.Index == 2 && e.Node.Parent.Tag == "Magn") {
                                                                    numeroSensor = System.Convert.ToInt32(e.Node.Parent.Parent.Tag);
                                                                    switch (numeroSensor) {
                                                                        case 1:
                                                                            MyLineCurveMagZ.IsVisible = e.Node.Checked;
                                                                            break;
                                                                        case 2:
                                                                            MyLineCurveMagZ2.IsVisible = e.Node.Checked;
                                                                            break;
                                                                        case 3:
                                                                            MyLineCurveMagZ3.IsVisible = e.Node.Checked;
                                                                            break;
                                                                        case 4:
                                                                            MyLineCurveMagZ4.IsVisible = e.Node.Checked;
                                                                            break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Invalidate only marks each ZedGraph control for repainting, and the new
                // IsVisible values show up on the next paint. All three controls are invalidated
                // whatever changed, because this branch does not track which graph holds the
                // curves it touched.
                this.zedGraphControl_Acc.Invalidate();
                this.zedGraphControl_Gyr.Invalidate();
                this.zedGraphControl_Mag.Invalidate();
            } else {
                // Orientation mode. A sensor root owns four Cua curves (W, X, Y and Z), and its
                // children are either Acce, Gyro and Magn group nodes or component nodes for the
                // four Cua curves.
                if (option >= 4) {
                    // Checking a root here switches only the four Cua curves of that sensor. Its
                    // group curves are reached through the child handlers raised by the loop at
                    // the top, since each group child receives the same Checked value.
                    if (e.Node.Parent == null) {
                        // As in the first mode, the root's own Tag is the sensor number.
                        numeroSensor = System.Convert.ToInt32(e.Node.Tag);
                        switch (numeroSensor) {
                            case 1:
                                MyLineCurveCuaW.IsVisible = e.Node.Checked;
                                MyLineCurveCuaX.IsVisible = e.Node.Checked;
                                MyLineCurveCuaY.IsVisible = e.Node.Checked;
                                MyLineCurveCuaZ.IsVisible = e.Node.Checked;
                                break;
                            case 2:
                                MyLineCurveCuaW2.IsVisible = e.Node.Checked;
                                MyLineCurveCuaX2.IsVisible = e.Node.Checked;
                                MyLineCurveCuaY2.IsVisible = e.Node.Checked;
                                MyLineCurveCuaZ2.IsVisible = e.Node.Checked;
                                break;
                            case 3:
                                MyLineCurveCuaW3.IsVisible = e.Node.Checked;
                                MyLineCurveCuaX3.IsVisible = e.Node.Checked;
                                MyLineCurveCuaY3.IsVisible = e.Node.Checked;
                                MyLineCurveCuaZ3.IsVisible = e.Node.Checked;
                                break;
                            case 4:
                                MyLineCurveCuaW4.IsVisible = e.Node.Checked;
                                MyLineCurveCuaX4.IsVisible = e.Node.Checked;
                                MyLineCurveCuaY4.IsVisible = e.Node.Checked;
                                MyLineCurveCuaZ4.IsVisible = e.Node.Checked;
                                break;
                        }
                    } else {
                        // From here on the code calls Tag.ToString(), so every non-root node in
                        // this mode needs a non-null Tag. Group nodes switch their three curves
                        // just as in the first mode, with the sensor number taken from the
                        // parent's Tag.
                        if (e.Node.Tag.ToString() == "Acce") {
                            numeroSensor = System.Convert.ToInt32(e.Node.Parent.Tag);
                            switch (numeroSensor) {
                                case 1:
                                    MyLineCurveAccX.IsVisible = e.Node.Checked;
                                    MyLineCurveAccY.IsVisible = e.Node.Checked;
                                    MyLineCurveAccZ.IsVisible = e.Node.Checked;
                                    break;
                                case 2:
                                    MyLineCurveAccX2.IsVisible = e.Node.Checked;
                                    MyLineCurveAccY2.IsVisible = e.Node.Checked;
                                    MyLineCurveAccZ2.IsVisible = e.Node.Checked;
                                    break;
                                case 3:
                                    MyLineCurveAccX3.IsVisible = e.Node.Checked;
                                    MyLineCurveAccY3.IsVisible = e.Node.Checked;
                                    MyLineCurveAccZ3.IsVisible = e.Node.Checked;
                                    break;
                                case 4:
                                    MyLineCurveAccX4.IsVisible = e.Node.Checked;
                                    MyLineCurveAccY4.IsVisible = e.Node.Checked;
                                    MyLineCurveAccZ4.IsVisible = e.Node.Checked;
                                    break;
                            }
                        } else {
                            // A Gyro group node switches the three Gyr curves of the sensor named
                            // by the parent's Tag.
                            if (e.Node.Tag.ToString() == "Gyro") {
                                numeroSensor = System.Convert.ToInt32(e.Node.Parent.Tag);
                                switch (numeroSensor) {
                                    case 1:
                                        MyLineCurveGyrX.IsVisible = e.Node.Checked;
                                        MyLineCurveGyrY.IsVisible = e.Node.Checked;
                                        MyLineCurveGyrZ.IsVisible = e.Node.Checked;
                                        break;
                                    case 2:
                                        MyLineCurveGyrX2.IsVisible = e.Node.Checked;
                                        MyLineCurveGyrY2.IsVisible = e.Node.Checked;
                                        MyLineCurveGyrZ2.IsVisible = e.Node.Checked;
                                        break;
                                    case 3:
                                        MyLineCurveGyrX3.IsVisible = e.Node.Checked;
                                        MyLineCurveGyrY3.IsVisible = e.Node.Checked;
                                        MyLineCurveGyrZ3.IsVisible = e.Node.Checked;
                                        break;
                                    case 4:
                                        MyLineCurveGyrX4.IsVisible = e.Node.Checked;
                                        MyLineCurveGyrY4.IsVisible = e.Node.Checked;
                                        MyLineCurveGyrZ4.IsVisible = e.Node.Checked;
                                        break;
                                }
                            } else {
                                // A Magn group node switches the three Mag curves. A tag other
                                // than the three group names falls through to the Index tests
                                // below.
                                if (e.Node.Tag.ToString() == "Magn") {
                                    numeroSensor = System.Convert.ToInt32(e.Node.Parent.Tag);
                                    switch (numeroSensor) {
                                        case 1:
                                            MyLineCurveMagX.IsVisible = e.Node.Checked;
                                            MyLineCurveMagY.IsVisible = e.Node.Checked;
                                            MyLineCurveMagZ.IsVisible = e.Node.Checked;
                                            break;
                                        case 2:
                                            MyLineCurveMagX2.IsVisible = e.Node.Checked;
                                            MyLineCurveMagY2.IsVisible = e.Node.Checked;
                                            MyLineCurveMagZ2.IsVisible = e.Node.Checked;
                                            break;
                                        case 3:
                                            MyLineCurveMagX3.IsVisible = e.Node.Checked;
                                            MyLineCurveMagY3.IsVisible = e.Node.Checked;
                                            MyLineCurveMagZ3.IsVisible = e.Node.Checked;
                                            break;
                                        case 4:
                                            MyLineCurveMagX4.IsVisible = e.Node.Checked;
                                            MyLineCurveMagY4.IsVisible = e.Node.Checked;
                                            MyLineCurveMagZ4.IsVisible = e.Node.Checked;
                                            break;
                                    }
                                } else {
                                    // Any other child is read as a Cua component node directly
                                    // under the root, with Index 0 to 3 mapping to W, X, Y and Z.
                                    // Unlike axis nodes in the first mode, the sensor number comes
                                    // from the parent rather than the grandparent, because these
                                    // nodes are only one level deep.
                                    if (e.Node.Index == 0) {
                                        // Example: checking the first child (Index 0) of the root
                                        // tagged 4 lands in case 4 and makes MyLineCurveCuaW4
                                        // visible.
                                        numeroSensor = System.Convert.ToInt32(e.Node.Parent.Tag);
                                        switch (numeroSensor) {
                                            case 1:
                                                MyLineCurveCuaW.IsVisible = e.Node.Checked;
                                                break;
                                            case 2:
                                                MyLineCurveCuaW2.IsVisible = e.Node.Checked;
                                                break;
                                            case 3:
                                                MyLineCurveCuaW3.IsVisible = e.Node.Checked;
                                                break;
                                            case 4:
                                                MyLineCurveCuaW4.IsVisible = e.Node.Checked;
                                                break;
                                        }
                                    } else {
                                        // Index 1 drives the Cua X curve of the parent's sensor.
                                        if (e.Node.Index == 1) {
                                            numeroSensor = System.Convert.ToInt32(e.Node.Parent.Tag);
                                            switch (numeroSensor) {
                                                case 1:
                                                    MyLineCurveCuaX.IsVisible = e.Node.Checked;
                                                    break;
                                                case 2:
                                                    MyLineCurveCuaX2.IsVisible = e.Node.Checked;
                                                    break;
                                                case 3:
                                                    MyLineCurveCuaX3.IsVisible = e.Node.Checked;
                                                    break;
                                                case 4:
                                                    MyLineCurveCuaX4.IsVisible = e.Node.Checked;
                                                    break;
                                            }
                                        } else {
                                            // Index 2 drives the Cua Y curve of the parent's
                                            // sensor.
                                            if (e.Node.Index == 2) {
                                                numeroSensor = System.Convert.ToInt32(e.Node.Parent.Tag);
                                                switch (numeroSensor) {
                                                    case 1:
                                                        MyLineCurveCuaY.IsVisible = e.Node.Checked;
                                                        break;
                                                    case 2:
                                                        MyLineCurveCuaY2.IsVisible = e.Node.Checked;
                                                        break;
                                                    case 3:
                                                        MyLineCurveCuaY3.IsVisible = e.Node.Checked;
                                                        break;
                                                    case 4:
                                                        MyLineCurveCuaY4.IsVisible = e.Node.Checked;
                                                        break;
                                                }
                                            } else {
                                                // Index 3, the last component, drives Cua Z. A node
                                                // at Index 4 or above reaching this point changes no
                                                // curve.
                                                if (e.Node.Index == 3) {
                                                    numeroSensor = System.Convert.ToInt32(e.Node.Parent.Tag);
                                                    switch (numeroSensor) {
                                                        case 1:
                                                            MyLineCurveCuaZ.IsVisible = e.Node.Checked;
                                                            break;
                                                        case 2:
                                                            MyLineCurveCuaZ2.IsVisible = e.Node.Checked;
                                                            break;
                                                        case 3:
                                                            MyLineCurveCuaZ3.IsVisible = e.Node.Checked;
                                                            break;
                                                        case 4:
                                                            MyLineCurveCuaZ4.IsVisible = e.Node.Checked;
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Only zedGraphControl_Acc is invalidated in this mode, whichever curve was
                    // changed.
                    this.zedGraphControl_Acc.Invalidate();
                }
            }
        }
    }
}
