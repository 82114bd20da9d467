/*
 * Exports an OMT_CS tracker's settings and waypoint groups to a semicolon-separated text file.
 * Because of the attribute below, the export can be run from the Inspector even in edit mode.
 * Setting saveDataNOW starts the export on the next Update, which uses dataToSave to pick the
 * coroutines to run. SaveOMTSettings builds a header row and one value row into
 * omtSettingsToWrite. SaveWaypointData then builds the waypoint table, puts whatever
 * omtSettingsToWrite holds in front of it, and writes both with one File.WriteAllText call, so the
 * settings must be built before that write.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

[ExecuteInEditMode]
public class OMTSaveWaypointData_CSV_CS : MonoBehaviour {

	public OMT_CS omtComponent;
	/// <summary>
	/// Acts as a one-shot trigger: Update clears it at once, so each time it is set makes a single
	/// save.
	/// </summary>
	public bool saveDataNOW;
	public enum DataSaveOptions {All, OMTSettings, WaypointData}
	public DataSaveOptions dataToSave;
	public string fileName = "Waypoint Data";
	public string fileExtension = "csv";
	public string filePath = "C:/Test";
	/// <summary>
	/// Name plus extension, with an optional date-time stamp, rebuilt on each save and used both
	/// for the exists check and the write.
	/// </summary>
	private string finalFileName;
	public bool prefixFileNameWithDateAndTime;
	public bool reverseWaypointGroupOrder;
	public bool stopIfFileExists;
	private string dataToWrite;
	/// <summary>
	/// Text written ahead of the waypoint table; emptied in WaypointData mode so the file starts
	/// straight with the waypoint header.
	/// </summary>
	private string omtSettingsToWrite;

	void Update()
	{
		if(saveDataNOW)
		{
			// Cleared first so the save runs once per set rather than on every frame.
			saveDataNOW = false;

			//Save All
			if (dataToSave == DataSaveOptions.All)
			{
				// StartCoroutine runs a coroutine up to its first yield before returning, so
				// omtSettingsToWrite is already filled when SaveWaypointData writes; swapping
				// these two lines would write stale or empty settings.
				StartCoroutine(SaveOMTSettings());
				StartCoroutine(SaveWaypointData(omtComponent.waypointGroups));
			}

			//Save OMT Settings, with an empty waypoint table
			if (dataToSave == DataSaveOptions.OMTSettings)
			{
				StartCoroutine(SaveOMTSettings());
				// An empty list skips the group loop, so the file holds the settings followed only
				// by the waypoint header row.
				StartCoroutine(SaveWaypointData(new List<OMT_CS.WayPointsClass>()));
			}

			//Save Waypoint Data
			if (dataToSave == DataSaveOptions.WaypointData){
				// Cleared so settings left over from an earlier All or OMTSettings save are not
				// prepended.
				omtSettingsToWrite = "";
				StartCoroutine(SaveWaypointData(omtComponent.waypointGroups));
			}
		}
	}

	public IEnumerator SaveOMTSettings()
	{
		// Column names come first, and the values follow on the next line in the same order, so a
		// setting must be added to both places together.
		omtSettingsToWrite = "trackingActive;trackThis (Transform Name);autoAssigntrackThis;waypointPlottingModes (0=Groups 1=Continous);waypointsIDPrefix;waypointIntervalModes (0=Distance 1=Seconds 2=Both);waypointIntervalDistance;waypointIntervalSeconds;maxNumberOfwaypointsGroupPlottingModeRemoval (0=None 1=Active 2=Extreme);maxNumberOfwaypoints;storeRotations;storeTimeStamp;showGizmos;absoluteWaypoint;absoluteWayPointOffset.x;absoluteWayPointOffset.y;absoluteWayPointOffset.z;offsetWaypointPlottingMethod (0=Manual 1=Percentage 2=Actual);offsetManualAmount.x;offsetManualAmount.y;offsetManualAmount.z;offsetMinPosition.x;offsetMinPosition.y;offsetMinPosition.z;offsetMaxPosition.x;offsetMaxPosition.y;offsetMaxPosition.z;offsetWithThisObjectPosition;mergeActiveWaypointGroup;activeWaypointGroupMergeSpeed;adjustMergingSpeedWithMergeRatePercentage;activeMergeRatePercentage;nonActiveWaypointMergeModes;mergeNonActiveWaypointGroups;nonActiveWaypointGroupMergeSpeed;notes;#\n";
		omtSettingsToWrite += omtComponent.trackingActive + ";";
		// A missing Transform is written as the literal null so the column count stays the same.
		if (omtComponent.trackThis)
			omtSettingsToWrite += omtComponent.trackThis.transform.name + ";";
		else
			omtSettingsToWrite += "null;";
		omtSettingsToWrite += omtComponent.autoAssigntrackThis + ";";
		// Enums are stored as their integer values, which the legends in the header map back to
		// names.
		omtSettingsToWrite += (int)omtComponent.waypointPlottingModes + ";";
		omtSettingsToWrite += omtComponent.waypointsIDPrefix + ";";
		omtSettingsToWrite += (int)omtComponent.waypointIntervalModes + ";";
		// "G" formatting follows the current culture, so where commas are decimal separators 1.5
		// is written 1,5; semicolon delimiters keep such commas from splitting columns.
		omtSettingsToWrite += omtComponent.waypointIntervalDistance.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.waypointIntervalSeconds.ToString("G") + ";";
		omtSettingsToWrite += (int)omtComponent.maxNumberOfwaypointsGroupPlottingModeRemoval + ";";
		omtSettingsToWrite += omtComponent.maxNumberOfwaypoints + ";";
		// Booleans concatenate as True or False.
		omtSettingsToWrite += omtComponent.storeRotations + ";";
		omtSettingsToWrite += omtComponent.storeTimeStamp + ";";
		omtSettingsToWrite += omtComponent.showGizmos + ";";
		omtSettingsToWrite += omtComponent.absoluteWaypoint + ";";
		omtSettingsToWrite += omtComponent.absoluteWayPointOffset.x.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.absoluteWayPointOffset.y.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.absoluteWayPointOffset.z.ToString("G") + ";";
		omtSettingsToWrite += (int)omtComponent.offsetWaypointPlottingMethod + ";";
		omtSettingsToWrite += omtComponent.offsetManualAmount.x.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.offsetManualAmount.y.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.offsetManualAmount.z.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.offsetMinPosition.x.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.offsetMinPosition.y.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.offsetMinPosition.z.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.offsetMaxPosition.x.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.offsetMaxPosition.y.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.offsetMaxPosition.z.ToString("G") + ";";
		if (omtComponent.offsetWithThisObjectPosition)
			omtSettingsToWrite += omtComponent.offsetWithThisObjectPosition.transform.name + ";";
		else
			omtSettingsToWrite += "null;";
		omtSettingsToWrite += omtComponent.mergeActiveWaypointGroup + ";";
		omtSettingsToWrite += omtComponent.activeWaypointGroupMergeSpeed.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.adjustMergingSpeedWithMergeRatePercentage + ";";
		omtSettingsToWrite += omtComponent.activeMergeRatePercentage.ToString("G") + ";";
		omtSettingsToWrite += (int)omtComponent.nonActiveWaypointMergeModes + ";";
		omtSettingsToWrite += omtComponent.mergeNonActiveWaypointGroups + ";";
		omtSettingsToWrite += omtComponent.nonActiveWaypointGroupMergeSpeed.ToString("G") + ";";
		omtSettingsToWrite += omtComponent.notes + ";";
		// The closing # ends the value row, and the four blank lines after it separate the
		// settings block from the waypoint table.
		omtSettingsToWrite += "#\n\n\n\n\n";

		yield return null;
	}

	public IEnumerator SaveWaypointData(List<OMT_CS.WayPointsClass> waypointGroups)
	{
		// A reversed copy is written, so the tracker's own list keeps its order.
		if (reverseWaypointGroupOrder)
		{
			waypointGroups = new List<OMT_CS.WayPointsClass>(waypointGroups);
			waypointGroups.Reverse();
		}

		// With the default fields this gives "Waypoint Data - MM-dd-yyyy - HH-mm-ss.csv" in local
		// time; dashes keep slashes and colons out of the name.
		if (prefixFileNameWithDateAndTime)
			finalFileName = fileName + " - " + System.DateTime.Now.ToString("MM-dd-yyyy - HH-mm-ss") + "." + fileExtension;
		else
			finalFileName = fileName + "." + fileExtension;

		// When set and the file exists, a warning is logged and nothing is written; otherwise
		// WriteAllText replaces any existing file.
		if (stopIfFileExists)
			if (File.Exists(filePath + "/" + finalFileName)){
				Debug.LogWarning("File Exists! - " + filePath + "/" + finalFileName);
				yield break;
			}

		dataToWrite = "Waypoint Group ID;Waypoint Group Is Active;Waypoint Total;Waypoint Position (X);Waypoint Position (Y);Waypoint Position (Z);Waypoint Rotation (X);Waypoint Rotation (Y);Waypoint Rotation (Z);Waypoint Rotation (W);Waypoint Scale (X);Waypoint Scale (Y);Waypoint Scale (Z);Waypoint Time Stamp (Seconds);";

		for (int i = 0; i < waypointGroups.Count; i ++)
		{
			// Each group is marked by a * appended to the end of the previous line. For groups of
			// 2 and 1 waypoints the output is the header ending in ;*, two rows with the second
			// ending in *, then one row. An empty group adds a bare * with no rows.
			dataToWrite += "*";
			// Bounded by waypointTotal rather than the list lengths, so the position, rotation,
			// scale and time stamp lists must each hold at least that many entries.
			for (int w = 0; w < waypointGroups[i].waypointTotal; w ++)
			{
				// Each row starts with its own newline, so the file has no trailing line break,
				// and every row repeats its group's id, active flag and total.
				dataToWrite += "\n" +
					waypointGroups[i].id + ";" +
					waypointGroups[i].activeWaypointGroup + ";" +
					waypointGroups[i].waypointTotal.ToString("G") + ";" +
					waypointGroups[i].waypointPosition[w].x.ToString("G") + ";" +
					waypointGroups[i].waypointPosition[w].y.ToString("G") + ";" +
					waypointGroups[i].waypointPosition[w].z.ToString("G") + ";" +
					waypointGroups[i].waypointRotation[w].x.ToString("G") + ";" +
						waypointGroups[i].waypointRotation[w].y.ToString("G") + ";" +
						waypointGroups[i].waypointRotation[w].z.ToString("G") + ";" +
						waypointGroups[i].waypointRotation[w].w.ToString("G") + ";" +
						waypointGroups[i].waypointScale[w].x.ToString("G") + ";" +
						waypointGroups[i].waypointScale[w].y.ToString("G") + ";" +
						waypointGroups[i].waypointScale[w].z.ToString("G") + ";" +
						waypointGroups[i].waypointTimeStamp[w].ToString("G") + ";";
			}
		}

		File.WriteAllText(filePath + "/" + finalFileName, omtSettingsToWrite + dataToWrite);
		Debug.Log("Your file was saved here: " + filePath + "/" + finalFileName);
		yield return null;
	}
}
