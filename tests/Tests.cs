/*
 * xUnit tests that run Program's host as the player would: Splash with an Android id, or Frame
 * with a line of held controls. They then check the console text or the state line that Frame
 * returns. Tests run one at a time because they share the static scenes, devices and variables.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Engine state is static: each test starts from an empty scene, with the game scene built and one idle frame run.
public class Tests {
	
	public Tests(){
		GameObject.loaded.Clear();
		variables.audioEnabled = true;
		variables.level = 1;
		Application.platform = RuntimePlatform.LinuxPlayer;
		// A fresh folder per test, so a lastAudio.lcf written by one test is not read by the next.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Program.Game();
		Program.Frame("");
	}
	
	static string Splash(string androidGameId){
		var output = new StringWriter();
		Console.SetOut(output);
		Program.Splash(androidGameId);
		return output.ToString();
	}
	
	[Fact]
	public void SplashPlaysTheSoundShowsTheLogoFadesItAndLoadsTheMenu(){
		var output = Splash("1234567");
		Assert.Contains("play logo", output);
		Assert.Contains("logo shown=True alpha=1.0\n", output);
		Assert.Contains("logo shown=True alpha=0.5\n", output);
		Assert.EndsWith("logo shown=True alpha=0.0\nscene=menu music kept=True\n", output);
	}
	
	[Fact]
	public void SplashSavedFalseIsSilent(){
		File.WriteAllText(Application.persistentDataPath + "/lastAudio.lcf", "False\n");
		var output = Splash("1234567");
		Assert.DoesNotContain("play", output);
		Assert.Contains("scene=menu", output);
	}
	
	[Fact]
	public void MusicOutlivesTheSceneLoadThatDropsTheRest(){
		Splash("1234567");
		// Splash's LoadScene calls drop every object that is not kept, including the game scene
		// built by the constructor, which leaves only the music.
		Assert.Equal(new[] { "music" }, GameObject.loaded.Select(o => o.name));
	}
	
	[Fact]
	public void AdsTakeTheIdOfThePlatform(){
		Assert.Contains("Unity Ads initialization complete.", Splash("1234567"));
		// On LinuxPlayer the Android id is used, so an empty one fails; on IPhonePlayer the fixed
		// iOS id is used and the argument does not matter.
		Assert.Contains("Unity Ads Initialization Failed: INVALID_ARGUMENT", Splash(""));
		Application.platform = RuntimePlatform.IPhonePlayer;
		Assert.Contains("Unity Ads initialization complete.", Splash(""));
	}
	
	[Fact]
	public void KeyGivesItsDirectionAndOnePressThatGameTakes(){
		// game's Update runs before the Canvas's because its object was made first, so a press
		// shows in one frame and is taken in the next; the key still held there gives no new
		// press.
		Assert.Contains("btnName=upBtn keyDown=True startGame=False", Program.Frame("Keyboard.upArrowKey"));
		Assert.Contains("keyDown=False startGame=True", Program.Frame("Keyboard.upArrowKey"));
	}
	
	[Fact]
	public void ClickAndTouchGiveTheButtonAndGameActsOnIt(){
		// Buttons are 100 wide from x=0, so x=450 falls in the fifth button, menuBtn, and x=550 in
		// resetBtn.
		Assert.Contains("btnName=menuBtn keyDown=True", Program.Frame("Mouse.leftButton Mouse.position=450,50"));
		Assert.Contains("pauseGame=True", Program.Frame(""));
		Assert.Contains("btnName=resetBtn keyDown=True", Program.Frame("Touch=550,50"));
		Assert.Contains("pauseGame=False", Program.Frame(""));
	}
	
	[Fact]
	public void TouchWinsOverMouseAndUpOverDownOverRight(){
		Assert.Contains("btnName=leftBtn", Program.Frame("Touch=250,50 Mouse.leftButton Mouse.position=150,50"));
		Assert.Contains("btnName=upBtn", Program.Frame("Keyboard.downArrowKey Keyboard.wKey"));
		Assert.Contains("btnName=downBtn", Program.Frame("Keyboard.dKey Keyboard.downArrowKey"));
	}
	
	[Fact]
	public void HeldStickFiresOnceAndAgainAfterRelease(){
		// 0.5 is the press threshold; holding does not repeat, and the empty frame lets go so the
		// next hold fires again.
		Assert.Contains("keyDown=True", Program.Frame("Gamepad.leftStick.up=0.5"));
		Assert.Contains("keyDown=False", Program.Frame("Gamepad.leftStick.up=0.5"));
		Program.Frame("");
		Assert.Contains("keyDown=True", Program.Frame("Gamepad.leftStick.up=0.5"));
	}
	
	[Fact]
	public void EscapeGoesToTheMenuBeforeStartPausesDuringPlayAndGoesToTheMenuWhilePaused(){
		Assert.Contains("scene=menu", Program.Frame("Keyboard.escapeKey"));
		Program.Game();
		Program.Frame("Keyboard.rightArrowKey");
		Program.Frame("");
		// The start button pauses within its own frame without setting btnName or keyDown.
		Assert.Contains("scene=game btnName= keyDown=False startGame=True pauseGame=True", Program.Frame("Gamepad.startButton"));
		Program.Frame("");
		Assert.Contains("scene=menu", Program.Frame("Keyboard.escapeKey"));
	}
	
	[Fact]
	public void ShortcutsChangeTheLevelRestartItAndGoToTheMenu(){
		Assert.Contains("level=2", Program.Frame("Keyboard.ctrlKey Keyboard.nKey"));
		Assert.Contains("level=1", Program.Frame("Gamepad.xButton"));
		// At level 1 the previous-level shortcut leaves the level at 1.
		Assert.Contains("level=1", Program.Frame("Keyboard.ctrlKey Keyboard.pKey"));
		Program.Frame("Keyboard.upArrowKey");
		Assert.Contains("startGame=True", Program.Frame(""));
		Assert.Contains("startGame=False", Program.Frame("Gamepad.yButton"));
		Program.Frame("Gamepad.bButton");
		// variables.level, which bButton raised to 2, outlives the load of the menu.
		Assert.Contains("scene=menu btnName= keyDown=False startGame=False pauseGame=False endGame=False level=2", Program.Frame("Keyboard.ctrlKey Keyboard.gKey"));
	}
}
