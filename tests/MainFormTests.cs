/*
 * xUnit tests that drive MainForm the way a user does, through the Window helpers. Start writes a
 * genome into a fresh temporary working directory, and private controls are reached by their field
 * names. Answer wraps any action that opens modal dialogs and answers each dialog in turn. Each
 * test starts its own form and ends by disposing or closing it. The error log
 * NeroSensorConfigError.txt and the saved genome are read back from that same working directory.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NeroSensorConfig;
using Xunit;
using static Window;

public class MainFormTests {
	/// <summary>
	/// The list box contents that Start shows for the stub genome, before any add re-sorts them.
	/// </summary>
	const string StubOrder = "RaySensor FriendRadarSensor EnemyRadarSensor TargettingRaySensor FlagRadarSensor EnemyLineOfFireSensor";
	/// <summary>
	/// Answer returns a message box's full text, so this must match the prompt character for
	/// character.
	/// </summary>
	const string Unsaved = "You have not saved this team yet.\nIf you continue, you will lose the sensor setup.\nAre you sure you want to continue?";
	/// <summary>
	/// One pen per sensor type, in the same order as checkBox1 to checkBox6. Paint returns ARGB
	/// values, so the tests compare colours through ToArgb.
	/// </summary>
	static readonly Color[] TypePens = { Color.PaleTurquoise, Color.Aquamarine, Color.Azure, Color.Blue, Color.Brown, Color.Chartreuse };

	[Fact]
	public void StartListsTheGenomeInFileOrderAndDrawsEveryType() {
		MainForm form = Start(Stub);
		Assert.Equal(StubOrder, Listed(form));
		HashSet<int> drawn = Paint(form);
		foreach (Color pen in TypePens) Assert.Contains(pen.ToArgb(), drawn);
		form.Dispose();
	}

	[Fact]
	public void DrawSensorsCheckBoxLeavesItsTypeUndrawn() {
		MainForm form = Start(Stub);
		// Unchecks one box at a time and checks it again before the next pass, so exactly one type
		// is hidden in each paint. For example, at i = 2 checkBox3 is off: Azure must be missing
		// and the other five colours present.
		for (int i = 0; i < TypePens.Length; i++) {
			CheckBox box = Get<CheckBox>(form, "checkBox" + (i + 1));
			box.Checked = false;
			HashSet<int> drawn = Paint(form);
			for (int j = 0; j < TypePens.Length; j++) Assert.Equal(i != j, drawn.Contains(TypePens[j].ToArgb()));
			box.Checked = true;
		}
		form.Dispose();
	}

	[Fact]
	public void StartWithoutTheGenomeOrWithABadLineCloses() {
		// Under Mono, Show throws once the form has closed itself in Load.
		List<string> said = Answer(() => { try { Start(null); } catch (NullReferenceException) { } }, Press("Cancel"), Press("OK"));
		Assert.Equal(new[] { "Open", "The default genome file must be selected. Exiting application." }, said);
		Assert.Empty(Application.OpenForms.OfType<MainForm>());

		// "one" stands where a number is expected. No dialog appears, so said stays empty, and the
		// failure is logged under LoadCurrentSensors.
		said = Answer(() => { try { Start("node 1 1 1 1 RaySensor one 2 3 4 5 6\n"); } catch (NullReferenceException) { } }, Press("OK"));
		Assert.Empty(said);
		Assert.Empty(Application.OpenForms.OfType<MainForm>());
		Assert.Contains("LoadCurrentSensors", File.ReadAllText("NeroSensorConfigError.txt"));
	}

	[Fact]
	public void SelectShowsOnlyTheBoxesOfItsTypeWithItsValues() {
		MainForm form = Start(Stub);
		// For each sensor in listing order, the visible boxes as name=text, in the order given by
		// the boxes array below.
		string[] expected = {
			"ticksBtwnNewVals=2 detectTypemask=16777216 occludeTypemask=16777220 yaw=135 pitch=0 radius=90",
			"ticksBtwnNewVals=2 radius=120 comboBox2=Angle",
			"ticksBtwnNewVals=2 leftbound=150 rightbound=90 radius=250",
			"ticksBtwnNewVals=2 yaw=45 pitch=0 radius=60",
			"ticksBtwnNewVals=3 leftbound=120 rightbound=60 radius=200",
			"ticksBtwnNewVals=2 leftbound=170 rightbound=10 leftray=60 rightray=100 enemyradius=70 radius=80" };
		string[] boxes = { "ticksBtwnNewVals", "leftbound", "rightbound", "leftray", "rightray", "enemyradius", "detectTypemask", "occludeTypemask", "yaw", "pitch", "radius", "comboBox2" };
		for (int i = 0; i < expected.Length; i++) {
			Select(form, i);
			List<string> shown = new List<string>();
			foreach (string name in boxes) {
				Control box = Get<Control>(form, name);
				if (box.Visible) shown.Add(name + "=" + box.Text);
			}
			Assert.Equal(expected[i], string.Join(" ", shown));
		}
		form.Dispose();
	}

	/// <summary>
	/// With sensor 5 selected, -30 wraps to 330, 370 wraps to 10, radius 600 is stored as 500, and
	/// "abc" leaves ticksBtwnNewVals at 2.
	/// </summary>
	[Fact]
	public void EditWrapsAnglesClampsRadiiIgnoresNonNumbersAndSetsReturnType() {
		MainForm form = Start(Stub);
		Select(form, 5);
		Get<TextBox>(form, "leftbound").Text = "-30";
		Get<TextBox>(form, "rightbound").Text = "370";
		Get<TextBox>(form, "radius").Text = "600";
		Get<TextBox>(form, "ticksBtwnNewVals").Text = "abc";
		Assert.Equal("330", Get<TextBox>(form, "leftbound").Text);
		Assert.Equal("EnemyLineOfFireSensor 2 330 10 60 100 70 90 -90 500", Sensor(form, 5).ToString());

		Select(form, 1);
		ComboBox returnType = Get<ComboBox>(form, "comboBox2");
		// The comboBox2 index is copied straight into ReturnAngle: 0 gives 0 and 1 gives 1.
		returnType.SelectedIndex = 0;
		Assert.Equal(0, Sensor(form, 1).ReturnAngle);
		returnType.SelectedIndex = 1;
		Assert.Equal(1, Sensor(form, 1).ReturnAngle);
		form.Dispose();
	}

	[Fact]
	public void AddSensorAddsTheChosenTypeSortedOrAsksForOne() {
		MainForm form = Start(Stub);
		// Index 4 follows SensorType order and adds a RaySensor without a dialog. The list then
		// comes back sorted by type.
		Get<ComboBox>(form, "comboBox1").SelectedIndex = 4;
		Assert.Empty(Answer(Get<Button>(form, "addSensor").PerformClick, Press("OK")));
		Assert.Equal("EnemyLineOfFireSensor EnemyRadarSensor FlagRadarSensor FriendRadarSensor RaySensor RaySensor TargettingRaySensor", Listed(form));

		// With no type chosen, the form only shows a message and the count stays 7.
		Get<ComboBox>(form, "comboBox1").SelectedIndex = -1;
		Assert.Equal(new[] { "Please select a Sensor type from below." }, Answer(Get<Button>(form, "addSensor").PerformClick, Press("OK")));
		Assert.Equal(7, Get<ListBox>(form, "listBox1").Items.Count);
		form.Dispose();
	}

	[Fact]
	public void DeleteSensorRemovesItAfterYesOnly() {
		MainForm form = Start(Stub);
		// Index 2 is the EnemyRadarSensor. "No" leaves it in place, and "Yes" removes it from both
		// the list box and sensors.
		Select(form, 2);
		Answer(Get<Button>(form, "delete").PerformClick, Press("No"));
		Assert.Equal(StubOrder, Listed(form));

		Answer(Get<Button>(form, "delete").PerformClick, Press("Yes"));
		Assert.Equal(StubOrder.Replace(" EnemyRadarSensor", ""), Listed(form));
		Assert.Equal(StubOrder.Replace(" EnemyRadarSensor", ""), Types(form));
		Assert.Equal(new[] { Unsaved }, Answer(Get<MenuItem>(form, "menuItem4").PerformClick, Press("No")));
		Assert.False(form.IsDisposed);
		form.Dispose();
	}

	[Fact]
	public void LoadSensorsEmptyAndDefaultAskFirstWhenUnsaved() {
		MainForm form = Start(Stub);
		// A freshly loaded setup counts as saved, so emptying it asks nothing.
		Assert.Empty(Answer(Get<MenuItem>(form, "menuItem5").PerformClick, Press("No")));
		Assert.Equal("", Listed(form));

		// The emptied setup is unsaved, so loading the default asks first. "No" keeps the empty
		// list, and "Yes" loads 20 sorted sensors (2+5+5+2+5+1).
		Assert.Equal(new[] { Unsaved }, Answer(Get<MenuItem>(form, "menuItem6").PerformClick, Press("No")));
		Assert.Equal("", Listed(form));
		Answer(Get<MenuItem>(form, "menuItem6").PerformClick, Press("Yes"));
		Assert.Equal(string.Join(" ", Many("EnemyLineOfFireSensor", 2), Many("EnemyRadarSensor", 5), Many("FlagRadarSensor", 5),
			Many("FriendRadarSensor", 2), Many("RaySensor", 5), "TargettingRaySensor"), Listed(form));

		// The default setup is also unsaved, and answering "No" here keeps all 20 sensors.
		Answer(Get<MenuItem>(form, "menuItem5").PerformClick, Press("No"));
		Assert.Equal(20, Get<ListBox>(form, "listBox1").Items.Count);
		form.Dispose();
	}

	/// <summary>
	/// Joins count copies of name with spaces. For example, Many("RaySensor", 2) gives "RaySensor
	/// RaySensor".
	/// </summary>
	static string Many(string name, int count) {
		return string.Join(" ", Enumerable.Repeat(name, count));
	}

	[Fact]
	public void SaveRewritesTheGenomeThatLoadsBackTheSameSensors() {
		MainForm form = Start(Stub);
		Select(form, 0);
		Get<TextBox>(form, "radius").Text = "95";
		Assert.Equal(new[] { "Done saving the default Genome.  Start a new team in training to use this sensor setup." },
			Answer(Get<MenuItem>(form, "menuItem3").PerformClick, Press("OK")));
		string[] saved = File.ReadAllLines(GenomePath);
		// The stub with the one radius change. TrimEnd drops the final newline so that Split
		// yields no trailing empty line.
		string[] stub = Stub.Replace("RaySensor 2 16777216 16777220 135 0 90", "RaySensor 2 16777216 16777220 135 0 95").TrimEnd('\n').Split('\n');
		// The saved file opens with its own header line, so only the lines after it are compared
		// with the stub.
		Assert.Equal("/* Organism #1 Fitness: 0.000000 Time: 0*/", saved[0]);
		Assert.Equal(stub.Skip(1), saved.Skip(1));

		// After a successful save, Exit asks nothing and disposes the form.
		Assert.Empty(Answer(Get<MenuItem>(form, "menuItem4").PerformClick, Press("No")));
		Assert.True(form.IsDisposed);
		// A new form made without Start reads the just-saved genome from the same working
		// directory.
		form = new MainForm();
		form.Show();
		Assert.Equal(StubOrder, Listed(form));
		Assert.Equal(95, Sensor(form, 0).Radius);

		// A save that fails leaves the setup unsaved: the close it asks for, and Exit, still ask.
		Select(form, 0);
		Get<TextBox>(form, "radius").Text = "96";
		// Holding the file open with FileShare.None makes the write fail while the using block is
		// open.
		using (new FileStream(GenomePath, FileMode.Open, FileAccess.Read, FileShare.None))
			Assert.Equal(new[] { Unsaved }, Answer(Get<MenuItem>(form, "menuItem3").PerformClick, Press("No")));
		Assert.Contains("SaveFile", File.ReadAllText("NeroSensorConfigError.txt"));
		// "Yes" to the unsaved prompt lets Exit go ahead and dispose the form.
		Assert.Equal(new[] { Unsaved }, Answer(Get<MenuItem>(form, "menuItem4").PerformClick, Press("Yes")));
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void ExitAndClosingWithUnsavedChangesStayOpenOnNo() {
		MainForm form = Start(Stub);
		Answer(Get<MenuItem>(form, "menuItem5").PerformClick, Press("No"));
		Assert.Equal(new[] { Unsaved }, Answer(Get<MenuItem>(form, "menuItem4").PerformClick, Press("No")));
		Assert.False(form.IsDisposed);
		// Closing the form runs through the same prompt as Exit: "No" keeps it open and "Yes"
		// disposes it.
		Assert.Equal(new[] { Unsaved }, Answer(form.Close, Press("No")));
		Assert.False(form.IsDisposed);
		Answer(form.Close, Press("Yes"));
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void TypeMaskDialogSetsTheMaskOnOkOnly() {
		MainForm form = Start(Stub);
		Select(form, 0);
		// Reused for both buttons. It ticks bit 0 on top of the bits the dialog opens with, then
		// presses OK.
		Action<Form> tickBitZeroAndOk = dialog => {
			Get<CheckedListBox>(dialog, "checkedListBox1").SetItemChecked(0, true);
			Press("OK")(dialog);
		};
		Answer(Get<Button>(form, "button1").PerformClick, tickBitZeroAndOk);
		// 16777216 with bit 0 added gives 16777217. Cancel on button2 leaves 16777220, and OK
		// gives 16777221.
		Assert.Equal("16777217", Get<TextBox>(form, "detectTypemask").Text);
		Answer(Get<Button>(form, "button2").PerformClick, dialog => {
			Get<CheckedListBox>(dialog, "checkedListBox1").SetItemChecked(1, true);
			Press("Cancel")(dialog);
		});
		Assert.Equal("16777220", Get<TextBox>(form, "occludeTypemask").Text);
		Answer(Get<Button>(form, "button2").PerformClick, tickBitZeroAndOk);
		Assert.Equal("16777221", Get<TextBox>(form, "occludeTypemask").Text);
		Assert.Equal("RaySensor 2 16777217 16777221 135 0 90", Sensor(form, 0).ToString());
		form.Dispose();
	}

	[Fact]
	public void AboutAdvancedModeEnablesTheTypemaskBoxes() {
		MainForm form = Start(Stub);
		string title = null;
		Answer(Get<MenuItem>(form, "menuItem7").PerformClick, dialog => {
			// The About box copies its owner's title into label1.
			title = Get<Label>(dialog, "label1").Text;
			Press("OK")(dialog);
		});
		Assert.Equal(form.Text, title);
		Select(form, 0);
		Assert.False(Get<TextBox>(form, "detectTypemask").Enabled);

		Answer(Get<MenuItem>(form, "menuItem7").PerformClick, dialog => {
			Find<CheckBox>(dialog, "Advanced mode").Checked = true;
			Press("OK")(dialog);
		});
		// Selecting another sensor and then sensor 0 again makes the form redo its per-selection
		// setup, which picks up the Advance setting. Sensor 0 is already selected here, so
		// selecting it directly would change nothing.
		Select(form, 1);
		Select(form, 0);
		Assert.True(Get<TextBox>(form, "detectTypemask").Enabled);
		Assert.True(Get<TextBox>(form, "occludeTypemask").Enabled);
		// Once enabled, typing in the box writes straight into the selected sensor.
		Get<TextBox>(form, "occludeTypemask").Text = "5";
		Assert.Equal(5, Sensor(form, 0).OccludeTypemask);
		form.Dispose();
	}

	[Fact]
	public void PerTypeClassesWriteTheSameLineAsSensor() {
		NeroSensor[] typed = { new EnemyLineOfFireSensor(), new EnemyRadarSensor(), new FlagRadarSensor(),
			new FriendRadarSensor(), new RaySensor(), new TargettingRaySensor() };
		foreach (NeroSensor one in typed) {
			// Each typed class must print the same line as a Sensor made from its type name, first
			// with default values and then after edits.
			Sensor sensor = new Sensor(one.GetType().Name);
			Assert.Equal(sensor.ToString(), one.ToString());
			// Every public property gets the same value on both objects, stepping by 170 (-45,
			// 125, 295, 465...). The series includes negative values and values above 360, so both
			// types must treat out-of-range input the same way for the lines to match.
			int value = -45;
			foreach (PropertyInfo property in one.GetType().GetProperties()) {
				property.SetValue(one, value);
				typeof(Sensor).GetProperty(property.Name).SetValue(sensor, value);
				value += 170;
			}
			Assert.Equal(sensor.ToString(), one.ToString());
		}
	}
}
