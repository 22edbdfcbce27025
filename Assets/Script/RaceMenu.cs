/*
 * Spawns one of two decoration effects at random on wake. It then shows each new-track or new-tour
 * marker only while its saved count is above zero.
 */
using UnityEngine;

public class RaceMenu : MonoBehaviour {
	public GameObject newTrack;
	public GameObject newTour;
	public GameObject[] decoEffects; // it will be randomly called
	private int num;

	private void Awake(){
		num = Random.Range (0, 2);
		if (num == 0) {
			Instantiate (decoEffects[0]);
		} else {
			Instantiate (decoEffects[1]);
		}
	}

	void Start () {
		CheckingNewMark();
	}	
	
	private void CheckingNewMark()
	{
		if(GameInfo.myGameData.newTrack > 0)
		{
			newTrack.active= true;
		}else{
			newTrack.active= false;
		}
		
		if(GameInfo.myGameData.newTour > 0)
		{
			newTour.active= true;
		}else{
			newTour.active= false;
		}
	}

}
