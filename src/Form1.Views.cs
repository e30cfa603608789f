/*
 * Handles the main form's sensor tree, calibration transfer, axis labels and child windows. The
 * field imus (sensor count, 1 to 4) sets how many sensors are handled, and option sets the tree
 * layout and which gauge window class opens. The tree handler keeps parent checkboxes in step with
 * their children. The calibration buttons move a block of 57 floats over _serialPort: one reads
 * them from a text file and writes them to the device, the other reads them back and shows them.
 * ArbolInit assigns the TechIMU1..TechIMU4 node fields, so it must run before the relabelling
 * helpers that use them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace EntornoDesarrolloAlgoritmo
{
	public partial class Form1 : System.Windows.Forms.Form
    {
        #region Arbol_events
        /// <summary>
        /// Ignores which node was clicked and rescans every sensor, setting each parent's check
        /// state from its children's current states.
        /// </summary>
        private void arbolEjes_Click(object sender, System.EventArgs e)
        {
            // With option below 4, each sensor has three groups of three axes, and each group
            // follows its axes. From option 4 up, each sensor has four direct children, and the
            // sensor node follows them.
            if (option < 4)
            {                
                // The goto case chain makes case n handle root node n-1 and then fall to case n-1,
                // so imus = 3 scans Nodes[2], Nodes[1] and Nodes[0]. Any imus outside 1 to 4
                // matches no case and nothing changes.
                switch (imus)
                {
                    case 4:
                    {
                        // All three unchecked clears the group and all three checked sets it. A
                        // mix leaves the group as it was, so a checked group whose Z axis is then
                        // cleared stays checked.
                        if (arbolEjes.Nodes[3].Nodes[0].Nodes[0].Checked == false && arbolEjes.Nodes[3].Nodes[0].Nodes[1].Checked == false && arbolEjes.Nodes[3].Nodes[0].Nodes[2].Checked == false)
                        {
                            arbolEjes.Nodes[3].Nodes[0].Checked = false;
                        }
                        else
                            if (arbolEjes.Nodes[3].Nodes[0].Nodes[0].Checked == true && arbolEjes.Nodes[3].Nodes[0].Nodes[1].Checked == true && arbolEjes.Nodes[3].Nodes[0].Nodes[2].Checked == true)
                            {
                                arbolEjes.Nodes[3].Nodes[0].Checked = true;
                            }
                        if (arbolEjes.Nodes[3].Nodes[1].Nodes[0].Checked == false && arbolEjes.Nodes[3].Nodes[1].Nodes[1].Checked == false && arbolEjes.Nodes[3].Nodes[1].Nodes[2].Checked == false)
                        {
                            arbolEjes.Nodes[3].Nodes[1].Checked = false;
                        }
                        else
                            if (arbolEjes.Nodes[3].Nodes[1].Nodes[0].Checked == true && arbolEjes.Nodes[3].Nodes[1].Nodes[1].Checked == true && arbolEjes.Nodes[3].Nodes[1].Nodes[2].Checked == true)
                            {
                                arbolEjes.Nodes[3].Nodes[1].Checked = true;
                            }
                        if (arbolEjes.Nodes[3].Nodes[2].Nodes[0].Checked == false && arbolEjes.Nodes[3].Nodes[2].Nodes[1].Checked == false && arbolEjes.Nodes[3].Nodes[2].Nodes[2].Checked == false)
                        {
                            arbolEjes.Nodes[3].Nodes[2].Checked = false;
                        }
                        else
                            if (arbolEjes.Nodes[3].Nodes[2].Nodes[0].Checked == true && arbolEjes.Nodes[3].Nodes[2].Nodes[1].Checked == true && arbolEjes.Nodes[3].Nodes[2].Nodes[2].Checked == true)
                            {
                                arbolEjes.Nodes[3].Nodes[2].Checked = true;
                            }
                        // Continues with the next lower root node. No sensor-level node is updated
                        // on this branch.
                        goto case 3;                        
                    }
                    case 3:
                    {
                        if (arbolEjes.Nodes[2].Nodes[0].Nodes[0].Checked == false && arbolEjes.Nodes[2].Nodes[0].Nodes[1].Checked == false && arbolEjes.Nodes[2].Nodes[0].Nodes[2].Checked == false)
                        {
                            arbolEjes.Nodes[2].Nodes[0].Checked = false;
                        }
                        else
                            if (arbolEjes.Nodes[2].Nodes[0].Nodes[0].Checked == true && arbolEjes.Nodes[2].Nodes[0].Nodes[1].Checked == true && arbolEjes.Nodes[2].Nodes[0].Nodes[2].Checked == true)
                            {
                                arbolEjes.Nodes[2].Nodes[0].Checked = true;
                            }
                        if (arbolEjes.Nodes[2].Nodes[1].Nodes[0].Checked == false && arbolEjes.Nodes[2].Nodes[1].Nodes[1].Checked == false && arbolEjes.Nodes[2].Nodes[1].Nodes[2].Checked == false)
                        {
                            arbolEjes.Nodes[2].Nodes[1].Checked = false;
                        }
                        else
                            if (arbolEjes.Nodes[2].Nodes[1].Nodes[0].Checked == true && arbolEjes.Nodes[2].Nodes[1].Nodes[1].Checked == true && arbolEjes.Nodes[2].Nodes[1].Nodes[2].Checked == true)
                            {
                                arbolEjes.Nodes[2].Nodes[1].Checked = true;
                            }
                        if (arbolEjes.Nodes[2].Nodes[2].Nodes[0].Checked == false && arbolEjes.Nodes[2].Nodes[2].Nodes[1].Checked == false && arbolEjes.Nodes[2].Nodes[2].Nodes[2].Checked == false)
                        {
                            arbolEjes.Nodes[2].Nodes[2].Checked = false;
                        }
                        else
                            if (arbolEjes.Nodes[2].Nodes[2].Nodes[0].Checked == true && arbolEjes.Nodes[2].Nodes[2].Nodes[1].Checked == true && arbolEjes.Nodes[2].Nodes[2].Nodes[2].Checked == true)
                            {
                                arbolEjes.Nodes[2].Nodes[2].Checked = true;
                            }
                        goto case 2;
                    }
                    case 2:
                    {
                        if (arbolEjes.Nodes[1].Nodes[0].Nodes[0].Checked == false && arbolEjes.Nodes[1].Nodes[0].Nodes[1].Checked == false && arbolEjes.Nodes[1].Nodes[0].Nodes[2].Checked == false)
                        {
                            arbolEjes.Nodes[1].Nodes[0].Checked = false;
                        }
                        else
                            if (arbolEjes.Nodes[1].Nodes[0].Nodes[0].Checked == true && arbolEjes.Nodes[1].Nodes[0].Nodes[1].Checked == true && arbolEjes.Nodes[1].Nodes[0].Nodes[2].Checked == true)
                            {
                                arbolEjes.Nodes[1].Nodes[0].Checked = true;
                            }
                        if (arbolEjes.Nodes[1].Nodes[1].Nodes[0].Checked == false && arbolEjes.Nodes[1].Nodes[1].Nodes[1].Checked == false && arbolEjes.Nodes[1].Nodes[1].Nodes[2].Checked == false)
                        {
                            arbolEjes.Nodes[1].Nodes[1].Checked = false;
                        }
                        else
                            if (arbolEjes.Nodes[1].Nodes[1].Nodes[0].Checked == true && arbolEjes.Nodes[1].Nodes[1].Nodes[1].Checked == true && arbolEjes.Nodes[1].Nodes[1].Nodes[2].Checked == true)
                            {
                                arbolEjes.Nodes[1].Nodes[1].Checked = true;
                            }
                        if (arbolEjes.Nodes[1].Nodes[2].Nodes[0].Checked == false && arbolEjes.Nodes[1].Nodes[2].Nodes[1].Checked == false && arbolEjes.Nodes[1].Nodes[2].Nodes[2].Checked == false)
                        {
                            arbolEjes.Nodes[1].Nodes[2].Checked = false;
                        }
                        else
                            if (arbolEjes.Nodes[1].Nodes[2].Nodes[0].Checked == true && arbolEjes.Nodes[1].Nodes[2].Nodes[1].Checked == true && arbolEjes.Nodes[1].Nodes[2].Nodes[2].Checked == true)
                            {
                                arbolEjes.Nodes[1].Nodes[2].Checked = true;
                            }
                        goto case 1;
                    }
                    case 1:
                    {
                        if (arbolEjes.Nodes[0].Nodes[0].Nodes[0].Checked == false && arbolEjes.Nodes[0].Nodes[0].Nodes[1].Checked == false && arbolEjes.Nodes[0].Nodes[0].Nodes[2].Checked == false)
                        {
                            arbolEjes.Nodes[0].Nodes[0].Checked = false;
                        }
                        else
                            if (arbolEjes.Nodes[0].Nodes[0].Nodes[0].Checked == true && arbolEjes.Nodes[0].Nodes[0].Nodes[1].Checked == true && arbolEjes.Nodes[0].Nodes[0].Nodes[2].Checked == true)
                            {
                                arbolEjes.Nodes[0].Nodes[0].Checked = true;
                            }
                        if (arbolEjes.Nodes[0].Nodes[1].Nodes[0].Checked == false && arbolEjes.Nodes[0].Nodes[1].Nodes[1].Checked == false && arbolEjes.Nodes[0].Nodes[1].Nodes[2].Checked == false)
                        {
                            arbolEjes.Nodes[0].Nodes[1].Checked = false;
                        }
                        else
                            if (arbolEjes.Nodes[0].Nodes[1].Nodes[0].Checked == true && arbolEjes.Nodes[0].Nodes[1].Nodes[1].Checked == true && arbolEjes.Nodes[0].Nodes[1].Nodes[2].Checked == true)
                            {
                                arbolEjes.Nodes[0].Nodes[1].Checked = true;
                            }
                        if (arbolEjes.Nodes[0].Nodes[2].Nodes[0].Checked == false && arbolEjes.Nodes[0].Nodes[2].Nodes[1].Checked == false && arbolEjes.Nodes[0].Nodes[2].Nodes[2].Checked == false)
                        {
                            arbolEjes.Nodes[0].Nodes[2].Checked = false;
                        }
                        else
                            if (arbolEjes.Nodes[0].Nodes[2].Nodes[0].Checked == true && arbolEjes.Nodes[0].Nodes[2].Nodes[1].Checked == true && arbolEjes.Nodes[0].Nodes[2].Nodes[2].Checked == true)
                            {
                                arbolEjes.Nodes[0].Nodes[2].Checked = true;
                            }
                        // Nodes[0] is always handled last, and the chain stops here.
                        break;
                    }
                }
            }
            else
                if (option >= 4)
                {
                    // Same descending chain as above, but one level higher: each root node follows
                    // its four children.
                    switch (imus)
                    {
                        case 4:
                        {
                            // Four unchecked children clear the root and four checked set it. Any
                            // mix keeps the root's current state.
                            if (arbolEjes.Nodes[3].Nodes[0].Checked == false && arbolEjes.Nodes[3].Nodes[1].Checked == false && arbolEjes.Nodes[3].Nodes[2].Checked == false && arbolEjes.Nodes[3].Nodes[3].Checked == false)
                            {
                                arbolEjes.Nodes[3].Checked = false;
                            }
                            else
                                if (arbolEjes.Nodes[3].Nodes[0].Checked == true && arbolEjes.Nodes[3].Nodes[1].Checked == true && arbolEjes.Nodes[3].Nodes[2].Checked == true && arbolEjes.Nodes[3].Nodes[3].Checked == true)
                                {
                                    arbolEjes.Nodes[3].Checked = true;
                                }
                            goto case 3;
                        }
                        case 3:
                        {
                            if (arbolEjes.Nodes[2].Nodes[0].Checked == false && arbolEjes.Nodes[2].Nodes[1].Checked == false && arbolEjes.Nodes[2].Nodes[2].Checked == false && arbolEjes.Nodes[2].Nodes[3].Checked == false)
                            {
                                arbolEjes.Nodes[2].Checked = false;
                            }
                            else
                                if (arbolEjes.Nodes[2].Nodes[0].Checked == true && arbolEjes.Nodes[2].Nodes[1].Checked == true && arbolEjes.Nodes[2].Nodes[2].Checked == true && arbolEjes.Nodes[2].Nodes[3].Checked == true)
                                {
                                    arbolEjes.Nodes[2].Checked = true;
                                }
                            goto case 2;
                        }
                        case 2:
                        {
                            if (arbolEjes.Nodes[1].Nodes[0].Checked == false && arbolEjes.Nodes[1].Nodes[1].Checked == false && arbolEjes.Nodes[1].Nodes[2].Checked == false && arbolEjes.Nodes[1].Nodes[3].Checked == false)
                            {
                                arbolEjes.Nodes[1].Checked = false;
                            }
                            else
                                if (arbolEjes.Nodes[1].Nodes[0].Checked == true && arbolEjes.Nodes[1].Nodes[1].Checked == true && arbolEjes.Nodes[1].Nodes[2].Checked == true && arbolEjes.Nodes[1].Nodes[3].Checked == true)
                                {
                                    arbolEjes.Nodes[1].Checked = true;
                                }
                            goto case 1;
                        }
                        case 1:
                        {
                            if (arbolEjes.Nodes[0].Nodes[0].Checked == false && arbolEjes.Nodes[0].Nodes[1].Checked == false && arbolEjes.Nodes[0].Nodes[2].Checked == false && arbolEjes.Nodes[0].Nodes[3].Checked == false)
                            {
                                arbolEjes.Nodes[0].Checked = false;
                            }
                            else
                                if (arbolEjes.Nodes[0].Nodes[0].Checked == true && arbolEjes.Nodes[0].Nodes[1].Checked == true && arbolEjes.Nodes[0].Nodes[2].Checked == true && arbolEjes.Nodes[0].Nodes[3].Checked == true)
                                {
                                    arbolEjes.Nodes[0].Checked = true;
                                }
                            break;
                        }
                    }
                }
        }
        #endregion
        #region onClick_del_Caltatix
        /// <summary>
        /// Process.Start with a non-executable string hands it to the shell, which opens the
        /// address in the default handler.
        /// </summary>
        private void pictureBox1_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("www.sensor-maker.example");
        }
        #endregion
        #region Config_WF
        /// <summary>
        /// Reads 57 calibration floats from a text file, packs them into bytes and writes them to
        /// the device after a 'W' command byte. It then reports the one-byte reply.
        /// </summary>
        private void button_WF_Click(object sender, System.EventArgs e)
        {
            // 57 values come from 19 lines of three values each, and 228 bytes is 57 values times
            // 4 bytes per float.
            float[] valorLeido = new float[57];
            byte[] valorBytes = new byte[228];
            byte[] temp_bytes;
            String[] temp_resul;
            int k = 0;

            // The file is only opened and sent when the connection result is ConnectOK.
            if (Connect_Result == CONNECT_RESULT.ConnectOK)
            {
                // Cancelling the dialog ends the method without touching the port.
                if (openFileDialog_F.ShowDialog() == DialogResult.OK)
                {
                    StreamReader sr = new StreamReader(openFileDialog_F.FileName);
                    Int32 i = 0;
                    int errorNumber = 0;
                    // errorNumber is raised before each parse, so after a failure it is the
                    // 1-based number of the field that failed. For example, a bad second value on
                    // the third line (i = 6) reports 8. If the file ends early, Split fails before
                    // the increment, and the number is the count of fields already read.
                    try
                    {
                        for (i = 0; i < 57; i += 3)
                        {
                            string resul = sr.ReadLine();
                            // ReadLine has already removed the line ending, so in practice only
                            // tabs split the fields. Fields after the third on a line, and lines
                            // after the 19th, are ignored.
                            temp_resul = resul.Split(new char[] {'\t', '\n'});
                            errorNumber++;
                            // Invariant culture makes '.' the decimal separator whatever the PC's
                            // regional settings are.
                            valorLeido[i] = float.Parse(temp_resul[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
                            errorNumber++;
                            valorLeido[i+1] = float.Parse(temp_resul[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
                            errorNumber++;
                            valorLeido[i+2] = float.Parse(temp_resul[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                    catch
                    {
                        // The finally block still closes the reader after this return, so a bad
                        // file never leaves it open.
                        System.Windows.Forms.MessageBox.Show("Fallo en la posición nº " + errorNumber.ToString());
                        return;
                    }
                    finally
                    {
                        sr.Close();
                    }
                    // Float k goes to bytes 4k to 4k+3. For example, valorLeido[2] fills bytes 8
                    // to 11. BitConverter uses the machine's byte order.
                    for (i = 0; i < (4 * 57); i += 4)
                    {
                        temp_bytes = System.BitConverter.GetBytes(valorLeido[k]);
                        System.Array.Copy(temp_bytes, 0, valorBytes, i, 4);
                        k++;
                    }

                    // Reads and drops any bytes already waiting, then clears both buffers, so a
                    // stale byte is not taken as the reply to this command.
                    Byte[] Barrera_temp = new Byte[_serialPort.BytesToRead];
                    if (_serialPort.BytesToRead > 0)
                    {
                        _serialPort.Read(Barrera_temp, 0, Barrera_temp.Length);
                    }
                    _serialPort.DiscardInBuffer();
                    _serialPort.DiscardOutBuffer();
                    byte[] BufferReciboSerie = new byte[20];
                    // The frame is 229 bytes: the 'W' command at index 0, followed by the 228 data
                    // bytes.
                    byte[] arrayTemporal = new byte[229];
                    arrayTemporal[0] = (byte)'W';
                    System.Array.Copy(valorBytes, 0, arrayTemporal, 1, 228);

                    _serialPort.Write(arrayTemporal, 0, 229);

                    // Read waits up to ReadTimeout for the device's reply byte; no reply is an
                    // error.
                    try
                    {
                        // Only the first byte of the 20-byte buffer is ever filled.
                        _serialPort.Read(BufferReciboSerie, 0, 1);
                    }
                    catch (TimeoutException)
                    {
                        MessageBox.Show("CALIBRATION", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // A reply of 6 shows the OK box and 15 shows the error box. Any other value
                    // shows nothing.
                    if (BufferReciboSerie[0] == 6)
                    {
                        MessageBox.Show("CALIBRATION", "OK", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    } else if (BufferReciboSerie[0] == 15)
                    {
                        MessageBox.Show("CALIBRATION", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // Reached whenever Connect_Result is anything other than ConnectOK.
                MessageBox.Show("NO CONNECT", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region Config_RF
        /// <summary>
        /// Sends a 'Q' command and reads back 228 bytes in the same layout that button_WF_Click
        /// writes. It converts them to 57 floats and shows them in a new frmCalibracion window.
        /// Unlike the write button, it does not check Connect_Result first.
        /// </summary>
        private void button_RF_Click(object sender, System.EventArgs e)
        {
            // Drains and clears pending input, so the 228 bytes counted below come only from the
            // reply to 'Q'.
            Byte[] Barrera_temp = new Byte[_serialPort.BytesToRead];
            float[] valorLeido = new float[57];
            int i;
            if (_serialPort.BytesToRead > 0)
            {
                _serialPort.Read(Barrera_temp, 0, Barrera_temp.Length);
            }
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();
            byte[] arrayTemporal = new byte[228];
            byte[] arrayCommand = new byte[1];
            arrayCommand[0] = (byte)'Q';
            _serialPort.Write(arrayCommand, 0, 1);

            // Each Read waits up to ReadTimeout for the rest of the 228-byte block; a block that
            // does not all come is an error.
            int leidos = 0;
            try
            {
                do
                {
                    // Read can return fewer bytes than asked for, so leidos tracks the offset. For
                    // example, reads of 100 and then 128 bytes finish the block in two passes.
                    leidos += _serialPort.Read(arrayTemporal, leidos, 228 - leidos);
                }
                while (leidos < 228);
            }
            catch (TimeoutException)
            {
                MessageBox.Show("CALIBRATION", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // convertirlo en float
            for (i=0; i<57; i+=1)
            {
                // Value i comes from bytes 4i to 4i+3, in the machine's byte order, mirroring how
                // the write button packs them.
                valorLeido[i] = System.BitConverter.ToSingle(arrayTemporal, i*4);
            }

            // The window is non-modal, and each click opens another one.
            frmCalibracion frmCalibracion1 = new frmCalibracion(valorLeido);
            frmCalibracion1.Show();
        }
        #endregion
        #region Anyadir_etiquetas
        /// <summary>
        /// Renames the first three children of each sensor node to the rotation-axis labels. It
        /// counts down from imus through the same goto case chain, and any child beyond the third
        /// keeps its text.
        /// </summary>
        private void CambiarEjesOrientacion()
        {
            switch (imus)
            {
                case 4:
                {
                    TechIMU4.Nodes[0].Text = "Mrot X";
                    TechIMU4.Nodes[1].Text = "Mrot Y";
                    TechIMU4.Nodes[2].Text = "Mrot Z";
                    goto case 3;
                }
                case 3:
				{
                    TechIMU3.Nodes[0].Text = "Mrot X";
                    TechIMU3.Nodes[1].Text = "Mrot Y";
                    TechIMU3.Nodes[2].Text = "Mrot Z";
                    goto case 2;
                }
                case 2:
				{
                    TechIMU2.Nodes[0].Text = "Mrot X";
                    TechIMU2.Nodes[1].Text = "Mrot Y";
                    TechIMU2.Nodes[2].Text = "Mrot Z";
                    goto case 1;
                 }
                 case 1:
				 {
                     TechIMU1.Nodes[0].Text = "Mrot X";
                     TechIMU1.Nodes[1].Text = "Mrot Y";
                     TechIMU1.Nodes[2].Text = "Mrot Z";
                     break;
                 }
             }
         }
		
		/// <summary>
		/// Same chain as CambiarEjesOrientacion, but it gives the first three children of each
		/// sensor node the names of the three sensor types.
		/// </summary>
		private void CambiarEjesDigitales()
        {
            switch(imus)
            {
                case 4:
                {
                    TechIMU4.Nodes[0].Text = "Accelerometer";
                    TechIMU4.Nodes[1].Text = "Gyroscope";
                    TechIMU4.Nodes[2].Text = "Magnetometer";
                    goto case 3;
                }
                case 3:
                {
                    TechIMU3.Nodes[0].Text = "Accelerometer";
                    TechIMU3.Nodes[1].Text = "Gyroscope";
                    TechIMU3.Nodes[2].Text = "Magnetometer";
                    goto case 2;
                }
                case 2:
                {
                    TechIMU2.Nodes[0].Text = "Accelerometer";
                    TechIMU2.Nodes[1].Text = "Gyroscope";
                    TechIMU2.Nodes[2].Text = "Magnetometer";
                    goto case 1;
                }
                case 1:
                {
                    TechIMU1.Nodes[0].Text = "Accelerometer";
                    TechIMU1.Nodes[1].Text = "Gyroscope";
                    TechIMU1.Nodes[2].Text = "Magnetometer";
                    break;
                }
            }
        }
        #endregion
        #region Definicion_de_Ayuda
        /// <summary>
        /// Opens the help file named by helpProvider1's HelpNamespace, with this form as the owner.
        /// </summary>
        private void button_help_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Help.ShowHelp(this, helpProvider1.HelpNamespace.ToString());
        }
        #endregion
        #region Definicion_de_Cubo_3D_y_Reloj
        /// <summary>
        /// Keeps a single cube window. While Cubo3Dabierto is true, a click only focuses the
        /// existing window, so a new one opens only after the flag is cleared.
        /// </summary>
        private void button_Cubo_Click(object sender, System.EventArgs e)
        {
            if (Cubo3Dabierto == true)
            {
                c.Focus();
                return;
            }
            // The cube is built for the current sensor count and gets the vertices in MyVertices1
            // before it is first shown.
            c = new Cube3D(imus);
            Cubo3Dabierto = true;
            c.Actualizar(MyVertices1);
            c.Show();
        }
        
        /// <summary>
        /// Closes each serial port that is open and clears its field, then ends the message loop on
        /// this thread.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A port that is not open is neither closed nor set to null.
            if (_serialPort.IsOpen)
            {
                _serialPort.Close();
                _serialPort = null;
            }
            if (_serialPort2.IsOpen)
            {
                _serialPort2.Close();
                _serialPort2 = null;
            }
            if (_serialPort3.IsOpen)
            {
                _serialPort3.Close();
                _serialPort3 = null;
            }
            if (_serialPort4.IsOpen)
            {
                _serialPort4.Close();
                _serialPort4 = null;
            }
            // ExitThread stops the message loop on the current thread rather than calling
            // Application.Exit.
            System.Windows.Forms.Application.ExitThread();
        }

        /// <summary>
        /// Opens the gauge for sensor 1. Option values below 4 use TechIMU1_Gauge and values of 4
        /// or more use TechIMU1_GaugeCua, and each class has its own open flag.
        /// </summary>
        private void button_reloj_Click(object sender, System.EventArgs e)
        {
            if (option < 4)
            {
                // While the flag is set, a click only refocuses the gauge already open.
                if (TechIMU1GaugeAbierto == true)
                {
                    g.Focus();
                    return;
                }
                // Passes option, true, the sensor number 1 and the serial string serial1. The
                // sensor number and serial change in the three handlers below.
                g = new TechIMU1_Gauge(option, true, 1, serial1);
                TechIMU1GaugeAbierto = true;
                // Show(this) makes the main form the gauge's owner. The position is set after the
                // window is shown.
                g.Show(this);
                g.Location = new Point(50, 50);
                return;
            }
            else if (option >= 4)
            {
                if (TechIMU1GaugeAbiertoCUA == true)
                {
                    gCUA.Focus();
                    return;
                }
                // The GaugeCua variant follows the same single-window pattern with its own flag
                // and field.
                gCUA = new TechIMU1_GaugeCua(option, true, 1, serial1);
                TechIMU1GaugeAbiertoCUA = true;
                gCUA.Show(this);
                gCUA.Location = new Point(50, 50);
            }
        }

        /// <summary>
        /// Same as button_reloj_Click, but for sensor 2 with serial2, g2/gCUA2 and their own flags.
        /// </summary>
        private void button_reloj2_Click(object sender, System.EventArgs e)
        {
            if (option < 4)
            {
                if (TechIMU1GaugeAbierto2 == true)
                {
                    g2.Focus();
                    return;
                }
                g2 = new TechIMU1_Gauge(option, true, 2, serial2);
                TechIMU1GaugeAbierto2 = true;
                g2.Show(this);
                // On the option below 4 branch the four gauges are staggered at y = 50, 200, 350
                // and 500. The GaugeCua windows all open at (50, 50).
                g2.Location = new Point(60, 200);
                return;
            }
            else if (option >= 4)
            {
                if (TechIMU1GaugeAbiertoCUA2 == true)
                {
                    gCUA2.Focus();
                    return;
                }
                gCUA2 = new TechIMU1_GaugeCua(option, true, 2, serial2);
                TechIMU1GaugeAbiertoCUA2 = true;
                gCUA2.Show(this);
                gCUA2.Location = new Point(50, 50);
            }
        }

        /// <summary>
        /// Sensor 3 version of the same handler, using serial3, g3/gCUA3 and their flags.
        /// </summary>
        private void button_reloj3_Click(object sender, System.EventArgs e)
        {
            if (option < 4)
            {
                if (TechIMU1GaugeAbierto3 == true)
                {
                    g3.Focus();
                    return;
                }
                g3 = new TechIMU1_Gauge(option, true, 3, serial3);
                TechIMU1GaugeAbierto3 = true;
                g3.Show(this);
                g3.Location = new Point(70, 350);
                return;
            }
            else if (option >= 4)
            {
                if (TechIMU1GaugeAbiertoCUA3 == true)
                {
                    gCUA3.Focus();
                    return;
                }
                gCUA3 = new TechIMU1_GaugeCua(option, true, 3, serial3);
                TechIMU1GaugeAbiertoCUA3 = true;
                gCUA3.Show(this);
                gCUA3.Location = new Point(50, 50);
            }
        }

        /// <summary>
        /// Sensor 4 version of the same handler, using serial4, g4/gCUA4 and their flags.
        /// </summary>
        private void button_reloj4_Click(object sender, System.EventArgs e)
        {
            if (option < 4)
            {
                if (TechIMU1GaugeAbierto4 == true)
                {
                    g4.Focus();
                    return;
                }
                g4 = new TechIMU1_Gauge(option, true, 4, serial4);
                TechIMU1GaugeAbierto4 = true;
                g4.Show(this);
                g4.Location = new Point(80, 500);
                return;
            }
            else if (option >= 4)
            {
                if (TechIMU1GaugeAbiertoCUA4 == true)
                {
                    gCUA4.Focus();
                    return;
                }
                gCUA4 = new TechIMU1_GaugeCua(option, true, 4, serial4);
                TechIMU1GaugeAbiertoCUA4 = true;
                gCUA4.Show(this);
                gCUA4.Location = new Point(50, 50);
            }
        }
        #endregion
       
        #region Kalman
        private void button1_Click(object sender, EventArgs e)
        {
            // The Kalman window gets the first serial port. ShowDialog blocks this form until the
            // window is closed.
            KalmanForm kalmanForm1 = new KalmanForm(_serialPort);
            kalmanForm1.ShowDialog();
        }
		#endregion
		
        #region Arbol_Init
        /// <summary>
        /// Rebuilds the root level of the tree with one checked node per sensor and assigns the
        /// TechIMU1..TechIMU4 fields that the relabelling helpers use.
        /// </summary>
        private void ArbolInit()
        {
            // Clearing first lets repeated calls rebuild the tree instead of adding duplicate
            // sensors.
            arbolEjes.Nodes.Clear();
            // BeginUpdate and EndUpdate suppress redrawing while nodes are added.
            arbolEjes.BeginUpdate();
            switch (imus)
            {
                case 4:
                {
                    // Nodes are added from the highest sensor down, so root order runs opposite to
                    // sensor number. With imus = 4, Nodes[0] is TechIMU4 and Nodes[3] is TechIMU1.
                    // Substring(12, 8) takes characters 13 to 20 of the serial string, so each
                    // serial must have at least 20 characters.
                    TechIMU4 = arbolEjes.Nodes.Add("TechIMU4", "Tech IMU 4 - " + serial4.Substring(12, 8), "Sensor.png");
                    // The Tag holds the sensor number as a string.
                    TechIMU4.Tag = "4";
                    // Every sensor starts checked.
                    TechIMU4.Checked = true;
                    TechIMU4.SelectedImageKey = "Sensor.png";
                    TechIMU4.ImageKey = "Sensor.png";
                    goto case 3;    
                }
                case 3:
                {
                    TechIMU3 = arbolEjes.Nodes.Add("TechIMU3", "Tech IMU 3 - " + serial3.Substring(12, 8), "Sensor.png");
                    TechIMU3.Tag = "3";
                    TechIMU3.Checked = true;
                    TechIMU3.SelectedImageKey = "Sensor.png";
                    TechIMU3.ImageKey = "Sensor.png";
                    goto case 2;
                }
                case 2:
                {
                    TechIMU2 = arbolEjes.Nodes.Add("TechIMU2", "Tech IMU 2 - " + serial2.Substring(12, 8), "Sensor.png");
                    TechIMU2.Tag = "2";
                    TechIMU2.Checked = true;
                    TechIMU2.SelectedImageKey = "Sensor.png";
                    TechIMU2.ImageKey = "Sensor.png";
                    goto case 1;
                }
                case 1:
                {
                    TechIMU1 = arbolEjes.Nodes.Add("TechIMU1", "Tech IMU 1 - " + serial1.Substring(12, 8), "Sensor.png");
                    TechIMU1.Tag = "1";
                    TechIMU1.Checked = true;
                    TechIMU1.SelectedImageKey = "Sensor.png";
                    TechIMU1.ImageKey = "Sensor.png";
                    break;
                }
            }
            arbolEjes.EndUpdate();
            // The tree starts collapsed, with only the sensor nodes showing.
            arbolEjes.CollapseAll();
        }
        #endregion
        
    }
}
