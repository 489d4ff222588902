/*
 * Builds randomized parking layouts in the editor from tagged marker objects. Ticking
 * CreateLevelsNOW makes the next OnDrawGizmos call run Generate once. Generate creates a
 * ParkingSpots root and collects CarSpot markers a single time, plus CoinSpot and TruckSpot
 * markers when CreateLevelObjectsAswell is on. It then calls AddLevel for LevelsToCreate
 * consecutive numbers starting at StartCreatingFromLevel. AddLevel instantiates Resources prefabs:
 * optionally a trailer and coins under LevelObjects_N, then parking spots under the root. It picks
 * random markers and uses CheckIfClose to reject ones too close to earlier picks of the same kind.
 */
using UnityEngine;
using System.Collections.Generic;


public class LevelGenerator : MonoBehaviour {
	
	public bool CreateLevelObjectsAswell;
	public int LevelsToCreate = 1;
	public int StartCreatingFromLevel = 1;
	public bool SecondParkingInsideTruck;
	public bool thirdParkingForTruck;
	public int TimesToPark = 3;
	
	public int MinimumDistance = 40;
	public int AmmountOfCoinsToSpawn = 4;
	public int MaximumDistanceForTruckSpawn = 100;
	public int MinimumTruckParkDistance = 400;
	
	private int LevelNumber = 1;
	private GameObject TruckTrailer;
	private List<GameObject>PossibleSpots = new List<GameObject>();
	private List<GameObject>PossibleCoinSpots = new List<GameObject>();
	private List<GameObject>PossibleTruckSpots = new List<GameObject>();
	private GameObject ParkingSpots;
	
	public bool CreateLevelsNOW = false;
	
	private void SearchForPossibleSpots(){
		PossibleSpots.Clear();
		PossibleCoinSpots.Clear();
		PossibleTruckSpots.Clear();
		
		GameObject[] temp = GameObject.FindGameObjectsWithTag("CarSpot");
		for (int i=0;i<temp.Length;i++){
			PossibleSpots.Add(temp[i]);
		}
		
		if (CreateLevelObjectsAswell){
			
			GameObject[] temp2 = GameObject.FindGameObjectsWithTag("CoinSpot");
			for (int i=0;i<temp2.Length;i++){
				PossibleCoinSpots.Add(temp2[i]);
			}
			GameObject[] temp3 = GameObject.FindGameObjectsWithTag("TruckSpot");
			for (int i=0;i<temp3.Length;i++){
				PossibleTruckSpots.Add(temp3[i]);
			}
		}
	}
	
	/// <summary>
	/// Returns true if the candidate lies closer than min to any of the first loop entries of
	/// Spots. Later entries are ignored, so with loop 0 the first pick is always accepted.
	/// </summary>
	private bool CheckIfClose(Vector3[] Spots, List<GameObject> Candidates, int ran, int loop, int min){
		bool tooclose = false;
		for (int d=0; d<loop;d++){
			if (Vector3.Distance(Spots[d],Candidates[ran].transform.position)<min){
				tooclose = true;
			}
		}
		if (tooclose){
		}
		return tooclose;
	}
	
	private void AddLevel(int LevelNumber){
		int truck_index = 0;
		// Two slots, one for the trailer and one for the optional truck parking spot. truck_index
		// carries across both, so the parking pick is checked against the trailer.
		Vector3[] TruckPositions = new Vector3[2];
		if (CreateLevelObjectsAswell){
			GameObject levelObjects = new GameObject();
			levelObjects.name = "LevelObjects_"+LevelNumber;
			
			for (int t=0;t<1;t++){
				
				GameObject t_clone = (GameObject) Instantiate(Resources.Load("TruckTrailerPrefab",typeof(GameObject)));
				TruckTrailer = t_clone;
				t_clone.transform.parent = levelObjects.transform;

				// With no TruckSpot markers, Random.Range(0, 0) yields 0 and indexing the empty
				// list throws.
				int ranTruck = Random.Range(0, PossibleTruckSpots.Count);
				// Up to 100 draws look for a spot far enough away. If all of them fail, the last
				// draw is used anyway, so the distance is a preference rather than a guarantee.
				for (int i=0; i<100;i++){
					ranTruck = Random.Range(0, PossibleTruckSpots.Count);
					if (!CheckIfClose(TruckPositions, PossibleTruckSpots, ranTruck, truck_index, MaximumDistanceForTruckSpawn)){
						break;
					}
				}
				TruckPositions[truck_index] = PossibleTruckSpots[ranTruck].transform.position;
				
				t_clone.transform.position = PossibleTruckSpots[ranTruck].transform.position;
				t_clone.transform.rotation = PossibleTruckSpots[ranTruck].transform.rotation;
				PossibleTruckSpots[ranTruck].gameObject.SetActive(false);
				truck_index++;
			}
			
			// Each coin is checked, using MinimumDistance, only against coins already placed in
			// this level.
			Vector3[] CoinPositions = new Vector3[AmmountOfCoinsToSpawn];
			int coin_index=0;
			for (int i=0;i<AmmountOfCoinsToSpawn; i++){
				
				GameObject clone = (GameObject) Instantiate(Resources.Load("CoinPrefab",typeof(GameObject)));
				clone.name = "Coin";
				clone.transform.parent = levelObjects.transform;
				
				int ran = Random.Range(0, PossibleCoinSpots.Count);
				for (int r=0;r<100; r++){
					ran = Random.Range(0, PossibleCoinSpots.Count);
					if (!CheckIfClose(CoinPositions, PossibleCoinSpots, ran, coin_index, MinimumDistance)){
						break;
					}
				}
				CoinPositions[coin_index] = PossibleCoinSpots[ran].transform.position;
				
				// SET POSITION / ROTATION
				clone.transform.position = PossibleCoinSpots[ran].transform.position;
				clone.transform.rotation = PossibleCoinSpots[ran].transform.rotation;
				coin_index++;
				
			}
		}
		int parkIndex = 0;
		// TimesToPark + 1 spots are made, for example 4 with the default of 3, named
		// parking_spot_{level}_{index}. Each regular spot is kept MinimumDistance from all earlier
		// spots.
		Vector3[] ParkingPositions = new Vector3[TimesToPark+1];
		for (int p=0; p<TimesToPark+1;p++){
			
			GameObject clone = (GameObject) Instantiate(Resources.Load("ParkingSpotPrefab",typeof(GameObject)));
			clone.name = "parking_spot_"+LevelNumber+"_"+parkIndex;
			clone.transform.parent = ParkingSpots.transform;
			
			// Index 1 sits exactly on the trailer. It relies on TruckTrailer, which is assigned
			// only in AddLevel's CreateLevelObjectsAswell branch.
			if (SecondParkingInsideTruck && parkIndex ==1){
				
				clone.transform.position = TruckTrailer.transform.position;
				clone.transform.rotation = TruckTrailer.transform.rotation;				
				ParkingPositions[parkIndex] = clone.transform.position;
				parkIndex++;
				
			}else if (thirdParkingForTruck && parkIndex ==2){
			
				// Index 2 goes to another truck marker at least MinimumTruckParkDistance (400 by
				// default) from the trailer, with the same 100-try fallback.
				int ranTruck = Random.Range(0, PossibleTruckSpots.Count);
				for (int i=0; i<100;i++){
					ranTruck = Random.Range(0, PossibleTruckSpots.Count);
					if (!CheckIfClose(TruckPositions, PossibleTruckSpots, ranTruck, truck_index, MinimumTruckParkDistance)){
						break;
					}
				}
				TruckPositions[truck_index] = PossibleTruckSpots[ranTruck].transform.position;
				ParkingPositions[parkIndex] = PossibleTruckSpots[ranTruck].transform.position;
				clone.transform.position = PossibleTruckSpots[ranTruck].transform.position;
				clone.transform.rotation = PossibleTruckSpots[ranTruck].transform.rotation;
				PossibleTruckSpots[ranTruck].gameObject.SetActive(false);
				parkIndex++;
				
			}else{
				
				// FIND POSITION
				int ranPos = Random.Range(0, PossibleSpots.Count);
				for (int i=0;i<100;i++){
					ranPos = Random.Range(0, PossibleSpots.Count);
					if (!CheckIfClose(ParkingPositions, PossibleSpots, ranPos, parkIndex, MinimumDistance)){
						break;
					}
				}
				ParkingPositions[parkIndex] = PossibleSpots[ranPos].transform.position;
				
				// SET POSITION / ROTATION
				clone.transform.position = PossibleSpots[ranPos].transform.position;
				clone.transform.rotation = PossibleSpots[ranPos].transform.rotation;
				parkIndex++;
				
			}
		}

	}
	
	private void Generate(){
		// Each Generate call makes a new root, so repeated runs add parallel sets rather than
		// replacing earlier ones.
		ParkingSpots = new GameObject();
		ParkingSpots.name = "ParkingSpots";
		
		SearchForPossibleSpots();
		LevelNumber = StartCreatingFromLevel;
		for (int SwitchPark = 0; SwitchPark <LevelsToCreate; SwitchPark++){
			AddLevel(LevelNumber);
			LevelNumber++;
		}
	}

	/// <summary>
	/// The flag is cleared before Generate, so a single Inspector tick produces one run even though
	/// gizmos are drawn repeatedly.
	/// </summary>
	void OnDrawGizmos(){
		if (CreateLevelsNOW){
			CreateLevelsNOW = false;
			Generate();
		}
	}
	
}
