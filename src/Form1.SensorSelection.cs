/*
 * Handles frames from the fourth IMU and the sensor-selection and disconnect controls of the main
 * form. Each IMU 4 frame is copied, counted and stored in MyFrame4. When the 3D cube window is
 * open with sensor 4 selected, the frame's quaternion becomes a rotation matrix that turns the
 * eight base vertices in MyCaja1 into MyVertices1. The four IMU checkboxes form a chain: a sensor
 * can be checked only when the one before it is, and a lower one cannot be cleared while a higher
 * one is checked. The shared disc flag is set by the disconnect handler during its reset so the
 * checkbox handlers force every box off.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using OpenTK;
#endregion

namespace EntornoDesarrolloAlgoritmo {
	/// <summary>
	/// Summary description for Form1.	
	/// </summary>
	/// 
	public partial class Form1 : System.Windows.Forms.Form {
		#region Member Functions
		/// <summary>
		/// Raises the event first, then copies the 14 values of datosFrameCuaternioF4 into an array
		/// allocated on each call, so every entry added to MyFrame4 is a distinct array while
		/// auxdatosFrameCuaternioF4 holds only the latest frame.
		/// </summary>
		protected virtual void OnFrameReceivedCuaternioFIMU4(EventArgs e) {
			float[]   aux = new float[14];
			float[]   vec = new float[3];
			Vector3   v = new Vector3();
			float     x, y, z;
			double    norma_4;
			double[]  cuaternio4 = new double[4];
			double[]  matricecuaternio4 = new double[9];
			float[]   matriz_escalado_final = new float[9];


			if (frameReceivedCuaternioFIMU4Handler != null)
				frameReceivedCuaternioFIMU4Handler(this, e);
			for (int i = 0; i < 14; i++) {
				aux[i] = datosFrameCuaternioF4[i];
				auxdatosFrameCuaternioF4[i] = datosFrameCuaternioF4[i];
			}
			NumFrames4++;
			MyFrame4.Add(aux);
			if (Cubo3Dabierto && c.Cerrado() == false) {
				if (c.SensorSeleccionado() == 4) {
					// Matriz de Rotación para este IMU  

					cuaternio4[0] = aux[1];
					// The frame carries the scalar part in aux[0] and the vector part in
					// aux[1..3]; here the scalar is moved to index 3, the order the matrix terms
					// below use.
					cuaternio4[1] = aux[2];
					cuaternio4[2] = aux[3];
					cuaternio4[3] = aux[0];

					// Calculamos la norma del cuaternio  
					norma_4 = Math.Sqrt(cuaternio4[0] * cuaternio4[0] + cuaternio4[1] * cuaternio4[1] + cuaternio4[2] * cuaternio4[2] + cuaternio4[3] * cuaternio4[3]);

					// Formamos una matriz de rotación para el determinado cuaternio  
					matricecuaternio4[0] = (cuaternio4[0] * cuaternio4[0] - cuaternio4[1] * cuaternio4[1] - cuaternio4[2] * cuaternio4[2] + cuaternio4[3] * cuaternio4[3]);
					// Every term is quadratic in the components, so dividing by the squared norm
					// afterwards makes the result independent of the quaternion's length. With aux
					// = {1,0,0,0} the quaternion is (0,0,0,1), slots 0, 4 and 8 become 1 and the
					// rest 0, the identity. With aux = {2,0,0,0} those slots are 4, and dividing
					// by 2*2 brings them back to 1. An all-zero quaternion gives a zero norm, and
					// every entry becomes NaN.
					matricecuaternio4[1] = 2 * (cuaternio4[0] * cuaternio4[1] + cuaternio4[2] * cuaternio4[3]);
					matricecuaternio4[2] = 2 * (cuaternio4[0] * cuaternio4[2] - cuaternio4[1] * cuaternio4[3]);
					matricecuaternio4[3] = 2 * (cuaternio4[0] * cuaternio4[1] - cuaternio4[2] * cuaternio4[3]);
					matricecuaternio4[4] = (-cuaternio4[0] * cuaternio4[0] + cuaternio4[1] * cuaternio4[1] - cuaternio4[2] * cuaternio4[2] + cuaternio4[3] * cuaternio4[3]);
					matricecuaternio4[5] = 2 * (cuaternio4[1] * cuaternio4[2] + cuaternio4[3] * cuaternio4[0]);
					matricecuaternio4[6] = 2 * (cuaternio4[0] * cuaternio4[2] + cuaternio4[1] * cuaternio4[3]);
					matricecuaternio4[7] = 2 * (cuaternio4[1] * cuaternio4[2] - cuaternio4[3] * cuaternio4[0]);
					matricecuaternio4[8] = (-cuaternio4[0] * cuaternio4[0] - cuaternio4[1] * cuaternio4[1] + cuaternio4[2] * cuaternio4[2] + cuaternio4[3] * cuaternio4[3]);

					// dividimos por la norma al cuadrado la matríz 
					for (int i = 0; i < 9; i++)
						matriz_escalado_final[i] = Convert.ToSingle(matricecuaternio4[i] / (norma_4 * norma_4));

					// una vez que he calculado la matriz de rotación se le aplica 
					// esa matriz a cada vértice que posee el cubo.

					for (int i = 0; i < 8; i++) {
						// Each pass reads the fixed base cube, so rotations never build up from
						// frame to frame. X and Y are swapped going in and swapped back when the
						// output is written.
						v = (Vector3)MyCaja1[i];
						vec[0] = v.Y;
						vec[1] = v.X;
						vec[2] = v.Z;

						// Each output is the dot product of the swapped vertex with one column of
						// the nine stored values (slots 0, 3, 6 for the first). The vertex is
						// therefore treated as a row vector. The first result goes to y and the
						// second to x, which undoes the swap.
						y = vec[0] * matriz_escalado_final[0] + vec[1] * matriz_escalado_final[3] + vec[2] * matriz_escalado_final[6];
						x = vec[0] * matriz_escalado_final[1] + vec[1] * matriz_escalado_final[4] + vec[2] * matriz_escalado_final[7];
						z = vec[0] * matriz_escalado_final[2] + vec[1] * matriz_escalado_final[5] + vec[2] * matriz_escalado_final[8];

						// Proyectar cada vértice en la dirección actual de la IMU. 
						MyVertices1[i] = new Vector3(x, y, z);
					}
				}
			}
		}
		#endregion

		#region Event Handlers
		//-----------------------------------------SENSOR1-------------------------------

		private void checkBox_IMU1_CheckedChanged(object sender, System.EventArgs e) {
			// While disc is set, a disconnect reset is running and the box is kept off. Otherwise
			// unchecking is refused while any higher sensor is checked. Setting Checked back to
			// true raises this handler again, and that second pass enables comboBox_Connect.
			if (disc == false) {
				if (checkBox_IMU1.Checked == true) {
					comboBox_Connect.Enabled = true;
				}
				else
					if ((checkBox_IMU2.Checked == true) || (checkBox_IMU3.Checked == true) || (checkBox_IMU4.Checked == true)) {
						checkBox_IMU1.Checked = true;
						comboBox_Connect.Enabled = true;
					}
					else {
						comboBox_Connect.Enabled = false;
					}
			}
			else
				checkBox_IMU1.Checked = false;
		}

		//-----------------------------------------SENSOR2-------------------------------
		private void checkBox_IMU2_CheckedChanged(object sender, System.EventArgs e) {
			// IMU 2 can be checked only once IMU 1 is; otherwise it is cleared again. Like IMU 1,
			// it cannot be cleared while IMU 3 or IMU 4 is checked.
			if (disc == false) {
				if (checkBox_IMU1.Checked == true) {
					if (checkBox_IMU2.Checked == true) {
						comboBox_Connect2.Enabled = true;
					}
					else
						if ((checkBox_IMU3.Checked == true) || (checkBox_IMU4.Checked == true)) {
							checkBox_IMU2.Checked = true;
							comboBox_Connect2.Enabled = true;
						}
						else {
							comboBox_Connect2.Enabled = false;
						}
				}
				else
					checkBox_IMU2.Checked = false;

			}
			else
				checkBox_IMU2.Checked = false;
		}

		//-----------------------------------------SENSOR3-------------------------------
		private void checkBox_IMU3_CheckedChanged(object sender, System.EventArgs e) {
			// Same rule one step up: this needs IMU 2 checked and stays checked while IMU 4 is.
			if (disc == false) {
				if (checkBox_IMU2.Checked == true) {
					if (checkBox_IMU3.Checked == true) {
						comboBox_Connect3.Enabled = true;
					}
					else
						if (checkBox_IMU4.Checked == true) {
							checkBox_IMU3.Checked = true;
							comboBox_Connect3.Enabled = true;
						}
						else {
							comboBox_Connect3.Enabled = false;
						}
				}
				else
					checkBox_IMU3.Checked = false;
			}
			else
				checkBox_IMU3.Checked = false;
		}

		//-----------------------------------------SENSOR4-------------------------------
		private void checkBox_IMU4_CheckedChanged(object sender, System.EventArgs e) {
			// Last link of the chain: it needs only IMU 3 checked and has no higher sensor holding
			// it on.
			if (disc == false) {
				if (checkBox_IMU3.Checked == true) {
					if (checkBox_IMU4.Checked == true) {
						comboBox_Connect4.Enabled = true;
					}
					else {
						comboBox_Connect4.Enabled = false;
					}
				}
				else
					checkBox_IMU4.Checked = false;
			}
			else
				checkBox_IMU4.Checked = false;
		}

		/// <summary>
		/// Form1 Load.
		///</summary>
		private void Form1_Load(object sender, System.EventArgs e) {
			// The help file is looked for in the folder of the executable.
			helpProvider1.HelpNamespace = Application.StartupPath + "\\" + "Help Tech IMU 3D USB.chm";
			option = 0;
			ArbolInit();
			// Turns off the WinForms check that throws when a control is used from a thread other
			// than the one that created it.
			CheckForIllegalCrossThreadCalls = false;
		}

		/// <summary>
		/// button_disc Click.
		/// </summary>
		private void button_disc_Click(object sender, System.EventArgs e) {
			Disconnect();
			// Set before the boxes are unchecked below. Without it, clearing IMU 1 while IMU 2 is
			// still checked would re-check IMU 1 through the chain rule.
			disc = true;
			imus = 0;

			//===========================================================================================
			// NUEVAS FUNCIONES
			option = 0;
			groupBox2.Enabled = false;
			groupBox3.Enabled = false;
			groupBox4.Enabled = false;
			groupBox5_Vistas.Enabled = false;
			button_reloj.Enabled = false;
			button_reloj2.Enabled = false;
			button_reloj3.Enabled = false;
			button_reloj4.Enabled = false;
			//===========================================================================================

			button_Connect.Enabled = true;
			checkBox_IMU1.Checked = false;
			comboBox_Connect.Enabled = false;
			checkBox_IMU2.Checked = false;
			comboBox_Connect2.Enabled = false;
			checkBox_IMU3.Checked = false;
			comboBox_Connect3.Enabled = false;
			checkBox_IMU4.Checked = false;
			comboBox_Connect4.Enabled = false;



			//===========================================================================================
			// Borrado de datos
			SSAux = 0;
			MMAux = 0;
			HHAux = 0;
			textBox_NumFrames.Text = "";
			Temp = 0;
			button_Alinear.Enabled = false;
			// IMU 1
			MyListAccX.Clear();
			MyListAccY.Clear();
			MyListAccZ.Clear();
			MyListGyrX.Clear();
			MyListGyrY.Clear();
			MyListGyrZ.Clear();
			MyListMagX.Clear();
			MyListMagY.Clear();
			MyListMagZ.Clear();
			MyFrame.Clear();
			NumFrames = 0;
			Temp = 0;
			// IMU 2
			MyListAccX2.Clear();
			MyListAccY2.Clear();
			MyListAccZ2.Clear();
			MyListGyrX2.Clear();
			MyListGyrY2.Clear();
			MyListGyrZ2.Clear();
			MyListMagX2.Clear();
			MyListMagY2.Clear();
			MyListMagZ2.Clear();
			MyFrame2.Clear();
			NumFrames2 = 0;
			Temp2 = 0;
			// IMU 3
			MyListAccX3.Clear();
			MyListAccY3.Clear();
			MyListAccZ3.Clear();
			MyListGyrX3.Clear();
			MyListGyrY3.Clear();
			MyListGyrZ3.Clear();
			MyListMagX3.Clear();
			MyListMagY3.Clear();
			MyListMagZ3.Clear();
			MyFrame3.Clear();
			NumFrames3 = 0;
			Temp3 = 0;
			// IMU 4
			MyListAccX4.Clear();
			MyListAccY4.Clear();
			MyListAccZ4.Clear();
			MyListGyrX4.Clear();
			MyListGyrY4.Clear();
			MyListGyrZ4.Clear();
			MyListMagX4.Clear();
			MyListMagY4.Clear();
			MyListMagZ4.Clear();
			MyFrame4.Clear();
			NumFrames4 = 0;
			Temp4 = 0;
			CrearGraficosAcc();
			CrearGraficosGyr();
			CrearGraficosMag();
			zedGraphControl_Acc.Refresh();
			zedGraphControl_Acc.AxisChange();
			zedGraphControl_Gyr.Refresh();
			zedGraphControl_Gyr.AxisChange();
			zedGraphControl_Mag.Refresh();
			zedGraphControl_Mag.AxisChange();
			timer_connec.Enabled = true;
			//===========================================================================================

			MessageBox.Show("Disconnect", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			// Cleared only after the modal message closes, so the checkboxes select sensors
			// normally again for the next connection.
			disc = false;
		}

		#endregion
	}
}
