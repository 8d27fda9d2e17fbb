using UnityEngine;

/// <summary>
/// Turns on only the bike and camera picked by gameplay.count.
/// </summary>
public class dogsactive : MonoBehaviour {

	public GameObject[] bikes;
	public GameObject[] Cams;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1f;
	
		// Cams needs at least as many entries as bikes, since both use the same index.
		for (int a=0; a<bikes.Length; a++) {
						bikes [a].SetActive (false);
						Cams[a].SetActive(false);
				}
	bikes [gameplay.count].SetActive (true);
	Cams [gameplay.count].SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
