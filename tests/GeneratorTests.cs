/*
 * Drives CityGenerator and LevelGenerator through their trigger flags and checks the generated
 * tiles, parking spots, stars and waypoint links. Each test resets the engine in the constructor
 * and seeds Random where the layout depends on it. Objects are built inside Engine.Build, and then
 * Engine.DrawGizmos is called, after which the generators are expected to have acted and cleared
 * their flags. Tile reads a tile's CityTile code by its number, and Group lays out numbered
 * waypoints under a parent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GeneratorTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this reset runs before every test.
	/// </summary>
	public GeneratorTests() { Engine.Reset(); }

	/// <summary>
	/// Reads the CityTile code of the child named CityTile_ plus the number; if no child has that
	/// name, Find returns null and the GetComponent call throws.
	/// </summary>
	static int Tile(Transform tiles, int number)
	{
		return tiles.Find("CityTile_" + number).GetComponent<CityTileScript>().CityTile;
	}

	/// <summary>
	/// Needs two DrawGizmos passes: after the first, GenerateCityNow must be cleared, and after the
	/// second, GeneratedTiles must hold size times size tiles, such as 9 for size 3. Returns the
	/// Tiles child of GeneratedCity.
	/// </summary>
	static Transform GenerateCity(int size)
	{
		CityGenerator generator = null;
		Engine.Build(() => { generator = Scenes.Add<CityGenerator>("CityGenerator"); generator.CitySize = size; generator.GenerateCityNow = true; });
		Engine.DrawGizmos();
		Assert.False(generator.GenerateCityNow);
		Engine.DrawGizmos();
		Assert.Equal(size * size, generator.GeneratedTiles.Count);
		return GameObject.Find("GeneratedCity/Tiles").transform;
	}

	[Fact]
	public void ASmallCityHasCornersBordersAndAHouseInTheMiddle()
	{
		// Size 3 gives a grid numbered row by row. Tiles 0, 2, 6 and 8 are corners with code 1 and
		// a StreetCorner clone, tiles 1, 3, 5 and 7 are borders with code 2, and the centre tile 4
		// has code 10.
		Transform tiles = GenerateCity(3);
		Assert.Equal(9, tiles.childCount);
		foreach (int corner in new[] { 0, 2, 6, 8 })
		{
			Assert.Equal(1, Tile(tiles, corner));
			Assert.Equal("StreetCorner(Clone)", tiles.Find("CityTile_" + corner).GetChild(0).name);
		}
		foreach (int border in new[] { 1, 3, 5, 7 }) Assert.Equal(2, Tile(tiles, border));
		Assert.Equal(10, Tile(tiles, 4));
		// The street piece of tile 1 sits at (0, -6.861226, 15), turned 90 degrees around y.
		Transform street = tiles.Find("CityTile_1").GetChild(0);
		Assert.Equal(new Vector3(0, -6.861226f, 15), street.position);
		Assert.Equal(90, street.localEulerAngles.y);
		// Exactly one untagged object named GeneratedCity must exist.
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "GeneratedCity");
	}

	[Fact]
	public void ALargerCityKeepsItsCornersAndRoadBorders()
	{
		// Seed 7 fixes the layout, and a StreetT prefab with four Node children is registered so
		// the nodes on each clone can be counted.
		Random.InitState(7);
		GameObject streetT = null;
		Engine.Build(() => { streetT = new GameObject("StreetT"); for (int i = 0; i < 4; i++) new GameObject("Node").transform.parent = streetT.transform; });
		Resources.Register("CityGenerator/StreetT", streetT);
		Transform tiles = GenerateCity(8);
		Assert.Empty(Debug.errors);
		// Each StreetT clone must keep either all four nodes or none, and at least one clone must
		// have none.
		int[] nodes = tiles.Cast<Transform>().SelectMany(t => t.Cast<Transform>()).Where(p => p.name == "StreetT(Clone)").Select(p => p.childCount).ToArray();
		Assert.All(nodes, n => Assert.Contains(n, new[] { 0, 4 }));
		Assert.Contains(0, nodes);
		Assert.Equal(64, tiles.childCount);
		// For size 8 the corners are 0, 7, 56 and 63. For i from 1 to 6, tiles i, 56+i, 8i and
		// 8i+7 lie in the first row, last row, first column and last column, and each must be
		// coded 2 or 3.
		foreach (int corner in new[] { 0, 7, 56, 63 }) Assert.Equal(1, Tile(tiles, corner));
		for (int i = 1; i < 7; i++)
			foreach (int border in new[] { i, 56 + i, 8 * i, 8 * i + 7 })
				Assert.Contains(Tile(tiles, border), new[] { 2, 3 });
		// Range(9, 46) covers tiles 9 to 54, and at least one of them must have code 10.
		Assert.Contains(Enumerable.Range(9, 46).Select(i => Tile(tiles, i)), t => t == 10);
	}

	[Fact]
	public void ACityOfTenGetsAParkingLotInEachQuarterWithRoom()
	{
		// Seed 8 and size 10 must give code 5 to exactly tiles 17, 21 and 71, in child order.
		Random.InitState(8);
		Transform tiles = GenerateCity(10);
		// A lot in each of the three quarters (near 0,0; 0,150; 150,0); the fourth has no room for one.
		Assert.Equal(new[] { "CityTile_17", "CityTile_21", "CityTile_71" }, tiles.Cast<Transform>().Where(t => t.GetComponent<CityTileScript>().CityTile == 5).Select(t => t.name));
	}

	[Fact]
	public void LevelsGetSpacedParkingSpotsStarsAndATruckParkingAwayFromTheTrailer()
	{
		Random.InitState(9);
		LevelGenerator generator = null;
		Engine.Build(() =>
		{
			// As many car and star spots as are used; one of each, and a truck spot, by the origin, where nothing is placed yet.
			for (int i = 0; i < 3; i++) Scenes.Obj("CarSpot", null, 60 * i, 0, 0).tag = "CarSpot";
			for (int i = 0; i < 4; i++) Scenes.Obj("CoinSpot", null, 50 * i, 0, 20).tag = "CoinSpot";
			foreach (int z in new[] { 60, -390 }) Scenes.Obj("TruckSpot", null, 0, 0, z).tag = "TruckSpot";
			// Generation starts from level 4, includes level objects and reserves a third parking
			// spot for the truck; CreateLevelsNOW triggers it on the next DrawGizmos and must be
			// cleared afterwards.
			generator = Scenes.Add<LevelGenerator>("LevelGenerator");
			generator.CreateLevelObjectsAswell = true;
			generator.thirdParkingForTruck = true;
			generator.StartCreatingFromLevel = 4;
			generator.CreateLevelsNOW = true;
		});
		Engine.DrawGizmos();
		Assert.False(generator.CreateLevelsNOW);
		Assert.Empty(Debug.errors);

		Transform[] spots = GameObject.Find("ParkingSpots").transform.Cast<Transform>().ToArray();
		// Four spots, parking_spot_4_0 to parking_spot_4_3, are expected. Index 2 is the truck's;
		// the other three each take a different CarSpot at z 0.
		Assert.Equal(new[] { "parking_spot_4_0", "parking_spot_4_1", "parking_spot_4_2", "parking_spot_4_3" }, spots.Select(t => t.name));
		Vector3[] onCarSpots = spots.Where((s, i) => i != 2).Select(s => s.position).ToArray();
		Assert.All(onCarSpots, p => Assert.Equal(0, p.z));
		Assert.Equal(3, onCarSpots.Distinct().Count());

		Transform objects = GameObject.Find("LevelObjects_4").transform;
		// All four CoinSpots receive a Coin, and no two coins share a position.
		Vector3[] stars = objects.Cast<Transform>().Where(t => t.name == "Coin").Select(t => t.position).ToArray();
		Assert.Equal(4, stars.Length);
		Assert.Equal(4, stars.Distinct().Count());
		// The trailer is placed on the TruckSpot at z 60, and the truck's spot must be at least
		// MinimumTruckParkDistance away from it.
		Vector3 trailer = objects.Find("TruckTrailerPrefab(Clone)").position;
		Assert.Equal(new Vector3(0, 0, 60), trailer);
		Assert.True(Vector3.Distance(trailer, spots[2].position) >= generator.MinimumTruckParkDistance);
	}

	[Fact]
	public void TheRepaintPointsEachWaypointAtTheNextOfItsGroupAndTheLastAtTheFirst()
	{
		// Waypoints_1 and Waypoints_12 hold three points each, numbered from 1 and from 9.
		// Waypoints_3 has its last point renamed Waypoint_3.
		Waypoint[] points = null, renamed = null;
		Engine.Build(() =>
		{
			points = Group("Waypoints_1", 1, new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10))
				.Concat(Group("Waypoints_12", 9, new Vector3(0, 0, 50), new Vector3(0, 0, 60), new Vector3(-10, 0, 60))).ToArray();
			renamed = Group("Waypoints_3", 1, new Vector3(0, 0, 100), new Vector3(10, 0, 100), new Vector3(10, 0, 110));
			renamed[2].name = "Waypoint_3";
		});
		Engine.DrawGizmos();
		Assert.Empty(Debug.errors);
		// In the renamed group each point must link to the next one and the last back to the
		// first, even though one name breaks the WP_ numbering.
		Assert.Equal(new[] { renamed[1].transform, renamed[2].transform, renamed[0].transform }, renamed.Select(p => p.next));
		// next links points 0 to 2 and points 3 to 5 in a cycle within each group. heading is the
		// yaw toward the next point: (0,0,0) to (10,0,0) gives 90, (10,0,10) back to (0,0,0) gives
		// 225, and (-10,0,60) to (0,0,50) gives 135.
		int[] next = { 1, 2, 0, 4, 5, 3 };
		float[] heading = { 90, 0, 225, 0, 270, 135 };
		for (int i = 0; i < points.Length; i++)
		{
			Assert.Same(points[next[i]].transform, points[i].next);
			Assert.Equal(heading[i], points[i].transform.eulerAngles.y, 1);
		}
	}

	/// <summary>
	/// Creates a parent with the given name and one child per position, named WP_ plus first plus
	/// its index, each carrying a Waypoint; Waypoints_12 with first 9 gives WP_9 to WP_11.
	/// </summary>
	static Waypoint[] Group(string name, int first, params Vector3[] at)
	{
		GameObject group = Scenes.Obj(name);
		return at.Select((p, i) => Scenes.Obj("WP_" + (first + i), group.transform, p.x, p.y, p.z).AddComponent<Waypoint>()).ToArray();
	}
}
