/*
 * Base class for the xUnit test classes: its constructor builds a fresh device folder and registry
 * for each test, and its helpers drive MainForm through reflection by calling its private handlers
 * and reading its private fields. A test first seeds keys with MakeKey, then calls Start to create
 * the form, then uses SelectKey, Click, Done and the field readers. Dispose closes the form and
 * removes the folder. The current directory, an environment variable and the static
 * AppHelper.Prompt are shared by the whole process, so parallel test runs are turned off for the
 * assembly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SmartReg;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SmartReg.Tests
{
	/// <summary>
	/// Each test gets its own device folder and registry, an empty change log, and answers Yes to
	/// every question; Messages holds what was shown.
	/// </summary>
	public abstract class Device : IDisposable
	{
		/// <summary>
		/// Text of every prompt, in the order shown, so tests can index it: Messages[0] is the
		/// first question of the test.
		/// </summary>
		protected readonly List<string> Messages = new List<string>();
		protected readonly string Folder;
		protected MainForm Form;

		protected Device()
		{
			string program = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
			// Five levels up from the test assembly's folder is taken as the repository top, where
			// the layout script is found, so this depends on how deep the build output sits.
			string top = Path.GetFullPath(Path.Combine(program, "../../../../.."));
			Folder = Path.Combine(Path.GetTempPath(), "smartreg-" + Guid.NewGuid().ToString("N"));
			// Runs the layout script through bash with the new folder as its argument, and waits
			// so the folder exists before the current directory moves into it.
			Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/stubs/device/layout.sh\" \"{1}\"", top, Folder)) { UseShellExecute = false }).WaitForExit();
			Directory.SetCurrentDirectory(Folder);
			// Points SMARTREG_REGISTRY at a registry folder inside this test's folder, so no two
			// tests share registry state.
			Environment.SetEnvironmentVariable("SMARTREG_REGISTRY", Path.Combine(Folder, "registry"));
			// Change logs are kept beside the program, not in the device folder, so they are
			// deleted here to give each test an empty history.
			foreach (string log in Directory.GetFiles(program, "ChangeLog.*"))
				File.Delete(log);
			// Every prompt records its text and answers Yes, so confirmations go ahead without a
			// dialog.
			AppHelper.Prompt = (text, caption, buttons, icon, button) => { Messages.Add(text); return DialogResult.Yes; };
		}

		public void Dispose()
		{
			if (Form != null)
				Form.Dispose();
			// Leaves the folder before it is removed.
			Directory.SetCurrentDirectory(Path.GetTempPath());
			Process.Start("rm", "-rf \"" + Folder + "\"").WaitForExit();
		}

		/// <summary>
		/// Starts the program's form the way Main does, up to its main screen.
		/// </summary>
		protected MainForm Start()
		{
			Form = new MainForm();
			Form.Show();
			// Lets the messages queued by Show run before the test goes on.
			Application.DoEvents();
			return Form;
		}

		/// <summary>
		/// Values come in name/data pairs: a uint is saved as a DWord, a byte[] as Binary and
		/// anything else as a String, and an empty name makes the default value. For example,
		/// ("count", 26u) writes DWord count = 26. An odd count throws when it reads the data after
		/// the last name.
		/// </summary>
		protected static void MakeKey(RegistryHive hive, string path, params object[] values)
		{
			// The key is opened at the hive root so that CreateKey gets the full path.
			RegistryKey root = new RegistryKey(hive, "", "");
			root.Open();
			root.CreateKey(path);
			root.Close();
			RegistryKey key = new RegistryKey(hive, path, path);
			key.Open();
			for (int i = 0; i < values.Length; i += 2)
			{
				object data = values[i + 1];
				RegistryValue value = data is uint
					? new RegistryValue((string)values[i], path, ValueType.DWord, BitConverter.GetBytes((uint)data))
					: data is byte[] ? new RegistryValue((string)values[i], path, ValueType.Binary, (byte[])data)
					: new RegistryValue((string)values[i], path, ValueType.String, (string)data);
				key.SaveValue(value);
			}
			key.Close();
		}

		protected static RegistryKey Key(RegistryHive hive, string path)
		{
			// The name is the text after the last backslash, or the whole path when there is none,
			// because LastIndexOf returns -1. Load reads the key so callers can use its Values and
			// SubKeys.
			RegistryKey key = new RegistryKey(hive, path.Substring(path.LastIndexOf('\\') + 1), path);
			key.Load();
			return key;
		}

		protected T Get<T>(string field)
		{
			// Static is included so static fields can be read too. An unknown name makes GetField
			// return null, and the call then throws NullReferenceException.
			return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(Form);
		}

		protected void Set(string field, object value)
		{
			typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, value);
		}

		protected object Call(string method, params object[] args)
		{
			// Takes the first method with that name and parameter count, public or not, so two
			// overloads with the same count are not told apart.
			foreach (MethodInfo info in typeof(MainForm).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public))
			{
				if (info.Name == method && info.GetParameters().Length == args.Length)
					return info.Invoke(Form, args);
			}
			throw new MissingMethodException(method);
		}

		/// <summary>
		/// Clicks a menu handler: On...Clicked(sender, e).
		/// </summary>
		protected void Click(string handler)
		{
			// The form is passed as the sender.
			Call(handler, Form, EventArgs.Empty);
			Application.DoEvents();
		}

		protected object Mode(string name)
		{
			// ViewMode is a private enum nested in MainForm, so screen names are parsed into its
			// values.
			return Enum.Parse(typeof(MainForm).GetNestedType("ViewMode", BindingFlags.NonPublic), name);
		}

		protected string ActiveMode
		{
			get
			{
				// Read as text so tests can compare it with mode names such as "Keys".
				return typeof(MainForm).GetField("ActiveMode", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form).ToString();
			}
		}

		protected void Show(string screen)
		{
			Call("ShowScreen", Mode(screen));
		}

		/// <summary>
		/// The left soft key of the current screen.
		/// </summary>
		protected void Done()
		{
			Click("OnDoneClicked");
		}

		protected void SelectKey(RegistryHive hive, string path)
		{
			// Opens the key the way a search result does, with only its path filled in.
			Call("OpenKeySearch", new RegistryKey(hive, "", path));
			Application.DoEvents();
		}

		protected RegistryKey CurrentKey
		{
			get
			{
				return Get<RegistryKey>("CurrentKey");
			}
		}

		protected void SelectValue(string name)
		{
			// Lists the current key's values with the named value selected.
			Call("ShowValues", CurrentKey.Values, name);
		}

		protected TextBox Box(string name)
		{
			return Get<TextBox>(name);
		}

		protected ListView List(string name)
		{
			return Get<ListView>(name);
		}
	}
}
