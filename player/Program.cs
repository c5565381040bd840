// The start: does the Unity host's part, building the scenes and running the player loop one frame at a time.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.EnhancedTouch;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	
	static game mainGame;
	static buttonPress buttons;
	
	public static void Main(string[] args){
		Splash(args.Length > 0 ? args[0] : "1234567");
		for (string line; (line = Console.ReadLine()) != null;){
			// Stands in for the menu's play button.
			if (SceneManager.activeScene == "menu"){
				Game();
			}
			Console.WriteLine(Frame(line));
		}
	}
	
	// Builds the splash scene and runs it until the menu is loaded, printing the logo's state as it changes.
	public static void Splash(string androidGameId){
		SceneManager.LoadScene("splash");
		var camera = new GameObject("Main Camera");
		camera.AddComponent<AudioSource>();
		camera.AddComponent<logo>();
		var logoGO = new GameObject("logo");
		var logoImg = logoGO.AddComponent<Image>();
		var music = new GameObject("music");
		music.AddComponent<AudioSource>();
		music.AddComponent<backgroundMusic>();
		var ads = new GameObject("ads").AddComponent<AdsInitializer>();
		// Serialized fields, set before the first frame as the scene file would.
		typeof(AdsInitializer).GetField("_androidGameId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ads, androidGameId);
		typeof(AdsInitializer).GetField("_iOsGameId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ads, "7654321");
		string last = "";
		while (SceneManager.activeScene != "menu"){
			PlayerLoop.RunFrame();
			var state = "logo shown=" + logoGO.activeSelf + " alpha=" + logoImg.color.a.ToString("0.0", CultureInfo.InvariantCulture);
			if (state != last){
				Console.WriteLine(last = state);
			}
		}
		Console.WriteLine("scene=menu music kept=" + GameObject.loaded.Contains(music));
	}
	
	// Builds the game scene: the game, the canvas that reads the input, and a row of 100x100 buttons.
	public static void Game(){
		SceneManager.LoadScene("game");
		mainGame = new GameObject("Main Camera").AddComponent<game>();
		var canvas = new GameObject("Canvas");
		canvas.AddComponent<GraphicRaycaster>();
		canvas.AddComponent<EventSystem>();
		buttons = canvas.AddComponent<buttonPress>();
		var names = new[] { "upBtn", "downBtn", "leftBtn", "rightBtn", "menuBtn", "resetBtn", "prevLvlBtn", "nextLvlBtn", "mainMenuBtn" };
		for (int i = 0; i < names.Length; i++){
			new GameObject(names[i]).AddComponent<Image>().rect = new Rect(i * 100, 0, 100, 100);
		}
		Gamepad.current ??= new Gamepad();
	}
	
	// Runs one frame with the controls that the line names held (all others let go) and tells the game's state.
	public static string Frame(string line){
		ButtonControl.ReleaseAll();
		var touched = Touch.held.Count > 0;
		Touch.held.Clear();
		foreach (var token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)){
			var parts = token.Split('=');
			var path = parts[0].Split('.');
			if (path[0] == "Touch"){
				Touch.held.Add(new Touch { phase = touched ? TouchPhase.Stationary : TouchPhase.Began, screenPosition = Point(parts[1]) });
				continue;
			}
			object control = path[0] == "Keyboard" ? Keyboard.current : path[0] == "Mouse" ? Mouse.current : Gamepad.current;
			foreach (var name in path.Skip(1)){
				control = control.GetType().GetField(name).GetValue(control);
			}
			if (control is Vector2Control position){
				position.value = Point(parts[1]);
			}else{
				((ButtonControl)control).value = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1f;
			}
		}
		PlayerLoop.RunFrame();
		return "scene=" + SceneManager.activeScene + " btnName=" + buttons.btnName + " keyDown=" + buttons.keyDown + " startGame=" + mainGame.startGame
			+ " pauseGame=" + mainGame.pauseGame + " endGame=" + mainGame.endGame + " level=" + variables.level;
	}
	
	static Vector2 Point(string text){
		var xy = text.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
		return new Vector2(xy[0], xy[1]);
	}
}
