/*
 * Edits the list of sensors stored in a genome file, draws each sensor's range and angles as a
 * plan view, and saves the list back as a new genome. On load the sensors come from the node lines
 * of the file at folderName + fileName, or from a file the user picks. The list box mirrors the
 * sensors list index for index, and selecting an entry fills the edit boxes for that sensor's
 * type. Each edit box's TextChanged handler writes its parsed value into the selected sensor, sets
 * hasChanged and repaints. hasChanged is the shared unsaved-edits flag: Save clears it only on
 * success, and closing or replacing the list asks for confirmation while it is set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace NeroSensorConfig {
	/// <summary>
	/// All editing state lives in the sensors list and hasChanged. A failure while loading or
	/// saving is passed to CETLog.WriteError with errorFile and then closes the form.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form {
		/// <summary>
		/// True once the sensor list differs from what was last loaded or saved. Loading the empty
		/// or default set from the menu also counts as a change, since the file on disk still holds
		/// the old list.
		/// </summary>
		private bool hasChanged;
		/// <summary>
		/// The Sensor objects being edited. Index i here is item i in listBox1, and every handler
		/// that reads listBox1.SelectedIndex relies on RefreshSensorList or paired removals keeping
		/// the two in step.
		/// </summary>
		private ArrayList sensors;
		/// <summary>
		/// Set by the About box and never cleared here. While true, showing a RaySensor enables its
		/// detect and occlude typemask boxes for typing.
		/// </summary>
		public bool AdvanceMode = false;
		private const double DegreeToRadians = 0.017453292519943295;
		/// <summary>
		/// Width 3 makes the selected sensor, drawn last over the others, stand out from the width
		/// 1 and 2 pens below it.
		/// </summary>
		private Pen selectedPen = new Pen(Brushes.OrangeRed,3);
		/// <summary>
		/// One pen per sensor type, used when that sensor is not the selected one.
		/// </summary>
		Pen enemyRadarPen = new Pen(Brushes.PaleTurquoise, 2);
		Pen flagRadarSensorPen = new Pen(Brushes.Azure,  1);
		Pen enemyLineOfFirePen = new Pen(Brushes.Aquamarine,  1);
		Pen friendRadarSensorPen = new Pen(Brushes.Blue,  1);
		Pen raySensorPen = new Pen(Brushes.Brown,  1);
		Pen targettingRaySensorPen = new Pen(Brushes.Chartreuse,  1);

        /// <summary>
        /// The genome's path is folderName + fileName, relative to the working directory. The open
        /// dialogs' filters and the messages also name the file as a literal.
        /// </summary>
        private const string fileName = "21in5out.gnm";
		/// <summary>
		/// Relative path, so the genome is looked for under the process working directory. The
		/// verbatim string keeps the backslashes literal.
		/// </summary>
		private const string folderName = @"nero\data\neat\";
		const string savedMessage = "Done saving the default Genome.  Start a new team in training to use this sensor setup.";
		/// <summary>
		/// Name handed to CETLog.WriteError for load and save errors before the form closes.
		/// </summary>
		const string errorFile = "NeroSensorConfigError.txt";
		/// <summary>
		/// Size in pixels of the dot drawn at the centre of the view.
		/// </summary>
		const int NeroDrawWidth = 7;
		const int NeroDrawHeight = 7;
		/// <summary>
		/// The drawing is centred on this pair.
		/// </summary>
		const int DrawCenterx = 620;
		const int DrawCentery = 260;

		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox ticksBtwnNewVals;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox enemyradius;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox rightbound;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox leftbound;
		private System.Windows.Forms.TextBox leftray;
		private System.Windows.Forms.TextBox rightray;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox radius;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox occludeTypemask;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox detectTypemask;
		private System.Windows.Forms.TextBox pitch;
		private System.Windows.Forms.TextBox yaw;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.Button delete;
		private System.Windows.Forms.Button addSensor;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MainForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			// Runs the message loop on this form. STAThread is needed for the file and message
			// dialogs the form opens.
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.ticksBtwnNewVals = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.enemyradius = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.rightbound = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.leftbound = new System.Windows.Forms.TextBox();
			this.leftray = new System.Windows.Forms.TextBox();
			this.rightray = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.radius = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.occludeTypemask = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.detectTypemask = new System.Windows.Forms.TextBox();
			this.pitch = new System.Windows.Forms.TextBox();
			this.yaw = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.delete = new System.Windows.Forms.Button();
			this.addSensor = new System.Windows.Forms.Button();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Location = new System.Drawing.Point(8, 24);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(152, 173);
			this.listBox1.TabIndex = 0;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.TabIndex = 1;
			this.label1.Text = "Sensors";
			// 
			// comboBox1
			// 
			this.comboBox1.Items.AddRange(new object[] {
														   "EnemyLineOfFireSensor",
														   "EnemyRadarSensor",
														   "FlagRadarSensor",
														   "FriendRadarSensor",
														   "RaySensor",
														   "TargettingRaySensor"});
			this.comboBox1.Location = new System.Drawing.Point(184, 296);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(121, 21);
			this.comboBox1.TabIndex = 2;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(176, 8);
			this.label2.Name = "label2";
			this.label2.TabIndex = 3;
			this.label2.Text = "Sensor Info:";
			// 
			// ticksBtwnNewVals
			// 
			this.ticksBtwnNewVals.Location = new System.Drawing.Point(280, 32);
			this.ticksBtwnNewVals.Name = "ticksBtwnNewVals";
			this.ticksBtwnNewVals.Size = new System.Drawing.Size(72, 20);
			this.ticksBtwnNewVals.TabIndex = 4;
			this.ticksBtwnNewVals.Text = "";
			this.ticksBtwnNewVals.TextChanged += new System.EventHandler(this.ticksBtwnNewVals_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(176, 32);
			this.label3.Name = "label3";
			this.label3.TabIndex = 5;
			this.label3.Text = "Refresh Ticks:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(176, 128);
			this.label4.Name = "label4";
			this.label4.TabIndex = 7;
			this.label4.Text = "enemyradius";
			// 
			// enemyradius
			// 
			this.enemyradius.Location = new System.Drawing.Point(280, 128);
			this.enemyradius.Name = "enemyradius";
			this.enemyradius.Size = new System.Drawing.Size(72, 20);
			this.enemyradius.TabIndex = 6;
			this.enemyradius.Text = "";
			this.enemyradius.TextChanged += new System.EventHandler(this.enemyradius_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(176, 80);
			this.label5.Name = "label5";
			this.label5.TabIndex = 9;
			this.label5.Text = "Ray bounds:";
			// 
			// rightbound
			// 
			this.rightbound.Location = new System.Drawing.Point(320, 56);
			this.rightbound.Name = "rightbound";
			this.rightbound.Size = new System.Drawing.Size(32, 20);
			this.rightbound.TabIndex = 8;
			this.rightbound.Text = "";
			this.rightbound.TextChanged += new System.EventHandler(this.rightbound_TextChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(176, 56);
			this.label6.Name = "label6";
			this.label6.TabIndex = 11;
			this.label6.Text = "Bounds:";
			// 
			// leftbound
			// 
			this.leftbound.Location = new System.Drawing.Point(280, 56);
			this.leftbound.Name = "leftbound";
			this.leftbound.Size = new System.Drawing.Size(32, 20);
			this.leftbound.TabIndex = 10;
			this.leftbound.Text = "";
			this.leftbound.TextChanged += new System.EventHandler(this.leftbound_TextChanged);
			// 
			// leftray
			// 
			this.leftray.Location = new System.Drawing.Point(280, 80);
			this.leftray.Name = "leftray";
			this.leftray.Size = new System.Drawing.Size(32, 20);
			this.leftray.TabIndex = 12;
			this.leftray.Text = "";
			this.leftray.TextChanged += new System.EventHandler(this.leftray_TextChanged);
			// 
			// rightray
			// 
			this.rightray.Location = new System.Drawing.Point(320, 80);
			this.rightray.Name = "rightray";
			this.rightray.Size = new System.Drawing.Size(32, 20);
			this.rightray.TabIndex = 13;
			this.rightray.Text = "";
			this.rightray.TextChanged += new System.EventHandler(this.rightray_TextChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(176, 152);
			this.label8.Name = "label8";
			this.label8.TabIndex = 18;
			this.label8.Text = "Radius:";
			// 
			// radius
			// 
			this.radius.Location = new System.Drawing.Point(280, 152);
			this.radius.Name = "radius";
			this.radius.Size = new System.Drawing.Size(72, 20);
			this.radius.TabIndex = 17;
			this.radius.Text = "";
			this.radius.TextChanged += new System.EventHandler(this.radius_TextChanged);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(176, 176);
			this.label9.Name = "label9";
			this.label9.TabIndex = 20;
			this.label9.Text = "Return Type:";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(176, 200);
			this.label10.Name = "label10";
			this.label10.TabIndex = 22;
			this.label10.Text = "Detect Typemask :";
			// 
			// occludeTypemask
			// 
			this.occludeTypemask.Enabled = false;
			this.occludeTypemask.Location = new System.Drawing.Point(280, 224);
			this.occludeTypemask.Name = "occludeTypemask";
			this.occludeTypemask.Size = new System.Drawing.Size(72, 20);
			this.occludeTypemask.TabIndex = 21;
			this.occludeTypemask.Text = "";
			this.occludeTypemask.TextChanged += new System.EventHandler(this.occludeTypemask_TextChanged);
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(176, 224);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(104, 23);
			this.label11.TabIndex = 24;
			this.label11.Text = "Occlude Typemask:";
			// 
			// detectTypemask
			// 
			this.detectTypemask.Enabled = false;
			this.detectTypemask.Location = new System.Drawing.Point(280, 200);
			this.detectTypemask.Name = "detectTypemask";
			this.detectTypemask.Size = new System.Drawing.Size(72, 20);
			this.detectTypemask.TabIndex = 23;
			this.detectTypemask.Text = "";
			this.detectTypemask.TextChanged += new System.EventHandler(this.detectTypemask_TextChanged);
			// 
			// pitch
			// 
			this.pitch.Location = new System.Drawing.Point(320, 104);
			this.pitch.Name = "pitch";
			this.pitch.Size = new System.Drawing.Size(32, 20);
			this.pitch.TabIndex = 27;
			this.pitch.Text = "";
			this.pitch.TextChanged += new System.EventHandler(this.pitch_TextChanged);
			// 
			// yaw
			// 
			this.yaw.Location = new System.Drawing.Point(280, 104);
			this.yaw.Name = "yaw";
			this.yaw.Size = new System.Drawing.Size(32, 20);
			this.yaw.TabIndex = 26;
			this.yaw.Text = "";
			this.yaw.TextChanged += new System.EventHandler(this.yaw_TextChanged);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(176, 104);
			this.label12.Name = "label12";
			this.label12.TabIndex = 25;
			this.label12.Text = "Yaw, Pitch:";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem2,
																					  this.menuItem7});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem3,
																					  this.menuItem4});
			this.menuItem1.Text = "&File";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 0;
			this.menuItem3.Text = "&Save";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "E&xit";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem5,
																					  this.menuItem6});
			this.menuItem2.Text = "Load Sensors";
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 0;
			this.menuItem5.Text = "Empty";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "Default";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 2;
			this.menuItem7.Shortcut = System.Windows.Forms.Shortcut.F12;
			this.menuItem7.ShowShortcut = false;
			this.menuItem7.Text = "&About";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.checkBox5,
																					this.checkBox4,
																					this.checkBox3,
																					this.checkBox2,
																					this.checkBox1,
																					this.checkBox6});
			this.groupBox1.Location = new System.Drawing.Point(8, 208);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(144, 168);
			this.groupBox1.TabIndex = 28;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Draw Sensors";
			// 
			// checkBox5
			// 
			this.checkBox5.Checked = true;
			this.checkBox5.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox5.Location = new System.Drawing.Point(8, 112);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.TabIndex = 4;
			this.checkBox5.Text = "Ray Sensor";
			this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
			// 
			// checkBox4
			// 
			this.checkBox4.Checked = true;
			this.checkBox4.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox4.Location = new System.Drawing.Point(8, 88);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.TabIndex = 3;
			this.checkBox4.Text = "Friend Radar";
			this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
			// 
			// checkBox3
			// 
			this.checkBox3.Checked = true;
			this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox3.Location = new System.Drawing.Point(8, 64);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.TabIndex = 2;
			this.checkBox3.Text = "Flag Radar";
			this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
			// 
			// checkBox2
			// 
			this.checkBox2.Checked = true;
			this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox2.Location = new System.Drawing.Point(8, 40);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(120, 24);
			this.checkBox2.TabIndex = 1;
			this.checkBox2.Text = "Enemy Line Of Fire";
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// checkBox1
			// 
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Location = new System.Drawing.Point(8, 16);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(120, 24);
			this.checkBox1.TabIndex = 0;
			this.checkBox1.Text = "Enemy Radar";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// checkBox6
			// 
			this.checkBox6.Checked = true;
			this.checkBox6.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox6.Location = new System.Drawing.Point(8, 136);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.TabIndex = 5;
			this.checkBox6.Text = "Targetting Ray";
			this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox6_CheckedChanged);
			// 
			// delete
			// 
			this.delete.Location = new System.Drawing.Point(264, 264);
			this.delete.Name = "delete";
			this.delete.Size = new System.Drawing.Size(88, 23);
			this.delete.TabIndex = 30;
			this.delete.Text = "Delete Sensor";
			this.delete.Click += new System.EventHandler(this.delete_Click);
			// 
			// addSensor
			// 
			this.addSensor.Location = new System.Drawing.Point(168, 264);
			this.addSensor.Name = "addSensor";
			this.addSensor.Size = new System.Drawing.Size(88, 23);
			this.addSensor.TabIndex = 31;
			this.addSensor.Text = "Add Sensor";
			this.addSensor.Click += new System.EventHandler(this.addSensor_Click);
			// 
			// comboBox2
			// 
			this.comboBox2.Items.AddRange(new object[] {
														   "Distance",
														   "Angle"});
			this.comboBox2.Location = new System.Drawing.Point(280, 176);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(72, 21);
			this.comboBox2.TabIndex = 32;
			this.comboBox2.Visible = false;
			this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
			// 
			// button1
			// 
			this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button1.Location = new System.Drawing.Point(352, 200);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(16, 23);
			this.button1.TabIndex = 33;
			this.button1.Text = "..";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button2.Location = new System.Drawing.Point(352, 224);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(16, 23);
			this.button2.TabIndex = 34;
			this.button2.Text = "..";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(877, 515);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button2,
																		  this.button1,
																		  this.comboBox2,
																		  this.addSensor,
																		  this.delete,
																		  this.groupBox1,
																		  this.pitch,
																		  this.yaw,
																		  this.detectTypemask,
																		  this.occludeTypemask,
																		  this.radius,
																		  this.rightray,
																		  this.leftray,
																		  this.leftbound,
																		  this.rightbound,
																		  this.enemyradius,
																		  this.ticksBtwnNewVals,
																		  this.label12,
																		  this.label11,
																		  this.label10,
																		  this.label9,
																		  this.label8,
																		  this.label6,
																		  this.label5,
																		  this.label4,
																		  this.label3,
																		  this.label2,
																		  this.comboBox1,
																		  this.listBox1,
																		  this.label1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(10, 10);
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NERO Sensor Config";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Order matters here. The list must exist before loading fills it, and hasChanged is reset
		/// first so that a failing load can close the form without the unsaved-changes prompt.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e) {
			sensors = new ArrayList();
			hasChanged = false;
			LoadCurrentSensors();
			// Rebuilds the list box even when loading failed or was cancelled, so it matches
			// whatever the sensors list holds.
			RefreshSensorList();
			// No edit box shows until a sensor is selected.
			HideAllTextBoxes();
		}
		/// <summary>
		/// Cancelling the event keeps the form open when the user declines to lose unsaved edits.
		/// This runs for the Exit menu and for every Close call in this class.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if (!ConfirmNew()) e.Cancel = true;
		}
		/// <summary>
		/// Every repaint redraws the whole view from the sensors list, so handlers only change data
		/// and call Invalidate.
		/// </summary>
		private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			DrawNero(e.Graphics);
		}
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e) {
			
		}

		//sensor stuff 
		//select event
		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e) {
			ListBox lb = (ListBox) sender;
			// SelectedIndex is -1 when the selection is cleared, for instance when the items are
			// cleared; nothing is shown then.
			if (lb.SelectedIndex == -1) return;
			//print to textboxes
			Sensor curSensor = (Sensor) sensors[lb.SelectedIndex];
			DisplaySensor(curSensor);
			// Repaints so the newly selected sensor is drawn in selectedPen.
			this.Invalidate();
		}

		private void button1_Click(object sender, System.EventArgs e) {
			// Edits the detect typemask in the TypeMask dialog, seeded with the box's current
			// number. This button only shows for a RaySensor, whose text DisplaySensor has filled.
			TypeMask tm = new TypeMask();
			tm.TypeMaskValue = UInt32.Parse(detectTypemask.Text);
			DialogResult dr = tm.ShowDialog(this);
			if (dr == DialogResult.OK)  {
				detectTypemask.Text = tm.TypeMaskValue.ToString();
				// The handler is also called directly, so it runs even when the text did not
				// change. It parses with int.Parse, so a mask above Int32.MaxValue is rejected
				// there and the sensor keeps its old value.
				this.detectTypemask_TextChanged(this.detectTypemask,null);
			}		
		}

		/// <summary>
		/// Same steps as button1_Click, for the occlude typemask.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e) {
			TypeMask tm = new TypeMask();
			tm.TypeMaskValue = UInt32.Parse(occludeTypemask.Text);
			DialogResult dr = tm.ShowDialog(this);
			if (dr == DialogResult.OK)  {
				occludeTypemask.Text = tm.TypeMaskValue.ToString();
				this.occludeTypemask_TextChanged(this.occludeTypemask,null);
			}			
		}

		private void delete_Click(object sender, System.EventArgs e) {
			// The default button is No, so pressing Enter keeps the sensor.
			DialogResult dr = MessageBox.Show("Are you sure you want to delete this sensor?","Are you sure?",MessageBoxButtons.YesNo,MessageBoxIcon.Information,MessageBoxDefaultButton.Button2);
			if (dr == DialogResult.Yes) {
				// The sensors entry goes first, while SelectedIndex still names it; removing the
				// list box item can change or clear the selection.
				sensors.RemoveAt(listBox1.SelectedIndex);		
				listBox1.Items.RemoveAt(listBox1.SelectedIndex);
				// Hides the edit boxes and disables delete until another sensor is selected.
				this.HideAllTextBoxes();
				this.Invalidate();
				hasChanged = true;
			}
		}

		//add event
		private void addSensor_Click(object sender, System.EventArgs e) {
			string selected = (string) comboBox1.SelectedItem;
			// The "Add Sensor" text and blank text are treated like no choice.
			if (selected == null || selected == "Add Sensor" || selected.Trim() == "") MessageBox.Show("Please select a Sensor type from below.");
			else {
				// Sensor(string) builds the sensor from the type name shown in comboBox1.
				sensors.Add( new Sensor(selected));
				// Sorting keeps the list in Sensor's own order, so the new sensor may not land at
				// the end. RefreshSensorList then rebuilds the list box to match the new indices.
				sensors.Sort();
				this.RefreshSensorList();
				// Resets the type choice to the first entry, which raises comboBox1's empty
				// handler.
				comboBox1.SelectedIndex = 0;
				hasChanged = true;
				this.Invalidate();
			}
		}
		/// <summary>
		/// Each Draw Sensors box only changes which types DrawSensor paints, so a repaint is all
		/// that is needed.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e) {
			this.Invalidate();
		}

		private void checkBox2_CheckedChanged(object sender, System.EventArgs e) {
			this.Invalidate();
		}

		private void checkBox3_CheckedChanged(object sender, System.EventArgs e) {
			this.Invalidate();
		}

		private void checkBox4_CheckedChanged(object sender, System.EventArgs e) {
			this.Invalidate();
		}

		private void checkBox5_CheckedChanged(object sender, System.EventArgs e) {
			this.Invalidate();
		}
		private void checkBox6_CheckedChanged(object sender, System.EventArgs e) {
			this.Invalidate();
		}

		//text changed events
		private void leftbound_TextChanged(object sender, System.EventArgs e) {
			// An empty box is skipped, so clearing the text while typing leaves the sensor as it
			// was.
			if (((TextBox) sender).Text != "") {
				// With no selection the index -1 throws, as does text that is not an integer. The
				// empty catch ignores both, and the sensor keeps its value.
				try {
					Sensor curSensor = (Sensor) sensors[listBox1.SelectedIndex];
					// The parsed value is stored first and then the box is rewritten from the
					// sensor, so it shows the value as held; for example "007" reads back as "7".
					// That rewrite may raise this handler again with the same number.
					curSensor.Leftbound = int.Parse(((TextBox)sender).Text);
					((TextBox)sender).Text = curSensor.Leftbound.ToString();
					hasChanged = true;
					this.Invalidate();
				} catch {}
			}
		}

		private void ticksBtwnNewVals_TextChanged(object sender, System.EventArgs e) {
			if (((TextBox) sender).Text != "") {
				try {
					Sensor curSensor = (Sensor) sensors[listBox1.SelectedIndex];
					// Loading reads this value from the first field after the type name, for every
					// sensor type.
					curSensor.TicksBtwnNewVals = int.Parse(((TextBox)sender).Text);
					((TextBox)sender).Text = curSensor.TicksBtwnNewVals.ToString();
					hasChanged = true;
					this.Invalidate();
				} catch {}
			}
		}

		/// <summary>
		/// Same parse, store and write-back as leftbound_TextChanged. Setting hasChanged after
		/// Invalidate makes no difference, since painting happens later.
		/// </summary>
		private void rightbound_TextChanged(object sender, System.EventArgs e) {
			if (((TextBox) sender).Text != "") {
				try {
					Sensor curSensor = (Sensor) sensors[listBox1.SelectedIndex];
					curSensor.Rightbound = int.Parse(((TextBox)sender).Text);
					((TextBox)sender).Text = curSensor.Rightbound.ToString();
					this.Invalidate();
					hasChanged = true;
				} catch {}
			}
		}

		/// <summary>
		/// leftray and rightray are shown only for EnemyLineOfFireSensor and play no part in the
		/// drawing.
		/// </summary>
		private void leftray_TextChanged(object sender, System.EventArgs e) {
			if (((TextBox) sender).Text != "") {
				try {
					Sensor curSensor = (Sensor) sensors[listBox1.SelectedIndex];
					curSensor.Leftray = int.Parse(((TextBox)sender).Text);
					((TextBox)sender).Text = curSensor.Leftray.ToString();
					this.Invalidate();
					hasChanged = true;
				} catch {}
			}
		}

		private void rightray_TextChanged(object sender, System.EventArgs e) {
			if (((TextBox) sender).Text != "") {
				try {
					Sensor curSensor = (Sensor) sensors[listBox1.SelectedIndex];
					curSensor.Rightray = int.Parse(((TextBox)sender).Text);
					((TextBox)sender).Text = curSensor.Rightray.ToString();
					this.Invalidate();
					hasChanged = true;
				} catch {}
			}
		}

		/// <summary>
		/// Yaw sets the direction of the one-degree pie drawn for ray and targetting ray sensors,
		/// at -Yaw degrees.
		/// </summary>
		private void yaw_TextChanged(object sender, System.EventArgs e) {
			if (((TextBox) sender).Text != "") {
				try {
					Sensor curSensor = (Sensor) sensors[listBox1.SelectedIndex];
					curSensor.Yaw = int.Parse(((TextBox)sender).Text);
					((TextBox)sender).Text = curSensor.Yaw.ToString();
					this.Invalidate();
					hasChanged = true;
				} catch {}
			}
		}

		/// <summary>
		/// Pitch is stored and saved but not drawn in this plan view.
		/// </summary>
		private void pitch_TextChanged(object sender, System.EventArgs e) {
			if (((TextBox) sender).Text != "") {
				try {
					Sensor curSensor = (Sensor) sensors[listBox1.SelectedIndex];
					curSensor.Pitch = int.Parse(((TextBox)sender).Text);
					((TextBox)sender).Text = curSensor.Pitch.ToString();
					this.Invalidate();
					hasChanged = true;
				} catch {}
			}
		}

		/// <summary>
		/// Enemyradius is stored but not drawn; the drawing uses Radius.
		/// </summary>
		private void enemyradius_TextChanged(object sender, System.EventArgs e) {
			if (((TextBox) sender).Text != "") {
				try {
					Sensor curSensor = (Sensor) sensors[listBox1.SelectedIndex];
					curSensor.Enemyradius = int.Parse(((TextBox)sender).Text);
					((TextBox)sender).Text = curSensor.Enemyradius.ToString();
					this.Invalidate();
					hasChanged = true;
				} catch {}
			}
		}

		/// <summary>
		/// Radius sets the side of the square a sensor is drawn in, so on screen it reads as a
		/// diameter in pixels.
		/// </summary>
		private void radius_TextChanged(object sender, System.EventArgs e) {
			if (((TextBox) sender).Text != "") {
				try {
					Sensor curSensor = (Sensor) sensors[listBox1.SelectedIndex];
					curSensor.Radius = int.Parse(((TextBox)sender).Text);
					((TextBox)sender).Text = curSensor.Radius.ToString();
					this.Invalidate();
					hasChanged = true;
				} catch {}
			}
		}

		/// <summary>
		/// The box accepts typing only in AdvanceMode; otherwise it changes through button1 and the
		/// TypeMask dialog.
		/// </summary>
		private void detectTypemask_TextChanged(object sender, System.EventArgs e) {
			if (((TextBox) sender).Text != "") {
				try {
					Sensor curSensor = (Sensor) sensors[listBox1.SelectedIndex];
					curSensor.DetectTypemask = int.Parse(((TextBox)sender).Text);
					((TextBox)sender).Text = curSensor.DetectTypemask.ToString();
					this.Invalidate();
					hasChanged = true;
				} catch {}
			}
		}

		/// <summary>
		/// Same as detectTypemask_TextChanged; without AdvanceMode this box changes through
		/// button2.
		/// </summary>
		private void occludeTypemask_TextChanged(object sender, System.EventArgs e) {
			if (((TextBox) sender).Text != "") {
				try {
					Sensor curSensor = (Sensor) sensors[listBox1.SelectedIndex];
					curSensor.OccludeTypemask = int.Parse(((TextBox)sender).Text);
					((TextBox)sender).Text = curSensor.OccludeTypemask.ToString();
					this.Invalidate();
					hasChanged = true;
				} catch {}
			}
		}

		private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e) {
			// The items are "Distance" and "Angle", so index 0 maps to ReturnAngle 0 and index 1
			// to 1. DisplaySensor uses the same mapping when it sets SelectedIndex from
			// ReturnAngle.
			int comboValue = 1; //angle
			if (comboBox2.SelectedItem.ToString() == "Distance") comboValue = 0;
			try {
				// As in the text handlers, having no selection throws and is ignored.
				Sensor curSensor = (Sensor) sensors[listBox1.SelectedIndex];
				curSensor.ReturnAngle = comboValue;
				this.Invalidate();
				hasChanged = true;
			} catch {}
		}

		//menus
		private void menuItem3_Click(object sender, System.EventArgs e) {
			// Saving overwrites an existing genome. When the default path is missing, the user
			// must pick an existing file, and choosing a new name shows a message without saving.
			if (!File.Exists(folderName + fileName) ) {		
				openFileDialog1.Filter = ("Default Nero Team genome |21in5out.gnm");  
				openFileDialog1.InitialDirectory = folderName;
				if(openFileDialog1.ShowDialog()==DialogResult.OK) {
					if (!File.Exists(openFileDialog1.FileName)) {
						MessageBox.Show("You must save this over your 21in5out.gnm file.");
						return;
					} 
					else {
						// hasChanged is cleared only when SaveFile reports success.
						if (SaveFile(openFileDialog1.FileName)) hasChanged = false;
					} 
				}
			} 
			else {
				if (SaveFile(folderName + fileName)) hasChanged = false;
			}
		}
		private void menuItem4_Click(object sender, System.EventArgs e) {
			// Close raises Closing, so unsaved edits are confirmed there.
			Close();
		}
		private void menuItem5_Click(object sender, System.EventArgs e) {
			if (!this.ConfirmNew()) return;
			// Leaves no sensors. hasChanged is set because the file still holds the old list.
			this.sensors.Clear();
			this.RefreshSensorList();
			this.Invalidate();
			this.hasChanged = true;
		}
		private void menuItem6_Click(object sender, System.EventArgs e) {
			if (!this.ConfirmNew()) return;
			this.sensors.Clear();
			// SetupDefaultSensors appends, so the list is cleared first.
			this.SetupDefaultSensors();
			this.RefreshSensorList();
			this.Invalidate();
			this.hasChanged = true;
		}
		private void menuItem7_Click(object sender, System.EventArgs e) {
			AboutBox abox = new AboutBox(); 
			abox.ShowDialog(this);
			// Once set, advance mode stays on for the rest of the session.
			if (abox.Advance) this.AdvanceMode = true;
		}

		//drawing
		private void DrawNero(Graphics g) {
			// A 500-pixel black square centred on DrawCenterx and DrawCentery: GetDrawingRect(500)
			// gives (370, 10, 500, 500).
			g.FillRectangle(Brushes.Black, GetDrawingRect(500));
			int length = sensors.Count;
			Sensor curSensor;
			for (int i = 0; i < length; i++) {
				curSensor = (Sensor) sensors[i];
				DrawSensor(g, curSensor, false);
			}
			Rectangle r = GetDrawingRect(500);
			if (listBox1.SelectedIndex != -1) {
				// The selected sensor is drawn again last, in selectedPen, so it sits on top of
				// the others. Its type's checkbox still decides whether it appears.
				DrawSensor(g, (Sensor) sensors[listBox1.SelectedIndex], true);
			}
			// Centre dot: r.Left + r.Width/2 - 4 = 370 + 250 - 4 = 616, and 10 + 250 - 4 = 256.
			// The 7-pixel dot therefore covers 616 to 623 across and 256 to 263 down, around (620,
			// 260).
			g.FillEllipse(Brushes.Red, r.Left+r.Width/2-4, r.Top+r.Height/2-4, NeroDrawWidth, NeroDrawHeight);
		}

		private void DrawSensor(Graphics g, Sensor sensor, bool selected) {
			// Dispatches on sensor type. A type whose checkbox is cleared is not drawn, selected
			// or not.
			switch(sensor.Type) {
				case SensorType.EnemyRadarSensor:
					if (checkBox1.Checked) this.DrawEnemyRadarSensor(g, sensor, selected);
					break;
				case SensorType.EnemyLineOfFireSensor:
					if (checkBox2.Checked) DrawEnemyLineOfFireSensor(g, sensor, selected);
					break;
				case SensorType.FlagRadarSensor:
					if (checkBox3.Checked) DrawFlagRadarSensor(g, sensor, selected);
					break;
				case SensorType.FriendRadarSensor:
					if (checkBox4.Checked) DrawFriendRadarSensor(g, sensor, selected);
					break;
				case SensorType.RaySensor:
					if (checkBox5.Checked) DrawRaySensor(g, sensor, selected);
					break;
				case SensorType.TargettingRaySensor:
					if (checkBox6.Checked) DrawTargettingRaySensor(g, sensor, selected);
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// GDI+ angles run clockwise from the positive x axis, so negating Leftbound turns sensor
		/// angles counterclockwise. left is raised by 360 until it is at least right, giving a
		/// sweep from left round to right. With Leftbound 3 and Rightbound 177, left becomes 363
		/// and the sweep is 186, so the pie runs clockwise from -3 to 183, which is -177. Equal
		/// bounds give a zero sweep.
		/// </summary>
		private void DrawEnemyRadarSensor(Graphics g, Sensor sensor, bool selected) {
			int left = sensor.Leftbound;
			int right = sensor.Rightbound;
			while (left < right) {
				left += 360;
			}
			int sweepangle = left - right;
			// Both branches use the same start and sweep: one through GetStartAngle and
			// GetSweepangle, the other through the local sweepangle.
			if (!selected) g.DrawPie(enemyRadarPen, GetDrawingRect(sensor.Radius), GetStartAngle(sensor), GetSweepangle(sensor));
			else g.DrawPie(selectedPen, GetDrawingRect(sensor.Radius), GetStartAngle(sensor), sweepangle);
		}
		/// <summary>
		/// Uses the same angle scheme as the enemy radar. With bounds 180 and 0 the loop does not
		/// run, the sweep is 180 and the start is -180, so the pie covers the upper half on screen,
		/// passing -90.
		/// </summary>
		private void DrawEnemyLineOfFireSensor(Graphics g, Sensor sensor, bool selected){
			int left = sensor.Leftbound;
			int right = sensor.Rightbound;
			while (left < right) {
				left += 360;
			}
			int startangle = -sensor.Leftbound;
			int sweepangle = left - right;
			if (!selected) g.DrawPie(enemyLineOfFirePen, GetDrawingRect(sensor.Radius), startangle, sweepangle);
			else g.DrawPie(selectedPen, GetDrawingRect(sensor.Radius), startangle, sweepangle);
		}
		/// <summary>
		/// Drawn the same way as the enemy radar, with its own pen.
		/// </summary>
		private void DrawFlagRadarSensor(Graphics g, Sensor sensor, bool selected) {
			int left = sensor.Leftbound;
			int right = sensor.Rightbound;
			while (left < right) {
				left += 360;
			}
			int startangle = -sensor.Leftbound;
			int sweepangle = left - right;
			if (!selected) g.DrawPie(flagRadarSensorPen, GetDrawingRect(sensor.Radius), startangle, sweepangle);
			else g.DrawPie(selectedPen, GetDrawingRect(sensor.Radius), startangle, sweepangle);
		}
		/// <summary>
		/// A friend radar has no bounds, so it is drawn as a full circle of diameter Radius.
		/// </summary>
		private void DrawFriendRadarSensor(Graphics g, Sensor sensor, bool selected) {
			if (!selected) g.DrawEllipse(friendRadarSensorPen, GetDrawingRect(sensor.Radius));
			else g.DrawEllipse(selectedPen, GetDrawingRect(sensor.Radius));
		}
		/// <summary>
		/// A ray is drawn as a one-degree pie at -Yaw. For example, Yaw 90 points straight up on
		/// screen and Yaw 0 points to the right.
		/// </summary>
		private void DrawRaySensor(Graphics g, Sensor sensor, bool selected) {
			if (!selected) g.DrawPie(raySensorPen, GetDrawingRect(sensor.Radius), -sensor.Yaw, 1);
			else g.DrawPie(selectedPen, GetDrawingRect(sensor.Radius), -sensor.Yaw, 1);
		}
		/// <summary>
		/// Same shape as a ray sensor, in its own pen.
		/// </summary>
		private void DrawTargettingRaySensor(Graphics g, Sensor sensor, bool selected) {
			if (!selected) g.DrawPie(targettingRaySensorPen, GetDrawingRect(sensor.Radius), -sensor.Yaw, 1);
			else g.DrawPie(selectedPen, GetDrawingRect(sensor.Radius), -sensor.Yaw, 1);
		}
		/// <summary>
		/// Negated because GDI+ measures angles clockwise, while this code treats sensor bounds as
		/// counterclockwise.
		/// </summary>
		private float GetStartAngle(Sensor sensor) {
			return -sensor.Leftbound;
		}
		/// <summary>
		/// Leftbound 93 with Rightbound 72 needs no wrap and gives 21. Leftbound 0 with Rightbound
		/// 78 becomes 360 and gives 282. The result is never negative.
		/// </summary>
		private float GetSweepangle(Sensor sensor) {
			int leftbound=sensor.Leftbound;
			int rightbound=sensor.Rightbound;
			while (leftbound < rightbound) leftbound+=360;

			return leftbound - rightbound;
		}
		/// <summary>
		/// A square of side inRadius centred on the view, so inRadius acts as a diameter: 300 gives
		/// (470, 110, 300, 300). Integer division drops the half pixel for odd sizes.
		/// </summary>
		private Rectangle GetDrawingRect(int inRadius) {
			return new Rectangle(DrawCenterx - inRadius/2 , DrawCentery - inRadius/2 , inRadius, inRadius);
		}
		
		/// <summary>
		/// If the default genome is missing, the user must pick an existing file. Cancelling closes
		/// the form, and any exception is logged and closes it too.
		/// </summary>
		private void LoadCurrentSensors() {
			try {
				if (!File.Exists(folderName + fileName) ) {		
					openFileDialog1.Filter = ("Default Nero Team genome |21in5out.gnm");  
					openFileDialog1.InitialDirectory = folderName;
					if(openFileDialog1.ShowDialog()==DialogResult.OK) {
						if (!File.Exists(openFileDialog1.FileName)) {
							MessageBox.Show("You must save this over your default genome file (21in5out.gnm) file.");
							// Recursing repeats the whole check, so the dialog opens again until
							// an existing file is chosen or the dialog is cancelled.
							this.LoadCurrentSensors();
							return;
						}
						LoadCurrentSensors(openFileDialog1.FileName);
						// Freshly loaded sensors count as saved.
						hasChanged = false;
					} 
					else {
						MessageBox.Show("The default genome file must be selected. Exiting application.");
						// This runs during Load with hasChanged still false, so closing brings no
						// unsaved prompt.
						Close();
					}
				}
				else {
					LoadCurrentSensors(folderName + fileName);
					hasChanged = false;
				}
			}
			catch (Exception ex) {
				CETLog.WriteError("LoadCurrentSensors",ex.Message,errorFile);
				Close();
			}
		}

		/// <summary>
		/// Clears the list, then reads only lines that begin with "node". On such a line, each
		/// known type name is looked for, and the text from the name on is split on single spaces,
		/// so field 0 is the name and the numbers follow at fixed positions. A line with no known
		/// name adds nothing. A malformed number or too few fields throws, which logs the error and
		/// closes the form.
		/// </summary>
		private void LoadCurrentSensors(string fileName) {
			StreamReader sr = null;
			try {
				sr = new StreamReader(fileName);
				sensors.Clear();
				string line = sr.ReadLine();
				while (line != null) {
					// IndexOf returns 0 only when the line starts with "node"; all other lines are
					// skipped.
					if (line.IndexOf("node") == 0) { //yea, found the right collection of lines
						//get node info to make sensors
						//EnemyLineOfFireSensor
						int index = line.IndexOf("EnemyLineOfFireSensor");
						if (index != -1) {
							// Cutting the line at the name also changes what the later searches on
							// this same line see.
							line = line.Remove(0,index);
							string[] parseStr = line.Split(' ');
							Sensor newSensor = new Sensor(SensorType.EnemyLineOfFireSensor);
							newSensor.TicksBtwnNewVals = int.Parse(parseStr[1]);
							newSensor.Leftbound = int.Parse(parseStr[2]);
							newSensor.Rightbound = int.Parse(parseStr[3]);
							newSensor.Leftray = int.Parse(parseStr[4]);
							newSensor.Rightray = int.Parse(parseStr[5]);
							newSensor.Enemyradius = int.Parse(parseStr[6]);
							// For this type fields 7 and 8 are not read, and Radius is field 9.
							newSensor.Radius = int.Parse(parseStr[9]);
							sensors.Add(newSensor);
						}

						index = line.IndexOf("EnemyRadarSensor");
						if (index != -1) {
							line = line.Remove(0,index);
							string[] parseStr = line.Split(' ');
							Sensor newSensor = new Sensor(SensorType.EnemyRadarSensor);
							newSensor.TicksBtwnNewVals = int.Parse(parseStr[1]);
							newSensor.Leftbound = int.Parse(parseStr[2]);
							newSensor.Rightbound = int.Parse(parseStr[3]);
							// Fields 4 and 5 are not read for this type, and Radius is field 6.
							newSensor.Radius = int.Parse(parseStr[6]);
							sensors.Add(newSensor);
						}

						index = line.IndexOf("FlagRadarSensor");
						if (index != -1) {
							line = line.Remove(0,index);
							string[] parseStr = line.Split(' ');
							Sensor newSensor = new Sensor(SensorType.FlagRadarSensor);
							newSensor.TicksBtwnNewVals = int.Parse(parseStr[1]);
							newSensor.Leftbound = int.Parse(parseStr[2]);
							newSensor.Rightbound = int.Parse(parseStr[3]);
							newSensor.Radius = int.Parse(parseStr[6]);
							sensors.Add(newSensor);
						}

						index = line.IndexOf("FriendRadarSensor");
						if (index != -1) {
							line = line.Remove(0,index);
							string[] parseStr = line.Split(' ');
							Sensor newSensor = new Sensor(SensorType.FriendRadarSensor);
							newSensor.TicksBtwnNewVals = int.Parse(parseStr[1]);
							// Fields 2 and 3 are not read; field 4 is Radius and field 5 is
							// ReturnAngle.
							newSensor.Radius = int.Parse(parseStr[4]);
							newSensor.ReturnAngle = int.Parse(parseStr[5]);
							sensors.Add(newSensor);
						}

						// The spaces around the name keep this from matching inside
						// "TargettingRaySensor", where no space comes before "RaySensor".
						index = line.IndexOf(" RaySensor ");
						if (index != -1) {
							// index+1 drops the leading space, so field 0 is the name as in the
							// other cases.
							line = line.Remove(0,index+1);
							string[] parseStr = line.Split(' ');
							Sensor newSensor = new Sensor(SensorType.RaySensor);
							newSensor.TicksBtwnNewVals = int.Parse(parseStr[1]);
							newSensor.DetectTypemask = int.Parse(parseStr[2]);
							newSensor.OccludeTypemask = int.Parse(parseStr[3]);
							newSensor.Yaw = int.Parse(parseStr[4]);
							newSensor.Pitch = int.Parse(parseStr[5]);
							// Field order for ray sensors is ticks, detect mask, occlude mask,
							// yaw, pitch, radius.
							newSensor.Radius = int.Parse(parseStr[6]);
							sensors.Add(newSensor);
						}

						index = line.IndexOf("TargettingRaySensor");
						if (index != -1) {
							line = line.Remove(0,index);
							string[] parseStr = line.Split(' ');
							Sensor newSensor = new Sensor(SensorType.TargettingRaySensor);
							newSensor.TicksBtwnNewVals = int.Parse(parseStr[1]);
							newSensor.Yaw = int.Parse(parseStr[2]);
							newSensor.Pitch = int.Parse(parseStr[3]);
							newSensor.Radius = int.Parse(parseStr[4]);
							sensors.Add(newSensor);
						}
					}
					line = sr.ReadLine();
				}
				// The list and drawing are refreshed from the freshly loaded sensors.
				sr.Close();
				sr = null;
				this.RefreshSensorList();
				this.Invalidate();
			} catch (Exception ex) {
				// Closes the reader if the failure came before the close in the try.
				if (sr != null) sr.Close();
				CETLog.WriteError("LoadCurrentSensors",ex.Message,errorFile);
				Close();
			}
		}

		/// <summary>
		/// Rebuilds the list box from scratch in sensors order, so item i is sensors[i]; clearing
		/// drops the selection. Entries show only the type name, so two sensors of one type look
		/// the same.
		/// </summary>
		private void RefreshSensorList() {
			listBox1.Items.Clear();
			int length = sensors.Count;
			Sensor curSensor;
			
			for (int i = 0; i < length; i++) {
				curSensor = (Sensor) sensors[i];
				listBox1.Items.Add(curSensor.Type.ToString()); 
			}
		}
		/// <summary>
		/// Setting the box texts raises their TextChanged handlers, and those handlers write the
		/// values back to this sensor. That is no edit, so hasChanged is kept as it was.
		/// </summary>
		private void DisplaySensor(Sensor sensor) {
			bool changed = hasChanged;
			// Boxes for other types keep their old text but stay hidden.
			this.ShowTextBoxes(sensor.Type);
			ticksBtwnNewVals.Text = sensor.TicksBtwnNewVals.ToString();
			switch (sensor.Type) {
				case SensorType.EnemyLineOfFireSensor:
					leftbound.Text = sensor.Leftbound.ToString();
					rightbound.Text = sensor.Rightbound.ToString();
					rightray.Text = sensor.Rightray.ToString();
					leftray.Text = sensor.Leftray.ToString();
					enemyradius.Text = sensor.Enemyradius.ToString();
					radius.Text = sensor.Radius.ToString();
					break;
				case SensorType.EnemyRadarSensor:
					leftbound.Text = sensor.Leftbound.ToString();
					rightbound.Text = sensor.Rightbound.ToString();
					radius.Text = sensor.Radius.ToString();
					break;
				case SensorType.FlagRadarSensor:
					leftbound.Text = sensor.Leftbound.ToString();
					rightbound.Text = sensor.Rightbound.ToString();
					radius.Text = sensor.Radius.ToString();
					break;
				case SensorType.FriendRadarSensor:
					radius.Text = sensor.Radius.ToString();
					// ReturnAngle is used as the comboBox2 index, 0 for "Distance" and 1 for
					// "Angle". Setting it raises comboBox2_SelectedIndexChanged, which sets
					// hasChanged; that is undone below.
					comboBox2.SelectedIndex = sensor.ReturnAngle;
					break;
				case SensorType.RaySensor:
					detectTypemask.Text = sensor.DetectTypemask.ToString();
					occludeTypemask.Text = sensor.OccludeTypemask.ToString();
					yaw.Text = sensor.Yaw.ToString();
					pitch.Text = sensor.Pitch.ToString();
					radius.Text = sensor.Radius.ToString();
					break;
				case SensorType.TargettingRaySensor:
					yaw.Text = sensor.Yaw.ToString();
					pitch.Text = sensor.Pitch.ToString();
					radius.Text = sensor.Radius.ToString();
					break;
			}
			hasChanged = changed;
		}

		/// <summary>
		/// Starts from HideAllTextBoxes, so only the controls for this type stay visible. Delete is
		/// enabled because a sensor is now shown.
		/// </summary>
		private void ShowTextBoxes(SensorType type) {
			this.HideAllTextBoxes();
			delete.Enabled = true;
			switch (type) {
				case SensorType.EnemyLineOfFireSensor:
					//ticksBtwnNewVals
					ticksBtwnNewVals.Visible = true;
					label3.Visible = true; //ticks btwn new vals
					//leftbound
					leftbound.Visible = true;
					//rightbound
					rightbound.Visible = true;
					label6.Visible = true;
					//leftray
					leftray.Visible = true;
					//rightray
					rightray.Visible = true;
					label5.Visible = true;
					//enemyradius
					enemyradius.Visible = true;
					label4.Visible = true;
					//radius
					radius.Visible = true;
					label8.Visible = true;
					break;
				case SensorType.EnemyRadarSensor:
					//ticksBtwnNewVals
					ticksBtwnNewVals.Visible = true;
					label3.Visible = true;
					//leftbound
					leftbound.Visible = true;
					//rightbound
					rightbound.Visible = true;
					label6.Visible = true;
					//radius
					radius.Visible = true;
					label8.Visible = true;
					break;
				case SensorType.FlagRadarSensor:
					//ticksBtwnNewVals
					ticksBtwnNewVals.Visible = true;
					label3.Visible = true;
					//leftbound
					leftbound.Visible = true;
					//rightbound
					rightbound.Visible = true;
					label6.Visible = true;
					//radius
					radius.Visible = true;
					label8.Visible = true;
					break;
				case SensorType.FriendRadarSensor:
					//ticksBtwnNewVals
					ticksBtwnNewVals.Visible = true;
					label3.Visible = true;
					//radius
					radius.Visible = true;
					label8.Visible = true;
					//comboBox2
					comboBox2.Visible = true;
					label9.Visible = true;
					break;
				case SensorType.RaySensor:
					//ticksBtwnNewVals
					ticksBtwnNewVals.Visible = true;
					label3.Visible = true;
					detectTypemask.Visible = true;
					label10.Visible = true;
					button1.Visible = true;
					occludeTypemask.Visible = true;
					label11.Visible = true;
					button2.Visible = true;
					yaw.Visible = true;
					pitch.Visible = true;
					label12.Visible = true;
					radius.Visible = true;
					label8.Visible = true;
					// HideAllTextBoxes disables the typemask boxes each time, so they accept
					// typing only for a RaySensor in advance mode. Otherwise they change only
					// through the ".." buttons.
					if (this.AdvanceMode) {
						detectTypemask.Enabled = true;
						occludeTypemask.Enabled = true;
					}
					break;
				case SensorType.TargettingRaySensor:
					//ticksBtwnNewVals
					ticksBtwnNewVals.Visible = true;
					label3.Visible = true;
					yaw.Visible = true;
					pitch.Visible = true;
					label12.Visible = true;
					radius.Visible = true;
					label8.Visible = true;
					break;
			}
		}

		/// <summary>
		/// Also disables delete and both typemask boxes, leaving nothing to edit until
		/// ShowTextBoxes runs.
		/// </summary>
		private void HideAllTextBoxes() {
			//ticksBtwnNewVals
			ticksBtwnNewVals.Visible = false;
			label3.Visible = false;
			//leftbound
			leftbound.Visible = false;
			//rightbound
			rightbound.Visible = false;
			label6.Visible = false;
			//leftray
			leftray.Visible = false;
			//rightray
			rightray.Visible = false;
			label5.Visible = false;
			//enemyradius
			enemyradius.Visible = false;
			label4.Visible = false;
			//radius
			radius.Visible = false;
			label8.Visible = false;
			//comboBox2
			comboBox2.Visible = false;
			label9.Visible = false;
			//detectTypemask
			detectTypemask.Visible = false;
			detectTypemask.Enabled = false;
			label10.Visible = false;
			button1.Visible = false;
			//occludeTypemask
			occludeTypemask.Visible = false;
			occludeTypemask.Enabled = false;
			label11.Visible = false;
			button2.Visible = false;
			//yaw/pitch
			yaw.Visible = false;
			pitch.Visible = false;
			label12.Visible = false;
			//delete
			delete.Enabled = false;
		}

		/// <summary>
		/// Appends the built-in set without clearing, then sorts it. ArrayList.Add returns the new
		/// item's index, which each block uses to set that sensor's fields. The set holds 2 friend
		/// radars, 5 enemy radars, 1 targetting ray, 5 rays, 5 flag radars and 2 line-of-fire
		/// sensors, 20 in all.
		/// </summary>
		private void SetupDefaultSensors() {
			int i;
			//FriendRadarSensor
			i = sensors.Add(new Sensor(SensorType.FriendRadarSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 3;
			((Sensor)sensors[i]).Radius = 15;
			((Sensor)sensors[i]).ReturnAngle = 0;

			// Differs from the first friend radar only in ReturnAngle 1, the "Angle" choice.
			i = sensors.Add(new Sensor(SensorType.FriendRadarSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 3;
			((Sensor)sensors[i]).Radius = 15;
			((Sensor)sensors[i]).ReturnAngle = 1;


			//EnemyRadarSensor
			i = sensors.Add(new Sensor(SensorType.EnemyRadarSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 2;
			((Sensor)sensors[i]).Leftbound = 180;
			((Sensor)sensors[i]).Rightbound = 102;
			((Sensor)sensors[i]).Radius = 300;

			// The enemy sectors neighbour one another with small overlaps: 180 to 102, 108 to 87,
			// 93 to 72 and 78 to 0, then 3 round to 177 through the wrap.
			i = sensors.Add(new Sensor(SensorType.EnemyRadarSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 1;
			((Sensor)sensors[i]).Leftbound = 108;
			((Sensor)sensors[i]).Rightbound = 87;
			((Sensor)sensors[i]).Radius = 300;

			i = sensors.Add(new Sensor(SensorType.EnemyRadarSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 1;
			((Sensor)sensors[i]).Leftbound = 93;
			((Sensor)sensors[i]).Rightbound = 72;
			((Sensor)sensors[i]).Radius = 300;

			i = sensors.Add(new Sensor(SensorType.EnemyRadarSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 2;
			((Sensor)sensors[i]).Leftbound = 78;
			((Sensor)sensors[i]).Rightbound = 0;
			((Sensor)sensors[i]).Radius = 300;

			i = sensors.Add(new Sensor(SensorType.EnemyRadarSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 5;
			((Sensor)sensors[i]).Leftbound = 3;
			((Sensor)sensors[i]).Rightbound = 177;
			((Sensor)sensors[i]).Radius = 300;

			//TargettingRaySensor
			i = sensors.Add(new Sensor(SensorType.TargettingRaySensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 1;
			((Sensor)sensors[i]).Yaw = 90;
			((Sensor)sensors[i]).Pitch = 0;
			((Sensor)sensors[i]).Radius = 30;


			//RaySensor //Yaw
			i = sensors.Add(new Sensor(SensorType.RaySensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 1;
			((Sensor)sensors[i]).Yaw = 180;
			((Sensor)sensors[i]).Pitch = 0;
			((Sensor)sensors[i]).Radius = 50;

			// The five rays sit 45 degrees apart, at yaw 180, 135, 90, 45 and 0, each with radius
			// 50.
			i = sensors.Add(new Sensor(SensorType.RaySensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 1;
			((Sensor)sensors[i]).Yaw = 135;
			((Sensor)sensors[i]).Pitch = 0;
			((Sensor)sensors[i]).Radius = 50;

			i = sensors.Add(new Sensor(SensorType.RaySensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 1;
			((Sensor)sensors[i]).Yaw = 90;
			((Sensor)sensors[i]).Pitch = 0;
			((Sensor)sensors[i]).Radius = 50;

			i = sensors.Add(new Sensor(SensorType.RaySensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 1;
			((Sensor)sensors[i]).Yaw = 45;
			((Sensor)sensors[i]).Pitch = 0;
			((Sensor)sensors[i]).Radius = 50;

			i = sensors.Add(new Sensor(SensorType.RaySensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 1;
			((Sensor)sensors[i]).Yaw = 0;
			((Sensor)sensors[i]).Pitch = 0;
			((Sensor)sensors[i]).Radius = 50;


			//FlagRadarSensor
			i = sensors.Add(new Sensor(SensorType.FlagRadarSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 2;
			((Sensor)sensors[i]).Leftbound = 180;
			((Sensor)sensors[i]).Rightbound = 102;
			((Sensor)sensors[i]).Radius = 300;

			// The flag radar sectors use the same bounds, ticks and radius as the enemy radar
			// ones.
			i = sensors.Add(new Sensor(SensorType.FlagRadarSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 1;
			((Sensor)sensors[i]).Leftbound = 108;
			((Sensor)sensors[i]).Rightbound = 87;
			((Sensor)sensors[i]).Radius = 300;

			i = sensors.Add(new Sensor(SensorType.FlagRadarSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 1;
			((Sensor)sensors[i]).Leftbound = 93;
			((Sensor)sensors[i]).Rightbound = 72;
			((Sensor)sensors[i]).Radius = 300;

			i = sensors.Add(new Sensor(SensorType.FlagRadarSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 2;
			((Sensor)sensors[i]).Leftbound = 78;
			((Sensor)sensors[i]).Rightbound = 0;
			((Sensor)sensors[i]).Radius = 300;

			i = sensors.Add(new Sensor(SensorType.FlagRadarSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 5;
			((Sensor)sensors[i]).Leftbound = 3;
			((Sensor)sensors[i]).Rightbound = 177;
			((Sensor)sensors[i]).Radius = 300;


			//EnemyLineOfFireSensor
			i = sensors.Add(new Sensor(SensorType.EnemyLineOfFireSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 1;
			((Sensor)sensors[i]).Leftbound = 180;
			((Sensor)sensors[i]).Rightbound = 0;
			((Sensor)sensors[i]).Leftray = 92;
			((Sensor)sensors[i]).Rightray = 45; 
			((Sensor)sensors[i]).Enemyradius = 65;
			((Sensor)sensors[i]).Radius = 65;

			// Matches the first line-of-fire sensor except for ray bounds 135 and 88 instead of 92
			// and 45.
			i = sensors.Add(new Sensor(SensorType.EnemyLineOfFireSensor));
			((Sensor)sensors[i]).TicksBtwnNewVals = 1;
			((Sensor)sensors[i]).Leftbound = 180;
			((Sensor)sensors[i]).Rightbound = 0;
			((Sensor)sensors[i]).Leftray = 135;
			((Sensor)sensors[i]).Rightray = 88; 
			((Sensor)sensors[i]).Enemyradius = 65;
			((Sensor)sensors[i]).Radius = 65;

			// Sorting once at the end puts the set in Sensor's own order, as addSensor_Click does.
			sensors.Sort();
		}

		//confirm new team
		private bool ConfirmNew() {
			// Asks only when there are unsaved edits. No is the default button and returns false,
			// so the caller keeps the current list or form.
			if (hasChanged) {
				DialogResult dr = MessageBox.Show("You have not saved this team yet.\nIf you continue, you will lose the sensor setup.\nAre you sure you want to continue?","Are you sure?",MessageBoxButtons.YesNo,MessageBoxIcon.Information,MessageBoxDefaultButton.Button2);
				if (dr == DialogResult.Yes) return true;
				else return false;
			}
			return true;
		}

		//save to file; false when it failed, so the setup still counts as unsaved
		private bool SaveFile(string fileName) {
			// Writes a header, one node line per sensor in list order, one extra node and five
			// more nodes, then a gene from every input to each of the five, and genomeend. With
			// the 20 default sensors, nodes 1 to 20 are sensors, node 21 is the " 1 1 3 " node,
			// nodes 22 to 26 are " 1 0 2 ", and 5 × 21 = 105 genes follow with weights 1 to 105.
			StreamWriter sw = null;
			try {
				sw = new StreamWriter(fileName);
				sw.WriteLine("/* Organism #1 Fitness: 0.000000 Time: 0*/");
				sw.WriteLine("genomestart 0");
				sw.WriteLine("trait 1 0.000000 0.000000 0.000000 0.000000 0.000000 0.000000 0.000000 0.000000 ");
				int sensorCount = sensors.Count;
				int i,y,weight=1;

				for (i=0; i< sensorCount; i++) {
					Sensor sensor = (Sensor) sensors[i];
					// The sensor's own ToString supplies the text after the node header;
					// LoadCurrentSensors later finds these lines by type name.
					sw.WriteLine("node " + (i+1) + " 1 1 1 " + sensor.ToString());
				}

				sw.WriteLine("node " + (i+1) + " 1 1 3 ");
				// inputs counts the sensor nodes plus the extra one, so it equals sensorCount + 1.
				++i;
				int inputs = i;
				// Writes nodes sensorCount + 2 through sensorCount + 6.
				for (; i < sensorCount+6; i++) {
					sw.WriteLine("node " + (i+1) + " 1 0 2 ");
				}

				for (y=0;y<5;y++)
				{
					for (i=1;i<=inputs;++i)
					{
						// Connects input node i to node inputs + y + 1, writing the weight as a
						// whole number. With inputs 21 the first line is "gene 1 1 22 0.000000 0
						// 1.000000 0.000000 1".
						sw.WriteLine("gene 1 " + i + " " + (inputs+y+1) + " 0.000000 0 " + weight + ".000000 0.000000 1");
						++weight;
					}
				}
				sw.WriteLine("genomeend 0");
				// Closing flushes the file before the message shows.
				sw.Close();
				MessageBox.Show(savedMessage);
				return true;
			} catch(Exception ex) {
				CETLog.WriteError("SaveFile",ex.Message,errorFile);
				// Closing flushes what is left, which may fail as the write did; the file is
				// released all the same.
				if (sw != null) try { sw.Close(); } catch {}
				// Close raises Closing. If hasChanged is set the user is asked and may keep the
				// form open with the unsaved list.
				Close();
				return false;
			}
		}

	}
}
