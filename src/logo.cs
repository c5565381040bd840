/*
 * Shows a splash logo with an optional sound, fades it out and loads the menu scene, first
 * restoring any audio flag saved in a file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using UnityEngine.SceneManagement;

public class logo : MonoBehaviour {
	
	private GameObject logoGO;
	private Image logoImg;
	private AudioSource audioS;
	private AudioClip audioLogo;
	
	void Start () {
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
		logoGO = GameObject.Find("logo");
		logoImg = logoGO.GetComponent<Image>();
		// GameObject.Find cannot see inactive objects, so the logo is found before being hidden
		// here until gameStep shows it.
		logoGO.SetActive(false);
		
		audioS = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		audioLogo = Resources.Load<AudioClip>("Audio/logo");
	
		if (File.Exists(Application.persistentDataPath + "/lastAudio.lcf")) {
			StreamReader sr = new StreamReader(Application.persistentDataPath + "/lastAudio.lcf"); 
			// Only the first line is read, and Boolean.Parse throws on text other than true or
			// false.
			variables.audioEnabled = Boolean.Parse(sr.ReadLine());
			sr.Close();
		}
		
		StartCoroutine("gameStep");
	}
	
	IEnumerator gameStep(){
		yield return new WaitForSeconds(0.2f);
		logoGO.SetActive(true);
		if (variables.audioEnabled){
			audioS.PlayOneShot(audioLogo);		
		}
		
		yield return new WaitForSeconds(1.3f);
		// Calls updateColor by name with alpha falling from 1 to 0 over 0.5 seconds, so the menu
		// loads about 2.0 seconds after Start.
		iTween.ValueTo(GameObject.Find("Main Camera"),iTween.Hash("from", 1f, "to",0f,"time",0.5f,"onupdate","updateColor"));
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("menu");
	}
	
	public void updateColor(float val){
		// Only the alpha changes, and the image stays white.
		logoImg.color = new Color(1f,1f,1f,val);
	}	
}
