using System;
using System.Diagnostics;
using System.Reflection;
using Alnodor;
using Xunit;

// Tests that open an Alnodor.Form share Scene.Base's statics: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Joins the program as its start does: Program.Setup once, then a form that Scene.Base.Init uses.
/// </summary>
static class Game {
	/// <summary>
	/// RuleTests and JobTests both call Start; Setup runs only once per test run.
	/// </summary>
	static bool started;

	public static void Start() {
		if (!started) {
			Program.Program.Setup();
			started = true;
		}
	}

	public static Form NewForm() {
		Start();
		Form form = Program.Program.CreateForm();
		form.Show();
		return form;
	}

	/// <summary>
	/// A finalized Peldaria frees Scene.Base's resources, which by then belong to the next test's form.
	/// </summary>
	public static void Close(Form form) {
		GC.SuppressFinalize(form.Peldaria);
		form.Close();
	}

	/// <summary>
	/// One frame of the scene with these buttons just pressed, as the form's loop runs it.
	/// </summary>
	public static bool User(Form form, IScene scene, params Button[] buttons) {
		bool[] pressed = form.Input.Pressed.buttons;
		// Clears the presses left from the last call, so only these buttons count as just pressed.
		Array.Clear(pressed, 0, pressed.Length);
		foreach (Button b in buttons) {
			pressed[(int)b] = true;
		}
		return scene.User();
	}

	public static void Paint(Form form, IScene scene) {
		form.Peldaria.Begin();
		scene.Paint();
		form.Peldaria.End();
	}

	public static T Field<T>(object o, string name) {
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	public static object Static(Type type, string name) {
		return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	/// <summary>
	/// Runs the scene in the form's own loop while xdotool holds each key for a moment in the
	/// form's window, giving it the keys again before each (F2 hides and shows it);
	/// the form is closed after 30 seconds if the keys have not closed it.
	/// </summary>
	public static void RunWithKeys(Form form, IScene scene, params string[] keys) {
		// The first second gives the form time to show before any key.
		string chain = "sleep 1";
		foreach (string k in keys) {
			chain += " windowfocus --sync " + form.Handle + " keydown " + k + " sleep 0.15 keyup " + k + " sleep 0.5";
		}
		var timer = new System.Windows.Forms.Timer();
		timer.Interval = 30000;
		// Closing the form ends form.Run, so a lost key cannot hang the test.
		timer.Tick += delegate { form.Close(); };
		timer.Start();
		using (Process xdotool = Process.Start("xdotool", chain)) {
			form.Run(scene);
			// Waits so that no key still held by xdotool reaches the next test's form.
			xdotool.WaitForExit();
		}
		timer.Dispose();
	}
}
