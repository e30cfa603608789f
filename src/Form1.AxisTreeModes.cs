/*
 * Fills the per-unit nodes TechIMU1 to TechIMU4 of the arbolEjes tree with child nodes whose check
 * boxes copy the IsVisible flags of the matching plot curves. The shared form fields option and
 * imus decide the shape: option picks a three-group sensor layout or a four-node quaternion
 * layout, and imus says how many units, counting down from the highest, get nodes. ArbolModo does
 * all the building inside one BeginUpdate/EndUpdate pair and then calls CambiarEjesDigitales,
 * CambiarEjesOrientacion or CambiarEjesCuaternio according to option, before painting resumes.
 * CambiarEjesCuaternio indexes four children per unit, so it relies on ArbolModo's quaternion
 * branch having added them first. The same partial Form1 also holds the Alinear button handler,
 * which only sets two flags, and the form's Dispose override.
 */
using System;
using System.Windows.Forms;

namespace EntornoDesarrolloAlgoritmo
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Rebuilds the signal tree for the first imus units. Below 4, option selects the sensor
        /// layout (one group per sensor with X/Y/Z children); 4 and above selects the quaternion
        /// layout (qW/qX/qY/qZ directly under each unit). Every tick below a unit node is copied
        /// from the matching curve's IsVisible.
        /// </summary>
        private void ArbolModo()
        {
            // ArbolInit runs before any node is added and outside the BeginUpdate/EndUpdate pair
            // below; the Nodes[0] to Nodes[3] indexing in the quaternion branch assumes each
            // covered unit node has no children left when this method starts adding.
            ArbolInit();
            //Añade una lista de elementos (nodos) al control TreeView para IMU_1
            arbolEjes.BeginUpdate();
            // Any option below 4, negatives included, takes the sensor branch, and the else-if
            // below catches every other value, so exactly one layout branch runs per call.
            if (option < 4)
            {
                // The cases chain downward with goto, so imus = 3 builds unit 3, then unit 2, then
                // unit 1, and leaves unit 4 untouched. There is no default case, so an imus
                // outside 1 to 4 adds no nodes but still reaches the option-based call after the
                // switch.
                switch (imus)
                {
                    case 4:
                        // Every node in the sensor layout is added with key "1", so a key lookup
                        // on these collections would return only the first match; the Tag string
                        // set next is what tells the Accelerometer, Gyroscope and Magnetometer
                        // groups apart.
                        TreeNode arbol4Acc = this.TechIMU4.Nodes.Add("1", "Accelerometer", -2);
                        arbol4Acc.Tag = "Acce";
                        // Group nodes get -2 for both icon properties, unlike the axis nodes
                        // below, which carry per-unit icons.
                        arbol4Acc.SelectedImageIndex = -2;
                        arbol4Acc.ImageIndex = -2;

                        // A group is ticked only when all three of its curves are visible.
                        // Example: AccX4 and AccY4 visible with AccZ4 hidden gives an unticked
                        // Accelerometer node with X and Y ticked and Z unticked.
                        if (MyLineCurveAccX4.IsVisible && MyLineCurveAccY4.IsVisible && MyLineCurveAccZ4.IsVisible)
                        { arbol4Acc.Checked = true; }
                        else { arbol4Acc.Checked = false; }

                        // Axis icons depend on the unit: unit n uses 3n-2, 3n-1 and 3n for X, Y
                        // and Z, so unit 4 gets 10, 11 and 12. This Add overload sets only
                        // ImageIndex; the block after the three adds also sets SelectedImageIndex,
                        // so the icon shown when selected matches the normal one.
                        TreeNode arbol4Eje = arbol4Acc.Nodes.Add("1", "X", 10);
                        // arbol4Eje is reused for each axis because the handle is needed only for
                        // Checked; the icons are set afterwards through Nodes[0] to Nodes[2].
                        arbol4Eje.Checked = MyLineCurveAccX4.IsVisible;
                        arbol4Eje = arbol4Acc.Nodes.Add("1", "Y", 11);
                        arbol4Eje.Checked = MyLineCurveAccY4.IsVisible;
                        arbol4Eje = arbol4Acc.Nodes.Add("1", "Z", 12);
                        arbol4Eje.Checked = MyLineCurveAccZ4.IsVisible;

                        // Nodes[0] to Nodes[2] are exactly X, Y and Z because the group node was
                        // created just above and has no other children.
                        arbol4Acc.Nodes[0].ImageIndex = 10;
                        arbol4Acc.Nodes[0].SelectedImageIndex = 10;
                        arbol4Acc.Nodes[1].ImageIndex = 11;
                        arbol4Acc.Nodes[1].SelectedImageIndex = 11;
                        arbol4Acc.Nodes[2].ImageIndex = 12;
                        arbol4Acc.Nodes[2].SelectedImageIndex = 12;

                        // Gyroscope repeats the Accelerometer steps with the Gyr curves and the
                        // same unit 4 icons.
                        TreeNode arbol4Gyr = this.TechIMU4.Nodes.Add("1", "Gyroscope", -2);
                        arbol4Gyr.Tag = "Gyro";
                        arbol4Gyr.SelectedImageIndex = -2;
                        arbol4Gyr.ImageIndex = -2;

                        if (MyLineCurveGyrX4.IsVisible && MyLineCurveGyrY4.IsVisible && MyLineCurveGyrZ4.IsVisible)
                        { arbol4Gyr.Checked = true; }
                        else { arbol4Gyr.Checked = false; }

                        arbol4Eje = arbol4Gyr.Nodes.Add("1", "X", 10);
                        arbol4Eje.Checked = MyLineCurveGyrX4.IsVisible;
                        arbol4Eje = arbol4Gyr.Nodes.Add("1", "Y", 11);
                        arbol4Eje.Checked = MyLineCurveGyrY4.IsVisible;
                        arbol4Eje = arbol4Gyr.Nodes.Add("1", "Z", 12);
                        arbol4Eje.Checked = MyLineCurveGyrZ4.IsVisible;

                        arbol4Gyr.Nodes[0].ImageIndex = 10;
                        arbol4Gyr.Nodes[0].SelectedImageIndex = 10;
                        arbol4Gyr.Nodes[1].ImageIndex = 11;
                        arbol4Gyr.Nodes[1].SelectedImageIndex = 11;
                        arbol4Gyr.Nodes[2].ImageIndex = 12;
                        arbol4Gyr.Nodes[2].SelectedImageIndex = 12;


                        // Magnetometer is added last, so unit 4's children end up in the order
                        // Accelerometer, Gyroscope, Magnetometer, the same order every unit gets.
                        TreeNode arbol4Magn = this.TechIMU4.Nodes.Add("1", "Magnetometer", -2);
                        arbol4Magn.Tag = "Magn";
                        arbol4Magn.SelectedImageIndex = -2;
                        arbol4Magn.ImageIndex = -2;

                        if (MyLineCurveMagX4.IsVisible && MyLineCurveMagY4.IsVisible && MyLineCurveMagZ4.IsVisible)
                        { arbol4Magn.Checked = true; }
                        else { arbol4Magn.Checked = false; }

                        arbol4Eje = arbol4Magn.Nodes.Add("1", "X", 10);
                        arbol4Eje.Checked = MyLineCurveMagX4.IsVisible;
                        arbol4Eje = arbol4Magn.Nodes.Add("1", "Y", 11);
                        arbol4Eje.Checked = MyLineCurveMagY4.IsVisible;
                        arbol4Eje = arbol4Magn.Nodes.Add("1", "Z", 12);
                        arbol4Eje.Checked = MyLineCurveMagZ4.IsVisible;

                        arbol4Magn.Nodes[0].ImageIndex = 10;
                        arbol4Magn.Nodes[0].SelectedImageIndex = 10;
                        arbol4Magn.Nodes[1].ImageIndex = 11;
                        arbol4Magn.Nodes[1].SelectedImageIndex = 11;
                        arbol4Magn.Nodes[2].ImageIndex = 12;
                        arbol4Magn.Nodes[2].SelectedImageIndex = 12;

                        // Continues into unit 3, so a count of 4 also builds units 3, 2 and 1 in
                        // that order.
                        goto case 3;
                    case 3:
                        // Unit 3 follows the same group logic, with icons 7, 8 and 9 for X, Y and
                        // Z.
                        TreeNode arbol3Acc = this.TechIMU3.Nodes.Add("1", "Accelerometer", -2);
                        arbol3Acc.Tag = "Acce";
                        arbol3Acc.SelectedImageIndex = -2;
                        arbol3Acc.ImageIndex = -2;

                        if (MyLineCurveAccX3.IsVisible && MyLineCurveAccY3.IsVisible && MyLineCurveAccZ3.IsVisible)
                        { arbol3Acc.Checked = true; }
                        else { arbol3Acc.Checked = false; }

                        TreeNode arbol3Eje = arbol3Acc.Nodes.Add("1", "X", 7);
                        arbol3Eje.Checked = MyLineCurveAccX3.IsVisible;
                        arbol3Eje = arbol3Acc.Nodes.Add("1", "Y", 8);
                        arbol3Eje.Checked = MyLineCurveAccY3.IsVisible;
                        arbol3Eje = arbol3Acc.Nodes.Add("1", "Z", 9);
                        arbol3Eje.Checked = MyLineCurveAccZ3.IsVisible;

                        arbol3Acc.Nodes[0].ImageIndex = 7;
                        arbol3Acc.Nodes[0].SelectedImageIndex = 7;
                        arbol3Acc.Nodes[1].ImageIndex = 8;
                        arbol3Acc.Nodes[1].SelectedImageIndex = 8;
                        arbol3Acc.Nodes[2].ImageIndex = 9;
                        arbol3Acc.Nodes[2].SelectedImageIndex = 9;

                        TreeNode arbol3Gyr = this.TechIMU3.Nodes.Add("1", "Gyroscope", -2);
                        arbol3Gyr.Tag = "Gyro";
                        arbol3Gyr.SelectedImageIndex = -2;
                        arbol3Gyr.ImageIndex = -2;

                        if (MyLineCurveGyrX3.IsVisible && MyLineCurveGyrY3.IsVisible && MyLineCurveGyrZ3.IsVisible)
                        { arbol3Gyr.Checked = true; }
                        else { arbol3Gyr.Checked = false; }

                        arbol3Eje = arbol3Gyr.Nodes.Add("1", "X", 7);
                        arbol3Eje.Checked = MyLineCurveGyrX3.IsVisible;
                        arbol3Eje = arbol3Gyr.Nodes.Add("1", "Y", 8);
                        arbol3Eje.Checked = MyLineCurveGyrY3.IsVisible;
                        arbol3Eje = arbol3Gyr.Nodes.Add("1", "Z", 9);
                        arbol3Eje.Checked = MyLineCurveGyrZ3.IsVisible;

                        arbol3Gyr.Nodes[0].ImageIndex = 7;
                        arbol3Gyr.Nodes[0].SelectedImageIndex = 7;
                        arbol3Gyr.Nodes[1].ImageIndex = 8;
                        arbol3Gyr.Nodes[1].SelectedImageIndex = 8;
                        arbol3Gyr.Nodes[2].ImageIndex = 9;
                        arbol3Gyr.Nodes[2].SelectedImageIndex = 9;


                        TreeNode arbol3Magn = this.TechIMU3.Nodes.Add("1", "Magnetometer", -2);
                        arbol3Magn.Tag = "Magn";
                        arbol3Magn.SelectedImageIndex = -2;
                        arbol3Magn.ImageIndex = -2;

                        if (MyLineCurveMagX3.IsVisible && MyLineCurveMagY3.IsVisible && MyLineCurveMagZ3.IsVisible)
                        { arbol3Magn.Checked = true; }
                        else { arbol3Magn.Checked = false; }

                        arbol3Eje = arbol3Magn.Nodes.Add("1", "X", 7);
                        arbol3Eje.Checked = MyLineCurveMagX3.IsVisible;
                        arbol3Eje = arbol3Magn.Nodes.Add("1", "Y", 8);
                        arbol3Eje.Checked = MyLineCurveMagY3.IsVisible;
                        arbol3Eje = arbol3Magn.Nodes.Add("1", "Z", 9);
                        arbol3Eje.Checked = MyLineCurveMagZ3.IsVisible;

                        arbol3Magn.Nodes[0].ImageIndex = 7;
                        arbol3Magn.Nodes[0].SelectedImageIndex = 7;
                        arbol3Magn.Nodes[1].ImageIndex = 8;
                        arbol3Magn.Nodes[1].SelectedImageIndex = 8;
                        arbol3Magn.Nodes[2].ImageIndex = 9;
                        arbol3Magn.Nodes[2].SelectedImageIndex = 9;

                        // Continues into unit 2, so counts of 3 and 4 also reach units 2 and 1.
                        goto case 2;
                    case 2:
                        // Unit 2 follows the same group logic, with icons 4, 5 and 6 for X, Y and
                        // Z.
                        TreeNode arbol2Acc = this.TechIMU2.Nodes.Add("1", "Accelerometer", -2);
                        arbol2Acc.Tag = "Acce";
                        arbol2Acc.SelectedImageIndex = -2;
                        arbol2Acc.ImageIndex = -2;

                        if (MyLineCurveAccX2.IsVisible && MyLineCurveAccY2.IsVisible && MyLineCurveAccZ2.IsVisible)
                        { arbol2Acc.Checked = true; }
                        else { arbol2Acc.Checked = false; }

                        TreeNode arbol2Eje = arbol2Acc.Nodes.Add("1", "X", 4);
                        arbol2Eje.Checked = MyLineCurveAccX2.IsVisible;
                        arbol2Eje = arbol2Acc.Nodes.Add("1", "Y", 5);
                        arbol2Eje.Checked = MyLineCurveAccY2.IsVisible;
                        arbol2Eje = arbol2Acc.Nodes.Add("1", "Z", 6);
                        arbol2Eje.Checked = MyLineCurveAccZ2.IsVisible;

                        arbol2Acc.Nodes[0].ImageIndex = 4;
                        arbol2Acc.Nodes[0].SelectedImageIndex = 4;
                        arbol2Acc.Nodes[1].ImageIndex = 5;
                        arbol2Acc.Nodes[1].SelectedImageIndex = 5;
                        arbol2Acc.Nodes[2].ImageIndex = 6;
                        arbol2Acc.Nodes[2].SelectedImageIndex = 6;

                        TreeNode arbol2Gyr = this.TechIMU2.Nodes.Add("1", "Gyroscope", -2);
                        arbol2Gyr.Tag = "Gyro";
                        arbol2Gyr.SelectedImageIndex = -2;
                        arbol2Gyr.ImageIndex = -2;

                        if (MyLineCurveGyrX2.IsVisible && MyLineCurveGyrY2.IsVisible && MyLineCurveGyrZ2.IsVisible)
                        { arbol2Gyr.Checked = true; }
                        else { arbol2Gyr.Checked = false; }

                        arbol2Eje = arbol2Gyr.Nodes.Add("1", "X", 4);
                        arbol2Eje.Checked = MyLineCurveGyrX2.IsVisible;
                        arbol2Eje = arbol2Gyr.Nodes.Add("1", "Y", 5);
                        arbol2Eje.Checked = MyLineCurveGyrY2.IsVisible;
                        arbol2Eje = arbol2Gyr.Nodes.Add("1", "Z", 6);
                        arbol2Eje.Checked = MyLineCurveGyrZ2.IsVisible;

                        arbol2Gyr.Nodes[0].ImageIndex = 4;
                        arbol2Gyr.Nodes[0].SelectedImageIndex = 4;
                        arbol2Gyr.Nodes[1].ImageIndex = 5;
                        arbol2Gyr.Nodes[1].SelectedImageIndex = 5;
                        arbol2Gyr.Nodes[2].ImageIndex = 6;
                        arbol2Gyr.Nodes[2].SelectedImageIndex = 6;


                        TreeNode arbol2Magn = this.TechIMU2.Nodes.Add("1", "Magnetometer", -2);
                        arbol2Magn.Tag = "Magn";
                        arbol2Magn.SelectedImageIndex = -2;
                        arbol2Magn.ImageIndex = -2;

                        if (MyLineCurveMagX2.IsVisible && MyLineCurveMagY2.IsVisible && MyLineCurveMagZ2.IsVisible)
                        { arbol2Magn.Checked = true; }
                        else { arbol2Magn.Checked = false; }

                        arbol2Eje = arbol2Magn.Nodes.Add("1", "X", 4);
                        arbol2Eje.Checked = MyLineCurveMagX2.IsVisible;
                        arbol2Eje = arbol2Magn.Nodes.Add("1", "Y", 5);
                        arbol2Eje.Checked = MyLineCurveMagY2.IsVisible;
                        arbol2Eje = arbol2Magn.Nodes.Add("1", "Z", 6);
                        arbol2Eje.Checked = MyLineCurveMagZ2.IsVisible;

                        arbol2Magn.Nodes[0].ImageIndex = 4;
                        arbol2Magn.Nodes[0].SelectedImageIndex = 4;
                        arbol2Magn.Nodes[1].ImageIndex = 5;
                        arbol2Magn.Nodes[1].SelectedImageIndex = 5;
                        arbol2Magn.Nodes[2].ImageIndex = 6;
                        arbol2Magn.Nodes[2].SelectedImageIndex = 6;

                        // Continues into unit 1, which every count from 1 to 4 ends on.
                        goto case 1;
                    case 1:
                        // Unit 1 reads the curves without a numeric suffix (MyLineCurveAccX and so
                        // on) and uses icons 1, 2 and 3.
                        TreeNode arbolAcc = this.TechIMU1.Nodes.Add("1", "Accelerometer", -2);
                        arbolAcc.Tag = "Acce";
                        arbolAcc.SelectedImageIndex = -2;
                        arbolAcc.ImageIndex = -2;

                        if (MyLineCurveAccX.IsVisible && MyLineCurveAccY.IsVisible && MyLineCurveAccZ.IsVisible)
                        { arbolAcc.Checked = true; }
                        else { arbolAcc.Checked = false; }

                        TreeNode arbolEje = arbolAcc.Nodes.Add("1", "X", 1);
                        arbolEje.Checked = MyLineCurveAccX.IsVisible;
                        arbolEje = arbolAcc.Nodes.Add("1", "Y", 2);
                        arbolEje.Checked = MyLineCurveAccY.IsVisible;
                        arbolEje = arbolAcc.Nodes.Add("1", "Z", 3);
                        arbolEje.Checked = MyLineCurveAccZ.IsVisible;

                        arbolAcc.Nodes[0].ImageIndex = 1;
                        arbolAcc.Nodes[0].SelectedImageIndex = 1;
                        arbolAcc.Nodes[1].ImageIndex = 2;
                        arbolAcc.Nodes[1].SelectedImageIndex = 2;
                        arbolAcc.Nodes[2].ImageIndex = 3;
                        arbolAcc.Nodes[2].SelectedImageIndex = 3;

                        TreeNode arbolGyr = this.TechIMU1.Nodes.Add("1", "Gyroscope", -2);
                        arbolGyr.Tag = "Gyro";
                        arbolGyr.SelectedImageIndex = -2;
                        arbolGyr.ImageIndex = -2;

                        if (MyLineCurveGyrX.IsVisible && MyLineCurveGyrY.IsVisible && MyLineCurveGyrZ.IsVisible)
                        { arbolGyr.Checked = true; }
                        else { arbolGyr.Checked = false; }

                        arbolEje = arbolGyr.Nodes.Add("1", "X", 1);
                        arbolEje.Checked = MyLineCurveGyrX.IsVisible;
                        arbolEje = arbolGyr.Nodes.Add("1", "Y", 2);
                        arbolEje.Checked = MyLineCurveGyrY.IsVisible;
                        arbolEje = arbolGyr.Nodes.Add("1", "Z", 3);
                        arbolEje.Checked = MyLineCurveGyrZ.IsVisible;

                        arbolGyr.Nodes[0].ImageIndex = 1;
                        arbolGyr.Nodes[0].SelectedImageIndex = 1;
                        arbolGyr.Nodes[1].ImageIndex = 2;
                        arbolGyr.Nodes[1].SelectedImageIndex = 2;
                        arbolGyr.Nodes[2].ImageIndex = 3;
                        arbolGyr.Nodes[2].SelectedImageIndex = 3;


                        TreeNode arbolMagn = this.TechIMU1.Nodes.Add("1", "Magnetometer", -2);
                        arbolMagn.Tag = "Magn";
                        arbolMagn.SelectedImageIndex = -2;
                        arbolMagn.ImageIndex = -2;

                        if (MyLineCurveMagX.IsVisible && MyLineCurveMagY.IsVisible && MyLineCurveMagZ.IsVisible)
                        { arbolMagn.Checked = true; }
                        else { arbolMagn.Checked = false; }

                        arbolEje = arbolMagn.Nodes.Add("1", "X", 1);
                        arbolEje.Checked = MyLineCurveMagX.IsVisible;
                        arbolEje = arbolMagn.Nodes.Add("1", "Y", 2);
                        arbolEje.Checked = MyLineCurveMagY.IsVisible;
                        arbolEje = arbolMagn.Nodes.Add("1", "Z", 3);
                        arbolEje.Checked = MyLineCurveMagZ.IsVisible;

                        arbolMagn.Nodes[0].ImageIndex = 1;
                        arbolMagn.Nodes[0].SelectedImageIndex = 1;
                        arbolMagn.Nodes[1].ImageIndex = 2;
                        arbolMagn.Nodes[1].SelectedImageIndex = 2;
                        arbolMagn.Nodes[2].ImageIndex = 3;
                        arbolMagn.Nodes[2].SelectedImageIndex = 3;
                        // Every chain ends at unit 1, so this break is the only exit from the
                        // sensor switch when imus is 1 to 4.
                        break;
                }

                // Options 0 and 1 call CambiarEjesDigitales and options 2 and 3 call
                // CambiarEjesOrientacion; a negative option matches neither and leaves the new
                // nodes as built. In this branch no unit node's own Checked is set, only the group
                // and axis ticks.
                if (option == 0 || option == 1)
                {
                    CambiarEjesDigitales();
                }
                else if (option == 2 || option == 3)
                {
                    CambiarEjesOrientacion();
                }

            }
            else if (option >= 4)
            {
                // Same downward goto chain as the sensor branch, but here four nodes go straight
                // under each unit node, with keys "1" to "4" and Tags "qw" to "qz" instead of
                // sensor groups.
                switch (imus)
                {
                    case 4:
                        // qW's icon is 12 + n for unit n, so 16 here, while qX, qY and qZ reuse
                        // the unit's axis icons 10, 11 and 12.
                        TreeNode arbol4Cuat = this.TechIMU4.Nodes.Add("1", "qW", 16);
                        arbol4Cuat.Tag = "qw";
                        arbol4Cuat.Checked = MyLineCurveCuaW4.IsVisible;
                        arbol4Cuat = this.TechIMU4.Nodes.Add("2", "qX", 10);
                        arbol4Cuat.Tag = "qx";
                        arbol4Cuat.Checked = MyLineCurveCuaX4.IsVisible;
                        arbol4Cuat = this.TechIMU4.Nodes.Add("3", "qY", 11);
                        arbol4Cuat.Tag = "qy";
                        arbol4Cuat.Checked = MyLineCurveCuaY4.IsVisible;
                        arbol4Cuat = this.TechIMU4.Nodes.Add("4", "qZ", 12);
                        arbol4Cuat.Tag = "qz";
                        arbol4Cuat.Checked = MyLineCurveCuaZ4.IsVisible;

                        // Nodes[0] to Nodes[3] reach the four nodes just added only if TechIMU4
                        // had no children before this call; any leftover children would receive
                        // these icons instead.
                        this.TechIMU4.Nodes[0].ImageIndex = 16;
                        this.TechIMU4.Nodes[0].SelectedImageIndex = 16;
                        this.TechIMU4.Nodes[1].ImageIndex = 10;
                        this.TechIMU4.Nodes[1].SelectedImageIndex = 10;
                        this.TechIMU4.Nodes[2].ImageIndex = 11;
                        this.TechIMU4.Nodes[2].SelectedImageIndex = 11;
                        this.TechIMU4.Nodes[3].ImageIndex = 12;
                        this.TechIMU4.Nodes[3].SelectedImageIndex = 12;

                        // In this layout the unit node itself carries the summary tick: it is
                        // ticked only when all four quaternion curves are visible, so one hidden
                        // component unticks the unit while the other three child ticks stay on.
                        if (MyLineCurveCuaW4.IsVisible && MyLineCurveCuaX4.IsVisible && MyLineCurveCuaY4.IsVisible && MyLineCurveCuaZ4.IsVisible)
                        { this.TechIMU4.Checked = true; }
                        else { this.TechIMU4.Checked = false; }

                        // Continues into unit 3, so a count of 4 also builds units 3, 2 and 1.
                        goto case 3;
                    case 3:
                        // Unit 3 uses icon 15 for qW and 7, 8 and 9 for qX, qY and qZ.
                        TreeNode arbol3Cuat = this.TechIMU3.Nodes.Add("1", "qW", 15);
                        arbol3Cuat.Tag = "qw";
                        arbol3Cuat.Checked = MyLineCurveCuaW3.IsVisible;
                        arbol3Cuat = this.TechIMU3.Nodes.Add("2", "qX", 7);
                        arbol3Cuat.Tag = "qx";
                        arbol3Cuat.Checked = MyLineCurveCuaX3.IsVisible;
                        arbol3Cuat = this.TechIMU3.Nodes.Add("3", "qY", 8);
                        arbol3Cuat.Tag = "qy";
                        arbol3Cuat.Checked = MyLineCurveCuaY3.IsVisible;
                        arbol3Cuat = this.TechIMU3.Nodes.Add("4", "qZ", 9);
                        arbol3Cuat.Tag = "qz";
                        arbol3Cuat.Checked = MyLineCurveCuaZ3.IsVisible;

                        this.TechIMU3.Nodes[0].ImageIndex = 15;
                        this.TechIMU3.Nodes[0].SelectedImageIndex = 15;
                        this.TechIMU3.Nodes[1].ImageIndex = 7;
                        this.TechIMU3.Nodes[1].SelectedImageIndex = 7;
                        this.TechIMU3.Nodes[2].ImageIndex = 8;
                        this.TechIMU3.Nodes[2].SelectedImageIndex = 8;
                        this.TechIMU3.Nodes[3].ImageIndex = 9;
                        this.TechIMU3.Nodes[3].SelectedImageIndex = 9;

                        if (MyLineCurveCuaW3.IsVisible && MyLineCurveCuaX3.IsVisible && MyLineCurveCuaY3.IsVisible && MyLineCurveCuaZ3.IsVisible)
                        { this.TechIMU3.Checked = true; }
                        else { this.TechIMU3.Checked = false; }

                        // Continues into unit 2.
                        goto case 2;
                    case 2:
                        // Unit 2 uses icon 14 for qW and 4, 5 and 6 for qX, qY and qZ.
                        TreeNode arbol2Cuat = this.TechIMU2.Nodes.Add("1", "qW", 14);
                        arbol2Cuat.Tag = "qw";
                        arbol2Cuat.Checked = MyLineCurveCuaW2.IsVisible;
                        arbol2Cuat = this.TechIMU2.Nodes.Add("2", "qX", 4);
                        arbol2Cuat.Tag = "qx";
                        arbol2Cuat.Checked = MyLineCurveCuaX2.IsVisible;
                        arbol2Cuat = this.TechIMU2.Nodes.Add("3", "qY", 5);
                        arbol2Cuat.Tag = "qy";
                        arbol2Cuat.Checked = MyLineCurveCuaY2.IsVisible;
                        arbol2Cuat = this.TechIMU2.Nodes.Add("4", "qZ", 6);
                        arbol2Cuat.Tag = "qz";
                        arbol2Cuat.Checked = MyLineCurveCuaZ2.IsVisible;

                        this.TechIMU2.Nodes[0].ImageIndex = 14;
                        this.TechIMU2.Nodes[0].SelectedImageIndex = 14;
                        this.TechIMU2.Nodes[1].ImageIndex = 4;
                        this.TechIMU2.Nodes[1].SelectedImageIndex = 4;
                        this.TechIMU2.Nodes[2].ImageIndex = 5;
                        this.TechIMU2.Nodes[2].SelectedImageIndex = 5;
                        this.TechIMU2.Nodes[3].ImageIndex = 6;
                        this.TechIMU2.Nodes[3].SelectedImageIndex = 6;

                        if (MyLineCurveCuaW2.IsVisible && MyLineCurveCuaX2.IsVisible && MyLineCurveCuaY2.IsVisible && MyLineCurveCuaZ2.IsVisible)
                        { this.TechIMU2.Checked = true; }
                        else { this.TechIMU2.Checked = false; }

                        // Continues into unit 1, which every count from 1 to 4 ends on.
                        goto case 1;
                    case 1:
                        // Unit 1 reads the unsuffixed MyLineCurveCua curves and uses icon 13 for
                        // qW and 1, 2 and 3 for the rest.
                        TreeNode arbolCuat = this.TechIMU1.Nodes.Add("1", "qW", 13);
                        arbolCuat.Tag = "qw";
                        arbolCuat.Checked = MyLineCurveCuaW.IsVisible;
                        arbolCuat = this.TechIMU1.Nodes.Add("2", "qX", 1);
                        arbolCuat.Tag = "qx";
                        arbolCuat.Checked = MyLineCurveCuaX.IsVisible;
                        arbolCuat = this.TechIMU1.Nodes.Add("3", "qY", 2);
                        arbolCuat.Tag = "qy";
                        arbolCuat.Checked = MyLineCurveCuaY.IsVisible;
                        arbolCuat = this.TechIMU1.Nodes.Add("4", "qZ", 3);
                        arbolCuat.Tag = "qz";
                        arbolCuat.Checked = MyLineCurveCuaZ.IsVisible;

                        this.TechIMU1.Nodes[0].ImageIndex = 13;
                        this.TechIMU1.Nodes[0].SelectedImageIndex = 13;
                        this.TechIMU1.Nodes[1].ImageIndex = 1;
                        this.TechIMU1.Nodes[1].SelectedImageIndex = 1;
                        this.TechIMU1.Nodes[2].ImageIndex = 2;
                        this.TechIMU1.Nodes[2].SelectedImageIndex = 2;
                        this.TechIMU1.Nodes[3].ImageIndex = 3;
                        this.TechIMU1.Nodes[3].SelectedImageIndex = 3;

                        if (MyLineCurveCuaW.IsVisible && MyLineCurveCuaX.IsVisible && MyLineCurveCuaY.IsVisible && MyLineCurveCuaZ.IsVisible)
                        { this.TechIMU1.Checked = true; }
                        else { this.TechIMU1.Checked = false; }
                        // Only exit from the quaternion switch for imus 1 to 4.
                        break;
                }

                // Only options 4 and 5 call CambiarEjesCuaternio; an option of 6 or more still
                // gets the quaternion nodes but not this call. The call comes before EndUpdate, so
                // its text changes are painted together with the new nodes.
                if (option == 4 || option == 5)
                {
                    CambiarEjesCuaternio();
                }

            }
            // Painting resumes only here, after every covered unit has been built and relabelled,
            // so the tree is redrawn once rather than once per added node.
            arbolEjes.EndUpdate();
            // Collapsing after EndUpdate leaves every unit folded when the rebuild finishes, so
            // the new children stay hidden until the user expands a unit.
            arbolEjes.CollapseAll();
        }

        /// <summary>
        /// Sets the texts of the first four children of each unit, from imus down to 1, to qW, qX,
        /// qY and qZ with the same goto chain as ArbolModo. It indexes Nodes[0] to Nodes[3]
        /// directly, so every covered unit must already have at least four children or the indexer
        /// throws ArgumentOutOfRangeException; ArbolModo calls it only after its quaternion branch
        /// has added them. An imus outside 1 to 4 matches no case and changes nothing.
        /// </summary>
        void CambiarEjesCuaternio()
        {
            // Units are relabelled from the highest covered one down; with imus = 2 only TechIMU2
            // and TechIMU1 change.
            switch (imus)
            {
                case 4:
                    TechIMU4.Nodes[0].Text = "qW";
                    TechIMU4.Nodes[1].Text = "qX";
                    TechIMU4.Nodes[2].Text = "qY";
                    TechIMU4.Nodes[3].Text = "qZ";
                    goto case 3;
                case 3:
                    TechIMU3.Nodes[0].Text = "qW";
                    TechIMU3.Nodes[1].Text = "qX";
                    TechIMU3.Nodes[2].Text = "qY";
                    TechIMU3.Nodes[3].Text = "qZ";
                    goto case 2;
                case 2:
                    TechIMU2.Nodes[0].Text = "qW";
                    TechIMU2.Nodes[1].Text = "qX";
                    TechIMU2.Nodes[2].Text = "qY";
                    TechIMU2.Nodes[3].Text = "qZ";
                    goto case 1;
                case 1:
                    TechIMU1.Nodes[0].Text = "qW";
                    TechIMU1.Nodes[1].Text = "qX";
                    TechIMU1.Nodes[2].Text = "qY";
                    TechIMU1.Nodes[3].Text = "qZ";
                    break;
            }
        }

        /// <summary>
        /// Handles the Alinear button; the click's whole effect is setting ALINEAR and clearing
        /// ALINEANDO2, and nothing else runs here.
        /// </summary>
        private void button_Alinear_Click(object sender, EventArgs e)
        {
            ALINEAR = true;
            ALINEANDO2 = false;
        }

        /// <summary>
        /// Windows Forms dispose override: when disposing is true, meaning the call came through
        /// Dispose() rather than a finalizer, it also disposes the designer's components container;
        /// when false, only the base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null when the designer added no components, so the check keeps that
            // case from throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose runs in both modes and after the components, so the Form still releases
            // its own controls and window handle.
            base.Dispose(disposing);
        }
    }
}
