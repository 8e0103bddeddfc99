/*
 * On every frame, turns this object toward a target in enemy, chosen by the level argument string
 * and this object's number s, and shows or hides the arrow object. On some levels the arrow is
 * shown and aimed only when s matches; on others a default target is used unless s matches; on the
 * rest the arrow is hidden.
 */
using UnityEngine;
using MadLevelManager;

public class lookAt : MonoBehaviour {
	/// <summary>
	/// Indices 0 to 9 are read, so ten targets are needed for every level case to work.
	/// </summary>
	public Transform[] enemy;
	public int s;
	public GameObject arow;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if (MadLevelManager.MadLevel.arguments == "L1" && s == 1) {
			arow.SetActive(true);
			transform.LookAt (enemy[0]);
		}
		
		if (MadLevelManager.MadLevel.arguments == "L2" && s == 2) {
			arow.SetActive(true);
			transform.LookAt (enemy[1]);
		}
		
		// Both LookAt calls run in the same frame and the later one wins, so a matching s
		// overrides the default target enemy[6].
		if (MadLevelManager.MadLevel.arguments == "L3") {
			transform.LookAt (enemy[6]);
			if(s == 3)
			{
				transform.LookAt (enemy[2]);
			}
		}
		
		// On this level the arrow is only hidden and the object is not turned.
		if (MadLevelManager.MadLevel.arguments == "L4") {
			arow.SetActive(false);
		}
		
		if (MadLevelManager.MadLevel.arguments == "L5") {
			transform.LookAt (enemy[7]);
			if(s == 5)
			{
				transform.LookAt (enemy[3]);
			}
		}
		
		if (MadLevelManager.MadLevel.arguments == "L6") {
			arow.SetActive(false);
		}
		
		if (MadLevelManager.MadLevel.arguments == "L7") {
			transform.LookAt (enemy[8]);
			if(s == 7)
			{
				transform.LookAt (enemy[4]);
			}
		}
		
		if (MadLevelManager.MadLevel.arguments == "L8") {
			arow.SetActive(false);
		}
		
		if (MadLevelManager.MadLevel.arguments == "L9") {
			arow.SetActive(false);
		}
		
		if (MadLevelManager.MadLevel.arguments == "L10") {
			transform.LookAt (enemy[9]);
			if(s == 10)
			{
				transform.LookAt (enemy[5]);
			}
		}
	}
}
