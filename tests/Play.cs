// Drives the game as a player does: the host's scenes and typed commands, with what the game prints
// captured. Tests run one at a time, as the game's statics are shared.
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	static StringWriter output;
	public static string Output => output.ToString();

	// An empty world, cleared PlayerPrefs, purchases and selections, then the given prefs and
	// LoadingScene, which opens the given scene (the menu when none) a second later.
	public static void Start(string scene = "", params (string key, int value)[] prefs)
	{
		output = new StringWriter();
		Console.SetOut(output);
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Prime31.GoogleIAB.ClearPurchases();
		foreach (var (key, value) in prefs)
			PlayerPrefs.SetInt(key, value);
		GlobalVariables.g_sSelectedSceneName = scene;
		GlobalVariables.g_iSelectedLEvel = 1;
		GlobalVariables.g_iSelectedCar = 1;
		EnergyBar.ValuePassed = 0;
		Scenes.Register();
		Engine.LoadScene("LoadingScene");
	}

	// A level whose instructions were seen before, once its countdown has ended.
	public static void Level(int level, params (string key, int value)[] prefs)
	{
		Start("Level" + level, prefs.Append(("ISInstructionShow", 1)).ToArray());
		GlobalVariables.g_iSelectedLEvel = level;
		Do("wait 5.2");
	}

	public static void Do(params string[] lines)
	{
		foreach (var line in lines)
			Player.Run(line);
	}

	// Drives ahead until both ends are in the space, then brakes and waits out the second.
	public static void Park()
	{
		Do("touch 1 Accelerator");
		for (int i = 0; i < 500 && EnergyBar.ValuePassed < 75; i++)
			Do("wait 0.02");
		Do("lift 1", "touch 1 Brake", "wait 0.5", "lift 1", "wait 1");
	}

	// Reverses into the wall behind the start, then drives back.
	public static void HitWall() => Do("tap GearBox", "touch 1 Accelerator", "wait 0.8", "lift 1", "touch 1 Brake", "wait 0.5", "lift 1",
		"tap GearBox", "touch 1 Accelerator", "wait 0.8", "lift 1", "touch 1 Brake", "wait 0.5", "lift 1");

	// Active or not.
	public static GameObject Any(string name) => Engine.Live().First(g => g.name == name);
	public static bool Active(string name) => GameObject.Find(name);
	public static string Text(string name) => Any(name).GetComponent<TextMesh>()?.text ?? Any(name).GetComponent<GUIText>().text;
	public static string Sprite(string name) => Any(name).GetComponent<SpriteRenderer>().sprite.name;
	public static float Alpha(string name) => Any(name).GetComponent<SpriteRenderer>().color.a;
	public static string Texture(string name) => Any(name).guiTexture.texture.name;
	public static AudioSource Sound => GameObject.Find("SoundManager").GetComponent<AudioSource>();
}
