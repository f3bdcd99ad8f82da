using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NeroSensorConfig;

/// <summary>
/// Drives MainForm as a user does: its private controls are reached by name, and the modal
/// dialogs it opens are answered from a timer that ticks inside their message loop.
/// </summary>
static class Window {
	public const string GenomePath = @"nero\data\neat\21in5out.gnm";
	public static readonly string Stub = File.ReadAllText(Path.Combine(
		AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", GenomePath));

	/// <summary>
	/// Starts the window in a fresh working directory that holds the genome, or none when null.
	/// </summary>
	public static MainForm Start(string genome) {
		Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		if (genome != null) File.WriteAllText(GenomePath, genome);
		MainForm form = new MainForm();
		form.Show();
		return form;
	}

	public static T Get<T>(object form, string name) {
		return (T) form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	public static Sensor Sensor(MainForm form, int index) {
		return (Sensor) Get<ArrayList>(form, "sensors")[index];
	}

	public static string Listed(MainForm form) {
		return string.Join(" ", Get<ListBox>(form, "listBox1").Items.Cast<string>());
	}

	public static string Types(MainForm form) {
		return string.Join(" ", Get<ArrayList>(form, "sensors").Cast<Sensor>().Select(sensor => sensor.Type));
	}

	public static void Select(MainForm form, int index) {
		Get<ListBox>(form, "listBox1").SelectedIndex = index;
	}

	/// <summary>
	/// Runs action and hands each dialog it opens, in turn, to the next answer. Returns what the
	/// dialogs said: a message box's message, else the dialog's title.
	/// </summary>
	public static List<string> Answer(Action action, params Action<Form>[] answers) {
		List<string> said = new List<string>();
		Form last = null;
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += delegate {
			foreach (Form dialog in new ArrayList(Application.OpenForms)) {
				if (dialog is MainForm || dialog == last || !dialog.Visible || said.Count == answers.Length) continue;
				last = dialog;
				FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				said.Add(message != null ? (string) message.GetValue(dialog) : dialog.Text);
				answers[said.Count - 1](dialog);
				return;
			}
		};
		timer.Start();
		try {
			action();
		} finally {
			timer.Dispose();
		}
		return said;
	}

	public static Action<Form> Press(string text) {
		return dialog => Find<Button>(dialog, text).PerformClick();
	}

	public static T Find<T>(Control parent, string text) where T : Control {
		foreach (Control c in parent.Controls) {
			if (c is T && c.Text == text) return (T) c;
			T found = Find<T>(c, text);
			if (found != null) return found;
		}
		return null;
	}

	/// <summary>
	/// Paints the window into a bitmap through its Paint event and returns the colours used, as ARGB values.
	/// </summary>
	public static HashSet<int> Paint(MainForm form) {
		using (Bitmap bitmap = new Bitmap(900, 520))
		using (Graphics g = Graphics.FromImage(bitmap)) {
			typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(form, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 900, 520)) });
			HashSet<int> colours = new HashSet<int>();
			for (int x = 0; x < bitmap.Width; x++)
				for (int y = 0; y < bitmap.Height; y++) colours.Add(bitmap.GetPixel(x, y).ToArgb());
			return colours;
		}
	}
}
