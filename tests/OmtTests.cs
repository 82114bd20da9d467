/*
 * Round-trips waypoint groups through CSV files that the saver writes and the loader reads, with
 * both components on one GameObject and pointed at a fresh temporary directory. Each save or load
 * is requested by setting a flag and then advancing one engine tick, so results are checked only
 * after Engine.Tick returns. The tracker's waypointGroups list is the state shared between steps:
 * Save replaces it before writing, and the loader fills it when reading.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Waypoint CSV save and load, ticked through Update as a user ticking saveDataNOW or loadDataNow would.
public class OmtTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own directory and
	/// Directory.GetFiles sees only that test's files.
	/// </summary>
	readonly string dir = Directory.CreateTempSubdirectory("omt").FullName;
	readonly OMT_CS tracker;
	readonly OMTSaveWaypointData_CSV_CS saver;
	readonly OMTLoadWaypointData_CSV_CS loader;

	public OmtTests()
	{
		World.NewScene();
		GameObject go = World.Make("omt");
		tracker = go.AddComponent<OMT_CS>();
		saver = go.AddComponent<OMTSaveWaypointData_CSV_CS>();
		loader = go.AddComponent<OMTLoadWaypointData_CSV_CS>();
		// Saver and loader share one tracker and one directory, so whatever one writes the other
		// can read.
		saver.omtComponent = loader.omtComponent = tracker;
		saver.filePath = loader.filePath = dir;
		// The loader's name carries the extension and the saver's does not: saving "Waypoint Data"
		// produces "Waypoint Data.csv", which is why Load appends ".csv".
		loader.fileName = "Waypoint Data.csv";
		// The object is activated only after every field is set, because World.Make leaves a root
		// inactive.
		go.SetActive(true);
	}

	/// <summary>
	/// Builds two waypoints at x and x + 1 with time stamps 0 and 0.5. For example, Group("A2", 5)
	/// puts its second waypoint at x = 6.
	/// </summary>
	static OMT_CS.WayPointsClass Group(string id, float x)
	{
		OMT_CS.WayPointsClass g = new OMT_CS.WayPointsClass { id = id, activeWaypointGroup = true, waypointTotal = 2 };
		for (int i = 0; i < 2; i++) {
			g.waypointPosition.Add(new Vector3(x + i, 2, 3));
			g.waypointRotation.Add(Quaternion.identity);
			g.waypointScale.Add(new Vector3(1, 1, 1));
			g.waypointTimeStamp.Add(i * 0.5f);
		}
		return g;
	}

	/// <summary>
	/// Swaps in a new list of the given groups, then ticks once so the saver acts on saveDataNOW.
	/// </summary>
	void Save(string fileName, params OMT_CS.WayPointsClass[] groups)
	{
		tracker.waypointGroups = new List<OMT_CS.WayPointsClass>(groups);
		saver.fileName = fileName;
		saver.saveDataNOW = true;
		Engine.Tick(0.1f);
	}

	/// <summary>
	/// Returns the tracker's list as it stands after the tick, which is the list the loader left
	/// behind.
	/// </summary>
	List<OMT_CS.WayPointsClass> Load(string fileName, OMTLoadWaypointData_CSV_CS.WaypointDataAllocationMethods allocation)
	{
		loader.fileName = fileName + ".csv";
		loader.waypointDataAllocation = allocation;
		loader.loadDataNow = true;
		Engine.Tick(0.1f);
		return tracker.waypointGroups;
	}

	static string Ids(List<OMT_CS.WayPointsClass> groups) { return string.Join(",", groups.ConvertAll(g => g.id)); }

	[Fact]
	public void SaveAllThenLoadAllReadsSettingsAndWaypointsBack()
	{
		// These settings are set before saving and cleared before loading, so the later asserts
		// prove they were read back from the file.
		tracker.waypointsIDPrefix = "trail";
		tracker.maxNumberOfwaypoints = 40;
		tracker.offsetMaxPosition = new Vector3(0, 7.5f, 0);
		Save("Waypoint Data", Group("A1", 1), Group("A2", 5));
		Assert.True(File.Exists(Path.Combine(dir, "Waypoint Data.csv")));

		tracker.waypointsIDPrefix = "";
		tracker.maxNumberOfwaypoints = 0;
		tracker.offsetMaxPosition = Vector3.zero;
		loader.setAllWaypointGroupsAsNonactive = false;
		List<OMT_CS.WayPointsClass> groups = Load("Waypoint Data", OMTLoadWaypointData_CSV_CS.WaypointDataAllocationMethods.Replace);

		Assert.Equal("trail", tracker.waypointsIDPrefix);
		Assert.Equal(40, tracker.maxNumberOfwaypoints);
		Assert.Equal(7.5f, tracker.offsetMaxPosition.y);
		Assert.Equal("A1,A2", Ids(groups));
		Assert.Equal(6f, groups[1].waypointPosition[1].x);
		Assert.Equal(0.5f, groups[1].waypointTimeStamp[1]);
		Assert.True(groups[0].activeWaypointGroup);
		// Loading recomputes the counts. The total of 4 is two groups of two waypoints each.
		Assert.Equal(4, tracker.waypointCountCurrentTotal);
		Assert.Equal(2, tracker.waypointCountActiveTotal);

		// With WaypointData alone, the file starts directly with the group header and has no
		// settings ahead of it.
		saver.dataToSave = OMTSaveWaypointData_CSV_CS.DataSaveOptions.WaypointData;
		Save("waypoints", Group("B", 1));
		Assert.StartsWith("Waypoint Group ID;", File.ReadAllText(Path.Combine(dir, "waypoints.csv")));
	}

	[Fact]
	public void LoadKeepsEarlierGroupsAddsAtEitherEndAndCanReverse()
	{
		saver.dataToSave = OMTSaveWaypointData_CSV_CS.DataSaveOptions.WaypointData;
		Save("a", Group("A1", 1), Group("A2", 2));
		Save("b", Group("B", 3));
		// Groups and the file may end with a newline, as an edited file does.
		string a = Path.Combine(dir, "a.csv");
		File.WriteAllText(a, File.ReadAllText(a).Replace("*", "\n*") + "\n");
		loader.loadMethod = OMTLoadWaypointData_CSV_CS.LoadMethods.Waypoints;

		Load("a", OMTLoadWaypointData_CSV_CS.WaypointDataAllocationMethods.Replace);
		// AddToEnd keeps the A1 and A2 groups from the earlier Replace and appends B after them.
		Assert.Equal("A1,A2,B", Ids(Load("b", OMTLoadWaypointData_CSV_CS.WaypointDataAllocationMethods.AddToEnd)));
		Assert.False(tracker.waypointGroups[0].activeWaypointGroup);
		Assert.Equal(0, tracker.waypointCountActiveTotal);
		// 6 is the two waypoints of each of the three groups loaded so far.
		Assert.Equal(6, tracker.waypointTotalSinceStart);

		loader.reverseWaypointGroupOrder = true;
		// With reversal on, a.csv reads as A2,A1, and AddToStart places that pair ahead of the
		// existing A1,A2,B.
		Assert.Equal("A2,A1,A1,A2,B", Ids(Load("a", OMTLoadWaypointData_CSV_CS.WaypointDataAllocationMethods.AddToStart)));

		// Loading a file that is not there leaves all five groups in place.
		Load("missing", OMTLoadWaypointData_CSV_CS.WaypointDataAllocationMethods.Replace);
		Assert.Equal(5, tracker.waypointGroups.Count);
	}

	[Fact]
	public void SaveReversedWritesReverseOrderEveryTimeAndKeepsTheTrackersOrder()
	{
		saver.reverseWaypointGroupOrder = true;
		List<OMT_CS.WayPointsClass> groups = new List<OMT_CS.WayPointsClass> { Group("A1", 1), Group("A2", 2) };
		// Saving twice checks that the second reversed save is not undone by the first, and the
		// final assert checks that the tracker's own list keeps its order.
		for (int i = 0; i < 2; i++) {
			tracker.waypointGroups = groups;
			saver.fileName = "r" + i;
			saver.saveDataNOW = true;
			Engine.Tick(0.1f);
			Assert.Equal("A2,A1", Ids(Load("r" + i, OMTLoadWaypointData_CSV_CS.WaypointDataAllocationMethods.Replace)));
		}
		Assert.Equal("A1,A2", Ids(groups));
	}

	[Fact]
	public void SaveSettingsOnlyWritesADatedFileThatLoadsBackAndStopsWhenTheFileExists()
	{
		saver.dataToSave = OMTSaveWaypointData_CSV_CS.DataSaveOptions.OMTSettings;
		saver.prefixFileNameWithDateAndTime = true;
		tracker.notes = "first";
		Save("settings", Group("A1", 1));
		// With the date prefix on, the only file in the directory is the dated one.
		string file = Assert.Single(Directory.GetFiles(dir));
		Assert.Matches(@"settings - \d\d-\d\d-\d{4} - \d\d-\d\d-\d\d\.csv$", file);

		tracker.notes = "";
		loader.loadMethod = OMTLoadWaypointData_CSV_CS.LoadMethods.OMTSettings;
		// The loader needs the full dated name, so it is taken from the file that was found.
		Load(Path.GetFileNameWithoutExtension(file), OMTLoadWaypointData_CSV_CS.WaypointDataAllocationMethods.Replace);
		Assert.Equal("first", tracker.notes);

		saver.prefixFileNameWithDateAndTime = false;
		saver.stopIfFileExists = true;
		File.WriteAllText(Path.Combine(dir, "kept.csv"), "old");
		tracker.notes = "second";
		// With stopIfFileExists set, the existing "old" content must survive this save.
		Save("kept");
		Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "kept.csv")));
	}
}
