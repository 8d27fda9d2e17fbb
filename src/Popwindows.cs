/*
 * Owns the success, fail and pause canvases and the scene audio. Start hides the canvases and sets
 * time back to normal speed. Update plays a one-shot clip for each static sound flag raised by
 * GameController or GenrateCoins. The button handlers each play a click, then change the time
 * scale, show or hide canvases, or load a scene. Finishing a level marks it completed in the level
 * manager profile before the level list loads.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
using System.Linq;

public class Popwindows : MonoBehaviour {


	public Canvas success;
	bool completed;
	public Canvas fail;
	public Canvas pause;
	public AudioClip sound_touch;
	AudioSource audio;
	AudioClip defaultClip;
	public AudioClip clip;
	public AudioClip win;

	
	void Start () {
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        // Time.timeScale is global and keeps its value across scene loads, and the other scripts
        // set it to 0 on pause or fail.
        Time.timeScale = 1;
		success = success.GetComponent<Canvas> ();
		audio = GetComponent<AudioSource>();
    	audio.volume = 1;
    	// The starting clip is saved so waitSeconds can go back to it after a click.
    	defaultClip = audio.clip;
		success.enabled = false;
		fail = fail.GetComponent<Canvas>();
		pause = pause.GetComponent<Canvas>();
		pause.enabled = false;
		fail.enabled = false;

		
	}
	
	// Update is called once per frame
	void Update () {

		// Each flag is cleared after playing, so each raise gives one sound.
		if (GameController.flagsound) {
			AudioSource.PlayClipAtPoint(clip ,transform.position);
			GameController.flagsound=false;
				}

		// This flag is raised both on water contact and on success in GameController, so both
		// cases play the win clip.
		if(GameController.waterSound)
		{
			AudioSource.PlayClipAtPoint(win ,transform.position);
			GameController.waterSound=false;

		}

        if (GenrateCoins.pickCoinSound)
        {
            AudioSource.PlayClipAtPoint(clip, transform.position);
            GenrateCoins.pickCoinSound = false;

        }

        if (GenrateCoins.winSound)
        {
            AudioSource.PlayClipAtPoint(win, transform.position);
            GenrateCoins.winSound = false;

        }
	}




	public void Play_ButtonClickSound()
	{
		// Stopping first clears isPlaying, so the click replaces whatever was playing.
		audio.Stop ();
        
    	if (!audio.isPlaying) {

            
			audio.clip = sound_touch;
            audio.volume = 1f;
			audio.loop = false;
			audio.Play ();
        	// WaitForSeconds counts scaled time. After Pause sets timeScale to 0, the looping clip
        	// does not restart until the game resumes.
        	StartCoroutine("waitSeconds");
		}
	}


	IEnumerator waitSeconds()
	{
        
		yield return new WaitForSeconds (.1f);
		
		audio.clip = defaultClip;
		audio.loop = true;
		audio.Play ();

	}



	 public void  menu()
    {
      
        if (UnityEngine.Advertisements.Advertisement.isReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        Play_ButtonClickSound ();
		Application.LoadLevel ("MainMenu");
   
       
    }

	   

	 public void   Pause()
    {       Play_ButtonClickSound ();
       
        Time.timeScale = 0;
		pause.enabled = true;
	
		
    }
	public void next()
	{
		Play_ButtonClickSound ();

     
        Time.timeScale = 1f;
		completed = true;
		MarkLevelCompleted();
		 Application.LoadLevel ("MadLevel");
       
        
        // The interstitial is only requested on iPhone builds that are not running in the editor.
        if (Application.platform == RuntimePlatform.IPhonePlayer && !Application.isEditor) {

            LeadBoltWrapper.LoadInterstitial();

        }

	}

		 

	 public void   back()
    {   Play_ButtonClickSound ();
        
		success.enabled = false;
        Application.LoadLevel("MainMenu");
		Time.timeScale= 1f;
	
    }

   
	
	 public void   restart()
    {      Play_ButtonClickSound ();


        if (Application.platform == RuntimePlatform.IPhonePlayer && !Application.isEditor)
        {

            AdMob.showInterstitial();

        }


        // completed is set only by next and MarkLevelCompleted, so when restarting without them,
        // WaitForAnimation goes to the level select screen.
        Application.LoadLevel(Application.loadedLevel);
      

        StartCoroutine(WaitForAnimation());

        Time.timeScale = 1f;
    }

    public void noRate()
    {
        Play_ButtonClickSound();
        // Opens the Android store listing for the app's package name.
        Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);

    }

     public void   resume()
    {   Play_ButtonClickSound ();
        
        Time.timeScale = 1;
		pause.enabled = false;
        
    }



	IEnumerator WaitForAnimation(){
		yield return new WaitForSeconds(2);
		
		if (completed) {
			// The order is: continue through the manager's extension if possible, otherwise the
			// next level in the group, otherwise the level select screen.
			if(MadLevel.hasExtension && MadLevel.CanContinue()) {
				MadLevel.Continue();
			} else if (MadLevel.HasNextInGroup(MadLevel.Type.Level)) {
				MadLevel.LoadNextInGroup(MadLevel.Type.Level);
			} else {
				LoadLevelSelectScreen();
			}
		} else {
			LoadLevelSelectScreen();
		}
	}
	
	public void LoadLevelSelectScreen() {
		// A level named "MainLevel" is preferred. Otherwise this loads the lowest-ordered level of
		// type Other in the current group, and only logs an error if there is none.
		if (MadLevel.activeConfiguration.FindLevelByName("MainLevel") != null) {
			MadLevel.LoadLevelByName("MainLevel");
		} else {
			string groupName = MadLevel.currentGroupName;
			var group = MadLevel.activeConfiguration.FindGroupByName(groupName);
			var levels = from level in MadLevel.activeConfiguration.levels
			where level.groupId == @group.id && level.type == MadLevel.Type.Other
			orderby level.order
			select level;
			var levelToBack = levels.FirstOrDefault();
			if (levelToBack != null) {
				MadLevel.LoadLevelByName(levelToBack.name);
			} else {
				Debug.LogError("Cannot found level to get back to :-(");
			}
		}
	}
	
	
	private void MarkLevelCompleted() {
		MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
		completed = true;
	}
}
