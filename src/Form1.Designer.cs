namespace EntornoDesarrolloAlgoritmo
{
    partial class Form1
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox_IMU1 = new System.Windows.Forms.CheckBox();
            this.checkBox_IMU2 = new System.Windows.Forms.CheckBox();
            this.checkBox_IMU3 = new System.Windows.Forms.CheckBox();
            this.checkBox_IMU4 = new System.Windows.Forms.CheckBox();
            this.comboBox_Connect = new System.Windows.Forms.ComboBox();
            this.comboBox_Connect2 = new System.Windows.Forms.ComboBox();
            this.comboBox_Connect3 = new System.Windows.Forms.ComboBox();
            this.comboBox_Connect4 = new System.Windows.Forms.ComboBox();
            this.button_Connect = new System.Windows.Forms.Button();
            this.button_disc = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.label1_Frec = new System.Windows.Forms.Label();
            this.numericUpDown_Frec = new System.Windows.Forms.NumericUpDown();
            this.button_STARTNEW = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.button_Stop = new System.Windows.Forms.Button();
            this.button_Save = new System.Windows.Forms.Button();
            this.label_Frames = new System.Windows.Forms.Label();
            this.textBox_NumFrames = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.button_WF = new System.Windows.Forms.Button();
            this.button_RF = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox5_Vistas = new System.Windows.Forms.GroupBox();
            this.button_reloj = new System.Windows.Forms.Button();
            this.button_reloj2 = new System.Windows.Forms.Button();
            this.button_reloj3 = new System.Windows.Forms.Button();
            this.button_reloj4 = new System.Windows.Forms.Button();
            this.button_Cubo = new System.Windows.Forms.Button();
            this.button_Alinear = new System.Windows.Forms.Button();
            this.arbolEjes = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button_help = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ultraTilePanel1 = new Infragistics.Win.Misc.UltraTilePanel();
            this.ultraTile1 = new Infragistics.Win.Misc.UltraTile();
            this.ultraTile2 = new Infragistics.Win.Misc.UltraTile();
            this.ultraTile3 = new Infragistics.Win.Misc.UltraTile();
            this.ultraTile4 = new Infragistics.Win.Misc.UltraTile();
            this.ultraTile5 = new Infragistics.Win.Misc.UltraTile();
            this.zedGraphControl_Acc = new ZedGraph.ZedGraphControl();
            this.zedGraphControl_Gyr = new ZedGraph.ZedGraphControl();
            this.zedGraphControl_Mag = new ZedGraph.ZedGraphControl();
            this.saveFileDialog_Save = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog_F = new System.Windows.Forms.OpenFileDialog();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.timer_connec = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Frec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            //
            // groupBox1: connection
            //
            this.groupBox1.Text = "Connection";
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Size = new System.Drawing.Size(250, 170);
            System.Windows.Forms.CheckBox[] sensores = { this.checkBox_IMU1, this.checkBox_IMU2, this.checkBox_IMU3, this.checkBox_IMU4 };
            System.Windows.Forms.ComboBox[] puertos = { this.comboBox_Connect, this.comboBox_Connect2, this.comboBox_Connect3, this.comboBox_Connect4 };
            for (int i = 0; i < 4; i++)
            {
                sensores[i].Text = "Sensor " + (i + 1);
                sensores[i].Location = new System.Drawing.Point(10, 22 + 27 * i);
                sensores[i].Size = new System.Drawing.Size(80, 22);
                puertos[i].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                puertos[i].Location = new System.Drawing.Point(95, 20 + 27 * i);
                puertos[i].Size = new System.Drawing.Size(145, 22);
                puertos[i].Enabled = false;
                this.groupBox1.Controls.Add(sensores[i]);
                this.groupBox1.Controls.Add(puertos[i]);
            }
            this.button_Connect.Text = "Connect";
            this.button_Connect.Location = new System.Drawing.Point(10, 132);
            this.button_Connect.Size = new System.Drawing.Size(110, 28);
            this.button_Connect.Click += new System.EventHandler(this.button_Connect_Click);
            this.button_disc.Text = "Disconnect";
            this.button_disc.Location = new System.Drawing.Point(130, 132);
            this.button_disc.Size = new System.Drawing.Size(110, 28);
            this.button_disc.Click += new System.EventHandler(this.button_disc_Click);
            this.groupBox1.Controls.Add(this.button_Connect);
            this.groupBox1.Controls.Add(this.button_disc);
            this.checkBox_IMU1.CheckedChanged += new System.EventHandler(this.checkBox_IMU1_CheckedChanged);
            this.checkBox_IMU2.CheckedChanged += new System.EventHandler(this.checkBox_IMU2_CheckedChanged);
            this.checkBox_IMU3.CheckedChanged += new System.EventHandler(this.checkBox_IMU3_CheckedChanged);
            this.checkBox_IMU4.CheckedChanged += new System.EventHandler(this.checkBox_IMU4_CheckedChanged);
            //
            // groupBox2: mode
            //
            this.groupBox2.Text = "Mode";
            this.groupBox2.Location = new System.Drawing.Point(8, 182);
            this.groupBox2.Size = new System.Drawing.Size(250, 190);
            this.groupBox2.Enabled = false;
            System.Windows.Forms.RadioButton[] modos = { this.radioButton1, this.radioButton2, this.radioButton3, this.radioButton4, this.radioButton5, this.radioButton6 };
            string[] textos = { "Raw data", "Physical data", "Orientation", "Orientation + physical", "Quaternion", "Quaternion + physical" };
            for (int i = 0; i < 6; i++)
            {
                modos[i].Text = textos[i];
                modos[i].Location = new System.Drawing.Point(10, 20 + 22 * i);
                modos[i].Size = new System.Drawing.Size(230, 22);
                this.groupBox2.Controls.Add(modos[i]);
            }
            this.label1_Frec.Text = "Frequency (Hz)";
            this.label1_Frec.Location = new System.Drawing.Point(10, 157);
            this.label1_Frec.Size = new System.Drawing.Size(95, 20);
            this.numericUpDown_Frec.Location = new System.Drawing.Point(105, 154);
            this.numericUpDown_Frec.Size = new System.Drawing.Size(60, 22);
            this.numericUpDown_Frec.Minimum = new decimal(10);
            this.numericUpDown_Frec.Maximum = new decimal(200);
            this.numericUpDown_Frec.DecimalPlaces = 0;
            this.button_STARTNEW.Text = "Start";
            this.button_STARTNEW.Location = new System.Drawing.Point(175, 151);
            this.button_STARTNEW.Size = new System.Drawing.Size(65, 28);
            this.button_STARTNEW.Click += new System.EventHandler(this.button_STARTNEW_Click);
            this.groupBox2.Controls.Add(this.label1_Frec);
            this.groupBox2.Controls.Add(this.numericUpDown_Frec);
            this.groupBox2.Controls.Add(this.button_STARTNEW);
            //
            // groupBox3: capture
            //
            this.groupBox3.Text = "Capture";
            this.groupBox3.Location = new System.Drawing.Point(8, 376);
            this.groupBox3.Size = new System.Drawing.Size(250, 85);
            this.groupBox3.Enabled = false;
            this.button_Stop.Text = "Stop";
            this.button_Stop.Location = new System.Drawing.Point(10, 20);
            this.button_Stop.Size = new System.Drawing.Size(110, 28);
            this.button_Stop.Enabled = false;
            this.button_Stop.Click += new System.EventHandler(this.button_Stop_Click);
            this.button_Save.Text = "Save";
            this.button_Save.Location = new System.Drawing.Point(130, 20);
            this.button_Save.Size = new System.Drawing.Size(110, 28);
            this.button_Save.Enabled = false;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            this.label_Frames.Text = "Elapsed time";
            this.label_Frames.Location = new System.Drawing.Point(10, 57);
            this.label_Frames.Size = new System.Drawing.Size(90, 20);
            this.textBox_NumFrames.Location = new System.Drawing.Point(105, 54);
            this.textBox_NumFrames.Size = new System.Drawing.Size(135, 22);
            this.textBox_NumFrames.ReadOnly = true;
            this.groupBox3.Controls.Add(this.button_Stop);
            this.groupBox3.Controls.Add(this.button_Save);
            this.groupBox3.Controls.Add(this.label_Frames);
            this.groupBox3.Controls.Add(this.textBox_NumFrames);
            //
            // groupBox4: calibration
            //
            this.groupBox4.Text = "Calibration";
            this.groupBox4.Location = new System.Drawing.Point(8, 465);
            this.groupBox4.Size = new System.Drawing.Size(250, 58);
            this.groupBox4.Enabled = false;
            this.button_WF.Text = "Write";
            this.button_WF.Location = new System.Drawing.Point(10, 20);
            this.button_WF.Size = new System.Drawing.Size(72, 28);
            this.button_WF.Click += new System.EventHandler(this.button_WF_Click);
            this.button_RF.Text = "Read";
            this.button_RF.Location = new System.Drawing.Point(89, 20);
            this.button_RF.Size = new System.Drawing.Size(72, 28);
            this.button_RF.Click += new System.EventHandler(this.button_RF_Click);
            this.button1.Text = "Kalman";
            this.button1.Location = new System.Drawing.Point(168, 20);
            this.button1.Size = new System.Drawing.Size(72, 28);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.groupBox4.Controls.Add(this.button_WF);
            this.groupBox4.Controls.Add(this.button_RF);
            this.groupBox4.Controls.Add(this.button1);
            //
            // groupBox5_Vistas: views
            //
            this.groupBox5_Vistas.Text = "Views";
            this.groupBox5_Vistas.Location = new System.Drawing.Point(8, 527);
            this.groupBox5_Vistas.Size = new System.Drawing.Size(250, 270);
            this.groupBox5_Vistas.Enabled = false;
            System.Windows.Forms.Button[] relojes = { this.button_reloj, this.button_reloj2, this.button_reloj3, this.button_reloj4 };
            for (int i = 0; i < 4; i++)
            {
                relojes[i].Text = "Gauge " + (i + 1);
                relojes[i].Location = new System.Drawing.Point(10 + 58 * i, 20);
                relojes[i].Size = new System.Drawing.Size(56, 28);
                relojes[i].Enabled = false;
                this.groupBox5_Vistas.Controls.Add(relojes[i]);
            }
            this.button_reloj.Click += new System.EventHandler(this.button_reloj_Click);
            this.button_reloj2.Click += new System.EventHandler(this.button_reloj2_Click);
            this.button_reloj3.Click += new System.EventHandler(this.button_reloj3_Click);
            this.button_reloj4.Click += new System.EventHandler(this.button_reloj4_Click);
            this.button_Cubo.Text = "3D cube";
            this.button_Cubo.Location = new System.Drawing.Point(10, 52);
            this.button_Cubo.Size = new System.Drawing.Size(110, 28);
            this.button_Cubo.Enabled = false;
            this.button_Cubo.Click += new System.EventHandler(this.button_Cubo_Click);
            this.button_Alinear.Text = "Align";
            this.button_Alinear.Location = new System.Drawing.Point(130, 52);
            this.button_Alinear.Size = new System.Drawing.Size(110, 28);
            this.button_Alinear.Enabled = false;
            this.button_Alinear.Click += new System.EventHandler(this.button_Alinear_Click);
            // Blank placeholders: "Sensor.png" for the sensor nodes, indices 1 to 16 for the axes.
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.Images.Add("Sensor.png", new System.Drawing.Bitmap(16, 16));
            for (int i = 1; i <= 16; i++)
            {
                this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            }
            this.arbolEjes.CheckBoxes = true;
            this.arbolEjes.ImageList = this.imageList1;
            this.arbolEjes.Location = new System.Drawing.Point(10, 86);
            this.arbolEjes.Size = new System.Drawing.Size(230, 175);
            this.arbolEjes.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.arbolEjes_AfterCheck_1);
            this.arbolEjes.Click += new System.EventHandler(this.arbolEjes_Click);
            this.groupBox5_Vistas.Controls.Add(this.button_Cubo);
            this.groupBox5_Vistas.Controls.Add(this.button_Alinear);
            this.groupBox5_Vistas.Controls.Add(this.arbolEjes);
            //
            // logo, help and title
            //
            this.pictureBox1.Location = new System.Drawing.Point(8, 803);
            this.pictureBox1.Size = new System.Drawing.Size(60, 30);
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.button_help.Text = "Help";
            this.button_help.Location = new System.Drawing.Point(188, 803);
            this.button_help.Size = new System.Drawing.Size(70, 28);
            this.button_help.Click += new System.EventHandler(this.button_help_Click);
            this.label1.Text = "Inertial sensors";
            this.label1.Location = new System.Drawing.Point(72, 809);
            this.label1.Size = new System.Drawing.Size(110, 20);
            //
            // ultraTilePanel1: the three charts
            //
            this.ultraTilePanel1.Location = new System.Drawing.Point(266, 8);
            this.ultraTilePanel1.Size = new System.Drawing.Size(918, 825);
            this.ultraTilePanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.zedGraphControl_Acc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControl_Gyr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControl_Mag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTile1.Controls.Add(this.zedGraphControl_Acc);
            this.ultraTile3.Controls.Add(this.zedGraphControl_Gyr);
            this.ultraTile4.Controls.Add(this.zedGraphControl_Mag);
            this.ultraTile2.Visible = false;
            this.ultraTile5.Visible = false;
            this.ultraTilePanel1.Controls.Add(this.ultraTile1);
            this.ultraTilePanel1.Controls.Add(this.ultraTile3);
            this.ultraTilePanel1.Controls.Add(this.ultraTile4);
            this.ultraTilePanel1.Controls.Add(this.ultraTile2);
            this.ultraTilePanel1.Controls.Add(this.ultraTile5);
            //
            // dialogs, help and port timer
            //
            this.saveFileDialog_Save.Filter = "Raw data (*.txt)|*.txt|Physical data (*.txt)|*.txt|Orientation data (*.txt)|*.txt|Quaternion data (*.txt)|*.txt";
            this.openFileDialog_F.Filter = "Calibration file (*.txt)|*.txt|All files (*.*)|*.*";
            this.timer_connec.Interval = 1000;
            this.timer_connec.Enabled = true;
            this.timer_connec.Tick += new System.EventHandler(this.timer_connec_Tick);
            //
            // Form1
            //
            this.ClientSize = new System.Drawing.Size(1192, 841);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox5_Vistas);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_help);
            this.Controls.Add(this.ultraTilePanel1);
            this.Text = "Inertial sensors";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Frec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
