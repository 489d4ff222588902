using UnityEngine;

/// <summary>
/// Marks one tile of a city layout; CityTile holds one of the type codes listed below.
/// </summary>
public class CityTileScript : MonoBehaviour
{
	public int TileNumber;
	//0 empty, 1 corner, 2 street, 3 T, 4 crossing, 5 parking lot, 10 house
	public int CityTile;
}
