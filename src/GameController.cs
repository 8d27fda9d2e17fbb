/*
 * Sets up one of six levels from the level manager's argument string, counts down the flags left
 * to collect, and keeps the stored "TotalScore" in PlayerPrefs up to date. Awake hides every
 * checkpoint, then picks the flag count, spawn point and checkpoint for the named level. Trigger
 * contacts change the stored score and raise static sound flags, which Popwindows plays and
 * clears. Update copies the stored score into three texts each frame, handles Escape, and shows
 * the success canvas once no flags remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

Popwindows popup;
public Transform Player;
public GameObject[] checkPoints;
public Transform[] playerPos;
public Text coins;
public Text target;
int flags;
float score;
Text Sucesscore;
Text failscore;
	public static bool flagsound=false;
	public static bool waterSound=false;


void Awake()
{
		popup = FindObjectOfType(typeof(Popwindows)) as Popwindows;
		for (int i=0; i<checkPoints.Length; i++) {

			checkPoints[i].SetActive(false);
		}
	// Level1 to Level6 use index 0 to 5 of playerPos and checkPoints, so both arrays need six
	// entries. If the argument matches none of these names, flags stays 0 and the first Update
	// shows the success canvas.
	if (MadLevelManager.MadLevel.arguments == "Level1" ) {
			flags=7;
			Player.position=playerPos[0].position;
			checkPoints[0].SetActive(true);
		}
	if (MadLevelManager.MadLevel.arguments == "Level2" ) {
			flags=9;
			Player.position=playerPos[1].position;
			checkPoints[1].SetActive(true);
		}
	if (MadLevelManager.MadLevel.arguments == "Level3" ) {
			flags=8;
			Player.position=playerPos[2].position;
			checkPoints[2].SetActive(true);
		}
	if (MadLevelManager.MadLevel.arguments == "Level4" ) {
			flags=6;
			Player.position=playerPos[3].position;
			checkPoints[3].SetActive(true);
		}
	if (MadLevelManager.MadLevel.arguments == "Level5" ) {
			flags=8;
			Player.position=playerPos[4].position;
			checkPoints[4].SetActive(true);
		}
	if (MadLevelManager.MadLevel.arguments == "Level6" ) {
			flags=6;
			Player.position=playerPos[5].position;
			checkPoints[5].SetActive(true);
		}




		Sucesscore=GameObject.Find("/Success/Panel/FinalScore").GetComponent<Text>();

		failscore=GameObject.Find("/FAil/Panel/Score").GetComponent<Text>();

		}



	 

	void OnTriggerEnter(Collider col)
	{
		// Each flag adds 50 to the stored total and removes one from flags. It is destroyed so it
		// cannot be counted a second time.
		if (col.gameObject.tag == "Flag") {
						flagsound=true;
						flags--;
						int score = PlayerPrefs.GetInt ("TotalScore");
						score = score + 50;
						PlayerPrefs.SetInt ("TotalScore", score);
						Destroy (col.gameObject);
				}
		if (col.gameObject.tag == "Water") {
						waterSound=true;
						popup.fail.enabled=true;
						int score = PlayerPrefs.GetInt ("TotalScore");
						// Water takes 100 off the stored total but never goes below zero. For
						// example, 130 becomes 30 and 70 becomes 0.
						if (score >= 100) {
								score = score - 100;
						} else {
								score=0;
						}
						PlayerPrefs.SetInt ("TotalScore", score);
						Debug.Log("Failed");

				}
		}

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {

		// All three texts show the same stored total, read fresh each frame.
		SetCoins (PlayerPrefs.GetInt ("TotalScore"));
		SetTotalScore (PlayerPrefs.GetInt ("TotalScore"));
		SetTotalfail (PlayerPrefs.GetInt ("TotalScore"));



		if (PlayerPrefs.GetInt ("TotalScore") < 0) {
			PlayerPrefs.SetInt ("TotalScore", 0);
				}



		// GetKey is true on every frame the key is held, so the pause is applied again each frame
		// until it is released.
		if (Input.GetKey (KeyCode.Escape))
		{Time.timeScale=0f;
			popup.pause.enabled=true;
		}

		// Checking success.enabled makes this run only once. waterSound is reused here so
		// Popwindows plays its win clip, and FreezeAll stops the player from moving.
		if (flags == 0 && !popup.success.enabled) 
		{
			waterSound=true;
			popup.success.enabled=true;
			Player.rigidbody.constraints=RigidbodyConstraints.FreezeAll;
		}

		target.text=flags.ToString();
			
	
		
		

		}











	void SetCoins(int val)
	{  
		coins.text = val.ToString ();
	}


	void SetTotalScore(int val)
	{  
		
		
		Sucesscore.text=val.ToString();
	}

	void SetTotalfail(int val)
	{  
		
		failscore.text=val.ToString();
	}



}
