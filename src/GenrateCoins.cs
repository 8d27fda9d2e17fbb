/*
 * Shows the stored "TotalScore" each frame and adds to it: 50 for each coin trigger, and 10 points
 * at most every half second while the player has no contacts and is above a level 5 units below
 * the terrain. Collision and trigger callbacks keep a contact count that decides when these
 * airborne points may be given. Water shows the fail canvas, stops time and takes off up to 100
 * points.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GenrateCoins : MonoBehaviour {


	public Text pointsTxt;
    float score;
	public Transform ground;
	public Transform player;
	Popwindows popup;
    public static bool pickCoinSound=false;
    public static bool winSound = false;
    private bool addScore = true;
    private bool collision = true;
    /// <summary>
    /// Number of collisions currently touching the player. Triggers do not change it.
    /// </summary>
    private int contacts;

    void Awake()
	{
		ground= GameObject.Find ("terrain").transform;

		player = GameObject.FindGameObjectWithTag("Player").transform;

		popup = FindObjectOfType(typeof(Popwindows)) as Popwindows;

	}

    void Update()
    {

        pointsTxt.text = "" + PlayerPrefs.GetInt("TotalScore");

        float y1 = ground.position.y;
        float y2 = player.position.y;

        // Ground points are only counted once the player has left a collision or trigger and no
        // collision remains.
        if (!collision)
        {

            // For example, with the terrain at y=0 and the player at y=-3, the check is -3+5=2 >
            // 0, which is true.
            if (y2+5 > y1 && addScore)
            {

                int score = PlayerPrefs.GetInt("TotalScore");
                score = score + 10;
                PlayerPrefs.SetInt("TotalScore", score);
                addScore = false;
                // addScore stays false until WaitForNextBonus turns it back on, which limits this
                // to 10 points per half second of scaled time.
                StartCoroutine("WaitForNextBonus");

            }

        }

    }

    IEnumerator WaitForNextBonus()
    {
       
        yield return new WaitForSeconds(0.5f);
        addScore = true;
    }
	void OnTriggerEnter(Collider col)
	{
        // A trigger blocks airborne points until OnTriggerExit, but it does not change contacts.
        collision = true;
		if (col.gameObject.tag == "Coins") {

            pickCoinSound = true;
							int score = PlayerPrefs.GetInt ("TotalScore");
			score = score + 50;
							PlayerPrefs.SetInt ("TotalScore", score);
							Destroy (col.gameObject);

		}
		else if (col.gameObject.tag == "Water") {

            winSound = true;
						popup.fail.enabled=true;
						// Besides showing the fail canvas, this also freezes time.
						Time.timeScale=0;
						int score = PlayerPrefs.GetInt ("TotalScore");
						if (score >= 100) {
								score = score - 100;
						} else {
								score=0;
						}
						PlayerPrefs.SetInt ("TotalScore", score);
						Debug.Log("Failed");
				}


		}

    void OnCollisionEnter(Collision col)
    {
        contacts++;
        collision = true;
    }


    void OnCollisionExit(Collision col)
    {
        // The count is decremented first. For example, with two contacts and one leaving, 1 > 0
        // keeps collision true.
        collision = --contacts > 0;
    }

    void OnTriggerExit(Collider col)
    {
        collision = contacts > 0;
    }
}
