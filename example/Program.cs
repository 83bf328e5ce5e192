// The start: does the engine player's part and no more. It builds the scenes the scripts look up
// (Scenes.cs), runs the frame loop of the engine stand-in, takes typed commands and prints the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	public static int Main(string[] args)
	{
		Runner runner = new Runner(args.Length > 0 ? args[0] : "save", Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!runner.Do(line))
				break;
		return 0;
	}
}

/// <summary>
/// One run of the game: scene 0 is loaded at once, and each command drives frames of the player loop.
/// </summary>
public class Runner
{
	const float FrameTime = 1f / 30f;
	readonly TextWriter output;

	public Runner(string saveDir, TextWriter output)
	{
		this.output = output;
		Directory.CreateDirectory(saveDir);
		Host.Reset(Path.GetFullPath(saveDir));
		Host.Out = output;
		Scenes.Register();
		Host.LoadFirstScene(0);
		Host.RunFrame();
		Host.RunFrame();
	}

	/// <summary>
	/// Runs one command line; false once the game has ended.
	/// </summary>
	public bool Do(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "screen": PrintScreen(); break;
			case "click":
			{
				Vector2? at = Target(rest);
				Press(at, at, 1);
				break;
			}
			case "hold":
			{
				Vector2? at = Target(string.Join(" ", words.Skip(1).Take(words.Length - 2)));
				Press(at, at, Frames(words[words.Length - 1]));
				break;
			}
			case "drag":
				Press(new Vector2(Num(words[1]), Num(words[2])), new Vector2(Num(words[3]), Num(words[4])), 6);
				break;
			case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Host.RunFrame(); break;
			case "wait": Run(Frames(rest)); break;
			case "frames": Run(int.Parse(rest)); break;
			case "show": Show(rest); break;
			case "add":
			{
				GameObject go = Find(string.Join(" ", words.Skip(1).Take(words.Length - 2)));
				string component = words[words.Length - 1];
				Type type = typeof(MenuScript).Assembly.GetType(component) ?? typeof(Object).Assembly.GetType("UnityEngine." + component);
				if (go == null || type == null)
					output.WriteLine("no such object or component");
				else
					go.AddComponent(type);
				break;
			}
			case "quit": return false;
			default: output.WriteLine("unknown command: " + words[0]); break;
		}
		return !Host.QuitRequested;
	}

	static int Frames(string seconds)
	{
		return Math.Max(1, (int)Math.Round(Num(seconds) / FrameTime));
	}

	static float Num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames && !Host.QuitRequested; i++)
			Host.RunFrame();
	}

	/// <summary>
	/// "X Y" in pixels (top-left origin), or the centre of the first enabled button of the last frame
	/// with that text or texture name.
	/// </summary>
	Vector2? Target(string text)
	{
		string[] xy = text.Split(' ');
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
			&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
			return new Vector2(x, y);
		GuiItem item = Host.LastGui.FirstOrDefault(g => (g.Kind == "Button" || g.Kind == "RepeatButton") && !g.Disabled && g.Text == text);
		if (item == null)
		{
			output.WriteLine("no enabled button: " + text);
			return null;
		}
		return new Vector2(item.Rect.x + item.Rect.width / 2, item.Rect.y + item.Rect.height / 2);
	}

	/// <summary>
	/// Presses at one point for the given frames, moving toward the other, then releases there; one
	/// more frame lets the screen show the result.
	/// </summary>
	static void Press(Vector2? from, Vector2? to, int frames)
	{
		if (from == null || to == null)
			return;
		Host.PointerHeld = true;
		for (int i = 0; i < frames && !Host.QuitRequested; i++)
		{
			float t = frames > 1 ? (float)i / (frames - 1) : 1;
			Host.Pointer = new Vector2(from.Value.x + (to.Value.x - from.Value.x) * t, from.Value.y + (to.Value.y - from.Value.y) * t);
			Host.RunFrame();
		}
		Host.PointerHeld = false;
		Run(2);
	}

	void PrintScreen()
	{
		foreach (GuiItem g in Host.LastGui)
		{
			string text = (g.Text ?? "").Replace("\r\n", " | ").Replace("\n", " | ");
			output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" {2:0},{3:0} {4:0}x{5:0}{6}", g.Kind, text, g.Rect.x, g.Rect.y, g.Rect.width, g.Rect.height, g.Disabled ? " disabled" : ""));
		}
	}

	static GameObject Find(string name)
	{
		return Host.SceneObjects().FirstOrDefault(o => o.name == name);
	}

	void Show(string name)
	{
		GameObject go = Find(name);
		if (go == null)
		{
			output.WriteLine("no object: " + name);
			return;
		}
		Transform t = go.transform;
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat(CultureInfo.InvariantCulture, "{0} active={1} tag={2} position={3} euler={4}", go.name, go.activeInHierarchy, go.tag, V(t.position), V(t.eulerAngles));
		if (Camera.main != null)
			sb.Append(" screen=" + V(Camera.main.WorldToScreenPoint(t.position)));
		foreach (Component c in go.GetComponents<Component>())
		{
			sb.Append("\n  " + c.GetType().Name);
			if (c is Behaviour b && !b.enabled)
				sb.Append(" disabled");
			if (c is AudioSource a)
				sb.AppendFormat(CultureInfo.InvariantCulture, " volume={0} paused={1}", a.volume, a.isPaused);
			if (c is Light l)
				sb.AppendFormat(CultureInfo.InvariantCulture, " color=({0:0.##},{1:0.##},{2:0.##})", l.color.r, l.color.g, l.color.b);
			if (c is Animator an)
				sb.AppendFormat(CultureInfo.InvariantCulture, " state={0} speed={1}", an.StateName, an.speed);
			if (c is Renderer r)
				sb.Append(" materials=" + string.Join(",", r.sharedMaterials.Select(m => m.name + ":" + (m.mainTexture != null ? m.mainTexture.name : "-"))));
			// A game component's own public fields of plain types; the engine's fields are left out.
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.DeclaringType.Assembly == typeof(MenuScript).Assembly && (f.FieldType.IsPrimitive || f.FieldType == typeof(string)))
					sb.AppendFormat(CultureInfo.InvariantCulture, " {0}={1:0.##}", f.Name, f.GetValue(c));
		}
		foreach (Transform child in t)
			sb.Append("\n  child " + child.name + (child.gameObject.activeSelf ? "" : " (inactive)"));
		output.WriteLine(sb.ToString());
	}

	static string V(Vector3 v)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:0.##},{1:0.##},{2:0.##})", v.x, v.y, v.z);
	}
}
