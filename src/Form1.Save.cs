/*
 * Writes the samples captured from one to four IMUs to tab-separated text files when the save
 * button is clicked. The form field option picks one of six layouts, and the field imus sets how
 * many sensor blocks go on each row. The parallel lists MyFrame to MyFrame4 supply one stored
 * array per frame and sensor, all read at the same index. Every layout writes the same header
 * block (file name, clock time, frequency, frame count, port labels and serials), then a two-line
 * column heading, then one row per frame. Options 3 and 5 then prompt for a second file and write
 * the physical readings held in the same frame arrays there.
 */
using System;
using System.Windows.Forms;


namespace EntornoDesarrolloAlgoritmo
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the whole save on the UI thread. It preselects a filter from option, shows the save
        /// dialog, opens the chosen path through the shared fields MyFs and MySw, and lets at most
        /// one option region write and close the file. It expects imus to be 1 to 4, the serial
        /// port field of each IMU in use to be set, and MyFrame to MyFrame4 to hold matching
        /// entries of the right array type. None of this is checked here, and an exception from
        /// opening the file, casting an entry or indexing a list leaves the handler, since it has
        /// no catch of its own.
        /// </summary>
        private void button_Save_Click(object sender, EventArgs e)
        {
            // Holds the outcome of the first dialog only. The second dialog in options 3 and 5 is
            // tested inline, so this variable still holds the first result while the second file
            // is written.
            DialogResult result;

            // Maps the layout in option to the filter the dialog shows first, so the user starts
            // on a matching file type without choosing it. Options 2 and 3 share filter 3, and
            // options 4 and 5 share filter 4, because each pair writes the same kind of first
            // file. A value outside 0 to 5 matches no case and leaves FilterIndex at whatever the
            // dialog last had, for example 2 after a two-file save.
            switch (option)
            {
                case 0:  // Raw Data
                    // FilterIndex in SaveFileDialog counts from 1, so the raw layout takes the
                    // first entry of the filter list rather than index 0.
                    saveFileDialog_Save.FilterIndex = 1;
                    break;

                case 1:  // Physical Data
                    saveFileDialog_Save.FilterIndex = 2;
                    break;

                case 2:  // Orientation Data (mat)
                    saveFileDialog_Save.FilterIndex = 3;
                    break;

                case 3:  // Orientation Data (euler)
                    // The first file for option 3 holds the same nine matrix columns as option 2,
                    // which is why it reuses filter 3. Its physical columns go to a second file,
                    // chosen later under filter 2.
                    saveFileDialog_Save.FilterIndex = 3;
                    break;

                case 4:  // Quaternion Data (Mad)
                    saveFileDialog_Save.FilterIndex = 4;
                    break;

                case 5:  // Quaternion Data
                    // Option 5 writes quaternions first, the same columns as option 4, which is
                    // why it reuses filter 4. Its physical columns go to a second file, chosen
                    // later under filter 2.
                    saveFileDialog_Save.FilterIndex = 4;
                    break;
            }
            // ShowDialog is modal and blocks until the user closes the dialog. No file has been
            // opened before this point, so every way out of the dialog other than OK leaves the
            // disk as it was.
            result = saveFileDialog_Save.ShowDialog();
            // Cancel returns at once, before any FileStream exists, so no empty file is created
            // and the MyFs and MySw fields keep whatever they held before.
            if (result == DialogResult.Cancel)
                return;
            // Only an OK result opens a file. Any other result that is neither OK nor Cancel skips
            // this whole block, and the handler ends without writing or showing a message.
            if (result == DialogResult.OK)
            {
                // FileMode.Create makes a new file, or truncates an existing one to zero length,
                // so saving over an older capture replaces it entirely. FileShare.ReadWrite lets
                // other programs open the file while it is still being written. The stream goes
                // into the form field MyFs rather than a local, and the option region that runs
                // below is the code that closes it.
                MyFs = new System.IO.FileStream(saveFileDialog_Save.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
                // The writer encodes every string as ASCII, so any character outside that set in a
                // port name, file name or serial text comes out as a question mark. Text stays
                // buffered in MySw until Flush or Close is called, which is why each region
                // flushes once after the headings and again after every row.
                MySw = new System.IO.StreamWriter(MyFs, System.Text.Encoding.ASCII);

                #region DIGITAL
                
                // Raw layout. Each entry of MyFrame, and of MyFrame2 to MyFrame4 when more IMUs
                // are in use, must be a ushort[] with at least ten elements. Indices 0 to 9 are
                // written in that order under the ten column names of the heading, so index 0
                // lands under AcceX and index 9 under Temp.
                if (option == 0)
                {
                    // These four variables only name the current frame's array. Inside the loop
                    // each one is pointed at the array stored in its list, not at a copy, so the
                    // printed values are whatever the list holds when the button is pressed.
                    ushort[] InfoSensors = new ushort[10];
                    ushort[] InfoSensors2 = new ushort[10];
                    ushort[] InfoSensors3 = new ushort[10];
                    ushort[] InfoSensors4 = new ushort[10];

                    // The FileInfo is used only to build the "Name:" line, which names the file
                    // created under the name chosen in the dialog.
                    System.IO.FileInfo MyFileInfo = new System.IO.FileInfo (saveFileDialog_Save.FileName);
                    // Title line and rule. Every layout, including the second files of options 3
                    // and 5, begins with these same lines, followed by the General Information and
                    // Specific Information blocks.
                    MySw.WriteLine("Caltatix S.L - Tech IMU 3D USB");
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    // General Information block. It records the file name and the clock reading
                    // taken while saving, not the time the capture itself was taken.
                    MySw.WriteLine("General Information");
                    MySw.WriteLine("-------------------");
                    MySw.WriteLine();
                    // FileInfo.Name is the last component of the path, with its extension. A path
                    // ending in data\run1.txt prints run1.txt, so the directory is not recorded in
                    // the file.
                    MySw.WriteLine("Name:\t\t\t" + MyFileInfo.Name.ToString());
                    // Day, month and year each come from a separate DateTime.Now call and are
                    // joined with hyphens in day-month-year order. Calling ToString on an int adds
                    // no leading zero, so single-digit days and months take one character and the
                    // line's width varies.
                    MySw.WriteLine("Date:\t\t\t" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Year.ToString());
                    // Hours, minutes and seconds are likewise unpadded and read separately. A
                    // clock reading of 09:05:07 prints as 9:5:7, while 14:30:45 prints as
                    // 14:30:45.
                    MySw.WriteLine("Time:\t\t\t" + System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString());
                    MySw.WriteLine();
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    // Specific Information block. It holds fixed text that describes the layout,
                    // followed by values taken from the form and the serial ports at save time.
                    MySw.WriteLine("Specific Information");
                    MySw.WriteLine("--------------------");
                    MySw.WriteLine();
                    // The type, unit and range lines are fixed text for the raw layout. The loop
                    // below prints whatever ushort values are stored and does not test them
                    // against 0 to 4095.
                    MySw.WriteLine("Capture Type:\t\tDigital Data");
                    MySw.WriteLine("Units:\t\t\tUnsigned 12 Bit ADC");
                    MySw.WriteLine("Range:\t\t\t[0,4095]");
                    // The frequency is the control's current decimal value, formatted with the
                    // current culture. It records the setting at the moment of saving, and a
                    // fractional setting would print with that culture's decimal mark.
                    MySw.WriteLine("Frequency (Hz):\t\t" + this.numericUpDown_Frec.Value.ToString());
                    // The frame count is MyFrame.Count - 1, the same bound the row loop uses, so
                    // the header and the number of rows agree. If MyFrame has 101 entries, this
                    // prints 100 and the rows are numbered 1 to 100. An empty MyFrame prints -1
                    // and writes no rows at all.
                    MySw.WriteLine("Frames:\t\t\t" + (MyFrame.Count - 1).ToString());
                    // imus is written as a number and then drives every switch below. A value
                    // outside 1 to 4 matches no case, so the label, serial, heading and data parts
                    // of the file stay empty apart from their fixed prefixes.
                    MySw.WriteLine("Tech IMUs:\t\t" + imus.ToString());
                    MySw.WriteLine("Tech IMU NIDs:\t\t");

                    // Tech IMU Labels
                    MySw.Write("Tech IMU Labels:\t");
                    // Labels line: one entry per IMU, each built from a fixed prefix, the IMU's
                    // index and its port name, separated by tabs. With imus 2 and ports COM3 and
                    // COM4, it reads label 1 - COM3, a tab, then label 2 - COM4.
                    switch (imus)
                    {
                        case 1:
                            // PortName is read from the serial port field of each IMU in use. So
                            // _serialPort must be set whenever imus is 1 or more, and _serialPort2
                            // to _serialPort4 as imus grows. A null field throws here, after the
                            // header lines above are already buffered but before any data row
                            // exists.
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            break;

                        case 2:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            break;

                        case 3:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            break;

                        case 4:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            break;
                    }
                    // Each label is written with Write, so the whole list stays on one line. This
                    // WriteLine ends it.
                    MySw.WriteLine();

                    // Tech IMU Serials
                    MySw.Write("Tech IMU Serials:\t");
                    // Serials line. serial1 to serial4 are printed with ToString in IMU order and
                    // separated by tabs, using only as many as imus names. With imus 3, serial4 is
                    // not read at all.
                    switch (imus)
                    {
                        case 1:
                            MySw.Write(serial1.ToString());
                            break;

                        case 2:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            break;

                        case 3:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            break;

                        case 4:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            MySw.Write("\t" + serial4.ToString());
                            break;
                    }
                    // The first WriteLine ends the serials line, and the second leaves a blank
                    // line before the closing rule.
                    MySw.WriteLine();
                    MySw.WriteLine();

                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    // Captured Data section. It holds two heading lines, a blank line, then
                    // exactly one line per written frame.
                    MySw.WriteLine("Captured Data");
                    MySw.WriteLine("-------------");
                    MySw.WriteLine();
                    // The first heading line places each IMU's port label in the tab-separated
                    // line, with eight tabs between labels. The second heading line starts with
                    // Frame and then repeats the ten raw column names once per IMU, so four IMUs
                    // give 1 + 4 × 10 = 41 names.
                    switch (imus)
                    {
                        case 1:

                            // The single leading tab moves the first port label past the Frame
                            // column.
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString());
                            // The names are written with Write, not WriteLine, so this line is
                            // closed by the WriteLine calls after the switch.
                            MySw.Write("Frame\tAcceX\tAcceY\tAcceZ\tGyroX\tGyroY\tGyroZ\tMagnX\tMagnY\tMagnZ\tTemp");
                            break;

                        case 2:

                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            // For two IMUs, the second block of names starts with a tab, so it
                            // follows Temp of the first block as separate columns.
                            MySw.Write("Frame\tAcceX\tAcceY\tAcceZ\tGyroX\tGyroY\tGyroZ\tMagnX\tMagnY\tMagnZ\tTemp");
                            MySw.Write("\tAcceX\tAcceY\tAcceZ\tGyroX\tGyroY\tGyroZ\tMagnX\tMagnY\tMagnZ\tTemp");
                            break;

                        case 3:

                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("Frame\tAcceX\tAcceY\tAcceZ\tGyroX\tGyroY\tGyroZ\tMagnX\tMagnY\tMagnZ\tTemp");
                            MySw.Write("\tAcceX\tAcceY\tAcceZ\tGyroX\tGyroY\tGyroZ\tMagnX\tMagnY\tMagnZ\tTemp");
                            MySw.Write("\tAcceX\tAcceY\tAcceZ\tGyroX\tGyroY\tGyroZ\tMagnX\tMagnY\tMagnZ\tTemp");
                            break;

                        case 4:

                            // With four IMUs, the first heading line holds four labels joined by
                            // three groups of eight tabs.
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString() + "\t\t\t\t\t\t\t\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            MySw.Write("Frame\tAcceX\tAcceY\tAcceZ\tGyroX\tGyroY\tGyroZ\tMagnX\tMagnY\tMagnZ\tTemp");
                            MySw.Write("\tAcceX\tAcceY\tAcceZ\tGyroX\tGyroY\tGyroZ\tMagnX\tMagnY\tMagnZ\tTemp");
                            MySw.Write("\tAcceX\tAcceY\tAcceZ\tGyroX\tGyroY\tGyroZ\tMagnX\tMagnY\tMagnZ\tTemp");
                            MySw.Write("\tAcceX\tAcceY\tAcceZ\tGyroX\tGyroY\tGyroZ\tMagnX\tMagnY\tMagnZ\tTemp");
                            break;
                    }
                    // The first WriteLine ends the column-name line, and the second leaves a blank
                    // line before the first data row.
                    MySw.WriteLine();
                    MySw.WriteLine();
                    // Flush pushes the header through MySw and MyFs into the file before the loop
                    // starts, so the header is kept even if a later row throws.
                    MySw.Flush();


                    // Rows go from index 0 to MyFrame.Count - 2, so the last entry of MyFrame is
                    // not written. MyFrame alone sets the bound for every IMU, and the other lists
                    // are indexed to match it.
                    for (int i = 0; i < MyFrame.Count - 1; i++)
                    {
                        // The IMU count is tested again for every row. Each case writes IMU 1
                        // first, then IMU 2 and so on, so the data columns follow the same order
                        // as the heading.
                        switch (imus)
                        {
                            case 1:
                                // The cast throws InvalidCastException if the stored entry is not
                                // a ushort[]. Reading indices 0 to 9 also requires at least ten
                                // elements, or the indexing throws.
                                InfoSensors = (ushort[])MyFrame[i];
                                // The frame number is i + 1, so rows count from 1. Concatenating a
                                // ushort calls its ToString, which prints plain digits with no
                                // group separator. A one-IMU row is the frame number and ten
                                // values, each followed by a tab; for example, a row might start
                                // with 1, a tab, 2048, a tab, 2050.
                                MySw.Write((i + 1) + "\t" + InfoSensors[0] + "\t" + InfoSensors[1] + "\t" + InfoSensors[2] + "\t" + InfoSensors[3] + "\t" + InfoSensors[4] + "\t" + InfoSensors[5] + "\t" + InfoSensors[6] + "\t" + InfoSensors[7] + "\t" + InfoSensors[8] + "\t" + InfoSensors[9] + "\t");
                                break;

                            case 2:
                                InfoSensors = (ushort[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0] + "\t" + InfoSensors[1] + "\t" + InfoSensors[2] + "\t" + InfoSensors[3] + "\t" + InfoSensors[4] + "\t" + InfoSensors[5] + "\t" + InfoSensors[6] + "\t" + InfoSensors[7] + "\t" + InfoSensors[8] + "\t" + InfoSensors[9] + "\t");
                                // MyFrame2 is read at the same index as MyFrame, so the lists must
                                // be parallel. Entry i of each list belongs to the same frame, and
                                // each list must hold at least MyFrame.Count - 1 entries, or this
                                // read throws.
                                InfoSensors2 = (ushort[])MyFrame2[i];
                                // IMU 2's values continue on the same line, with no frame number
                                // of their own, right after the tab that ended IMU 1's block.
                                MySw.Write(InfoSensors2[0] + "\t" + InfoSensors2[1] + "\t" + InfoSensors2[2] + "\t" + InfoSensors2[3] + "\t" + InfoSensors2[4] + "\t" + InfoSensors2[5] + "\t" + InfoSensors2[6] + "\t" + InfoSensors2[7] + "\t" + InfoSensors2[8] + "\t" + InfoSensors2[9] + "\t");
                                break;

                            case 3:
                                InfoSensors = (ushort[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0] + "\t" + InfoSensors[1] + "\t" + InfoSensors[2] + "\t" + InfoSensors[3] + "\t" + InfoSensors[4] + "\t" + InfoSensors[5] + "\t" + InfoSensors[6] + "\t" + InfoSensors[7] + "\t" + InfoSensors[8] + "\t" + InfoSensors[9] + "\t");
                                InfoSensors2 = (ushort[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0] + "\t" + InfoSensors2[1] + "\t" + InfoSensors2[2] + "\t" + InfoSensors2[3] + "\t" + InfoSensors2[4] + "\t" + InfoSensors2[5] + "\t" + InfoSensors2[6] + "\t" + InfoSensors2[7] + "\t" + InfoSensors2[8] + "\t" + InfoSensors2[9] + "\t");
                                InfoSensors3 = (ushort[])MyFrame3[i];
                                // IMU 3 adds a third block of ten values from MyFrame3 at the same
                                // index, so a three-IMU row has 1 + 30 fields.
                                MySw.Write(InfoSensors3[0] + "\t" + InfoSensors3[1] + "\t" + InfoSensors3[2] + "\t" + InfoSensors3[3] + "\t" + InfoSensors3[4] + "\t" + InfoSensors3[5] + "\t" + InfoSensors3[6] + "\t" + InfoSensors3[7] + "\t" + InfoSensors3[8] + "\t" + InfoSensors3[9] + "\t");
                                break;

                            case 4:
                                InfoSensors = (ushort[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0] + "\t" + InfoSensors[1] + "\t" + InfoSensors[2] + "\t" + InfoSensors[3] + "\t" + InfoSensors[4] + "\t" + InfoSensors[5] + "\t" + InfoSensors[6] + "\t" + InfoSensors[7] + "\t" + InfoSensors[8] + "\t" + InfoSensors[9] + "\t");
                                InfoSensors2 = (ushort[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0] + "\t" + InfoSensors2[1] + "\t" + InfoSensors2[2] + "\t" + InfoSensors2[3] + "\t" + InfoSensors2[4] + "\t" + InfoSensors2[5] + "\t" + InfoSensors2[6] + "\t" + InfoSensors2[7] + "\t" + InfoSensors2[8] + "\t" + InfoSensors2[9] + "\t");
                                InfoSensors3 = (ushort[])MyFrame3[i];
                                MySw.Write(InfoSensors3[0] + "\t" + InfoSensors3[1] + "\t" + InfoSensors3[2] + "\t" + InfoSensors3[3] + "\t" + InfoSensors3[4] + "\t" + InfoSensors3[5] + "\t" + InfoSensors3[6] + "\t" + InfoSensors3[7] + "\t" + InfoSensors3[8] + "\t" + InfoSensors3[9] + "\t");
                                InfoSensors4 = (ushort[])MyFrame4[i];
                                // In the four-IMU case the last block ends with its final value
                                // and no tab. For one to three IMUs, every row ends with a tab.
                                // The WriteLine after the switch ends the row either way.
                                MySw.Write(InfoSensors4[0] + "\t" + InfoSensors4[1] + "\t" + InfoSensors4[2] + "\t" + InfoSensors4[3] + "\t" + InfoSensors4[4] + "\t" + InfoSensors4[5] + "\t" + InfoSensors4[6] + "\t" + InfoSensors4[7] + "\t" + InfoSensors4[8] + "\t" + InfoSensors4[9]);
                                break;
                        }
                        // WriteLine ends the row. Flushing after each row sends it to the file, so
                        // if a later cast or index throws, every earlier row is already in the
                        // file.
                        MySw.WriteLine();
                        MySw.Flush();

                    }
                    // CLOSE
                    MySw.Close();
                    // MySw.Close also closes the FileStream it wraps, so this call finds MyFs
                    // already closed and has no further effect. The field keeps a reference to the
                    // closed stream until the next save replaces it.
                    MyFs.Close();
                    // The confirmation appears only when FileName is not empty. The message box is
                    // modal, so the handler does not return until the user dismisses it, and the
                    // file is already closed by then.
                    if (saveFileDialog_Save.FileName != "")
                    {
                        MessageBox.Show("Saved", "Save Ok", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }

                #endregion

                #region PHYSICAL

                // Physical layout. Each entry must be a float[] of at least ten values, written in
                // index order 0 to 9 under AcceX, AcceY, AcceZ, GyroX, GyroY, GyroZ, MagnX, MagnY,
                // MagnZ and Temp.
                if (option == 1)
                {
                    // These variables play the same role as in the raw layout. Inside the loop,
                    // each is pointed at the stored float[] for the current frame.
                    float[] InfoSensors = new float[10];
                    float[] InfoSensors2 = new float[10];
                    float[] InfoSensors3 = new float[10];
                    float[] InfoSensors4 = new float[10];

                    // The header name here is the file name exactly as chosen.
                    System.IO.FileInfo MyFileInfo = new System.IO.FileInfo(saveFileDialog_Save.FileName);
                    // This header block is identical to the raw layout's, except for the type,
                    // unit and range lines.
                    MySw.WriteLine("Caltatix S.L - Tech IMU 3D USB");
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("General Information");
                    MySw.WriteLine("-------------------");
                    MySw.WriteLine();
                    MySw.WriteLine("Name:\t\t\t" + MyFileInfo.Name.ToString());
                    MySw.WriteLine("Date:\t\t\t" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Year.ToString());
                    MySw.WriteLine("Time:\t\t\t" + System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString());
                    MySw.WriteLine();
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Specific Information");
                    MySw.WriteLine("--------------------");
                    MySw.WriteLine();
                    // The capture type names the layout that follows.
                    MySw.WriteLine("Capture Type:\t\tPhysical Data");
                    // Units and ranges are fixed text. The values printed below are not scaled or
                    // clamped to these ranges here, so a stored value outside them is written
                    // unchanged.
                    MySw.WriteLine("Units:\t\t\tAcce: m/s^2, Gyro: rad/s, Magn: uT, Temp: Celsius ");
                    MySw.WriteLine("Range:\t\t\tAcce: [-50,+50], Gyro: [-15,+15], Magn: [-120,+120], Temp: [-40,+120]");
                    MySw.WriteLine("Frequency (Hz):\t\t" + this.numericUpDown_Frec.Value.ToString());
                    // The frame count comes from MyFrame only and matches the row loop below.
                    MySw.WriteLine("Frames:\t\t\t" + (MyFrame.Count - 1).ToString());
                    MySw.WriteLine("Tech IMUs:\t\t" + imus.ToString());
                    MySw.WriteLine("Tech IMU NIDs:\t\t");

                    // Tech IMU Labels
                    MySw.Write("Tech IMU Labels:\t");
                    // Labels line, built from the port names the same way as in the raw layout.
                    switch (imus)
                    {
                        case 1:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            break;

                        case 2:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            break;

                        case 3:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            break;

                        case 4:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            break;
                    }
                    MySw.WriteLine();

                    // Tech IMU Serials
                    MySw.Write("Tech IMU Serials:\t");
                    // Serials line, built the same way as in the raw layout.
                    switch (imus)
                    {
                        case 1:
                            MySw.Write(serial1.ToString());
                            break;

                        case 2:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            break;

                        case 3:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            break;

                        case 4:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            MySw.Write("\t" + serial4.ToString());
                            break;
                    }
                    MySw.WriteLine();
                    MySw.WriteLine();

                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Captured Data");
                    MySw.WriteLine("-------------");
                    MySw.WriteLine();
                    // The physical heading puts two tabs between column names, and eighteen tabs
                    // between port labels on the first line. Each data value below is followed by
                    // a single tab.
                    switch (imus)
                    {
                        case 1:
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString());
                            // For one IMU, this gives Frame plus ten names, in the same order as
                            // indices 0 to 9 of the frame array.
                            MySw.Write("Frame\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp");
                            break;

                        case 2:
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            // For two or more IMUs, the names are joined in a single string per
                            // case, with two tabs after each Temp before the next block begins
                            // with AcceX.
                            MySw.Write("Frame\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp");
                            break;

                        case 3:
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("Frame\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp");
                            break;

                        case 4:
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            MySw.Write("Frame\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp");
                            break;


                    }
                    MySw.WriteLine();
                    MySw.WriteLine();
                    // The heading is flushed before the loop, as in the raw layout, so it is kept
                    // even if a row fails.
                    MySw.Flush();


                    // Same bound as the header count: MyFrame.Count - 1 rows, numbered from 1.
                    for (int i = 0; i < MyFrame.Count - 1; i++)
                    {
                        switch (imus)
                        {
                            case 1:
                                // Cast to float[]. An entry of any other array type, such as the
                                // ushort[] used by the raw layout, throws here, so the lists must
                                // have been filled with floats for this layout.
                                InfoSensors = (float[])MyFrame[i];
                                // Each float is formatted with the pattern 0.000000000: nine fixed
                                // decimal places and at least one integer digit. The invariant
                                // culture keeps the decimal mark a dot on every machine. For
                                // example, -1 prints -1.000000000 and 0.5 prints 0.500000000;
                                // without it, a locale that uses a comma would write commas into
                                // the columns.
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;


                            case 2:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                // IMU 2's block follows on the same line, read at the same index i
                                // from MyFrame2, with the same format and a trailing tab.
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;


                            case 3:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                // IMU 3 adds a third block of ten formatted values. MyFrame3 must
                                // hold at least as many entries as the loop visits.
                                InfoSensors3 = (float[])MyFrame3[i];
                                MySw.Write(InfoSensors3[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 4:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                MySw.Write(InfoSensors3[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors4 = (float[])MyFrame4[i];
                                // The fourth block ends with its last value and no tab, as in the
                                // raw layout.
                                MySw.Write(InfoSensors4[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture));
                                break;
                        }
                        // The row is ended and flushed, so rows written before any failure stay in
                        // the file.
                        MySw.WriteLine();
                        MySw.Flush();

                    }
                    // CLOSE
                    MySw.Close();
                    // MyFs was already closed by the writer's Close, so this call has no further
                    // effect.
                    MyFs.Close();
                    if (saveFileDialog_Save.FileName != "")
                    {
                        // The confirmation is shown after both closes, so all rows are in the file
                        // before the user sees it.
                        MessageBox.Show("Saved", "Save Ok", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }

                #endregion

                #region DIRECTION COSINE MATRIX

                // Matrix layout. Each entry must be a float[] whose first nine values are the
                // matrix. Any indices from 9 upward are not read here.
                if (option == 2)
                {
                    // The frame arrays are pointed at the stored float[] inside the loop, and only
                    // indices 0 to 8 are read from each.
                    float[] InfoSensors = new float[10];
                    float[] InfoSensors2 = new float[10];
                    float[] InfoSensors3 = new float[10];
                    float[] InfoSensors4 = new float[10];

                    System.IO.FileInfo MyFileInfo = new System.IO.FileInfo(saveFileDialog_Save.FileName);
                    MySw.WriteLine("Caltatix S.L - Tech IMU 3D USB");
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("General Information");
                    MySw.WriteLine("-------------------");
                    MySw.WriteLine();
                    MySw.WriteLine("Name:\t\t\t" + MyFileInfo.Name.ToString());
                    MySw.WriteLine("Date:\t\t\t" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Year.ToString());
                    MySw.WriteLine("Time:\t\t\t" + System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString());
                    MySw.WriteLine();
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Specific Information");
                    MySw.WriteLine("--------------------");
                    MySw.WriteLine();
                    // Type, unit and range lines are fixed text. The matrix values are printed as
                    // stored and are not normalised here.
                    MySw.WriteLine("Capture Type:\t\tOrientation Data");
                    MySw.WriteLine("Units:\t\t\tNormalized");
                    MySw.WriteLine("Range:\t\t\t[-1,+1]");
                    MySw.WriteLine("Frequency (Hz):\t\t" + this.numericUpDown_Frec.Value.ToString());
                    // The frame count comes from MyFrame, as in the other layouts.
                    MySw.WriteLine("Frames:\t\t\t" + (MyFrame.Count - 1).ToString());
                    MySw.WriteLine("Tech IMUs:\t\t" + imus.ToString());
                    MySw.WriteLine("Tech IMU NIDs:\t\t");

                    // Tech IMU Labels
                    MySw.Write("Tech IMU Labels:\t");
                    // Labels line, one entry per IMU in use.
                    switch (imus)
                    {
                        case 1:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            break;

                        case 2:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            break;

                        case 3:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            break;

                        case 4:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            break;
                    }
                    MySw.WriteLine();

                    // Tech IMU Serials
                    MySw.Write("Tech IMU Serials:\t");
                    // Serials line, one entry per IMU in use.
                    switch (imus)
                    {
                        case 1:
                            MySw.Write(serial1.ToString());
                            break;

                        case 2:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            break;

                        case 3:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            break;

                        case 4:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            MySw.Write("\t" + serial4.ToString());
                            break;
                    }
                    MySw.WriteLine();
                    MySw.WriteLine();

                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Captured Data");
                    MySw.WriteLine("-------------");
                    MySw.WriteLine();
                    // Matrix heading: Frame, then nine names per IMU. The first line has sixteen
                    // tabs between port labels, and the second has two tabs between column names.
                    switch (imus)
                    {
                        case 1:  // MULTY-LINE HEADING: 10 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString());
                            // The names run MrotXx, MrotYx, MrotZx, then MrotXy, MrotYy, MrotZy,
                            // then MrotXz, MrotYz, MrotZz. By position, MrotXx receives stored
                            // index 0, MrotYx index 3, MrotZx index 6, MrotXy index 1, and so on
                            // up to MrotZz, which receives index 8.
                            MySw.Write("Frame\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            break;

                        case 2:  // MULTY-LINE HEADING: 20 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("Frame\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            // The second IMU's names start with two tabs, the same separation used
                            // between names within a block.
                            MySw.Write("\t\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            break;

                        case 3:  // MULTY-LINE HEADING: 30 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("Frame\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            MySw.Write("\t\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            MySw.Write("\t\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            break;

                        case 4:  // MULTY-LINE HEADING: 40 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            MySw.Write("Frame\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            MySw.Write("\t\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            MySw.Write("\t\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            MySw.Write("\t\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            break;


                    }
                    MySw.WriteLine();
                    MySw.WriteLine();
                    // The heading is flushed before the first row, as in the other layouts.
                    MySw.Flush();


                    // Same bound and numbering as the other layouts: MyFrame.Count - 1 rows
                    // starting at frame 1.
                    for (int i = 0; i < MyFrame.Count - 1; i++)
                    {
                        switch (imus)
                        {
                            case 1:
                                // Only indices 0 to 8 are read, so the stored array needs at least
                                // nine floats.
                                InfoSensors = (float[])MyFrame[i];
                                // Values are written in the order 0, 3, 6, 1, 4, 7, 2, 5, 8. If
                                // the nine stored floats are read as a 3×3 matrix in row-major
                                // order, that is the first column, then the second, then the
                                // third. Stored values 0 through 8 would therefore print as 0, 3,
                                // 6, 1, 4, 7, 2, 5, 8, each with nine decimals and a trailing tab.
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 2:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                // IMU 2's nine values are reordered the same way and follow on the
                                // same line.
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 3:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                // IMU 3 follows with the same reordering, read from MyFrame3 at
                                // index i.
                                MySw.Write(InfoSensors3[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 4:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                MySw.Write(InfoSensors3[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors4 = (float[])MyFrame4[i];
                                // Here the fourth block also ends with a tab, so every matrix row
                                // ends with one whatever imus is.
                                MySw.Write(InfoSensors4[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors4[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors4[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;
                        }
                        // The row is ended and flushed before the next frame is read.
                        MySw.WriteLine();
                        MySw.Flush();

                    }
                    // CLOSE
                    MySw.Close();
                    // The writer's Close has already closed MyFs, so this call has no further
                    // effect.
                    MyFs.Close();
                    if (saveFileDialog_Save.FileName != "")
                    {
                        // Shown after the file is closed, as in the other layouts.
                        MessageBox.Show("Saved", "Save Ok", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }

                #endregion

                #region BOTH EULER AND PHYSICAL

                // Option 3 writes two files from one set of frame arrays. Each entry must be a
                // float[] of at least nineteen values. Indices 0 to 8 are the matrix, written
                // first; indices 9 to 18 are the ten physical values, written to a second file
                // chosen afterwards.
                if (option == 3)
                {
                    // The frame arrays are reassigned from the lists inside both loops. The
                    // highest index either loop reads is 18.
                    float[] InfoSensors = new float[19];
                    float[] InfoSensors2 = new float[19];
                    float[] InfoSensors3 = new float[19];
                    float[] InfoSensors4 = new float[19];

                    System.IO.FileInfo MyFileInfo = new System.IO.FileInfo(saveFileDialog_Save.FileName);
                    MySw.WriteLine("Caltatix S.L - Tech IMU 3D USB");
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("General Information");
                    MySw.WriteLine("-------------------");
                    MySw.WriteLine();
                    MySw.WriteLine("Name:\t\t\t" + MyFileInfo.Name.ToString());
                    MySw.WriteLine("Date:\t\t\t" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Year.ToString());
                    MySw.WriteLine("Time:\t\t\t" + System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString());
                    MySw.WriteLine();
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Specific Information");
                    MySw.WriteLine("--------------------");
                    MySw.WriteLine();
                    // The first file's header and heading are the same as the matrix layout's,
                    // because this file holds only indices 0 to 8.
                    MySw.WriteLine("Capture Type:\t\tOrientation Data");
                    MySw.WriteLine("Units:\t\t\tNormalized");
                    MySw.WriteLine("Range:\t\t\t[-1,+1]");
                    MySw.WriteLine("Frequency (Hz):\t\t" + this.numericUpDown_Frec.Value.ToString());
                    // This count also appears in the second file, since both come from MyFrame.
                    MySw.WriteLine("Frames:\t\t\t" + (MyFrame.Count - 1).ToString());
                    MySw.WriteLine("Tech IMUs:\t\t" + imus.ToString());
                    MySw.WriteLine("Tech IMU NIDs:\t\t");

                    // Tech IMU Labels
                    MySw.Write("Tech IMU Labels:\t");
                    switch (imus)
                    {
                        case 1:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            break;

                        case 2:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            break;

                        case 3:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            break;

                        case 4:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            break;
                    }
                    MySw.WriteLine();

                    // Tech IMU Serials
                    MySw.Write("Tech IMU Serials:\t");
                    switch (imus)
                    {
                        case 1:
                            MySw.Write(serial1.ToString());
                            break;

                        case 2:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            break;

                        case 3:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            break;

                        case 4:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            MySw.Write("\t" + serial4.ToString());
                            break;
                    }
                    MySw.WriteLine();
                    MySw.WriteLine();

                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Captured Data");
                    MySw.WriteLine("-------------");
                    MySw.WriteLine();
                    // Heading identical to the matrix layout, nine names per IMU.
                    switch (imus)
                    {
                        case 1:  // MULTY-LINE HEADING: 10 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("Frame\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            break;

                        case 2:  // MULTY-LINE HEADING: 20 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("Frame\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            MySw.Write("\t\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            break;

                        case 3:  // MULTY-LINE HEADING: 30 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("Frame\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            MySw.Write("\t\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            MySw.Write("\t\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            break;

                        case 4:  // MULTY-LINE HEADING: 40 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            MySw.Write("Frame\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            MySw.Write("\t\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            MySw.Write("\t\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            MySw.Write("\t\tMrotXx\t\tMrotYx\t\tMrotZx\t\tMrotXy\t\tMrotYy\t\tMrotZy\t\tMrotXz\t\tMrotYz\t\tMrotZz");
                            break;


                    }
                    MySw.WriteLine();
                    MySw.WriteLine();
                    MySw.Flush();


                    // First pass over the frames, writing only the matrix part of each entry.
                    for (int i = 0; i < MyFrame.Count - 1; i++)
                    {
                        switch (imus)
                        {
                            case 1:
                                InfoSensors = (float[])MyFrame[i];
                                // Same column-wise order 0, 3, 6, 1, 4, 7, 2, 5, 8 as the matrix
                                // layout. A file saved under option 2 and the first file here
                                // therefore have the same columns.
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 2:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                // IMU 2's matrix part follows on the same line with the same
                                // reordering.
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 3:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                MySw.Write(InfoSensors3[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 4:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                MySw.Write(InfoSensors3[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors4 = (float[])MyFrame4[i];
                                // As in the matrix layout, the fourth block ends with a tab.
                                MySw.Write(InfoSensors4[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors4[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors4[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;
                        }
                        // The row is ended and flushed before the next frame.
                        MySw.WriteLine();
                        MySw.Flush();

                    }
                    // CLOSE
                    MySw.Close();
                    // Closing here completes the first file before the second dialog opens, so
                    // cancelling that dialog still leaves a complete matrix file.
                    MyFs.Close();
                    if (saveFileDialog_Save.FileName != "")
                    {
                        // This confirmation appears before the second dialog, so when both files
                        // are saved the user dismisses two confirmations.
                        MessageBox.Show("Saved", "Save Ok", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // GUARDA UN SEGUNDO EN OTRO FICHERO

                    saveFileDialog_Save.FilterIndex = 2;  // Physical Data

                    // The second dialog preselects the physical filter. FileName still holds the
                    // first file's path, and the dialog offers it as the starting name; accepting
                    // that same path opens it again with FileMode.Create and replaces the matrix
                    // file. Any result other than OK returns with only the first file written.
                    if (saveFileDialog_Save.ShowDialog() != DialogResult.OK)
                        return;

                    // A new stream and writer replace the closed ones in MyFs and MySw. The old
                    // objects were closed above, so the only open file is now the second one.
                    MyFs = new System.IO.FileStream(saveFileDialog_Save.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
                    MySw = new System.IO.StreamWriter(MyFs, System.Text.Encoding.ASCII);

                    // A separate FileInfo gives the second file its own name in its header.
                    System.IO.FileInfo MyFileInfo2 = new System.IO.FileInfo(saveFileDialog_Save.FileName);
                    // The second file gets its own full header, with the physical type, unit and
                    // range lines.
                    MySw.WriteLine("Caltatix S.L - Tech IMU 3D USB");
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("General Information");
                    MySw.WriteLine("-------------------");
                    MySw.WriteLine();
                    MySw.WriteLine("Name:\t\t\t" + MyFileInfo2.Name.ToString());
                    // The date and time are read again, so they can differ from the first file's
                    // header by however long the second dialog stayed open.
                    MySw.WriteLine("Date:\t\t\t" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Year.ToString());
                    MySw.WriteLine("Time:\t\t\t" + System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString());
                    MySw.WriteLine();
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Specific Information");
                    MySw.WriteLine("--------------------");
                    MySw.WriteLine();
                    MySw.WriteLine("Capture Type:\t\tPhysical Data");
                    MySw.WriteLine("Units:\t\t\tAcce: m/s^2, Gyro: rad/s, Magn: uT, Temp: Celsius ");
                    MySw.WriteLine("Range:\t\t\tAcce: [-50,+50], Gyro: [-15,+15], Magn: [-120,+120], Temp: [-40,+120]");
                    MySw.WriteLine("Frequency (Hz):\t\t" + this.numericUpDown_Frec.Value.ToString());
                    // The frame count is still MyFrame.Count - 1, so both files of option 3
                    // report, and hold, the same number of frames.
                    MySw.WriteLine("Frames:\t\t\t" + (MyFrame.Count - 1).ToString());
                    MySw.WriteLine("Tech IMUs:\t\t" + imus.ToString());
                    MySw.WriteLine("Tech IMU NIDs:\t\t");

                    // Tech IMU Labels
                    MySw.Write("Tech IMU Labels:\t");
                    // The labels and serials are rebuilt from the same fields, so both files name
                    // the same ports and serials.
                    switch (imus)
                    {
                        case 1:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            break;

                        case 2:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            break;

                        case 3:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            break;

                        case 4:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            break;
                    }
                    MySw.WriteLine();

                    // Tech IMU Serials
                    MySw.Write("Tech IMU Serials:\t");
                    switch (imus)
                    {
                        case 1:
                            MySw.Write(serial1.ToString());
                            break;

                        case 2:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            break;

                        case 3:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            break;

                        case 4:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            MySw.Write("\t" + serial4.ToString());
                            break;
                    }
                    MySw.WriteLine();
                    MySw.WriteLine();

                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Captured Data");
                    MySw.WriteLine("-------------");
                    MySw.WriteLine();
                    // The heading uses the physical column names, the same as the physical layout,
                    // because the rows below print the physical part of each entry.
                    switch (imus)
                    {
                        case 1:
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("Frame\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp");
                            break;

                        case 2:
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("Frame\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp");
                            break;

                        case 3:
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("Frame\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp");
                            break;

                        case 4:
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            MySw.Write("Frame\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp");
                            break;


                    }
                    MySw.WriteLine();
                    MySw.WriteLine();
                    MySw.Flush();


                    // Second pass over the same frame arrays, with the same bound and numbering,
                    // so row n of both files comes from the same entry.
                    for (int i = 0; i < MyFrame.Count - 1; i++)
                    {
                        switch (imus)
                        {
                            case 1:
                                InfoSensors = (float[])MyFrame[i];
                                // Indices 9 to 18 are printed in order. Index 9 lands under AcceX,
                                // 12 under GyroX, 15 under MagnX and 18 under Temp. Indices 0 to 8
                                // already went to the matrix file.
                                MySw.Write((i + 1) + "\t" + InfoSensors[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[14].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[15].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[16].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[17].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[18].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 2:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[14].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[15].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[16].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[17].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[18].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                // IMU 2's physical part follows on the same line, read at the same
                                // index from MyFrame2.
                                MySw.Write(InfoSensors2[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[14].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[15].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[16].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[17].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[18].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 3:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[14].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[15].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[16].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[17].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[18].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[14].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[15].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[16].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[17].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[18].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                // IMU 3's physical part, from MyFrame3, needs at least nineteen
                                // floats per entry like the others.
                                MySw.Write(InfoSensors3[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[14].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[15].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[16].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[17].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[18].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 4:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[14].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[15].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[16].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[17].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[18].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[14].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[15].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[16].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[17].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[18].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                MySw.Write(InfoSensors3[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[14].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[15].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[16].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[17].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[18].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors4 = (float[])MyFrame4[i];
                                // Every block here ends with a tab, including the fourth, so each
                                // row ends with one.
                                MySw.Write(InfoSensors4[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors4[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[14].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors4[15].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[16].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[17].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[18].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;
                        }
                        // The row is ended and flushed, as in every layout.
                        MySw.WriteLine();
                        MySw.Flush();

                    }
                    // CLOSE
                    MySw.Close();
                    // The writer's Close has already closed the second stream, so this call has no
                    // further effect.
                    MyFs.Close();
                    if (saveFileDialog_Save.FileName != "")
                    {
                        // The second confirmation; after it the handler returns with both files
                        // closed.
                        MessageBox.Show("Saved", "Save Ok", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }

                #endregion

                #region QUATERNIONS (MAD)

                // Quaternion layout. Each entry must be a float[] of at least four values, printed
                // as qW, qX, qY and qZ from indices 0 to 3.
                if (option == 4)
                {
                    float[] InfoSensors = new float[4];
                    float[] InfoSensors2 = new float[4];
                    float[] InfoSensors3 = new float[4];
                    float[] InfoSensors4 = new float[4];

                    // This FileInfo supplies only the Name line of this header.
                    System.IO.FileInfo MyFileInfo = new System.IO.FileInfo(saveFileDialog_Save.FileName);

                    MySw.WriteLine("Caltatix S.L - Tech IMU 3D USB");
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("General Information");
                    MySw.WriteLine("-------------------");
                    MySw.WriteLine();
                    MySw.WriteLine("Name:\t\t\t" + MyFileInfo.Name.ToString());
                    MySw.WriteLine("Date:\t\t\t" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Year.ToString());
                    MySw.WriteLine("Time:\t\t\t" + System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString());
                    MySw.WriteLine();
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Specific Information");
                    MySw.WriteLine("--------------------");
                    MySw.WriteLine();
                    // Fixed type, unit and range text. The four values are printed as stored and
                    // are not normalised here.
                    MySw.WriteLine("Capture Type:\t\tQuaternion Data");
                    MySw.WriteLine("Units:\t\t\tNormalized");
                    MySw.WriteLine("Range:\t\t\t[-1,+1]");
                    MySw.WriteLine("Frequency (Hz):\t\t" + this.numericUpDown_Frec.Value.ToString());
                    // The frame count comes from MyFrame and matches the row loop.
                    MySw.WriteLine("Frames:\t\t\t" + (MyFrame.Count - 1).ToString());
                    MySw.WriteLine("Tech IMUs:\t\t" + imus.ToString());
                    MySw.WriteLine("Tech IMU NIDs:\t\t");

                    // Tech IMU Labels
                    MySw.Write("Tech IMU Labels:\t");
                    // Labels line, one entry per IMU in use.
                    switch (imus)
                    {
                        case 1:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            break;

                        case 2:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            break;

                        case 3:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            break;

                        case 4:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            break;
                    }
                    MySw.WriteLine();

                    // Tech IMU Serials
                    MySw.Write("Tech IMU Serials:\t");
                    // Serials line, one entry per IMU in use.
                    switch (imus)
                    {
                        case 1:
                            MySw.Write(serial1.ToString());
                            break;

                        case 2:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            break;

                        case 3:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            break;

                        case 4:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            MySw.Write("\t" + serial4.ToString());
                            break;
                    }
                    MySw.WriteLine();
                    MySw.WriteLine();

                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Captured Data");
                    MySw.WriteLine("-------------");
                    MySw.WriteLine();
                    // Quaternion heading: Frame plus four names per IMU. The first line has six
                    // tabs between port labels, and the second has two tabs between names.
                    switch (imus)
                    {
                        case 1:  // MULTY-LINE HEADING: 5 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString());
                            // The column counts in the case comments include Frame: with four
                            // IMUs, 1 + 4 × 4 = 17 names.
                            MySw.Write("Frame\tqW\t\tqX\t\tqY\t\tqZ");
                            break;

                        case 2:  // MULTY-LINE HEADING: 9 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("Frame\tqW\t\tqX\t\tqY\t\tqZ");
                            MySw.Write("\t\tqW\t\tqX\t\tqY\t\tqZ");
                            break;

                        case 3:  // MULTY-LINE HEADING: 13 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("Frame\tqW\t\tqX\t\tqY\t\tqZ");
                            MySw.Write("\t\tqW\t\tqX\t\tqY\t\tqZ");
                            MySw.Write("\t\tqW\t\tqX\t\tqY\t\tqZ");
                            break;

                        case 4:  // MULTY-LINE HEADING: 17 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString() + "\t\t\t\t\t\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            MySw.Write("Frame\tqW\t\tqX\t\tqY\t\tqZ");
                            MySw.Write("\t\tqW\t\tqX\t\tqY\t\tqZ");
                            MySw.Write("\t\tqW\t\tqX\t\tqY\t\tqZ");
                            MySw.Write("\t\tqW\t\tqX\t\tqY\t\tqZ");
                            break;


                    }
                    MySw.WriteLine();
                    MySw.WriteLine();
                    // The heading is flushed before the first row.
                    MySw.Flush();


                    // Same bound and numbering as the other layouts.
                    for (int i = 0; i < MyFrame.Count - 1; i++)
                    {
                        switch (imus)
                        {
                            case 1:
                                InfoSensors = (float[])MyFrame[i];
                                // Indices 0 to 3 are written in order, each with nine decimals in
                                // the invariant format and a trailing tab. A stored 1, 0, 0, 0
                                // prints as 1.000000000, 0.000000000, 0.000000000, 0.000000000.
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 2:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                // IMU 2's four values follow on the same line from MyFrame2 at
                                // index i.
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 3:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                // IMU 3's four values follow, read from MyFrame3.
                                MySw.Write(InfoSensors3[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 4:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                MySw.Write(InfoSensors3[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors4 = (float[])MyFrame4[i];
                                // The fourth block ends with a tab like the others.
                                MySw.Write(InfoSensors4[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;
                        }
                        // The row is ended and flushed before the next frame.
                        MySw.WriteLine();
                        MySw.Flush();

                    }
                    // CLOSE
                    MySw.Close();
                    // MyFs was already closed by the writer, so this call has no further effect.
                    MyFs.Close();
                    if (saveFileDialog_Save.FileName != "")
                    {
                        // The confirmation is shown after the quaternion file is closed.
                        MessageBox.Show("Saved", "Save Ok", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }

                #endregion

                #region QUATERNIONS

                // Option 5 writes two files from the same frame arrays. Each entry must be a
                // float[] of at least fourteen values. Indices 0 to 3 are the quaternion, written
                // first; indices 4 to 13 are the ten physical values, written to a second file.
                if (option == 5)
                {
                    // The first loop reads four of the fourteen values, and the second loop reads
                    // the other ten.
                    float[] InfoSensors = new float[14];
                    float[] InfoSensors2 = new float[14];
                    float[] InfoSensors3 = new float[14];
                    float[] InfoSensors4 = new float[14];

                    System.IO.FileInfo MyFileInfo = new System.IO.FileInfo(saveFileDialog_Save.FileName);

                    MySw.WriteLine("Caltatix S.L - Tech IMU 3D USB");
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("General Information");
                    MySw.WriteLine("-------------------");
                    MySw.WriteLine();
                    MySw.WriteLine("Name:\t\t\t" + MyFileInfo.Name.ToString());
                    MySw.WriteLine("Date:\t\t\t" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Year.ToString());
                    MySw.WriteLine("Time:\t\t\t" + System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString());
                    MySw.WriteLine();
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Specific Information");
                    MySw.WriteLine("--------------------");
                    MySw.WriteLine();
                    // The first file's header matches the quaternion layout, since it holds only
                    // indices 0 to 3.
                    MySw.WriteLine("Capture Type:\t\tQuaternion Data");
                    MySw.WriteLine("Units:\t\t\tNormalized");
                    MySw.WriteLine("Range:\t\t\t[-1,+1]");
                    MySw.WriteLine("Frequency (Hz):\t\t" + this.numericUpDown_Frec.Value.ToString());
                    // Both files of option 5 take this count from MyFrame, so they report the same
                    // number of frames.
                    MySw.WriteLine("Frames:\t\t\t" + (MyFrame.Count - 1).ToString());
                    MySw.WriteLine("Tech IMUs:\t\t" + imus.ToString());
                    MySw.WriteLine("Tech IMU NIDs:\t\t");

                    // Tech IMU Labels
                    MySw.Write("Tech IMU Labels:\t");
                    // Labels line, one entry per IMU in use.
                    switch (imus)
                    {
                        case 1:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            break;

                        case 2:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            break;

                        case 3:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            break;

                        case 4:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            break;
                    }
                    MySw.WriteLine();

                    // Tech IMU Serials
                    MySw.Write("Tech IMU Serials:\t");
                    // Serials line, one entry per IMU in use.
                    switch (imus)
                    {
                        case 1:
                            MySw.Write(serial1.ToString());
                            break;

                        case 2:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            break;

                        case 3:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            break;

                        case 4:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            MySw.Write("\t" + serial4.ToString());
                            break;
                    }
                    MySw.WriteLine();
                    MySw.WriteLine();

                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Captured Data");
                    MySw.WriteLine("-------------");
                    MySw.WriteLine();
                    // The heading is identical to the quaternion layout's.
                    switch (imus)
                    {
                        case 1:  // MULTY-LINE HEADING: 5 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("Frame\tqW\t\tqX\t\tqY\t\tqZ");
                            break;

                        case 2:  // MULTY-LINE HEADING: 9 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("Frame\tqW\t\tqX\t\tqY\t\tqZ");
                            MySw.Write("\t\tqW\t\tqX\t\tqY\t\tqZ");
                            break;

                        case 3:  // MULTY-LINE HEADING: 13 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("Frame\tqW\t\tqX\t\tqY\t\tqZ");
                            MySw.Write("\t\tqW\t\tqX\t\tqY\t\tqZ");
                            MySw.Write("\t\tqW\t\tqX\t\tqY\t\tqZ");
                            break;

                        case 4:  // MULTY-LINE HEADING: 17 COLUMN
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString() + "\t\t\t\t\t\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            MySw.Write("Frame\tqW\t\tqX\t\tqY\t\tqZ");
                            MySw.Write("\t\tqW\t\tqX\t\tqY\t\tqZ");
                            MySw.Write("\t\tqW\t\tqX\t\tqY\t\tqZ");
                            MySw.Write("\t\tqW\t\tqX\t\tqY\t\tqZ");
                            break;


                    }
                    MySw.WriteLine();
                    MySw.WriteLine();
                    MySw.Flush();


                    // First pass: quaternion part of each entry only.
                    for (int i = 0; i < MyFrame.Count - 1; i++)
                    {
                        switch (imus)
                        {
                            case 1:
                                InfoSensors = (float[])MyFrame[i];
                                // Same four-value row as the quaternion layout. A frame array
                                // shorter than four floats throws here.
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 2:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                // IMU 2's quaternion follows on the same line.
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 3:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                // IMU 3's quaternion, read from MyFrame3 at index i.
                                MySw.Write(InfoSensors3[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 4:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                MySw.Write(InfoSensors3[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors4 = (float[])MyFrame4[i];
                                // The fourth block ends with a tab like the others.
                                MySw.Write(InfoSensors4[0].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[1].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[2].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[3].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;
                        }
                        MySw.WriteLine();
                        // The row is ended and flushed before the next frame.
                        MySw.Flush();

                    }
                    // CLOSE
                    MySw.Close();
                    // Closing here completes the quaternion file before the second dialog opens,
                    // so cancelling that dialog still leaves it complete.
                    MyFs.Close();
                    if (saveFileDialog_Save.FileName != "")
                    {
                        // The first confirmation comes before the second dialog.
                        MessageBox.Show("Saved", "Save Ok", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // GUARDA UN SEGUNDO EN OTRO FICHERO

                    saveFileDialog_Save.FilterIndex = 2;  // Physical Data

                    // The second dialog preselects the physical filter and starts from the first
                    // file's name still held in FileName. Accepting the same path replaces the
                    // quaternion file, since the stream below uses FileMode.Create. Any result
                    // other than OK returns with only the first file written.
                    if (saveFileDialog_Save.ShowDialog() != DialogResult.OK)
                        return;

                    // A new stream and writer replace the closed ones in the shared fields, for
                    // the second file only.
                    MyFs = new System.IO.FileStream(saveFileDialog_Save.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
                    MySw = new System.IO.StreamWriter(MyFs, System.Text.Encoding.ASCII);

                    // This FileInfo gives the second file's header its own name, taken from the
                    // second dialog.
                    System.IO.FileInfo MyFileInfo2 = new System.IO.FileInfo(saveFileDialog_Save.FileName);
                    // The second file gets the full header again, with physical type, unit and
                    // range lines.
                    MySw.WriteLine("Caltatix S.L - Tech IMU 3D USB");
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("General Information");
                    MySw.WriteLine("-------------------");
                    MySw.WriteLine();
                    MySw.WriteLine("Name:\t\t\t" + MyFileInfo2.Name.ToString());
                    // The date and time are read again, after the second dialog closed.
                    MySw.WriteLine("Date:\t\t\t" + System.DateTime.Now.Day.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Year.ToString());
                    MySw.WriteLine("Time:\t\t\t" + System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString());
                    MySw.WriteLine();
                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Specific Information");
                    MySw.WriteLine("--------------------");
                    MySw.WriteLine();
                    MySw.WriteLine("Capture Type:\t\tPhysical Data");
                    MySw.WriteLine("Units:\t\t\tAcce: m/s^2, Gyro: rad/s, Magn: uT, Temp: Celsius ");
                    MySw.WriteLine("Range:\t\t\tAcce: [-50,+50], Gyro: [-15,+15], Magn: [-120,+120], Temp: [-40,+120]");
                    MySw.WriteLine("Frequency (Hz):\t\t" + this.numericUpDown_Frec.Value.ToString());
                    // The frame count is still taken from MyFrame, matching the second loop.
                    MySw.WriteLine("Frames:\t\t\t" + (MyFrame.Count - 1).ToString());
                    MySw.WriteLine("Tech IMUs:\t\t" + imus.ToString());
                    MySw.WriteLine("Tech IMU NIDs:\t\t");

                    // Tech IMU Labels
                    MySw.Write("Tech IMU Labels:\t");
                    // The labels and serials repeat those of the first file, read from the same
                    // fields.
                    switch (imus)
                    {
                        case 1:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            break;

                        case 2:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            break;

                        case 3:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            break;

                        case 4:
                            MySw.Write("Tech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            break;
                    }
                    MySw.WriteLine();

                    // Tech IMU Serials
                    MySw.Write("Tech IMU Serials:\t");
                    switch (imus)
                    {
                        case 1:
                            MySw.Write(serial1.ToString());
                            break;

                        case 2:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            break;

                        case 3:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            break;

                        case 4:
                            MySw.Write(serial1.ToString());
                            MySw.Write("\t" + serial2.ToString());
                            MySw.Write("\t" + serial3.ToString());
                            MySw.Write("\t" + serial4.ToString());
                            break;
                    }
                    MySw.WriteLine();
                    MySw.WriteLine();

                    MySw.WriteLine("==========================================================================");
                    MySw.WriteLine();

                    MySw.WriteLine("Captured Data");
                    MySw.WriteLine("-------------");
                    MySw.WriteLine();
                    // The heading uses the physical column names, the same as the physical layout.
                    switch (imus)
                    {
                        case 1:
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString());
                            MySw.Write("Frame\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp");
                            break;

                        case 2:
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString());
                            MySw.Write("Frame\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp");
                            break;

                        case 3:
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString());
                            MySw.Write("Frame\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp");
                            break;

                        case 4:
                            MySw.WriteLine("\tTech IMU 1 - " + this._serialPort.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 2 - " + this._serialPort2.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 3 - " + this._serialPort3.PortName.ToString() + "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tTech IMU 4 - " + this._serialPort4.PortName.ToString());
                            MySw.Write("Frame\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp\t\tAcceX\t\tAcceY\t\tAcceZ\t\tGyroX\t\tGyroY\t\tGyroZ\t\tMagnX\t\tMagnY\t\tMagnZ\t\tTemp");
                            break;


                    }
                    MySw.WriteLine();
                    MySw.WriteLine();
                    // The heading is flushed before the second pass begins.
                    MySw.Flush();


                    // Second pass over the same entries, with the same bound and numbering, so row
                    // n of both files comes from the same frame.
                    for (int i = 0; i < MyFrame.Count - 1; i++)
                    {
                        switch (imus)
                        {
                            case 1:
                                InfoSensors = (float[])MyFrame[i];
                                // Indices 4 to 13 are printed in order. Index 4 lands under AcceX,
                                // 7 under GyroX, 10 under MagnX and 13 under Temp. Indices 0 to 3
                                // already went to the quaternion file.
                                MySw.Write((i + 1) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 2:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                // IMU 2's physical part follows on the same line, read from
                                // MyFrame2 at index i.
                                MySw.Write(InfoSensors2[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 3:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                // IMU 3's physical part, read from MyFrame3; each entry needs at
                                // least fourteen floats.
                                MySw.Write(InfoSensors3[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;

                            case 4:
                                InfoSensors = (float[])MyFrame[i];
                                MySw.Write((i + 1) + "\t" + InfoSensors[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors2 = (float[])MyFrame2[i];
                                MySw.Write(InfoSensors2[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors2[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors2[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors3 = (float[])MyFrame3[i];
                                MySw.Write(InfoSensors3[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors3[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors3[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                InfoSensors4 = (float[])MyFrame4[i];
                                // The fourth block ends with a tab, so every row of this file ends
                                // with one.
                                MySw.Write(InfoSensors4[4].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[5].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[6].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors4[7].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[8].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[9].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" +
                                                        InfoSensors4[10].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[11].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[12].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t" + InfoSensors4[13].ToString("0.000000000", System.Globalization.CultureInfo.InvariantCulture) + "\t");
                                break;
                        }
                        // The row is ended and flushed, as in every layout.
                        MySw.WriteLine();
                        MySw.Flush();

                    }
                    // CLOSE
                    MySw.Close();
                    // The writer's Close has already closed the second stream, so this call has no
                    // further effect.
                    MyFs.Close();
                    if (saveFileDialog_Save.FileName != "")
                    {
                        // The last confirmation; after it the handler returns with both option 5
                        // files closed.
                        MessageBox.Show("Saved", "Save Ok", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }

                #endregion
            }
        }
    }
}
