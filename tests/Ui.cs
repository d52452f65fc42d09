using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Reaches the forms' private members and closes the windows that a step opens.</summary>
internal static class Ui
{
	private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

	public static object Get(object o, string name)
	{
		return o.GetType().GetField(name, Any).GetValue(o);
	}

	public static object Call(object o, string name, params object[] args)
	{
		return o.GetType().GetMethod(name, Any).Invoke(o, args);
	}

	public static string TempDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "dxltest" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static void Pump(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Application.DoEvents();
			Thread.Sleep(20);
		}
		Assert.True(done());
	}

	/// <summary>Runs start; every window it opens (a message box too) is handed to onShown, then closed.</summary>
	public static List<Form> WithDialogs(Action start, Action<Form> onShown)
	{
		List<Form> seen = new List<Form>();
		Form[] before = Application.OpenForms.Cast<Form>().ToArray();
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
		timer.Tick += delegate
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !before.Contains(f) && !seen.Contains(f)).ToArray())
			{
				seen.Add(f);
				onShown(f);
				f.Close();
			}
		};
		timer.Start();
		start();
		timer.Stop();
		return seen;
	}

	/// <summary>The text of a message box that WithDialogs saw.</summary>
	public static string MessageText(Form box)
	{
		return (string)Get(box, "msgbox_text");
	}
}
