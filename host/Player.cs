// The player: does the engine's part for the game (Unity is not here). It loads LoadingScene, runs
// frames of 0.02 s and reads one typed command a line from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static class Player
	{
		/// <summary>
		/// Register fills Engine.Scenes before the first load asks for LoadingScene. The loop ends
		/// when standard input ends and ReadLine returns null.
		/// </summary>
		public static void Main()
		{
			Scenes.Register();
			Engine.LoadScene("LoadingScene");
			string line;
			while ((line = Console.ReadLine()) != null)
				Run(line);
		}

		/// <summary>
		/// Invariant culture makes "0.5" parse the same on every machine locale. Text that is not a
		/// number throws FormatException.
		/// </summary>
		static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		public static void Run(string line)
		{
			// Leading and repeated spaces are dropped, so a blank line does nothing and "wait   2"
			// acts as "wait 2".
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				return;
			switch (w[0])
			{
				case "wait":
					Engine.Run(Number(w[1]));
					break;
				case "tap":
					if (!ScreenPoint(w[1], out var p))
						break;
					// Press and release land on two consecutive frames, so scripts see
					// GetMouseButtonDown on one frame and GetMouseButtonUp on the next.
					Input.mousePosition = p;
					Input.mouseDown = true;
					Engine.Frame();
					Input.mousePosition = p;
					Input.mouseUp = true;
					Engine.Frame();
					break;
				case "touch":
					Vector3 at = default;
					// Four words give screen pixels, as in "touch 0 400 240". Three words give a
					// named object's centre through ScreenPoint.
					if (w.Length > 3)
						at = new Vector3(Number(w[2]), Number(w[3]));
					else if (!ScreenPoint(w[2], out at))
						break;
					Input.SetTouch(int.Parse(w[1]), at);
					Engine.Frame();
					break;
				case "lift":
					Input.Lift(int.Parse(w[1]));
					Engine.Frame();
					break;
				case "send":
					var to = GameObject.Find(w[1]);
					// Everything after the method name becomes one string argument: "send
					// GameConfigs2015 onPromoCode no" passes "no".
					if (to)
						to.SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
					else
						Console.WriteLine("no active object " + w[1]);
					break;
				case "show":
					// One line is printed for each matching object, so a name built more than
					// once, such as MoreGamesButton in the menu scene, can print several lines.
					foreach (var g in Engine.Live().Where(g => g.name == w[1]))
						Console.WriteLine(Describe(g));
					break;
				default:
					Console.WriteLine("commands: wait S | tap NAME | touch F NAME | touch F X Y | lift F | send OBJECT METHOD [ARG] | show NAME");
					break;
			}
		}

		// The centre of its GUITexture, else of its 2D collider as UICamera sees it.
		static bool ScreenPoint(string name, out Vector3 point)
		{
			var g = GameObject.Find(name);
			point = default;
			if (!g)
				Console.WriteLine("no active object " + name);
			else if (g.guiTexture)
				point = g.guiTexture.GetScreenRect().center;
			else
				point = GameObject.Find("UICamera").camera.WorldToScreenPoint(g.transform.position);
			return g;
		}

		public static string Describe(GameObject g)
		{
			string s = g.name + (g.activeInHierarchy ? " active" : " inactive") + " position " + g.transform.position + " scale " + g.transform.localScale;
			if (g.GetComponent<TextMesh>() is TextMesh t)
				s += " text \"" + t.text + "\"";
			if (g.GetComponent<GUIText>() is GUIText gt)
				s += " text \"" + gt.text + "\"";
			if (g.GetComponent<SpriteRenderer>() is SpriteRenderer r)
				s += " sprite " + r.sprite?.name + " alpha " + r.color.a.ToString("0.00", CultureInfo.InvariantCulture);
			if (g.guiTexture is GUITexture x)
				s += " texture " + x.texture?.name + " alpha " + x.color.a.ToString("0.00", CultureInfo.InvariantCulture);
			return s;
		}
	}
}
