using System;
using System.Windows.Forms;
using System.IO.Ports;
using MatrixLibrary;

namespace EntornoDesarrolloAlgoritmo
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        protected virtual void OnFrameReceivedAlgoritmoTIMU2(EventArgs e)
        {
            // Declaración de las varibales locales
            float[] medidas = new float[10];            // Vector que guarda los valores corregidos de orientación [m11, m12, m13, m21, m22, m23, m31, m32, m33, temp]
            float[] medida = new float[3];              // Valores auxiliares para guardar los datos iniciales [x, y, z]
            OpenTK.Vector3 v = new OpenTK.Vector3();    // Vector auxiliar de tres dimensiones donde se guardan los datos iniciales obtenidos del TECH-MCM
            float xx, yy, zz;                           // Variables aulixiares que se utilizarán para mapear el cubo 3D    
            MatrixLibrary.Matrix DCM1 = new MatrixLibrary.Matrix(3, 3);
            MatrixLibrary.Matrix DCM2 = new MatrixLibrary.Matrix(3, 3);
            MatrixLibrary.Matrix DCM3 = new MatrixLibrary.Matrix(3, 3);

            // Subscribers run synchronously, before any plotting or correction, and see
            // datosFrameAlgoritmoT2 exactly as decoded.
            if (frameReceivedAlgoritmoTIMU2Handler != null)
                frameReceivedAlgoritmoTIMU2Handler(this, e);  // Evento para obtener el dato del segundo TIMU
            // Until this sensor has a reference (ALINEANDO2 false), the raw frame is plotted and
            // stored. The alignment check below runs after that, so the frame taken as reference
            // is itself recorded uncorrected, and correction starts with the next frame.
            if (ALINEANDO2 == false)
            {
                MyListAccX2.Add(NumFrames2, datosFrameAlgoritmoT2[0]);      // Aceleración del eje X
                MyListAccY2.Add(NumFrames2, datosFrameAlgoritmoT2[1]);      // Aceleración del eje Y
                MyListAccZ2.Add(NumFrames2, datosFrameAlgoritmoT2[2]);      // Aceleración del eje Z
                MyListGyrX2.Add(NumFrames2, datosFrameAlgoritmoT2[3]);      // Velocidad de giro del eje X
                MyListGyrY2.Add(NumFrames2, datosFrameAlgoritmoT2[4]);      // Velocidad de giro del eje Y
                MyListGyrZ2.Add(NumFrames2, datosFrameAlgoritmoT2[5]);      // Velocidad de giro del eje Z
                MyListMagX2.Add(NumFrames2, datosFrameAlgoritmoT2[6]);      // Campo magnético del eje X
                MyListMagY2.Add(NumFrames2, datosFrameAlgoritmoT2[7]);      // Campo magnético del eje Y
                MyListMagZ2.Add(NumFrames2, datosFrameAlgoritmoT2[8]);      // Campo magnético del eje Z

                // medidas is a new array on each call and MyFrame2 keeps the reference. If one
                // array were reused across frames, every stored frame would show the last values.
                for (int i = 0; i < 10; i++)
                {
                    medidas[i] = datosFrameAlgoritmoT2[i];                  // Guardamos los datos iniciales
                    auxdatosFrameAlgoritmoT2[i] = datosFrameAlgoritmoT2[i]; // Guardamos los datos iniciales porsi tenemos que realinear la orientación en caliente
                }
                // NumFrames2 is the X value of the plotted points, so it is advanced only after
                // this frame has been plotted at the old count.
                NumFrames2++;                   // Acutalización del número de frames
                MyFrame2.Add(medidas);          // Guardamos el array "medidas" con los valores para poder guardarlos en el completo en la opción "Guardar"

                // Si desde el principio de la adquisición del proceso, marcamos la opción de "autoalineación", se guardan los valores aquí. Sino se guardaran mediante el botón "Alinear".
                if (ALINEANDO == true)
                {
                    // Frame indices 0–8 are read row by row as a 3×3 matrix: 0–2 are the first
                    // row, 3–5 the second and 6–8 the third.
                    DCM2[0, 0] = medidas[0];
                    DCM2[0, 1] = medidas[1];
                    DCM2[0, 2] = medidas[2];
                    DCM2[1, 0] = medidas[3];
                    DCM2[1, 1] = medidas[4];
                    DCM2[1, 2] = medidas[5];
                    DCM2[2, 0] = medidas[6];
                    DCM2[2, 1] = medidas[7];
                    DCM2[2, 2] = medidas[8];
                    // The frame that arrives while ALINEANDO is set becomes the reference.
                    // DCMoffset is the inverse of this frame times DCMinvertida, so DCM3 must be
                    // invertible. Later frames are corrected as DCMoffset * raw. When the sensor
                    // returns to this same pose, that gives inverse(DCMinvertida) * inverse(DCM2)
                    // * DCM2 = inverse(DCMinvertida), which is the identity matrix when
                    // DCMinvertida is the identity.
                    DCM3 = Matrix.Multiply(DCM2, DCMinvertida);
                    DCMoffset = Matrix.Inverse(DCM3);
                    // ALINEANDO is shared by all sensor handlers, so only the first one to reach
                    // this point takes the reference and clears it. ALINEANDO2 then sends every
                    // later frame of sensor 2 through the corrected branch. DCMoffset is also a
                    // single field used by the corrected branch of sensors 2, 3 and 4, so
                    // whichever sensor last takes a reference sets the offset all of them apply.
                    ALINEANDO = false;
                    ALINEANDO2 = true;
                }

                // Transformación para obtener valores aplicados sobre el cubo 3D
                if (Cubo3Dabierto == true && c.Cerrado() == false)
                {
                    // All sensors write the same MyVertices1, so only the sensor chosen in the
                    // cube window moves the cube and the others skip this work.
                    if (c.SensorSeleccionado() == 2)
                    {
                        // Calculo de los vértices del cubo 3D
                        for (int i = 0; i < 8; i++)
                        {
                            // MyCaja1 holds the 8 reference corners and every call rebuilds the
                            // vertices from them, so rotations do not accumulate from frame to
                            // frame.
                            v = (OpenTK.Vector3)MyCaja1[i];


                            // X and Y are swapped going in and swapped back when the Vector3 is
                            // built, so the vertex is multiplied as a row vector by the matrix.
                            // With the identity matrix every vertex comes out unchanged. For the
                            // corner (1, 0, 0), the result is (m22, m21, m23), that is medidas[4],
                            // medidas[3], medidas[5].
                            medida[0] = v.Y;
                            medida[1] = v.X;
                            medida[2] = v.Z;

                            yy = medida[0] * medidas[0] + medida[1] * medidas[3] + medida[2] * medidas[6];
                            xx = medida[0] * medidas[1] + medida[1] * medidas[4] + medida[2] * medidas[7];
                            zz = medida[0] * medidas[2] + medida[1] * medidas[5] + medida[2] * medidas[8];

                            // Actualizamos los vértices para el cubo 3D
                            MyVertices1[i] = new OpenTK.Vector3(xx, yy, zz);
                        }
                    }
                }
            }
            else
            {
                DCM1[0, 0] = datosFrameAlgoritmoT2[0];
                DCM1[0, 1] = datosFrameAlgoritmoT2[1];
                DCM1[0, 2] = datosFrameAlgoritmoT2[2];
                DCM1[1, 0] = datosFrameAlgoritmoT2[3];
                DCM1[1, 1] = datosFrameAlgoritmoT2[4];
                DCM1[1, 2] = datosFrameAlgoritmoT2[5];
                DCM1[2, 0] = datosFrameAlgoritmoT2[6];
                DCM1[2, 1] = datosFrameAlgoritmoT2[7];
                DCM1[2, 2] = datosFrameAlgoritmoT2[8];
                // The offset goes on the left, so corrected = DCMoffset * raw. The double results
                // are narrowed to float below.
                DCM2 = Matrix.Multiply(DCMoffset, DCM1);
                medidas[0] = (float)DCM2[0, 0];
                medidas[1] = (float)DCM2[0, 1];
                medidas[2] = (float)DCM2[0, 2];
                medidas[3] = (float)DCM2[1, 0];
                medidas[4] = (float)DCM2[1, 1];
                medidas[5] = (float)DCM2[1, 2];
                medidas[6] = (float)DCM2[2, 0];
                medidas[7] = (float)DCM2[2, 1];
                medidas[8] = (float)DCM2[2, 2];
                medidas[9] = datosFrameAlgoritmoT2[9];

                // In this branch the plotted series receive the corrected matrix elements in row
                // order, not the raw frame values.
                MyListAccX2.Add(NumFrames2, medidas[0]);
                MyListAccY2.Add(NumFrames2, medidas[1]);
                MyListAccZ2.Add(NumFrames2, medidas[2]);
                MyListGyrX2.Add(NumFrames2, medidas[3]);
                MyListGyrY2.Add(NumFrames2, medidas[4]);
                MyListGyrZ2.Add(NumFrames2, medidas[5]);
                MyListMagX2.Add(NumFrames2, medidas[6]);
                MyListMagY2.Add(NumFrames2, medidas[7]);
                MyListMagZ2.Add(NumFrames2, medidas[8]);
                for (int k = 0; k < 10; k++)
                {
                    // From here on, the auxiliary copy holds the corrected values rather than the
                    // raw ones.
                    auxdatosFrameAlgoritmoT2[k] = medidas[k];
                }
                NumFrames2++;                   // Acutalización del número de frames
                MyFrame2.Add(medidas);          // Guardamos el array "medidas" con los valores para poder guardarlos en el completo en la opción "Guardar"

                // Transformación para obtener valores aplicados sobre el cubo 3D
                if (Cubo3Dabierto == true && c.Cerrado() == false)
                {
                    if (c.SensorSeleccionado() == 2)
                    {
                        // Calculo de los vértices del cubo 3D
                        for (int i = 0; i < 8; i++)
                        {
                            v = (OpenTK.Vector3)MyCaja1[i];


                            medida[0] = v.Y;
                            medida[1] = v.X;
                            medida[2] = v.Z;

                            yy = medida[0] * medidas[0] + medida[1] * medidas[3] + medida[2] * medidas[6];
                            xx = medida[0] * medidas[1] + medida[1] * medidas[4] + medida[2] * medidas[7];
                            zz = medida[0] * medidas[2] + medida[1] * medidas[5] + medida[2] * medidas[8];

                            // Actualizamos los vértices para el cubo 3D
                            MyVertices1[i] = new OpenTK.Vector3(xx, yy, zz);
                        }
                    }
                }
            }
        }

        protected virtual void OnFrameReceivedAlgoritmoTIMU3(EventArgs e)
        {
            // Declaración de las varibales locales
            float[] medidas = new float[10];            // Vector que guarda los valores corregidos de orientación [m11, m12, m13, m21, m22, m23, m31, m32, m33, temp]
            float[] medida = new float[3];              // Valores auxiliares para guardar los datos iniciales [x, y, z]
            OpenTK.Vector3 v = new OpenTK.Vector3();    // Vector auxiliar de tres dimensiones donde se guardan los datos iniciales obtenidos del TECH-MCM
            float xx, yy, zz;                           // Variables aulixiares que se utilizarán para mapear el cubo 3D    
            MatrixLibrary.Matrix DCM1 = new MatrixLibrary.Matrix(3, 3);
            MatrixLibrary.Matrix DCM2 = new MatrixLibrary.Matrix(3, 3);
            MatrixLibrary.Matrix DCM3 = new MatrixLibrary.Matrix(3, 3);

            if (frameReceivedAlgoritmoTIMU3Handler != null)
                frameReceivedAlgoritmoTIMU3Handler(this, e);  // Evento para obtener el dato del tercero TIMU
            // Same flow as sensor 2: raw frames until sensor 3 takes a reference, corrected frames
            // afterwards.
            if (ALINEANDO3 == false)
            {
                MyListAccX3.Add(NumFrames3, datosFrameAlgoritmoT3[0]);      // Aceleración del eje X
                MyListAccY3.Add(NumFrames3, datosFrameAlgoritmoT3[1]);      // Aceleración del eje Y
                MyListAccZ3.Add(NumFrames3, datosFrameAlgoritmoT3[2]);      // Aceleración del eje Z
                MyListGyrX3.Add(NumFrames3, datosFrameAlgoritmoT3[3]);      // Velocidad de giro del eje X
                MyListGyrY3.Add(NumFrames3, datosFrameAlgoritmoT3[4]);      // Velocidad de giro del eje Y
                MyListGyrZ3.Add(NumFrames3, datosFrameAlgoritmoT3[5]);      // Velocidad de giro del eje Z
                MyListMagX3.Add(NumFrames3, datosFrameAlgoritmoT3[6]);      // Campo magnético del eje X
                MyListMagY3.Add(NumFrames3, datosFrameAlgoritmoT3[7]);      // Campo magnético del eje Y
                MyListMagZ3.Add(NumFrames3, datosFrameAlgoritmoT3[8]);      // Campo magnético del eje Z

                // A fresh array per call, because MyFrame3 keeps a reference to each one.
                for (int i = 0; i < 10; i++)
                {
                    medidas[i] = datosFrameAlgoritmoT3[i];                  // Guardamos los datos iniciales
                    auxdatosFrameAlgoritmoT3[i] = datosFrameAlgoritmoT3[i]; // Guardamos los datos iniciales porsi tenemos que realinear la orientación en caliente
                }
                NumFrames3++;                   // Acutalización del número de frames
                MyFrame3.Add(medidas);          // Guardamos el array "medidas" con los valores para poder guardarlos en el completo en la opción "Guardar"

                // Si desde el principio de la adquisición del proceso, marcamos la opción de "autoalineación", se guardan los valores aquí. Sino se guardaran mediante el botón "Alinear".
                if (ALINEANDO == true)
                {
                    DCM2[0, 0] = medidas[0];
                    DCM2[0, 1] = medidas[1];
                    DCM2[0, 2] = medidas[2];
                    DCM2[1, 0] = medidas[3];
                    DCM2[1, 1] = medidas[4];
                    DCM2[1, 2] = medidas[5];
                    DCM2[2, 0] = medidas[6];
                    DCM2[2, 1] = medidas[7];
                    DCM2[2, 2] = medidas[8];
                    // DCM2 * DCMinvertida must be invertible for the offset to exist.
                    DCM3 = Matrix.Multiply(DCM2, DCMinvertida);
                    DCMoffset = Matrix.Inverse(DCM3);
                    ALINEANDO = false;
                    ALINEANDO3 = true;
                }

                // Transformación para obtener valores aplicados sobre el cubo 3D
                if (Cubo3Dabierto == true && c.Cerrado() == false)
                {
                    // Only moves the cube when sensor 3 is the one selected.
                    if (c.SensorSeleccionado() == 3)
                    {
                        // Calculo de los vértices del cubo 3D
                        for (int i = 0; i < 8; i++)
                        {
                            v = (OpenTK.Vector3)MyCaja1[i];


                            // Same X/Y swap and row-vector product as for sensor 2.
                            medida[0] = v.Y;
                            medida[1] = v.X;
                            medida[2] = v.Z;

                            yy = medida[0] * medidas[0] + medida[1] * medidas[3] + medida[2] * medidas[6];
                            xx = medida[0] * medidas[1] + medida[1] * medidas[4] + medida[2] * medidas[7];
                            zz = medida[0] * medidas[2] + medida[1] * medidas[5] + medida[2] * medidas[8];

                            // Actualizamos los vértices para el cubo 3D
                            MyVertices1[i] = new OpenTK.Vector3(xx, yy, zz);
                        }
                    }
                }
            }
            else
            {
                DCM1[0, 0] = datosFrameAlgoritmoT3[0];
                DCM1[0, 1] = datosFrameAlgoritmoT3[1];
                DCM1[0, 2] = datosFrameAlgoritmoT3[2];
                DCM1[1, 0] = datosFrameAlgoritmoT3[3];
                DCM1[1, 1] = datosFrameAlgoritmoT3[4];
                DCM1[1, 2] = datosFrameAlgoritmoT3[5];
                DCM1[2, 0] = datosFrameAlgoritmoT3[6];
                DCM1[2, 1] = datosFrameAlgoritmoT3[7];
                DCM1[2, 2] = datosFrameAlgoritmoT3[8];
                // Same correction as sensor 2, using the shared DCMoffset.
                DCM2 = Matrix.Multiply(DCMoffset, DCM1);
                medidas[0] = (float)DCM2[0, 0];
                medidas[1] = (float)DCM2[0, 1];
                medidas[2] = (float)DCM2[0, 2];
                medidas[3] = (float)DCM2[1, 0];
                medidas[4] = (float)DCM2[1, 1];
                medidas[5] = (float)DCM2[1, 2];
                medidas[6] = (float)DCM2[2, 0];
                medidas[7] = (float)DCM2[2, 1];
                medidas[8] = (float)DCM2[2, 2];
                medidas[9] = datosFrameAlgoritmoT3[9];

                // The corrected matrix elements are plotted, not the raw frame values.
                MyListAccX3.Add(NumFrames3, medidas[0]);
                MyListAccY3.Add(NumFrames3, medidas[1]);
                MyListAccZ3.Add(NumFrames3, medidas[2]);
                MyListGyrX3.Add(NumFrames3, medidas[3]);
                MyListGyrY3.Add(NumFrames3, medidas[4]);
                MyListGyrZ3.Add(NumFrames3, medidas[5]);
                MyListMagX3.Add(NumFrames3, medidas[6]);
                MyListMagY3.Add(NumFrames3, medidas[7]);
                MyListMagZ3.Add(NumFrames3, medidas[8]);
                for (int k = 0; k < 10; k++)
                {
                    auxdatosFrameAlgoritmoT3[k] = medidas[k];
                }
                NumFrames3++;                   // Acutalización del número de frames
                MyFrame3.Add(medidas);          // Guardamos el array "medidas" con los valores para poder guardarlos en el completo en la opción "Guardar"

                // Transformación para obtener valores aplicados sobre el cubo 3D
                if (Cubo3Dabierto == true && c.Cerrado() == false)
                {
                    if (c.SensorSeleccionado() == 3)
                    {
                        // Calculo de los vértices del cubo 3D
                        for (int i = 0; i < 8; i++)
                        {
                            v = (OpenTK.Vector3)MyCaja1[i];


                            medida[0] = v.Y;
                            medida[1] = v.X;
                            medida[2] = v.Z;

                            yy = medida[0] * medidas[0] + medida[1] * medidas[3] + medida[2] * medidas[6];
                            xx = medida[0] * medidas[1] + medida[1] * medidas[4] + medida[2] * medidas[7];
                            zz = medida[0] * medidas[2] + medida[1] * medidas[5] + medida[2] * medidas[8];

                            // Actualizamos los vértices para el cubo 3D
                            MyVertices1[i] = new OpenTK.Vector3(xx, yy, zz);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serial data handler for sensor 3. Each packet carries ten 4-byte floats in the byte
        /// order BitConverter uses on this machine. Offsets 0–32 hold the nine values and offset 36
        /// the temperature, so packet_lenghtAlgoritmoT must be at least 40.
        /// </summary>
        void captureDataAlgoritmoTIMU3(object sender, SerialDataReceivedEventArgs e)
        {
            // The wait below spins on this thread until a whole packet is buffered, so Read can
            // ask for packet_lenghtAlgoritmoT bytes in one call.
            try
            {
                // Comprovar tamaño del paquete para saber que se a recibido y poder decodificar completamente la trama de bytes
                do
                {

                } while (_serialPort3.BytesToRead < packet_lenghtAlgoritmoT);

                medidasFrameAlgoritmoT3.Initialize();   // Limpar los datos iniciales del buffer

                // Afegim lo que hi ha al Serial Port al buffer
                _serialPort3.Read(medidasFrameAlgoritmoT3, 0, packet_lenghtAlgoritmoT);

                // Decodificación de los datos recibidos por el puerto serie
                datosFrameAlgoritmoT3[0] = BitConverter.ToSingle(medidasFrameAlgoritmoT3, 0);
                datosFrameAlgoritmoT3[1] = BitConverter.ToSingle(medidasFrameAlgoritmoT3, 4);
                datosFrameAlgoritmoT3[2] = BitConverter.ToSingle(medidasFrameAlgoritmoT3, 8);
                datosFrameAlgoritmoT3[3] = BitConverter.ToSingle(medidasFrameAlgoritmoT3, 12);
                datosFrameAlgoritmoT3[4] = BitConverter.ToSingle(medidasFrameAlgoritmoT3, 16);
                datosFrameAlgoritmoT3[5] = BitConverter.ToSingle(medidasFrameAlgoritmoT3, 20);
                datosFrameAlgoritmoT3[6] = BitConverter.ToSingle(medidasFrameAlgoritmoT3, 24);
                datosFrameAlgoritmoT3[7] = BitConverter.ToSingle(medidasFrameAlgoritmoT3, 28);
                datosFrameAlgoritmoT3[8] = BitConverter.ToSingle(medidasFrameAlgoritmoT3, 32);
                Temp3 = BitConverter.ToSingle(medidasFrameAlgoritmoT3, 36);
                // The temperature is kept in Temp3 and also as the tenth frame value, index 9.
                datosFrameAlgoritmoT3[9] = Temp3;

                // Invocamos a la función para pasar a tratar los datos recibidos
                OnFrameReceivedAlgoritmoTIMU3(new EventArgs());
            }
            catch
            {
                // Any exception in reading, decoding or processing ends the capture. The state
                // becomes Finished, Stop is disabled, and groupBox2, Start and Save are enabled
                // again.
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;
                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                // groupBox4 is enabled again only in single-sensor mode.
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }
                button_STARTNEW.Focus();
                // The graphs are redrawn and rescaled so they show the data captured up to the
                // failure.
                zedGraphControl_Acc.Invalidate(); //Actualizar grafica
                zedGraphControl_Acc.AxisChange(); //Actualizar grafica
                zedGraphControl_Gyr.Invalidate(); //Actualizar grafica
                zedGraphControl_Gyr.AxisChange(); //Actualizar grafica
                zedGraphControl_Mag.Invalidate(); //Actualizar grafica
                zedGraphControl_Mag.AxisChange(); //Actualizar grafica
            }
        }

        protected virtual void OnFrameReceivedAlgoritmoTIMU4(EventArgs e)
        {
            // Declaración de las varibales locales
            float[] medidas = new float[10];            // Vector que guarda los valores corregidos de orientación [m11, m12, m13, m21, m22, m23, m31, m32, m33, temp]
            float[] medida = new float[3];              // Valores auxiliares para guardar los datos iniciales [x, y, z]
            OpenTK.Vector3 v = new OpenTK.Vector3();    // Vector auxiliar de tres dimensiones donde se guardan los datos iniciales obtenidos del TECH-MCM
            float xx, yy, zz;                           // Variables aulixiares que se utilizarán para mapear el cubo 3D    
            MatrixLibrary.Matrix DCM1 = new MatrixLibrary.Matrix(3, 3);
            MatrixLibrary.Matrix DCM2 = new MatrixLibrary.Matrix(3, 3);
            MatrixLibrary.Matrix DCM3 = new MatrixLibrary.Matrix(3, 3);

            if (frameReceivedAlgoritmoTIMU4Handler != null)
                frameReceivedAlgoritmoTIMU4Handler(this, e);   // Evento para obtener el dato del cuarto TIMU
            // Same flow as sensor 2: raw frames until sensor 4 takes a reference, corrected frames
            // afterwards.
            if (ALINEANDO4 == false)
            {
                MyListAccX4.Add(NumFrames4, datosFrameAlgoritmoT4[0]);      // Aceleración del eje X
                MyListAccY4.Add(NumFrames4, datosFrameAlgoritmoT4[1]);      // Aceleración del eje Y
                MyListAccZ4.Add(NumFrames4, datosFrameAlgoritmoT4[2]);      // Aceleración del eje Z
                MyListGyrX4.Add(NumFrames4, datosFrameAlgoritmoT4[3]);      // Velocidad de giro del eje X
                MyListGyrY4.Add(NumFrames4, datosFrameAlgoritmoT4[4]);      // Velocidad de giro del eje Y
                MyListGyrZ4.Add(NumFrames4, datosFrameAlgoritmoT4[5]);      // Velocidad de giro del eje Z
                MyListMagX4.Add(NumFrames4, datosFrameAlgoritmoT4[6]);      // Campo magnético del eje X
                MyListMagY4.Add(NumFrames4, datosFrameAlgoritmoT4[7]);      // Campo magnético del eje Y
                MyListMagZ4.Add(NumFrames4, datosFrameAlgoritmoT4[8]);      // Campo magnético del eje Z

                for (int i = 0; i < 10; i++)
                {
                    medidas[i] = datosFrameAlgoritmoT4[i];                  // Guardamos los datos iniciales
                    auxdatosFrameAlgoritmoT4[i] = datosFrameAlgoritmoT4[i]; // Guardamos los datos iniciales porsi tenemos que realinear la orientación en caliente
                }
                NumFrames4++;                   // Acutalización del número de frames
                MyFrame4.Add(medidas);          // Guardamos el array "medidas" con los valores para poder guardarlos en el completo en la opción "Guardar"

                // Si desde el principio de la adquisición del proceso, marcamos la opción de "autoalineación", se guardan los valores aquí. Sino se guardaran mediante el botón "Alinear".
                if (ALINEANDO == true)
                {
                    DCM2[0, 0] = medidas[0];
                    DCM2[0, 1] = medidas[1];
                    DCM2[0, 2] = medidas[2];
                    DCM2[1, 0] = medidas[3];
                    DCM2[1, 1] = medidas[4];
                    DCM2[1, 2] = medidas[5];
                    DCM2[2, 0] = medidas[6];
                    DCM2[2, 1] = medidas[7];
                    DCM2[2, 2] = medidas[8];
                    // If sensor 4's handler is the first to see ALINEANDO, the shared DCMoffset
                    // comes from this frame.
                    DCM3 = Matrix.Multiply(DCM2, DCMinvertida);
                    DCMoffset = Matrix.Inverse(DCM3);
                    ALINEANDO = false;
                    ALINEANDO4 = true;
                }

                // Transformación para obtener valores aplicados sobre el cubo 3D
                if (Cubo3Dabierto == true && c.Cerrado() == false)
                {
                    // Only moves the cube when sensor 4 is the one selected.
                    if (c.SensorSeleccionado() == 4)
                    {
                        // Calculo de los vértices del cubo 3D
                        for (int i = 0; i < 8; i++)
                        {
                            v = (OpenTK.Vector3)MyCaja1[i];


                            medida[0] = v.Y;
                            medida[1] = v.X;
                            medida[2] = v.Z;

                            yy = medida[0] * medidas[0] + medida[1] * medidas[3] + medida[2] * medidas[6];
                            xx = medida[0] * medidas[1] + medida[1] * medidas[4] + medida[2] * medidas[7];
                            zz = medida[0] * medidas[2] + medida[1] * medidas[5] + medida[2] * medidas[8];

                            // Actualizamos los vértices para el cubo 3D
                            MyVertices1[i] = new OpenTK.Vector3(xx, yy, zz);
                        }
                    }
                }
            }
            else
            {
                DCM1[0, 0] = datosFrameAlgoritmoT4[0];
                DCM1[0, 1] = datosFrameAlgoritmoT4[1];
                DCM1[0, 2] = datosFrameAlgoritmoT4[2];
                DCM1[1, 0] = datosFrameAlgoritmoT4[3];
                DCM1[1, 1] = datosFrameAlgoritmoT4[4];
                DCM1[1, 2] = datosFrameAlgoritmoT4[5];
                DCM1[2, 0] = datosFrameAlgoritmoT4[6];
                DCM1[2, 1] = datosFrameAlgoritmoT4[7];
                DCM1[2, 2] = datosFrameAlgoritmoT4[8];
                // Same correction as sensor 2, using the shared DCMoffset.
                DCM2 = Matrix.Multiply(DCMoffset, DCM1);
                medidas[0] = (float)DCM2[0, 0];
                medidas[1] = (float)DCM2[0, 1];
                medidas[2] = (float)DCM2[0, 2];
                medidas[3] = (float)DCM2[1, 0];
                medidas[4] = (float)DCM2[1, 1];
                medidas[5] = (float)DCM2[1, 2];
                medidas[6] = (float)DCM2[2, 0];
                medidas[7] = (float)DCM2[2, 1];
                medidas[8] = (float)DCM2[2, 2];
                medidas[9] = datosFrameAlgoritmoT4[9];

                MyListAccX4.Add(NumFrames4, medidas[0]);
                MyListAccY4.Add(NumFrames4, medidas[1]);
                MyListAccZ4.Add(NumFrames4, medidas[2]);
                MyListGyrX4.Add(NumFrames4, medidas[3]);
                MyListGyrY4.Add(NumFrames4, medidas[4]);
                MyListGyrZ4.Add(NumFrames4, medidas[5]);
                MyListMagX4.Add(NumFrames4, medidas[6]);
                MyListMagY4.Add(NumFrames4, medidas[7]);
                MyListMagZ4.Add(NumFrames4, medidas[8]);
                for (int k = 0; k < 10; k++)
                {
                    auxdatosFrameAlgoritmoT4[k] = medidas[k];
                }
                NumFrames4++;                   // Acutalización del número de frames
                MyFrame4.Add(medidas);          // Guardamos el array "medidas" con los valores para poder guardarlos en el completo en la opción "Guardar"

                // Transformación para obtener valores aplicados sobre el cubo 3D
                if (Cubo3Dabierto == true && c.Cerrado() == false)
                {
                    if (c.SensorSeleccionado() == 4)
                    {
                        // Calculo de los vértices del cubo 3D
                        for (int i = 0; i < 8; i++)
                        {
                            v = (OpenTK.Vector3)MyCaja1[i];


                            medida[0] = v.Y;
                            medida[1] = v.X;
                            medida[2] = v.Z;

                            yy = medida[0] * medidas[0] + medida[1] * medidas[3] + medida[2] * medidas[6];
                            xx = medida[0] * medidas[1] + medida[1] * medidas[4] + medida[2] * medidas[7];
                            zz = medida[0] * medidas[2] + medida[1] * medidas[5] + medida[2] * medidas[8];

                            // Actualizamos los vértices para el cubo 3D
                            MyVertices1[i] = new OpenTK.Vector3(xx, yy, zz);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serial data handler for sensor 4, with the same 40-byte layout as sensor 3: nine floats
        /// at offsets 0–32 and the temperature at offset 36.
        /// </summary>
        void captureDataAlgoritmoTIMU4(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Comprovar tamaño del paquete para saber que se a recibido y poder decodificar completamente la trama de bytes
                do
                {

                } while (_serialPort4.BytesToRead < packet_lenghtAlgoritmoT);

                medidasFrameAlgoritmoT4.Initialize();   // Limpar los datos iniciales del buffer

                // Afegim lo que hi ha al Serial Port al buffer
                _serialPort4.Read(medidasFrameAlgoritmoT4, 0, packet_lenghtAlgoritmoT);

                // Decodificación de los datos recibidos por el puerto serie
                datosFrameAlgoritmoT4[0] = BitConverter.ToSingle(medidasFrameAlgoritmoT4, 0);
                datosFrameAlgoritmoT4[1] = BitConverter.ToSingle(medidasFrameAlgoritmoT4, 4);
                datosFrameAlgoritmoT4[2] = BitConverter.ToSingle(medidasFrameAlgoritmoT4, 8);
                datosFrameAlgoritmoT4[3] = BitConverter.ToSingle(medidasFrameAlgoritmoT4, 12);
                datosFrameAlgoritmoT4[4] = BitConverter.ToSingle(medidasFrameAlgoritmoT4, 16);
                datosFrameAlgoritmoT4[5] = BitConverter.ToSingle(medidasFrameAlgoritmoT4, 20);
                datosFrameAlgoritmoT4[6] = BitConverter.ToSingle(medidasFrameAlgoritmoT4, 24);
                datosFrameAlgoritmoT4[7] = BitConverter.ToSingle(medidasFrameAlgoritmoT4, 28);
                datosFrameAlgoritmoT4[8] = BitConverter.ToSingle(medidasFrameAlgoritmoT4, 32);
                Temp4 = BitConverter.ToSingle(medidasFrameAlgoritmoT4, 36);
                // The temperature goes to Temp4 and to index 9.
                datosFrameAlgoritmoT4[9] = Temp4;

                // Invocamos a la función para pasar a tratar los datos recibidos
                OnFrameReceivedAlgoritmoTIMU4(new EventArgs());
            }
            catch
            {
                // The same shutdown as for sensor 3: capture Finished and the controls restored.
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;
                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }
                button_STARTNEW.Focus();
                zedGraphControl_Acc.Invalidate(); //Actualizar grafica
                zedGraphControl_Acc.AxisChange(); //Actualizar grafica
                zedGraphControl_Gyr.Invalidate(); //Actualizar grafica
                zedGraphControl_Gyr.AxisChange(); //Actualizar grafica
                zedGraphControl_Mag.Invalidate(); //Actualizar grafica
                zedGraphControl_Mag.AxisChange(); //Actualizar grafica
            }
        }

        /// <summary>
        /// Definición de la función para comenzar la comunicación y adquisición de datos del puerto serie
        /// </summary>
        public FUNCTION_RESULT StartAlgoritmo4IMU()
        {
            // 0x55 is passed unchanged to every StartIMU call.
            byte Channels = 0x55;       // Definición de la codificación del canal
            try
            {
                if (imus == 1)
                {
                    // Convert.ToByte throws OverflowException for a frequency above 255. That
                    // exception is caught below and the method returns FunctionAbort.
                    ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                    StartIMU1(Channels, packet_lenghtAlgoritmo);
                }
                if (imus == 2)
                {
                    // All sensors are configured before any of them is started.
                    ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                    ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));
                    StartIMU1(Channels, packet_lenghtAlgoritmo);
                    StartIMU2(Channels, packet_lenghtAlgoritmo);
                }
                if (imus == 3)
                {
                    ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                    ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));
                    ConfigIMU3(Convert.ToByte(numericUpDown_Frec.Value));
                    StartIMU1(Channels, packet_lenghtAlgoritmo);
                    StartIMU2(Channels, packet_lenghtAlgoritmo);
                    StartIMU3(Channels, packet_lenghtAlgoritmo);
                }
                if (imus == 4)
                {
                    ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                    ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));
                    ConfigIMU3(Convert.ToByte(numericUpDown_Frec.Value));
                    ConfigIMU4(Convert.ToByte(numericUpDown_Frec.Value));
                    StartIMU1(Channels, packet_lenghtAlgoritmo);
                    StartIMU2(Channels, packet_lenghtAlgoritmo);
                    StartIMU3(Channels, packet_lenghtAlgoritmo);
                    StartIMU4(Channels, packet_lenghtAlgoritmo);
                }
                // For an imus value outside 1–4, nothing is configured or started, yet the state
                // still becomes InProccess and FunctionOK is returned.
                CaptureState = CAPTURE_STATE.InProccess;       // Se indica que estamos adquiriendo datos
                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                // CaptureState is left unchanged when configuration or start fails.
                return FUNCTION_RESULT.FunctionAbort;
            }
        }
        /// <summary>
        /// Sensor 1 packet: nineteen 4-byte floats. Offsets 0–32 hold acceleration, rotation rate
        /// and magnetic field, 36 the temperature, and 40–72 the matrix m11–m33, so
        /// packet_lenghtAlgoritmo must be at least 76.
        /// </summary>
        void captureDataAlgoritmoIMU1(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                iniciales = false;
                // Comprovar tamaño del paquete para saber que se a recibido y poder decodificar completamente la trama de bytes
                do
                {

                } while (_serialPort.BytesToRead < packet_lenghtAlgoritmo);

                medidasFrameAlgoritmo.Initialize();   // Limpar los datos iniciales del buffer

                // Afegim lo que hi ha al Serial Port al buffer
                _serialPort.Read(medidasFrameAlgoritmo, 0, packet_lenghtAlgoritmo);

                // Decodificación de los datos recibidos por el puerto serie
                datosFrameAlgoritmo[0] = BitConverter.ToSingle(medidasFrameAlgoritmo, 0);       // Aceleración del eje X
                // Each value is plotted as it is decoded, at NumFrames before the frame handler
                // advances it.
                MyListAccX.Add(NumFrames, datosFrameAlgoritmo[0]);                             // Actualizar grafica

                datosFrameAlgoritmo[1] = BitConverter.ToSingle(medidasFrameAlgoritmo, 4);       // Aceleración del eje Y
                MyListAccY.Add(NumFrames, datosFrameAlgoritmo[1]);                             // Actualizar grafica 

                datosFrameAlgoritmo[2] = BitConverter.ToSingle(medidasFrameAlgoritmo, 8);       // Aceleración del eje Z
                MyListAccZ.Add(NumFrames, datosFrameAlgoritmo[2]);                             // Actualizar grafica  

                datosFrameAlgoritmo[3] = BitConverter.ToSingle(medidasFrameAlgoritmo, 12);      // Velocidad de giro del eje X
                MyListGyrX.Add(NumFrames, datosFrameAlgoritmo[3]);                             // Actualizar grafica 

                datosFrameAlgoritmo[4] = BitConverter.ToSingle(medidasFrameAlgoritmo, 16);      // Velocidad de giro del eje Y
                MyListGyrY.Add(NumFrames, datosFrameAlgoritmo[4]);                             // Actualizar grafica  

                datosFrameAlgoritmo[5] = BitConverter.ToSingle(medidasFrameAlgoritmo, 20);      // Velocidad de giro del eje Z
                MyListGyrZ.Add(NumFrames, datosFrameAlgoritmo[5]);                             // Actualizar grafica 

                datosFrameAlgoritmo[6] = BitConverter.ToSingle(medidasFrameAlgoritmo, 24);      // Campo magnético del eje X
                MyListMagX.Add(NumFrames, datosFrameAlgoritmo[6]);                             // Actualizar grafica 

                datosFrameAlgoritmo[7] = BitConverter.ToSingle(medidasFrameAlgoritmo, 28);      // Campo magnético del eje Y
                MyListMagY.Add(NumFrames, datosFrameAlgoritmo[7]);                             // Actualizar grafica  

                datosFrameAlgoritmo[8] = BitConverter.ToSingle(medidasFrameAlgoritmo, 32);      // Campo magnético del eje Z
                MyListMagZ.Add(NumFrames, datosFrameAlgoritmo[8]);                             // Actualizar grafica 

                Temp = BitConverter.ToSingle(medidasFrameAlgoritmo, 36);                        // Temperatura (NO PLOTEAMOS)

                // The temperature moves from offset 36 to the last index, 18, so indices 9–17 hold
                // the matrix.
                datosFrameAlgoritmo[9] = BitConverter.ToSingle(medidasFrameAlgoritmo, 40);      // m11
                datosFrameAlgoritmo[10] = BitConverter.ToSingle(medidasFrameAlgoritmo, 44);     // m12
                datosFrameAlgoritmo[11] = BitConverter.ToSingle(medidasFrameAlgoritmo, 48);     // m13
                datosFrameAlgoritmo[12] = BitConverter.ToSingle(medidasFrameAlgoritmo, 52);     // m21
                datosFrameAlgoritmo[13] = BitConverter.ToSingle(medidasFrameAlgoritmo, 56);     // m22
                datosFrameAlgoritmo[14] = BitConverter.ToSingle(medidasFrameAlgoritmo, 60);     // m23
                datosFrameAlgoritmo[15] = BitConverter.ToSingle(medidasFrameAlgoritmo, 64);     // m31
                datosFrameAlgoritmo[16] = BitConverter.ToSingle(medidasFrameAlgoritmo, 68);     // m32
                datosFrameAlgoritmo[17] = BitConverter.ToSingle(medidasFrameAlgoritmo, 72);     // m33
                datosFrameAlgoritmo[18] = Temp;

                // Invocamos a la función para pasar a tratar los datos recibidos
                OnFrameReceivedAlgoritmoIMU1(new EventArgs());
            }
            catch
            {
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;
                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }
                button_STARTNEW.Focus();
                zedGraphControl_Acc.Invalidate(); //Actualizar grafica
                zedGraphControl_Acc.AxisChange(); //Actualizar grafica
                zedGraphControl_Gyr.Invalidate(); //Actualizar grafica
                zedGraphControl_Gyr.AxisChange(); //Actualizar grafica
                zedGraphControl_Mag.Invalidate(); //Actualizar grafica
                zedGraphControl_Mag.AxisChange(); //Actualizar grafica
            }
        }

        protected virtual void OnFrameReceivedAlgoritmoIMU1(EventArgs e)
        {
            float[] medidas = new float[19];            // Vector que guarda los datos recibidos [acc, gyr, mag, m11 ... m33, temp]
            float[] medida = new float[3];              // Valores auxiliares para guardar los datos iniciales [x, y, z]
            OpenTK.Vector3 v = new OpenTK.Vector3();    // Vector auxiliar de tres dimensiones donde se guardan los datos iniciales obtenidos del TECH-MCM
            float xx, yy, zz;                           // Variables aulixiares que se utilizarán para mapear el cubo 3D        

            // Subscribers see datosFrameAlgoritmo as decoded, before the copy below.
            if (frameReceivedAlgoritmoIMU1Handler != null)
                frameReceivedAlgoritmoIMU1Handler(this, e);    // Evento para obtener el dato del primer TIMU            

            // All 19 values are copied. medidas is new on every call because MyFrame keeps the
            // reference.
            for (int i = 0; i < 19; i++)
            {
                medidas[i] = datosFrameAlgoritmo[i];    // Guardamos los datos iniciales
                auxdatosFrameAlgoritmo[i] = datosFrameAlgoritmo[i]; // Guardamos los datos iniciales porsi tenemos que realinear la orientación en caliente
            }
            NumFrames++;                                // Acutalización del número de frames
            MyFrame.Add(medidas);                       // Guardamos el array "medidas" con los valores para poder guardarlos en el completo en la opción "Guardar"

            // Calculo para la actualización del "Tiempo de captura"
            if (((NumFrames % numericUpDown_Frec.Value) == 0))
            {
                // Capture time counts only sensor 1 frames. NumFrames is advanced first, so at a
                // frequency of 50 the seconds step at frames 50, 100 and so on, and frame 3000
                // completes one minute. A frequency of zero makes the decimal modulo throw
                // DivideByZeroException, which the serial handler catches, stopping the capture.
                SSAux = SSAux + 1;          // Segundos
            }
            // This is checked right after the seconds step, so the frame that makes 60 seconds
            // also rolls them into a minute.
            if (SSAux == 60)
            {
                SSAux = 0;
                MMAux = MMAux + 1;          // Minutos
            }
            // Hours are never wrapped.
            if (MMAux == 60)
            {
                MMAux = 0;
                HHAux = HHAux + 1;          // Horas
            }

            // Transformación para obtener valores aplicados sobre el cubo 3D
            if (Cubo3Dabierto == true && c.Cerrado() == false)
            {
                // Same cube mapping as for the other sensors, applied to medidas[0..8], which for
                // sensor 1 are the first nine decoded values.
                if (c.SensorSeleccionado() == 1)
                {
                    // Calculo de los vértices del cubo 3D
                    for (int i = 0; i < 8; i++)
                    {
                        v = (OpenTK.Vector3)MyCaja1[i];


                        medida[0] = v.Y;
                        medida[1] = v.X;
                        medida[2] = v.Z;

                        yy = medida[0] * medidas[0] + medida[1] * medidas[3] + medida[2] * medidas[6];
                        xx = medida[0] * medidas[1] + medida[1] * medidas[4] + medida[2] * medidas[7];
                        zz = medida[0] * medidas[2] + medida[1] * medidas[5] + medida[2] * medidas[8];

                        // Actualizamos los vértices para el cubo 3D
                        MyVertices1[i] = new OpenTK.Vector3(xx, yy, zz);
                    }
                }
            }
        }

        void captureDataAlgoritmoTIMU1(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                iniciales = false;
                do
                {

                } while (_serialPort.BytesToRead < packet_lenghtAlgoritmoT);

                medidasFrameAlgoritmoT.Initialize();
                _serialPort.Read(medidasFrameAlgoritmoT, 0, packet_lenghtAlgoritmoT);

                datosFrameAlgoritmoT[0] = BitConverter.ToSingle(medidasFrameAlgoritmoT, 0);
                datosFrameAlgoritmoT[1] = BitConverter.ToSingle(medidasFrameAlgoritmoT, 4);
                datosFrameAlgoritmoT[2] = BitConverter.ToSingle(medidasFrameAlgoritmoT, 8);
                datosFrameAlgoritmoT[3] = BitConverter.ToSingle(medidasFrameAlgoritmoT, 12);
                datosFrameAlgoritmoT[4] = BitConverter.ToSingle(medidasFrameAlgoritmoT, 16);
                datosFrameAlgoritmoT[5] = BitConverter.ToSingle(medidasFrameAlgoritmoT, 20);
                datosFrameAlgoritmoT[6] = BitConverter.ToSingle(medidasFrameAlgoritmoT, 24);
                datosFrameAlgoritmoT[7] = BitConverter.ToSingle(medidasFrameAlgoritmoT, 28);
                datosFrameAlgoritmoT[8] = BitConverter.ToSingle(medidasFrameAlgoritmoT, 32);
                Temp = BitConverter.ToSingle(medidasFrameAlgoritmoT, 36);
                datosFrameAlgoritmoT[9] = Temp;

                OnFrameReceivedAlgoritmoTIMU1(new EventArgs());
            }
            catch
            {
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;

                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }
                button_STARTNEW.Focus();

                zedGraphControl_Acc.Invalidate();
                zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
                zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
                zedGraphControl_Mag.AxisChange();
            }
        }

        protected virtual void OnFrameReceivedAlgoritmoTIMU1(EventArgs e)
        {
            float[] medidas = new float[10];            // [m11, m12, m13, m21, m22, m23, m31, m32, m33, temp]
            float[] medida = new float[3];
            OpenTK.Vector3 v = new OpenTK.Vector3();
            float xx, yy, zz;

            if (frameReceivedAlgoritmoTIMU1Handler != null)
                frameReceivedAlgoritmoTIMU1Handler(this, e);

            MyListAccX.Add(NumFrames, datosFrameAlgoritmoT[0]);
            MyListAccY.Add(NumFrames, datosFrameAlgoritmoT[1]);
            MyListAccZ.Add(NumFrames, datosFrameAlgoritmoT[2]);
            MyListGyrX.Add(NumFrames, datosFrameAlgoritmoT[3]);
            MyListGyrY.Add(NumFrames, datosFrameAlgoritmoT[4]);
            MyListGyrZ.Add(NumFrames, datosFrameAlgoritmoT[5]);
            MyListMagX.Add(NumFrames, datosFrameAlgoritmoT[6]);
            MyListMagY.Add(NumFrames, datosFrameAlgoritmoT[7]);
            MyListMagZ.Add(NumFrames, datosFrameAlgoritmoT[8]);

            for (int i = 0; i < 10; i++)
            {
                medidas[i] = datosFrameAlgoritmoT[i];
                auxdatosFrameAlgoritmoT[i] = datosFrameAlgoritmoT[i];
            }
            NumFrames++;
            MyFrame.Add(medidas);

            if ((NumFrames % numericUpDown_Frec.Value) == 0) SSAux++;
            if (SSAux == 60) { SSAux = 0; MMAux++; }
            if (MMAux == 60) { MMAux = 0; HHAux++; }

            // Sensor 1 is the reference: on Align its matrix becomes DCMreferencia, and the next
            // frame of sensor 2, 3 or 4 (ALINEANDO) takes its offset from DCMinvertida.
            if (ALINEAR == true)
            {
                DCMreferencia[0, 0] = medidas[0];
                DCMreferencia[0, 1] = medidas[1];
                DCMreferencia[0, 2] = medidas[2];
                DCMreferencia[1, 0] = medidas[3];
                DCMreferencia[1, 1] = medidas[4];
                DCMreferencia[1, 2] = medidas[5];
                DCMreferencia[2, 0] = medidas[6];
                DCMreferencia[2, 1] = medidas[7];
                DCMreferencia[2, 2] = medidas[8];
                DCMinvertida = Matrix.Inverse(DCMreferencia);
                ALINEAR = false;
                ALINEANDO = true;
            }

            if (Cubo3Dabierto == true && c.Cerrado() == false)
            {
                if (c.SensorSeleccionado() == 1)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        v = (OpenTK.Vector3)MyCaja1[i];

                        medida[0] = v.Y;
                        medida[1] = v.X;
                        medida[2] = v.Z;

                        yy = medida[0] * medidas[0] + medida[1] * medidas[3] + medida[2] * medidas[6];
                        xx = medida[0] * medidas[1] + medida[1] * medidas[4] + medida[2] * medidas[7];
                        zz = medida[0] * medidas[2] + medida[1] * medidas[5] + medida[2] * medidas[8];

                        MyVertices1[i] = new OpenTK.Vector3(xx, yy, zz);
                    }
                }
            }
        }

        void captureDataAlgoritmoTIMU2(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                do
                {

                } while (_serialPort2.BytesToRead < packet_lenghtAlgoritmoT);

                medidasFrameAlgoritmoT2.Initialize();
                _serialPort2.Read(medidasFrameAlgoritmoT2, 0, packet_lenghtAlgoritmoT);

                datosFrameAlgoritmoT2[0] = BitConverter.ToSingle(medidasFrameAlgoritmoT2, 0);
                datosFrameAlgoritmoT2[1] = BitConverter.ToSingle(medidasFrameAlgoritmoT2, 4);
                datosFrameAlgoritmoT2[2] = BitConverter.ToSingle(medidasFrameAlgoritmoT2, 8);
                datosFrameAlgoritmoT2[3] = BitConverter.ToSingle(medidasFrameAlgoritmoT2, 12);
                datosFrameAlgoritmoT2[4] = BitConverter.ToSingle(medidasFrameAlgoritmoT2, 16);
                datosFrameAlgoritmoT2[5] = BitConverter.ToSingle(medidasFrameAlgoritmoT2, 20);
                datosFrameAlgoritmoT2[6] = BitConverter.ToSingle(medidasFrameAlgoritmoT2, 24);
                datosFrameAlgoritmoT2[7] = BitConverter.ToSingle(medidasFrameAlgoritmoT2, 28);
                datosFrameAlgoritmoT2[8] = BitConverter.ToSingle(medidasFrameAlgoritmoT2, 32);
                Temp2 = BitConverter.ToSingle(medidasFrameAlgoritmoT2, 36);
                datosFrameAlgoritmoT2[9] = Temp2;

                OnFrameReceivedAlgoritmoTIMU2(new EventArgs());
            }
            catch
            {
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;

                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }
                button_STARTNEW.Focus();

                zedGraphControl_Acc.Invalidate();
                zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
                zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
                zedGraphControl_Mag.AxisChange();
            }
        }

        public FUNCTION_RESULT StartAlgoritmoT4IMU()
        {
            // Same sequence as StartAlgoritmo4IMU with the 'O' frame (orientation only).
            byte Channels = 0x4F;
            try
            {
                if (imus == 1)
                {
                    ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                    StartIMU1(Channels, packet_lenghtAlgoritmoT);
                }
                if (imus == 2)
                {
                    ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                    ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));
                    StartIMU1(Channels, packet_lenghtAlgoritmoT);
                    StartIMU2(Channels, packet_lenghtAlgoritmoT);
                }
                if (imus == 3)
                {
                    ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                    ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));
                    ConfigIMU3(Convert.ToByte(numericUpDown_Frec.Value));
                    StartIMU1(Channels, packet_lenghtAlgoritmoT);
                    StartIMU2(Channels, packet_lenghtAlgoritmoT);
                    StartIMU3(Channels, packet_lenghtAlgoritmoT);
                }
                if (imus == 4)
                {
                    ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                    ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));
                    ConfigIMU3(Convert.ToByte(numericUpDown_Frec.Value));
                    ConfigIMU4(Convert.ToByte(numericUpDown_Frec.Value));
                    StartIMU1(Channels, packet_lenghtAlgoritmoT);
                    StartIMU2(Channels, packet_lenghtAlgoritmoT);
                    StartIMU3(Channels, packet_lenghtAlgoritmoT);
                    StartIMU4(Channels, packet_lenghtAlgoritmoT);
                }
                CaptureState = CAPTURE_STATE.InProccess;
                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                return FUNCTION_RESULT.FunctionAbort;
            }
        }
    }
}
