// Stand-in for the player's window, touch screen and display: the start, and the console commands read from standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class GameConsole
	{
		/// <summary>Inspector switches of the loading scene's ArchiveMgr, set by the start's options.</summary>
		public static bool isTest, clearSave;

		public static int Main(string[] args)
		{
			string scene = "loading";
			foreach (string a in args)
			{
				if (a == "--test") isTest = true;
				else if (a == "--clear-save") clearSave = true;
				else scene = a;
			}
			Player.LoadScene(scene);
			if (Player.errors > 0)
			{
				Console.WriteLine("The start stopped: an exception was thrown while the '" + scene + "' scene woke up.");
				return 1;
			}
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line == "quit") break;
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				Console.Write(execute(line));
			}
			Player.SendToAll("OnApplicationQuit", null);
			return 0;
		}

		static float f(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>Runs one console command and returns what it prints.</summary>
		public static string execute(string line)
		{
			string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Length > p[0].Length ? line.Substring(p[0].Length).Trim() : "";
			switch (p[0])
			{
				case "wait": Player.Run(f(p[1])); return "";
				case "press": Input.press(f(p[1]), f(p[2])); Player.Step(); return "";
				case "move": Input.move(f(p[1]), f(p[2])); Player.Step(); return "";
				case "release": Input.release(); Player.Step(); return "";
				case "drag":
				{
					float x1 = f(p[1]), y1 = f(p[2]), x2 = f(p[3]), y2 = f(p[4]);
					int frames = Math.Max(1, (int)Math.Round(f(p[5]) / Player.step));
					Input.press(x1, y1);
					Player.Step();
					for (int i = 1; i <= frames; i++)
					{
						Input.move(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames);
						Player.Step();
					}
					Input.release();
					Player.Step();
					return "";
				}
				case "click":
				{
					GameObject go = find(rest);
					Button b = go == null ? null : go.GetComponent<Button>();
					if (b == null || !go.activeInHierarchy) return "no active button at " + rest + "\n";
					if (!b.IsInteractable()) return "button " + rest + " is not interactable\n";
					// Invokes the listeners directly, so a panel lying over the button does not
					// block the click as Unity's event system would.
					b.onClick.Invoke();
					return "";
				}
				case "screen":
				{
					StringBuilder sb = new StringBuilder();
					foreach (GameObject root in Player.roots.ToArray()) screen(root.transform, root.name, sb);
					return sb.ToString();
				}
				case "inspect":
				{
					GameObject go = find(rest);
					return go == null ? "nothing at " + rest + "\n" : inspect(go);
				}
				case "pause": Player.SendToAll("OnApplicationPause", true); return "";
				case "resume": Player.SendToAll("OnApplicationPause", false); return "";
				default: return "unknown command: " + p[0] + "\n";
			}
		}

		/// <summary>The object at a hierarchy path; "name[n]" picks the n-th of equal names (from 0).</summary>
		public static GameObject find(string path)
		{
			List<Transform> level = new List<Transform>();
			foreach (GameObject r in Player.roots) level.Add(r.transform);
			Transform cur = null;
			foreach (string part in path.Split('/'))
			{
				string name = part;
				int index = 0, open = part.LastIndexOf('[');
				if (open > 0 && part.EndsWith("]")) { name = part.Substring(0, open); index = int.Parse(part.Substring(open + 1, part.Length - open - 2)); }
				cur = null;
				foreach (Transform t in level) if (t.name == name && index-- == 0) { cur = t; break; }
				if (cur == null) return null;
				level = cur.children;
			}
			return cur == null ? null : cur.gameObject;
		}

		static void screen(Transform t, string path, StringBuilder sb)
		{
			if (!t.gameObject.activeInHierarchy) return;
			Text text = t.GetComponent<Text>();
			if (text != null && text.enabled) sb.Append(path + ": " + text.text + "\n");
			Dictionary<string, int> seen = new Dictionary<string, int>();
			foreach (Transform c in t.children.ToArray())
			{
				seen.TryGetValue(c.name, out int n);
				seen[c.name] = n + 1;
				int total = t.children.FindAll(x => x.name == c.name).Count;
				screen(c, path + "/" + c.name + (total > 1 ? "[" + n + "]" : ""), sb);
			}
		}

		static string inspect(GameObject go)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(go.name + " active " + go.activeSelf + ", position " + go.transform.position + "\n");
			foreach (Component c in go.components.ToArray())
			{
				if (c is Transform) continue;
				sb.Append("  " + c.GetType().Name + "\n");
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				{
					foreach (MemberInfo m in t.GetMembers(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
					{
						object v;
						if (m is FieldInfo fi) v = fi.GetValue(c);
						else if (m is PropertyInfo pi && pi.GetIndexParameters().Length == 0 && pi.CanRead) v = pi.GetValue(c);
						else continue;
						sb.Append("    " + m.Name + " = " + show(v) + "\n");
					}
				}
			}
			return sb.ToString();
		}

		static string show(object v)
		{
			if (v == null || (v is Object o && !o)) return "null";
			if (v is Object uo) return "'" + uo.name + "'";
			if (v is string s) return "\"" + s + "\"";
			if (v is IEnumerable e)
			{
				List<string> items = new List<string>();
				foreach (object x in e) items.Add(show(x));
				return "[" + string.Join(", ", items) + "]";
			}
			if (v.GetType().IsClass && v.GetType().Namespace == null && !(v is Delegate) && v.GetType().GetMethod("ToString").DeclaringType == typeof(object))
			{
				List<string> fields = new List<string>();
				foreach (FieldInfo fi in v.GetType().GetFields()) fields.Add(fi.Name + ": " + show(fi.GetValue(v)));
				return "{" + string.Join(", ", fields) + "}";
			}
			return v.ToString();
		}
	}
}
