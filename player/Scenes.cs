// The scenes the player builds: the GameObjects the scripts find, with the project's real components
// and blank placeholders for art and sound.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Build(string scene)
	{
		switch (scene)
		{
			case "TicTacToe":
				Camera("Main Camera");
				TicTacToeController ttt = (TicTacToeController)Add(Inactive("TicTacToe"), typeof(TicTacToeController));
				ttt.skin = Blank<GUISkin>("TicTacToeSkin");
				ttt.pieceX = Texture("pieceX", 100, 100);
				ttt.pieceO = Texture("pieceO", 100, 100);
				ttt.grid = Texture("grid", 320, 320);
				ttt.pieceSetSound = Blank<AudioClip>("pieceSetSound");
				ttt.gameObject.SetActive(true);
				break;
			case "SuperSimple":
				Camera("Main Camera");
				Add(Inactive("SuperSimple"), typeof(SuperSimple)).gameObject.SetActive(true);
				break;
			case "CameraColorAnimation":
				GameObject cam = Inactive("Main Camera");
				cam.tag = "MainCamera";
				Add(cam, typeof(CameraColorAnimation));
				cam.SetActive(true);
				break;
			case "HopRace": HopRaceScene.Build(); break;
			default: throw new ArgumentException("unknown scene " + scene + " (HopRace, TicTacToe, SuperSimple, CameraColorAnimation)");
		}
	}

	// A new object that wakes only when its fields are set, as Unity loads a scene.
	public static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	public static Component Add(GameObject go, Type type) { return go.AddComponent(type); }

	public static GameObject Camera(string name)
	{
		GameObject go = new GameObject(name, typeof(Camera));
		go.tag = "MainCamera";
		return go;
	}

	public static T Blank<T>(string name) where T : UnityEngine.Object, new() { T o = new T(); o.name = name; return o; }
	// A blank skin with the custom styles the scripts index (up to 8).
	public static GUISkin Skin(string name)
	{
		GUISkin skin = Blank<GUISkin>(name);
		skin.customStyles = new GUIStyle[8];
		for (int i = 0; i < 8; i++) skin.customStyles[i] = new GUIStyle();
		return skin;
	}
	public static Texture2D Texture(string name, int w, int h) { Texture2D t = new Texture2D(w, h); t.name = name; return t; }
}
