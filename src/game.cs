/*
 * Acts on the button name that the Canvas's buttonPress component reports. Each fresh press is
 * taken once and leads to one of these: a pause toggle, a menu scene load, a level change that
 * restarts the level, or, unless paused, the start of play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class game : MonoBehaviour {
	
	public bool startGame;
	public bool pauseGame;
	public bool endGame;
	private buttonPress buttons;
	
	void Start () {
		buttons = GameObject.Find("Canvas").GetComponent<buttonPress>();
	}
	
	void Update () {
		// buttonPress leaves keyDown set: each fresh press is taken once here.
		if (buttons.keyDown){
			buttons.keyDown = false;
			btnAction(buttons.btnName);
		}
	}
	
	public void btnAction(string name){
		if (name == "menuBtn"){
			pauseGame = !pauseGame;
		}else if (name == "mainMenuBtn"){
			SceneManager.LoadScene("menu");
		}else if (name == "resetBtn"){
			restartLevel();
		}else if (name == "prevLvlBtn"){
			// Level stays at least 1, so at level 1 this button only restarts.
			if (variables.level > 1){
				variables.level--;
			}
			restartLevel();
		}else if (name == "nextLvlBtn"){
			variables.level++;
			restartLevel();
		}else if (!pauseGame && (name == "upBtn" || name == "downBtn" || name == "leftBtn" || name == "rightBtn")){
			// The first move starts play.
			startGame = true;
		}
	}
	
	/// <summary>
	/// Clears the three flags but keeps variables.level.
	/// </summary>
	void restartLevel(){
		startGame = false;
		pauseGame = false;
		endGame = false;
	}
}
