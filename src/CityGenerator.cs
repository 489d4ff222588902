/*
 * Builds a square grid of empty tile objects, then fills it in stages with road, parking lot and
 * house prefabs loaded from Resources. Each stage reads the type codes the earlier stages left.
 * GenerateCity runs the stages in a fixed order: border ring, crossing roads, random cuts at
 * crossings, cleanup of dangling junctions, parking lots, then houses. Every tile change goes
 * through ChangeTile, which swaps the tile's child prefab and writes the matching code into the
 * tile's CityTileScript. Later stages decide only from those codes and from neighbor indices in
 * GeneratedTiles. A build starts from the editor when GenerateCityNow is ticked; OnDrawGizmos
 * picks the flag up and clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Type codes are kept in CityTileScript.CityTile and written by ChangeTile: 0 empty, 1
/// StreetCorner, 2 Street30M, 3 StreetT, 4 StreetX, 5 ParkingLot_1, 10 any house or EmptyHouse. All
/// neighbor tests in this class compare against these numbers.
/// </summary>
public class CityGenerator : MonoBehaviour
{
	/// <summary>
	/// Inspector toggle. OnDrawGizmos sets it back to false as soon as it starts a build, so one
	/// tick gives one city.
	/// </summary>
	public bool GenerateCityNow;
	
	/// <summary>
	/// Public string field, so Unity serializes it and shows the text in the Inspector as a note
	/// beside CitySize.
	/// </summary>
	public string _1 = "City size is square: ex: 10x10/20x20";
	/// <summary>
	/// Tiles per side. The city has CitySize*CitySize tiles placed 15 units apart, so its width is
	/// CitySize*15, the unit most distance thresholds below are written in.
	/// </summary>
	public int CitySize = 3;

	
	/// <summary>
	/// Running counter used while the grid is built. It starts at 0 and grows with each Add, so
	/// each tile's TileNumber equals its index in GeneratedTiles. Later code relies on this when it
	/// indexes GeneratedTiles[TileNumber + offset].
	/// </summary>
	int PieceNumber;

	
	/// <summary>
	/// Filled with x in the outer loop and z in the inner one, so tile (x, z) sits at index
	/// x*CitySize + z. An offset of ±1 moves along z and ±CitySize moves along x. With CitySize 10,
	/// tile (2, 7) is index 27, its +x neighbor is 37 and its +z neighbor is 28.
	/// </summary>
	[HideInInspector]
	public List<GameObject> GeneratedTiles = new List<GameObject>();

	
	/// <summary>
	/// Root of the generated hierarchy; a new root is made on every build.
	/// </summary>
	GameObject CityGameObject;
	GameObject RoadsGameObject;
	/// <summary>
	/// Parent of every tile object, itself placed under the root.
	/// </summary>
	GameObject TilesGameObject;
	
	//Build City
	void GenerateCity()
	{
		//Make main object
		CityGameObject = new GameObject();
		CityGameObject.name = "GeneratedCity";

		//Make roads main object
		RoadsGameObject = new GameObject();
		RoadsGameObject.name = "GeneratedRoads";
		// Both group objects hang under the root, so the whole city sits under one object named
		// GeneratedCity.
		RoadsGameObject.transform.parent = CityGameObject.transform;
		
		//Make tiles main object
		TilesGameObject = new GameObject();
		TilesGameObject.name = "Tiles";
		TilesGameObject.transform.parent = CityGameObject.transform;
		
		// Reset so tile names and TileNumber restart at 0 for this build and stay equal to list
		// indices.
		PieceNumber = 0;

		//Clear previous city
		GeneratedTiles.Clear();

		//Generate tile objects
		for (int x = 0; x < CitySize; x++)
		{
			// z varies fastest, which gives the x*CitySize + z layout that every later index
			// calculation assumes.
			for (int z = 0; z < CitySize; z++)
			{
				GameObject newPiece = new GameObject();
				// The CityTileScript carries the tile's number and type code, which every later
				// stage reads through GetComponent.
				newPiece.AddComponent<CityTileScript>();
				newPiece.name = "CityTile_" + PieceNumber;
				
				// The 15-unit spacing is why later distance limits are fractions of CitySize*15.
				newPiece.transform.position = new Vector3(x*15, 0, z*15);
				
				newPiece.transform.parent = TilesGameObject.transform;
				newPiece.GetComponent<CityTileScript>().TileNumber = PieceNumber;
				
				GeneratedTiles.Add(newPiece);
				PieceNumber++;
			}
		}

		//Select corners
		BorderCity();
		//Select borders
		ConnectBorders();
		//Add roads
		AddRoads();
		//Cut roads
		CutRoads();
		//Cleanup roads
		CleanRoads();
		//Add parking lots
		AddParkingLots();
		//Add houses
		AddHouses();
	}
	
	//Select corners
	void BorderCity()
	{
		// Each of the four grid corners gets a corner piece with its own rotation. For CitySize 3
		// these are indices 0, 2, 6 and 8, that is (0,0), (0,2), (2,0) and (2,2).
		ChangeTile(GeneratedTiles[0],"StreetCorner",90);
		ChangeTile(GeneratedTiles[0+(CitySize-1)],"StreetCorner",180);
		ChangeTile(GeneratedTiles[0+(CitySize*CitySize)-CitySize],"StreetCorner",0);
		ChangeTile(GeneratedTiles[0+(CitySize*CitySize)-1],"StreetCorner",270);
		
	}

	//Select borders
    void ConnectBorders()
	{
		// Every edge tile between the corners becomes Street30M, closing the ring that BorderCity
		// started. Tiles with x at 0 or CitySize-1 run along z and get rotation 90. Tiles with z
		// at 0 or CitySize-1 run along x and get rotation 0. The strict bounds skip the corners.
		for (int x = 0; x < CitySize; x++)
		{
			for (int z = 0; z < CitySize; z++)
			{

				
				//Left border check
				if (x == 0 && z > 0 && z < CitySize - 1)
				{
					// x is 0 here, so the index x*CitySize + z reduces to z.
					ChangeTile(GeneratedTiles[0+z],"Street30M",90);
				}
				
				//Top contact
				if (x > 0 && x < CitySize-1 && z == CitySize-1)
				{
					ChangeTile(GeneratedTiles[(x*CitySize) + z],"Street30M",0);
				}
                
				//Bottom border check
				if (x > 0 && x < CitySize - 1 && z == 0)
				{
					ChangeTile(GeneratedTiles[(x * CitySize) + z], "Street30M", 0);
				}
				
				//Right border check
				if (x == CitySize - 1 && z > 0 && z < CitySize - 1)
				{
					ChangeTile(GeneratedTiles[(x*CitySize) + z],"Street30M",90);
				}
				
				
			}
		}
	}

		
	//Add roads
	void AddRoads()
	{

		// roadScale counts eligible tiles since the last road start or since a junction or corner
		// was seen. It is not reset between the two loops below, so the count left by the first
		// loop carries into the second.
		int roadScale = 0;

		// add first horizontal road part roadScale to determine when it will be placed
		for (int i = 0; i < CitySize*CitySize; i++)
		{
			// Only TileNumbers 1 to CitySize-1 pass. These are the x = 0 edge tiles after the
			// origin corner, so this loop walks along that edge in z order.
			if (GeneratedTiles[i].GetComponent<CityTileScript>().TileNumber > 0 && GeneratedTiles[i].GetComponent<CityTileScript>().TileNumber < CitySize)
			{
			    // A tile is passed over, and the count restarts, when it or a z neighbor is a T or
			    // a corner. This keeps new roads from starting right beside a junction or a border
			    // corner. At the last candidate, i+1 is index CitySize, which is still inside the
			    // list.
			    if (GeneratedTiles[i].GetComponent<CityTileScript>().CityTile == 3 || GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 3 || GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 3 || GeneratedTiles[i].GetComponent<CityTileScript>().CityTile == 1 || GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 1 || GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 1)
			    {
			        roadScale = 0;
			    }
			    else
			    {
			        roadScale++;
			        
			        // Random.Range(2, 5) with ints returns 2, 3 or 4, and the threshold is drawn
			        // again on every tile. Example with CitySize 10: z=1 touches the corner at
			        // index 0 and resets; z=2 raises the count to 1; z=3 raises it to 2 and starts
			        // a road if the draw is 2.
			        if (roadScale >= Mathf.Floor(UnityEngine.Random.Range(2, 5)))
			        {
			            roadScale = 0;
			            
			            // The junction on the x = 0 edge where the new road leaves the border.
			            ChangeTile(GeneratedTiles[i],"StreetT",90);

			            // Extends the new road across the grid in +x steps of CitySize. TileNumber
			            // equals i, so a start at index 4 with CitySize 10 touches 14, 24 and so
			            // on up to 94.
			            for (int i2 = 1; i2 <= CitySize-1; i2++)
			            {
			                // The last step lands on the opposite x edge, which becomes a T
			                // joining the border instead of a straight piece.
			                if (i2 == CitySize-1)
			                {
			                    ChangeTile(GeneratedTiles[GeneratedTiles[i].GetComponent<CityTileScript>().TileNumber + (CitySize*i2)],"StreetT",270);
			                }
			                else
			                {
			                    ChangeTile(GeneratedTiles[GeneratedTiles[i].GetComponent<CityTileScript>().TileNumber + (CitySize*i2)],"Street30M", 0);	
			                }
			            }
			        }
			    }		
			}
		}
		
		//add second vertical road part, roadScale to determine when it will be placed
		for (int i = 0; i < CitySize-3; i++)
		{
			
			// The outer i picks row x = i, and together with the TileNumber test the inner scan
			// matches exactly one tile, (i, 0), on the z = 0 edge. Row 0 fails TileNumber >=
			// CitySize, so rows 1 to CitySize-4 are used: rows 1 to 6 for CitySize 10.
			for (int i3 = 0; i3 < CitySize*CitySize; i3++)
			{
				if (GeneratedTiles[i3].GetComponent<CityTileScript>().TileNumber >= CitySize && GeneratedTiles[i3].GetComponent<CityTileScript>().TileNumber == CitySize*i)
				{
					
				    
				    // Same spacing rule as the first loop, but the neighbors checked are the tiles
				    // one row before and one row after in x.
				    if (GeneratedTiles[i3].GetComponent<CityTileScript>().CityTile == 3 || GeneratedTiles[i3 - CitySize].GetComponent<CityTileScript>().CityTile == 3 || GeneratedTiles[i3 + CitySize].GetComponent<CityTileScript>().CityTile == 3 || GeneratedTiles[i3].GetComponent<CityTileScript>().CityTile == 1 || GeneratedTiles[i3 - CitySize].GetComponent<CityTileScript>().CityTile == 1 || GeneratedTiles[i3 + CitySize].GetComponent<CityTileScript>().CityTile == 1)
				    {
				        roadScale = 0;
				    }
				    else
				    {
				        roadScale++;

				        if (roadScale >= Mathf.Floor(UnityEngine.Random.Range(2, 5)))
				        {
				            roadScale = 0;
				            
				            ChangeTile(GeneratedTiles[i3], "StreetT",0);
				            
				            // TileNumber + i2 moves one tile in +z per step, so the road runs
				            // along z from the z = 0 edge to the z = CitySize-1 edge, where it
				            // ends in a T.
				            for (int i2 = 1; i2 <= CitySize-1; i2++)
				            {
				                if (i2 == CitySize-1)
				                {
				                    ChangeTile(GeneratedTiles[GeneratedTiles[i3].GetComponent<CityTileScript>().TileNumber + i2], "StreetT",180);
				                }
				                else
				                {
				                    // Interior straights at this point come from the x-direction
				                    // roads of the first loop. Where the new road meets one, a
				                    // StreetX crossing is placed; every other tile becomes a
				                    // z-direction straight with rotation 90.
				                    if (GeneratedTiles[GeneratedTiles[i3].GetComponent<CityTileScript>().TileNumber + i2].GetComponent<CityTileScript>().CityTile == 2)
				                    {
				                        ChangeTile(GeneratedTiles[GeneratedTiles[i3].GetComponent<CityTileScript>().TileNumber + i2], "StreetX",0);
					                }
				                    else
				                    {
				                        ChangeTile(GeneratedTiles[GeneratedTiles[i3].GetComponent<CityTileScript>().TileNumber + i2],"Street30M",90);      
					                }

				                }
					               
				            }
				        }
				    }
				}
			}
		}
	}

	
	//Cleanup road circles
	void CleanRoads()
	{
		//Remove corners
		for (int d = 0; d < CitySize; d++)
		{
			// The whole-grid pass is repeated CitySize times, and d also picks which row the first
			// two edge tests look at. Repeating lets a fix on one tile enable a fix on its
			// neighbor in a later pass.
			for (int i = 0; i < CitySize*CitySize; i++)
			{
				// Only T junctions are examined; CutRoads and DeleteTiles can leave Ts whose arms
				// have since been emptied.
				if (GeneratedTiles[i].GetComponent<CityTileScript>().CityTile == 3)
				{
					// Matches a T on the z = CitySize-1 edge, since index CitySize*d-1 is the last
					// tile of row d-1. If its inward neighbor at z-1 is empty and both x neighbors
					// are straights, it becomes a plain straight. Example with CitySize 10 and
					// d=3: index 29, testing 28 for empty and 19 and 39 for straights.
					if (GeneratedTiles[i].GetComponent<CityTileScript>().TileNumber == CitySize*d-1 && GeneratedTiles[i-1].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i-CitySize].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i+CitySize].GetComponent<CityTileScript>().CityTile == 2)
					{
						ChangeTile(GeneratedTiles[i],"Street30M", 0);
					}
					// Same case on the z = 0 edge, where index CitySize*d is the first tile of row
					// d and the inward neighbor is z+1.
					if (GeneratedTiles[i].GetComponent<CityTileScript>().TileNumber == CitySize*d && GeneratedTiles[i+1].GetComponent<CityTileScript>().CityTile == 0  && GeneratedTiles[i-CitySize].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i+CitySize].GetComponent<CityTileScript>().CityTile == 2)
					{
						ChangeTile(GeneratedTiles[i],"Street30M", 0);
					}				
					
					
					//corners
					
					if (i - CitySize < 0)
					{
						// i - CitySize < 0 means row x = 0. There a T whose +x neighbor is empty
						// has no inward arm left and becomes a straight along z.
						if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 0)
						{
							ChangeTile(GeneratedTiles[i], "Street30M", 90);
						}
					}
					else if (i + CitySize > CitySize*CitySize)
					{
						// Last-row case, for indices above CitySize*CitySize - CitySize, looking
						// back at the -x neighbor instead.
						if (GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 0)
						{
							ChangeTile(GeneratedTiles[i], "Street30M", 90);
						}
					}
					else
					{
					    
					    
						// An interior T with empty x neighbors and straights on both z sides
						// becomes a straight along z, rotation 90.
						if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 2)
						{
							ChangeTile(GeneratedTiles[i], "Street30M", 90);
						}
						// The mirror case: straights on both x sides and empty z neighbors give a
						// straight along x, rotation 0.
						if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 0 &&
						    GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 0)
						{
							ChangeTile(GeneratedTiles[i], "Street30M", 0);
						}
					}
					
					// Runs only where i-CitySize is above 0 and i+CitySize is inside the list.
					// Only codes 0 and 2 are matched, so a neighbor that is a corner, T or
					// crossing makes every pattern below fail and the T stays. A T with two
					// straights at right angles becomes a corner; one straight makes it a dead
					// end; none clears it.
					if (i+CitySize < CitySize*CitySize && i - CitySize > 0)
					{

						// Straights at -x and -z give a corner with rotation 270.
						if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 2)
						{
							ChangeTile(GeneratedTiles[i], "StreetCorner", 270);
						}
						// Straights at -x and +z give rotation 0.
						if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 0)
						{
							ChangeTile(GeneratedTiles[i], "StreetCorner", 0);
						}
						// Straights at +x and +z give rotation 90.
						if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 0)
						{
							ChangeTile(GeneratedTiles[i], "StreetCorner", 90);
						}
						// Straights at +x and -z give rotation 180.
						if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 2)
						{
							ChangeTile(GeneratedTiles[i], "StreetCorner", 180);
						}
						// Only the +z neighbor is a straight. DeleteTiles direction 3 empties
						// tiles in +z until it reaches a crossing road, where it leaves a T. Tile
						// i itself is not changed by this call.
						if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 0)
						{
							DeleteTiles(i, 3);
						}
                        // Only -z is a straight: DeleteTiles walks direction 4.
                        if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 2)
						{
							DeleteTiles(i, 4);
						}	
						// Only -x is a straight: DeleteTiles walks direction 1.
						if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 0)
						{
							DeleteTiles(i, 1);
						}
						
						
						// Only +x is a straight: DeleteTiles walks direction 2.
						if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 2 && GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 0)
						{
							DeleteTiles(i, 2);
						}
						
						// A T with no neighboring roads at all is emptied.
						if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 0)
						{
							ChangeTile(GeneratedTiles[i], "None", 0);
						}
					}
				}
			}
		}
	}

	
	//Add parking lots to each city quarter
	void AddParkingLots()
	{
		// Float division keeps the fraction before rounding up, and the result is then doubled.
		// CitySize 10 gives ceil(1.67) = 2, doubled to 4 lots. CitySize 30 gives 5, doubled to 10.
		float parkingLotAmount = Mathf.CeilToInt(CitySize/6f);
		parkingLotAmount = parkingLotAmount *2;
		


		// lotsPerArea is ceil(amount/5): 4 lots give 1 per area, 10 lots give 2. The quadrants
		// take lotsPerArea each in turn and the center takes the rest, so CitySize 30 puts 8 lots
		// in quadrants and 2 in the center.
		float placement = parkingLotAmount/5;

		float lotsPerArea = Mathf.Ceil(placement);
		
		// Anchor of the current area; a candidate must lie within CitySize*15/3 of it. That limit
		// uses integer math: 50 for CitySize 10, so near the origin only tiles with x*x + z*z
		// below about 11.1 qualify.
		Vector3 pieceOffsetCornerOrCenter = new Vector3(0, 0, 0);
		int addedParkingLots = 0;

		List<int> tileOptions = new List<int>();
		List<Vector3> placedParkingLots = new List<Vector3>();
		placedParkingLots.Add(new Vector3(-150000, 0, 0));

		// With nothing placed yet, the candidates are the first quadrant's tile indices.
		tileOptions = PlacingAreaTiles(addedParkingLots, lotsPerArea);

		// Random.Range(0, 0) returns 0, and an empty list simply stops the while loop below from
		// running.
		int generatedRandomPieceFromList = UnityEngine.Random.Range(0, tileOptions.Count);

		//Main loop till all parking lots are placed
		for (var i = 0; i < parkingLotAmount; i++)
		{
			// Draws candidates without replacement until one is placed (break) or the list runs
			// out. Once the list is empty, the remaining iterations of the for loop place nothing.
			while (tileOptions.Count > 0)
			{
				#region

				bool okForPlacingParkingLots = true;
				

				
				for (int i3 = 0; i3 < placedParkingLots.Count; i3++)
				{
					if (Vector3.Distance(GeneratedTiles[tileOptions[generatedRandomPieceFromList]].transform.position, placedParkingLots[i3]) < 90)
					{
					}
				}

				#endregion

				// Needs the candidate t near the anchor and a 2x2 block of empty tiles: t, t+1
				// (next z), t+CitySize (next x) and t+1+CitySize.
				if (okForPlacingParkingLots && Vector3.Distance(GeneratedTiles[tileOptions[generatedRandomPieceFromList]].transform.position, pieceOffsetCornerOrCenter) < CitySize*15/3 && GeneratedTiles[tileOptions[generatedRandomPieceFromList]].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[tileOptions[generatedRandomPieceFromList] + CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize].GetComponent<CityTileScript>().CityTile == 0)
				{
				    

				    //check bottom
				    bool placed = false;
				    // Looks for a straight road touching the block, checking in this order:
				    // t+2*CitySize (the row past the block in x), t-1 (before it in z),
				    // t+1-CitySize (before it in x, second column) and t+2+CitySize (past it in z,
				    // second row). The first match sets the lot's rotation.
				    if (GeneratedTiles[tileOptions[generatedRandomPieceFromList] + (CitySize*2)].GetComponent<CityTileScript>().CityTile == 2)
				    {
				        // The two-tile ChangeTile puts one lot prefab at the midpoint of t and
				        // t+1+CitySize, the center of the block, and gives t code 5.
				        ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList]], GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize],"ParkingLot_1",0);
				        // The touching road tile becomes a T, and RemoveWaypoints strips the
				        // children of its new prefab.
				        ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + (CitySize*2)], "StreetT", 270, true);

				        placed = true;
				    }
				    else if (GeneratedTiles[tileOptions[generatedRandomPieceFromList] - (1)].GetComponent<CityTileScript>().CityTile == 2)
				    {
				        ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList]], GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize],"ParkingLot_1",90);
				        ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] - (1)], "StreetT", 0, true);

				        placed = true;
				    }
				    else if (GeneratedTiles[tileOptions[generatedRandomPieceFromList] + ((1  - CitySize))].GetComponent<CityTileScript>().CityTile == 2)
				    {
				        ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList]], GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize],"ParkingLot_1",180);
				        ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + ((1  - CitySize))], "StreetT", 90, true);

				        placed = true;
				    }
				    else if (GeneratedTiles[tileOptions[generatedRandomPieceFromList] + ((2  + CitySize))].GetComponent<CityTileScript>().CityTile == 2)
				    {
				        ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList]], GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize],"ParkingLot_1",270);
				        ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + ((2  + CitySize))], "StreetT", 180, true);

				        placed = true;
				    }

				    if (placed)
				    {
				        // The other three block tiles become EmptyHouse: code 10 with no prefab.
				        // AddHouses fills only code 0, so it leaves them alone.
				        ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1], "EmptyHouse", 0);
				        ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + CitySize], "EmptyHouse", 0);
				        ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize], "EmptyHouse", 0);


				        addedParkingLots++;

				        //Move parking lot placing areas
				        if (addedParkingLots == lotsPerArea)
				        {
				            // Each time the count reaches a multiple of lotsPerArea, the anchor
				            // and the candidate list move on together: next the low-x/high-z
				            // corner, then high-x/low-z, then high-x/high-z, then the center.
				            // These anchors match the quadrants PlacingAreaTiles returns for the
				            // same count.
				            pieceOffsetCornerOrCenter = new Vector3(0, 0, CitySize*15);

				            tileOptions = PlacingAreaTiles(addedParkingLots, lotsPerArea);
				        }
				        if (addedParkingLots == lotsPerArea * 2)
				        {
				            pieceOffsetCornerOrCenter = new Vector3(CitySize*15, 0, 0);

				            tileOptions = PlacingAreaTiles(addedParkingLots, lotsPerArea);
				        }
				        if (addedParkingLots == lotsPerArea * 3)
				        {
				            pieceOffsetCornerOrCenter = new Vector3(CitySize*15, 0, CitySize * 15);

				            tileOptions = PlacingAreaTiles(addedParkingLots, lotsPerArea);
				        }
				        if (addedParkingLots == lotsPerArea * 4)
				        {
				            // Center anchor; for CitySize 10 it is (75, 0, 75).
				            pieceOffsetCornerOrCenter = new Vector3((CitySize*15) / 2, 0, (CitySize*15) / 2);

				            tileOptions = PlacingAreaTiles(addedParkingLots, lotsPerArea);
				        }


				        // A fresh random index into whichever list is now current, whether or not
				        // it was just replaced.
				        generatedRandomPieceFromList = UnityEngine.Random.Range(0, tileOptions.Count);

				        placedParkingLots.Add(GeneratedTiles[tileOptions[generatedRandomPieceFromList]].transform.position);

				        // Leaves the while loop so the for loop moves on to the next lot.
				        break;
					}
				    else
				    {
				        // The block is free but no straight touches it, so the candidate is
				        // dropped and another drawn.
				        tileOptions.RemoveAt(generatedRandomPieceFromList);
				        generatedRandomPieceFromList = UnityEngine.Random.Range(0, tileOptions.Count);
					}
				    

						
				}
				else
				{
				    // The candidate is too far from the anchor or its 2x2 block is not empty.
				    tileOptions.RemoveAt(generatedRandomPieceFromList);
				    generatedRandomPieceFromList = UnityEngine.Random.Range(0, tileOptions.Count);
				}
			}
		}
	}

	/// <summary>
	/// Returns the tile indices of the area the next lot belongs to, chosen by how many are already
	/// placed. Counts below LotsPerArea give quadrant 1, then quadrants 2, 3 and 4 in bands of
	/// LotsPerArea, and every count from 4*LotsPerArea on gives the center. Quadrants use &lt;= and
	/// &gt;= CitySize/2, so they share the middle row and column; for CitySize 10, quadrant 1 is x
	/// and z in 0..5, 36 tiles. The center spans CitySize/3 to CitySize/3*2 in integer math, 3..6
	/// for CitySize 10.
	/// </summary>
	List<int> PlacingAreaTiles(int Placed, float LotsPerArea)
	{
		List<int> tiles = new List<int>();

		for (int x = 0; x < CitySize; x++)
		{
		    
			for (int z = 0; z < CitySize; z++)
			{
			
				//q1
				if (Placed < LotsPerArea && x <= CitySize / 2 && z <= CitySize/ 2)
				{
				    // Converts (x, z) to a list index using the same layout GenerateCity built.
				    tiles.Add((x * CitySize) + z);
				}
				
				//q2
				if (Placed >= LotsPerArea && Placed < LotsPerArea*2 && x <= CitySize / 2 && z >= CitySize / 2)
				{
                    tiles.Add((x * CitySize) + z);
				}

				//q3
				if (Placed >= LotsPerArea*2 && Placed < LotsPerArea*3 && x >= CitySize / 2 && z <= CitySize / 2)
				{
				    tiles.Add((x * CitySize) + z);
				}

				//q4
				if (Placed>= LotsPerArea*3 && Placed < LotsPerArea*4 && x >= CitySize / 2 && z >= CitySize / 2)
				{
                    tiles.Add((x * CitySize) + z);
				}
                
				//center
				if (Placed>= LotsPerArea*4 &&  x >= CitySize / 3 && x <= CitySize / 3*2 && z >= CitySize / 3 && z <= CitySize / 3*2)
				{
				    tiles.Add((x * CitySize) + z);
				}
			}
		}

		return tiles;
	}

    //Add parking lots to each city quarter
	void AddParkingLots2()
	{

		
		// Here CitySize/6 is integer division, so the fraction is dropped before CeilToInt.
		// CitySize 10 gives 1, doubled to 2 lots, and any CitySize below 6 gives 0 lots.
		float parkingLotAmount = Mathf.CeilToInt(CitySize/6);
		parkingLotAmount = parkingLotAmount *2;



		float placement = parkingLotAmount/5;

		// For 2 lots, 2/5 rounds up to 1 lot per area.
		float lotsPerArea = Mathf.Ceil(placement);
		
		Vector3 pieceOffsetCornerOrCenter = new Vector3(0, 0, 0);
		int addedParkingLots = 0;
		
		List<int> tileOptions = new List<int>();
		List<Vector3> placedParkingLots = new List<Vector3>();
		// This first entry lies far outside the grid, so it never trips the spacing test below.
		placedParkingLots.Add(new Vector3(-150000, 0, 0));
		
		//add all pieces
		
		int i;
		// The candidates are the first third of the indices, the lowest-x rows: 0 to 32 for
		// CitySize 10.
		for (i = 0; i < CitySize*CitySize/3; i++) 
			tileOptions.Add(i);   // 0 1 2 3 4 5 .....
		
		int generatedRandomPieceFromList = UnityEngine.Random.Range(0, tileOptions.Count);

		//Main loop till all parking lots are placed
		for (var i1 = 0; i1 < parkingLotAmount; i1++)
		{
			for (int i2 = 0; i2 < tileOptions.Count; i2++)
			{
				#region

				bool okForPlacingParkingLots = true;
				

				
				for (int i3 = 0; i3 < placedParkingLots.Count; i3++)
				{
					// A candidate closer than CitySize*15/7 to any recorded position is rejected.
					// For CitySize 10 that is about 21.4 units, so a direct neighbor 15 away is
					// refused but a tile 30 away is not.
					if (Vector3.Distance(GeneratedTiles[tileOptions[generatedRandomPieceFromList]].transform.position, placedParkingLots[i3]) < (CitySize*15) / 7f)
					{
						Debug.Log("EmptyHouse");
						okForPlacingParkingLots = false;
					}
				}

				#endregion

				// The candidate must be empty and within a quarter of the city width of the
				// anchor: 37.5 units for CitySize 10.
				if (okForPlacingParkingLots && GeneratedTiles[tileOptions[generatedRandomPieceFromList]].GetComponent<CityTileScript>().CityTile == 0 && Vector3.Distance(GeneratedTiles[tileOptions[generatedRandomPieceFromList]].transform.position, pieceOffsetCornerOrCenter) < (CitySize*15) / 4f)
				{

				    if (GeneratedTiles[tileOptions[generatedRandomPieceFromList]].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[tileOptions[generatedRandomPieceFromList] + CitySize].GetComponent<CityTileScript>().CityTile == 0 && GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize].GetComponent<CityTileScript>().CityTile == 0)
				    {



				        //check bottom
				        if (GeneratedTiles[tileOptions[generatedRandomPieceFromList] + (CitySize*2)].GetComponent<CityTileScript>().CityTile == 2)
				        {
				            // Road found two rows past the block in x. In one branch, the lot, the
				            // three EmptyHouse tiles and the T are set together.
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList]], GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize],"ParkingLot_1", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1], "EmptyHouse", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + CitySize], "EmptyHouse", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize], "EmptyHouse", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + (CitySize*2)], "StreetT", 270, true);


						    addedParkingLots++;
						

						    //Move parking lot placing areas
						    if (addedParkingLots == lotsPerArea)
						    {
							    // Area switches rebuild the list from index ranges rather than
							    // quadrant masks. After lotsPerArea lots it is the first third
							    // again. After 2 and 3 times lotsPerArea it is the last third,
							    // from CitySize*CitySize/3*2 (66 to 99 for CitySize 10). After 4
							    // times it runs from CitySize*CitySize/4*2 to /4*3 (50 to 74).
							    pieceOffsetCornerOrCenter = new Vector3(0, 0, CitySize*15);
							    tileOptions.Clear();
							    for (i = 0; i < CitySize*CitySize/3; i++) 
								    tileOptions.Add(i);
						    }
						    if (addedParkingLots == lotsPerArea * 2)
						    {
							    pieceOffsetCornerOrCenter = new Vector3(CitySize*15, 0, 0);
							    tileOptions.Clear();
							    for (i = CitySize*CitySize/3*2; i < CitySize*CitySize; i++) 
								    tileOptions.Add(i);
						    }
						    if (addedParkingLots == lotsPerArea * 3)
						    {
							    pieceOffsetCornerOrCenter = new Vector3(CitySize*15, 0, CitySize*15);
							    tileOptions.Clear();
							    for (i = CitySize*CitySize/3*2; i < CitySize*CitySize; i++) 
								    tileOptions.Add(i);
						    }
                            if (addedParkingLots == lotsPerArea * 4)
						    {
							    pieceOffsetCornerOrCenter = new Vector3((CitySize*15)/2, 0, (CitySize*15)/2);
							    tileOptions.Clear();
							    for (i = CitySize*CitySize/4*2; i < CitySize*CitySize/4*3; i++) 
								    tileOptions.Add(i);
						    }


						    generatedRandomPieceFromList = UnityEngine.Random.Range(0, tileOptions.Count);

						    placedParkingLots.Add(GeneratedTiles[tileOptions[generatedRandomPieceFromList]].transform.position);

						    break;
				        }

                        //check left
				        if (GeneratedTiles[tileOptions[generatedRandomPieceFromList] -1].GetComponent<CityTileScript>().CityTile == 2)
				        {
				            // Road at t-1: lot rotation 90, road T rotation 0.
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList]], GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize],"ParkingLot_1",90);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1], "EmptyHouse", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + CitySize], "EmptyHouse", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize], "EmptyHouse", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] - 1], "StreetT", 0, true);


						    addedParkingLots++;
						

						    //Move parking lot placing areas
						    if (addedParkingLots == lotsPerArea)
						    {
							    pieceOffsetCornerOrCenter = new Vector3(0, 0, CitySize*15);
							    tileOptions.Clear();
							    for (i = 0; i < CitySize*CitySize/3; i++) 
								    tileOptions.Add(i);
						    }
						    if (addedParkingLots == lotsPerArea * 2)
						    {
							    pieceOffsetCornerOrCenter = new Vector3(CitySize*15, 0, 0);
							    tileOptions.Clear();
							    for (i = CitySize*CitySize/3*2; i < CitySize*CitySize; i++) 
								    tileOptions.Add(i);
						    }
						    if (addedParkingLots == lotsPerArea * 3)
						    {
							    pieceOffsetCornerOrCenter = new Vector3(CitySize*15, 0, CitySize*15);
							    tileOptions.Clear();
							    for (i = CitySize*CitySize/3*2; i < CitySize*CitySize; i++) 
								    tileOptions.Add(i);
						    }
						    if (addedParkingLots == lotsPerArea * 4)
						    {
							    pieceOffsetCornerOrCenter = new Vector3((CitySize*15)/2, 0, (CitySize*15)/2);
							    tileOptions.Clear();
							    for (i = CitySize*CitySize/4*2; i < CitySize*CitySize/4*3; i++) 
								    tileOptions.Add(i);
						    }

						    generatedRandomPieceFromList = UnityEngine.Random.Range(0, tileOptions.Count);

						    placedParkingLots.Add(GeneratedTiles[tileOptions[generatedRandomPieceFromList]].transform.position);

						    break;
				        }

                        //check right
				        if (GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 - CitySize].GetComponent<CityTileScript>().CityTile == 2)
				        {
				            // Road at t+1-CitySize: lot rotation 180, road T rotation 90.
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList]], GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize],"ParkingLot_1",180);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1], "EmptyHouse", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + CitySize], "EmptyHouse", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize], "EmptyHouse", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 - CitySize], "StreetT", 90, true);

						    addedParkingLots++;
						

						    //Move parking lot placing areas
						    if (addedParkingLots == lotsPerArea)
						    {
							    pieceOffsetCornerOrCenter = new Vector3(0, 0, CitySize*15);
							    tileOptions.Clear();
							    for (i = 0; i < CitySize*CitySize/3; i++)
								    tileOptions.Add(i);
						    }
						    if (addedParkingLots == lotsPerArea * 2)
						    {
							    pieceOffsetCornerOrCenter = new Vector3(CitySize*15, 0, 0);
							    tileOptions.Clear();
							    for (i = CitySize*CitySize/3*2; i < CitySize*CitySize; i++) 
								    tileOptions.Add(i);
						    }
						    if (addedParkingLots == lotsPerArea * 3)
						    {
							    pieceOffsetCornerOrCenter = new Vector3(CitySize*15, 0, CitySize*15);
							    tileOptions.Clear();
							    for (i = CitySize*CitySize/3*2; i < CitySize*CitySize; i++) 
								    tileOptions.Add(i);
						    }
						    if (addedParkingLots == lotsPerArea * 4)
						    {
							    pieceOffsetCornerOrCenter = new Vector3((CitySize*15)/2, 0, (CitySize*15)/2);
							    tileOptions.Clear();
							    for (i = CitySize*CitySize/4*2; i < CitySize*CitySize/4*3; i++) 
								    tileOptions.Add(i);
						    }

						    generatedRandomPieceFromList = UnityEngine.Random.Range(0, tileOptions.Count);

						    placedParkingLots.Add(GeneratedTiles[tileOptions[generatedRandomPieceFromList]].transform.position);

						    break;
				        }

                        //check top
				        if (GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 2 + CitySize].GetComponent<CityTileScript>().CityTile == 2)
				        {
				            // Road at t+2+CitySize: lot rotation 270, road T rotation 180.
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList]], GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize],"ParkingLot_1",270);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1], "EmptyHouse", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + CitySize], "EmptyHouse", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 1 + CitySize], "EmptyHouse", 0);
				            ChangeTile(GeneratedTiles[tileOptions[generatedRandomPieceFromList] + 2 + CitySize], "StreetT", 180, true);


						    addedParkingLots++;
						

						    //Move parking lot placing areas
						    if (addedParkingLots == lotsPerArea)
						    {
							    pieceOffsetCornerOrCenter = new Vector3(0, 0, CitySize*15);
							    tileOptions.Clear();
							    for (i = 0; i < CitySize*CitySize/3; i++) 
								    tileOptions.Add(i);
						    }
						    if (addedParkingLots == lotsPerArea * 2)
						    {
							    pieceOffsetCornerOrCenter = new Vector3(CitySize*15, 0, 0);
							    tileOptions.Clear();
							    for (i = CitySize*CitySize/3*2; i < CitySize*CitySize; i++) 
								    tileOptions.Add(i);
						    }
						    if (addedParkingLots == lotsPerArea * 3)
						    {
							    pieceOffsetCornerOrCenter = new Vector3(CitySize*15, 0, CitySize*15);
							    tileOptions.Clear();
							    for (i = CitySize*CitySize/3*2; i < CitySize*CitySize; i++) 
								    tileOptions.Add(i);
						    }
						    if (addedParkingLots == lotsPerArea * 4)
						    {
							    pieceOffsetCornerOrCenter = new Vector3((CitySize*15)/2, 0, (CitySize*15)/2);
							    tileOptions.Clear();
							    for (i = CitySize*CitySize/4*2; i < CitySize*CitySize/4*3; i++) 
								    tileOptions.Add(i);
						    }

						    generatedRandomPieceFromList = UnityEngine.Random.Range(0, tileOptions.Count);

						    placedParkingLots.Add(GeneratedTiles[tileOptions[generatedRandomPieceFromList]].transform.position);

						    break;
				        }
				        else
				        {
				            // No straight road touches the block.
				            tileOptions.RemoveAt(generatedRandomPieceFromList);
				            generatedRandomPieceFromList = UnityEngine.Random.Range(0, tileOptions.Count);

						}
					}
				    else
				    {
				        // The 2x2 block is not empty.
				        tileOptions.RemoveAt(generatedRandomPieceFromList);
				        generatedRandomPieceFromList = UnityEngine.Random.Range(0, tileOptions.Count);

						}
				}
				else
				{
				    // The candidate failed the spacing, emptiness or anchor-distance test.
				    tileOptions.RemoveAt(generatedRandomPieceFromList);
				    generatedRandomPieceFromList = UnityEngine.Random.Range(0, tileOptions.Count);
				}
			}
		}
	}

	//Add houses
	void AddHouses()
	{
		// Each tile is visited once. Empty tiles between the first and last rows become houses
		// only when a straight (code 2) is beside them, since every branch tests for code 2. A
		// tile next to only corners, Ts or crossings stays empty.
		for (int i = 0; i < CitySize*CitySize; i++)
		{
			if (i < CitySize*CitySize - CitySize && i > CitySize && GeneratedTiles[i].GetComponent<CityTileScript>().CityTile == 0)
			{
				// Inner ring around the city center, with a radius of a quarter of the width in
				// integer math. For CitySize 10 the center is (75,0,75) and the radius 37, so tile
				// (4,5) at 15 units qualifies and tile (2,2) at about 63.6 does not.
				if (Vector3.Distance(GeneratedTiles[i].transform.position, new Vector3((CitySize*15)/2,0,(CitySize*15)/2)) < (CitySize*15) / 4)
				{

					// Inner tiles draw from House_17 to House_30; the int upper bound is
					// exclusive.
					int houseNumber = UnityEngine.Random.Range(17, 31);

					// Houses 17 to 28 and houses 29 to 30 use different neighbor orders and
					// rotations for the same road side, and ChangeTile also offsets each group
					// differently.
					if (houseNumber <= 28)
					{
						if (GeneratedTiles[i].GetComponent<CityTileScript>().CityTile == 0)
						{
							// The first match wins: a road at +x gives 90, at -x 270, at +z 0, at
							// -z 180.
							if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 2)
							{
								ChangeTile(GeneratedTiles[i], "House_" + houseNumber, 90);
							}
							else if (GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 2)
							{
								ChangeTile(GeneratedTiles[i], "House_" + houseNumber, 270);
							}
							else if (GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 2)
							{
								ChangeTile(GeneratedTiles[i], "House_" + houseNumber, 0);
							}
							else if (GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 2)
							{
								ChangeTile(GeneratedTiles[i], "House_" + houseNumber, 180);
							}
						}
					}
					else if (houseNumber <= 30)
					{
						if (GeneratedTiles[i].GetComponent<CityTileScript>().CityTile == 0)
						{
							// For houses 29 and 30, a road at -z gives 90, at +z 270, at +x 0, at
							// -x 180.
							if (GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 2)
							{
								ChangeTile(GeneratedTiles[i], "House_" + houseNumber, 90);
							}
							else if (GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 2)
							{
								ChangeTile(GeneratedTiles[i], "House_" + houseNumber, 270);
							}
							else if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 2)
							{
								ChangeTile(GeneratedTiles[i], "House_" + houseNumber, 0);
							}
							else if (GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 2)
							{
								ChangeTile(GeneratedTiles[i], "House_" + houseNumber, 180);
							}
						}
					}

				}
				else
				{
					// Outer tiles use House_1 to House_16: a road at +x gives 0, at -x 180, at +z
					// 270, at -z 90.
					if (GeneratedTiles[i + CitySize].GetComponent<CityTileScript>().CityTile == 2)
					{
						ChangeTile(GeneratedTiles[i], "House_" + UnityEngine.Random.Range(1, 17), 0);
					}
					else if (GeneratedTiles[i - CitySize].GetComponent<CityTileScript>().CityTile == 2 )
					{
						ChangeTile(GeneratedTiles[i], "House_" + UnityEngine.Random.Range(1, 17), 180);
					}
					else if (GeneratedTiles[i + 1].GetComponent<CityTileScript>().CityTile == 2)
					{
						ChangeTile(GeneratedTiles[i], "House_" + UnityEngine.Random.Range(1, 17), 270);
					}
					else if (GeneratedTiles[i - 1].GetComponent<CityTileScript>().CityTile == 2)
					{
						ChangeTile(GeneratedTiles[i], "House_" + UnityEngine.Random.Range(1, 17), 90);
					}
				}
			}
		}
	}

	//Cut roads with a chance
	void CutRoads()
	{
		//Rand turn left, right or keep going
		for (int i = 0; i < CitySize*CitySize; i++)
		{
			// Only crossings made by AddRoads qualify, and each has 4 chances in 12 of being cut.
			if (GeneratedTiles[i].GetComponent<CityTileScript>().CityTile == 4)
			{
				int spawnChance = UnityEngine.Random.Range(0, 12);

				if (spawnChance == 0)
				{
					// The crossing becomes a corner, and the two arms passed to DeleteTiles are
					// emptied up to the next crossing road. Here +x (2) and -z (4) go, leaving -x
					// and +z.
					ChangeTile(GeneratedTiles[i],"StreetCorner", 0);
					DeleteTiles(i, 2);

					DeleteTiles(i, 4);
				}
				if (spawnChance == 1)
				{
					// Removes -x and -z, leaving +x and +z.
					ChangeTile(GeneratedTiles[i],"StreetCorner", 90);
					DeleteTiles(i, 1);

					DeleteTiles(i, 4);
				}
				if (spawnChance == 2)
				{
					// Removes -x and +z, leaving +x and -z.
					ChangeTile(GeneratedTiles[i], "StreetCorner", 180);
					DeleteTiles(i, 1);

					DeleteTiles(i, 3);
				}
				if (spawnChance == 3)
				{
					// Removes +x and +z, leaving -x and -z.
					ChangeTile(GeneratedTiles[i],"StreetCorner", 270);
					DeleteTiles(i, 2);

					DeleteTiles(i, 3);
				}
			}
		}
	}

	
	//Deleting roads
	void DeleteTiles(int TileNumber, int direction)
	{
		// Walks away from TileNumber in one direction (1: -x, 2: +x, 3: +z, 4: -z) and empties
		// each tile. It stops at the first tile that has a non-empty tile on either side across
		// the walk; that tile becomes a T instead. The start tile is not changed.
		int c = 0;
		if (direction == 1)
		{
			for (c = 1; c <= CitySize; c++)
			{
				// For a walk along x, the side neighbors are ±1 in z.
				if (GeneratedTiles[TileNumber - (CitySize*c)+1].GetComponent<CityTileScript>().CityTile != 0 || GeneratedTiles[TileNumber - (CitySize*c)-1].GetComponent<CityTileScript>().CityTile != 0)
				{

					// The stopping T gets rotation 270 here; the +x, +z and -z walks use 90, 0 and
					// 180.
					ChangeTile(GeneratedTiles[TileNumber - (CitySize*c)],"StreetT",270);
					break;
                }
				else
				{
			        ChangeTile(GeneratedTiles[TileNumber - (CitySize*c)],"None", 0);
				}
			}
		}
		if (direction == 2)
		{
			
			for (c = 1; c <= CitySize; c++)
			{
				
				if (GeneratedTiles[TileNumber + (CitySize*c)+1].GetComponent<CityTileScript>().CityTile != 0 || GeneratedTiles[TileNumber + (CitySize*c)-1].GetComponent<CityTileScript>().CityTile != 0)
				{
					ChangeTile(GeneratedTiles[TileNumber + (CitySize*c)],"StreetT",90);
					break;
				}
				else
				{
					ChangeTile(GeneratedTiles[TileNumber + (CitySize*c)],"None", 0);
				}

			}
		}
		if (direction == 3)
		{
			
			for (c = 1; c <= CitySize; c++)
			{
			
				// For a walk along z, the side neighbors are ±CitySize in x.
				if (GeneratedTiles[TileNumber + c+CitySize].GetComponent<CityTileScript>().CityTile != 0 || GeneratedTiles[TileNumber + c-CitySize].GetComponent<CityTileScript>().CityTile != 0)
				{
					ChangeTile(GeneratedTiles[TileNumber + c],"StreetT", 0);
					break;
				}
				else
				{
					ChangeTile(GeneratedTiles[TileNumber + c],"None", 0);
				}
			}
		}
		if (direction == 4)
		{
			
			for (c = 1; c <= CitySize; c++)
			{
			
				if (GeneratedTiles[TileNumber - c+CitySize].GetComponent<CityTileScript>().CityTile != 0 || GeneratedTiles[TileNumber - c-CitySize].GetComponent<CityTileScript>().CityTile != 0)
				{
					ChangeTile(GeneratedTiles[TileNumber - c],"StreetT",180);
					break;
				}
				else
				{
					ChangeTile(GeneratedTiles[TileNumber - c],"None", 0);
				}

			}
		}
	}

	
	//Change tile function
	void ChangeTile(GameObject Tile, string PrefabName, int Rotation, bool RemoveWaypoints = false)
	{
		// One-tile form: the prefab is centered on Tile.
		ChangeTile(Tile,null, PrefabName, Rotation, RemoveWaypoints);
	}

	//Change tile function two tiles
	void ChangeTile(GameObject Tile, GameObject Tile2, string PrefabName, int Rotation, bool RemoveWaypoints = false)
	{
		// Removes the tile's current children before the new prefab is added, so the latest change
		// replaces the earlier one.
		foreach (Transform child in Tile.transform)
		{
			DestroyImmediate(child.gameObject);
		}

		// Stays null for None and EmptyHouse; the house placement below checks it before use.
		GameObject genPiece = null;
		
		// None and EmptyHouse create no prefab and only change the code below.
		if (PrefabName != "None" && PrefabName != "EmptyHouse")
		{
			// Prefabs are loaded from Resources under CityGenerator/ followed by the name.
			genPiece = (GameObject)Instantiate(Resources.Load("CityGenerator/" + PrefabName, typeof(GameObject)));
			genPiece.transform.parent = Tile.transform;
			if (Tile2 == null)
			{
				genPiece.transform.position = Tile.transform.position;
			}
			if (Tile2 != null)
			{
				// Two-tile form uses the midpoint. Tiles at (30,0,45) and (45,0,60) give
				// (37.5,0,52.5), the center of a 2x2 block.
				genPiece.transform.position = (Tile.transform.position+Tile2.transform.position)/2;
			}
			
			
			// The house offsets below read this y angle back to decide which way to shift.
			genPiece.transform.localEulerAngles = new Vector3(-90, Rotation, 0);

			// Street and parking lot prefabs are set to one fixed height.
			if (PrefabName.Substring(0, 3) == "Str" || PrefabName.Substring(0, 3) == "Par")
			{
			    genPiece.transform.position = new Vector3(genPiece.transform.position.x, -6.861226f,genPiece.transform.position.z);
			}
		}

		if (PrefabName == "None")
		{
			Tile.GetComponent<CityTileScript>().CityTile = 0;
		}

		//type 1
		if (PrefabName == "StreetCorner")
		{
			Tile.GetComponent<CityTileScript>().CityTile = 1;
		}
		
		//type2
		if (PrefabName == "Street30M")
		{
			Tile.GetComponent<CityTileScript>().CityTile = 2;
		}

		//type3
		if (PrefabName == "StreetT")
		{
			Tile.GetComponent<CityTileScript>().CityTile = 3;
		}

		//type4
		if (PrefabName == "StreetX")
		{
			Tile.GetComponent<CityTileScript>().CityTile = 4;
		}
		
		//type5
		if (PrefabName == "ParkingLot_1")
		{
			Tile.GetComponent<CityTileScript>().CityTile = 5;
		}

		//white
		if (PrefabName == "EmptyHouse")
		{
			Tile.GetComponent<CityTileScript>().CityTile = 10;
		}

		//type 10
		if (PrefabName.Substring(0,3) == "Hou")
		{
			// Every House_ name maps to 10, the same code as EmptyHouse.
			Tile.GetComponent<CityTileScript>().CityTile = 10;
		}
		

		//Placing current house into correct location
		if (PrefabName.Length > 5)
		{
		    // Houses are shifted off the tile center by group, chosen from the number at the end
		    // of the name.
		    if (PrefabName.Substring(0, 6) == "House_" && genPiece != null)
		    {
		        int houseNumber = 0;
		        int result;


		        // The last two characters are tried first. House_17 gives 17, while House_7 gives
		        // "_7", which fails to parse, so the last character gives 7.
		        if (PrefabName.Length > 1 && int.TryParse(PrefabName.Substring(PrefabName.Length - 2), out result))
		        {
		            houseNumber = result;
		        }
		        else
		        {
		            houseNumber = int.Parse(PrefabName.Substring(PrefabName.Length - 1));
		        }


		        // Houses 1 to 16 are moved through localPosition, 4 units along an axis picked by
		        // the y angle. Groups 17 to 28 and 29 to 30 instead shift the world position by a
		        // fixed amount and set a fixed height.
		        if (houseNumber <= 16)
		        {
		            if (genPiece.transform.localEulerAngles.y == 90)
		            {
		                genPiece.transform.localPosition = Vector3.back*4;
		            }
		            if (genPiece.transform.localEulerAngles.y == 270)
		            {
		                genPiece.transform.localPosition = Vector3.forward*4;
		            }
		            if (genPiece.transform.localEulerAngles.y == 0)
		            {
		                genPiece.transform.localPosition = Vector3.right*4;
		            }
		            if (genPiece.transform.localEulerAngles.y == 180)
		            {
		                genPiece.transform.localPosition = Vector3.left*4;
		            }
		        }
		        else if (houseNumber <= 28)
		        {
		            if (genPiece.transform.localEulerAngles.y == 90)
		            {
		                genPiece.transform.position = new Vector3(genPiece.transform.position.x + 0.6968079f, -6.697842f, genPiece.transform.position.z);
		            }
		            if (genPiece.transform.localEulerAngles.y == 270)
		            {
		                genPiece.transform.position = new Vector3(genPiece.transform.position.x - 0.6968079f, -6.697842f, genPiece.transform.position.z);
		            }
		            if (genPiece.transform.localEulerAngles.y == 0)
		            {
		                genPiece.transform.position = new Vector3(genPiece.transform.position.x, -6.697842f, genPiece.transform.position.z + 0.6968079f);
		            }
		            if (genPiece.transform.localEulerAngles.y == 180)
		            {
		                genPiece.transform.position = new Vector3(genPiece.transform.position.x, -6.697842f, genPiece.transform.position.z - 0.6968079f);
		            }

		        }
		        else if (houseNumber <= 30)
		        {

		            if (genPiece.transform.localEulerAngles.y == 90)
		            {
		                genPiece.transform.position = new Vector3(genPiece.transform.position.x, -6.697842f, genPiece.transform.position.z - 3.8f);
		            }
		            if (genPiece.transform.localEulerAngles.y == 270)
		            {
		                genPiece.transform.position = new Vector3(genPiece.transform.position.x, -6.697842f, genPiece.transform.position.z + 3.8f);
		            }
		            if (genPiece.transform.localEulerAngles.y == 0)
		            {
		                genPiece.transform.position = new Vector3(genPiece.transform.position.x + 3.8f, -6.697842f, genPiece.transform.position.z);
		            }
		            if (genPiece.transform.localEulerAngles.y == 180)
		            {
		                genPiece.transform.position = new Vector3(genPiece.transform.position.x - 3.8f, -6.697842f, genPiece.transform.position.z);
		            }


		        }

		    }
		}

		// Every caller passing true uses StreetT, which always instantiates a prefab, so genPiece
		// is set here. ToArray takes a snapshot, so destroying the children does not disturb the
		// loop.
		if (RemoveWaypoints)
		{
			//remove nodes
			foreach (Transform child in genPiece.transform.Cast<Transform>().ToArray())
			{
				DestroyImmediate(child.gameObject);
			}
			
			//remove all prefabs
			foreach (Transform child in genPiece.transform.Cast<Transform>().ToArray())
			{
				DestroyImmediate(child.gameObject);
			}
			
		}

	}
	
	/// <summary>
	/// Unity calls this while drawing gizmos in the editor, and it is what turns the
	/// GenerateCityNow tick into a build.
	/// </summary>
	void OnDrawGizmos()
	{
		if (GenerateCityNow)
		{
			// Cleared before building, so the next gizmo draw does not start another build.
			GenerateCityNow = false;
			GenerateCity();
		}
	}
}
