using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

//Ongoing Movement Trails, Load OMT CSV Data at runtime

//IMPORTANT! This works with both the Unity editor AND runtime applications/games!

[ExecuteInEditMode]
public class OMTLoadWaypointData_CSV_CS : MonoBehaviour
{
    public string fileName = "Waypoint Data.csv";
    public string filePath = "C:/Test"; //Strings are like this in C# = "Some Text Here"

    public OMT_CS omtComponent;

    public bool loadDataNow;
    public enum LoadMethods { All, Waypoints, OMTSettings };
    public LoadMethods loadMethod;
    public enum WaypointDataAllocationMethods { Replace, AddToStart, AddToEnd };
    public WaypointDataAllocationMethods waypointDataAllocation;

    public bool reverseWaypointGroupOrder;//Normally Waypoints are loaded in the correct order, but you can use this to load them in reverse - could be useful to generate a reverse side of the road for example.
    public bool setAllWaypointGroupsAsNonactive = true;
    public bool findPreviousGameObjects;//Finds GameObjects that are called the same in the editor by name, you can use it don't reference errors in OMT are encountered!
    List<OMT_CS.WayPointsClass> waypointDataLoaded = new List<OMT_CS.WayPointsClass>();

    //STRING HANDLING BELOW, Read the text
    string omtSettingsContainer;

    string[] omtSettingsGroup; //Creates a new array comprised of strings
    string[] omtSettingsdata; //Creates a new array comprised of strings

    string waypointsContainer;

    string[] waypointsGroup; //Creates a new array comprised of strings
    string[] waypointdata; //Creates a new array comprised of strings
    string[] waypointdataElements; //Creates a new array comprised of strings

    void Update()
    {
        if (loadDataNow == true && loadMethod == LoadMethods.All)
        {
            loadDataNow = false;
            // With All, both coroutines read the file separately. Each does all its work before
            // its first yield, so both finish within this call.
            StartCoroutine(LoadWaypointData());
            StartCoroutine(LoadOMTSettings());
        }
        if (loadDataNow == true && loadMethod == LoadMethods.Waypoints)
        {
            loadDataNow = false;
            StartCoroutine(LoadWaypointData());
        }
        if (loadDataNow == true && loadMethod == LoadMethods.OMTSettings)
        {
            loadDataNow = false;
            StartCoroutine(LoadOMTSettings());
        }
    }

    IEnumerator LoadOMTSettings()
    {
        string finalPath = filePath + "/" + fileName;

        if (System.IO.File.Exists(finalPath))
        {
            omtSettingsContainer = System.IO.File.ReadAllText(filePath + "/" + fileName); //Path and FileName of the data, you must combine them with a + sign - filePath + "/" + fileName);
            // Settings are taken only from the text between the first and second '#'. Text before
            // the first '#' is ignored, and a file without a '#' throws here.
            omtSettingsGroup = omtSettingsContainer.Split('#');

            string omtSettingsGroupTyped = omtSettingsGroup[1]; //Here for convienence only

            // Fields are read by position, indices 0 to 35, so the segment needs at least 36 ';'
            // separated fields and their order must not change.
            omtSettingsdata = omtSettingsGroupTyped.Split(';'); //Breaks the line down into separate elements in the array, this one splits by the ; character

            // bool.Parse and float.Parse throw on bad text, which stops the load with only the
            // fields before the bad one applied. float.Parse uses the current culture's decimal
            // separator.
            omtComponent.trackingActive = bool.Parse(omtSettingsdata[0]); //Updates the value with the type needed, you must add, bool, float - eg. omtComponent.trackingActive = bool.Parse(omtSettingsdata[0]);

            // Objects are matched by name only, and only when asked. If no object has that name,
            // the existing reference stays.
            if (findPreviousGameObjects == true)
            {
                GameObject foundTrackThis = GameObject.Find(omtSettingsdata[1]); //Finds the GameObject by the name that was saved
                if (foundTrackThis != null)
                {
                    omtComponent.trackThis = foundTrackThis;
                }
            }

            omtComponent.autoAssigntrackThis = bool.Parse(omtSettingsdata[2]); //trackThis transform Game Object to track. This in Lite mode is set automatically to the GameObject the script is attached to, in tips window it explains more.

            // The cast does not check the range, so any integer is stored as the enum value.
            omtComponent.waypointPlottingModes = (OMT_CS.waypointPlottingModeTypes)int.Parse(omtSettingsdata[3]); //Handle enums with (enumname.multiplechoiceelementname)integer - see all of them below

            omtComponent.waypointsIDPrefix = omtSettingsdata[4]; //String

            omtComponent.waypointIntervalModes = (OMT_CS.waypointIntervalTypes)int.Parse(omtSettingsdata[5]);
            omtComponent.waypointIntervalDistance = float.Parse(omtSettingsdata[6]);
            omtComponent.waypointIntervalSeconds = float.Parse(omtSettingsdata[7]);
            omtComponent.maxNumberOfwaypointsGroupPlottingModeRemoval = (OMT_CS.maxNumberOfwaypointsGroupPlottingModeRemovalTypes)int.Parse(omtSettingsdata[8]);
            omtComponent.maxNumberOfwaypoints = int.Parse(omtSettingsdata[9]);

            omtComponent.storeRotations = bool.Parse(omtSettingsdata[10]);
            omtComponent.storeTimeStamp = bool.Parse(omtSettingsdata[11]);
            omtComponent.showGizmos = bool.Parse(omtSettingsdata[12]);

            omtComponent.absoluteWaypoint = bool.Parse(omtSettingsdata[13]);
            omtComponent.absoluteWayPointOffset.x = float.Parse(omtSettingsdata[14]);
            omtComponent.absoluteWayPointOffset.y = float.Parse(omtSettingsdata[15]);
            omtComponent.absoluteWayPointOffset.z = float.Parse(omtSettingsdata[16]);

            omtComponent.offsetWaypointPlottingMethod = (OMT_CS.offsetWaypointPlottingMethodSelection)int.Parse(omtSettingsdata[17]);
            omtComponent.offsetManualAmount.x = float.Parse(omtSettingsdata[18]);
            omtComponent.offsetManualAmount.y = float.Parse(omtSettingsdata[19]);
            omtComponent.offsetManualAmount.z = float.Parse(omtSettingsdata[20]);

            omtComponent.offsetMinPosition.x = float.Parse(omtSettingsdata[21]);
            omtComponent.offsetMinPosition.y = float.Parse(omtSettingsdata[22]);
            omtComponent.offsetMinPosition.z = float.Parse(omtSettingsdata[23]);

            omtComponent.offsetMaxPosition.x = float.Parse(omtSettingsdata[24]);
            omtComponent.offsetMaxPosition.y = float.Parse(omtSettingsdata[25]);
            omtComponent.offsetMaxPosition.z = float.Parse(omtSettingsdata[26]);

            if (findPreviousGameObjects == true)
            {
                GameObject foundoffsetWithThisObjectPosition = GameObject.Find(omtSettingsdata[27]); //Finds the GameObject by the name that was saved
                if (foundoffsetWithThisObjectPosition != null)
                {
                    omtComponent.offsetWithThisObjectPosition = foundoffsetWithThisObjectPosition;
                }
            }

            omtComponent.mergeActiveWaypointGroup = bool.Parse(omtSettingsdata[28]);
            omtComponent.activeWaypointGroupMergeSpeed = float.Parse(omtSettingsdata[29]);
            omtComponent.adjustMergingSpeedWithMergeRatePercentage = bool.Parse(omtSettingsdata[30]);
            omtComponent.activeMergeRatePercentage = float.Parse(omtSettingsdata[31]);

            omtComponent.nonActiveWaypointMergeModes = (OMT_CS.nonActiveWaypointMergeTypes)int.Parse(omtSettingsdata[32]);
            omtComponent.mergeNonActiveWaypointGroups = bool.Parse(omtSettingsdata[33]);
            omtComponent.nonActiveWaypointGroupMergeSpeed = float.Parse(omtSettingsdata[34]);

            omtComponent.notes = omtSettingsdata[35]; //String
        }
        // The whole load has already run by this point. A missing file applies nothing here and
        // logs nothing.
        yield return null;
    }

    IEnumerator LoadWaypointData()
    {
        string finalPath = filePath + "/" + fileName;

        if (System.IO.File.Exists(finalPath))
        {
            // Groups from earlier loads are dropped before the file is read.
            waypointDataLoaded.Clear();

            waypointsContainer = System.IO.File.ReadAllText(filePath + "/" + fileName); //Path and FileName of the data, you must combine them with a + sign - filePath + "/" + fileName);
            // Each group starts at a '*'. Text before the first '*' is skipped because c starts at
            // 1.
            waypointsGroup = waypointsContainer.Split('*');
            for (int c = 1; c < waypointsGroup.Length; c++)
            {
                string waypointsGroupTyped = waypointsGroup[c]; //Texting waypointGroup separatley for convienence only
                // Line 0 of each group is the rest of the '*' line and is skipped, as are blank
                // lines. Every other line is one waypoint and must hold at least 14 ';' separated
                // fields.
                waypointdata = waypointsGroupTyped.Split('\n'); //Breaks the line down into separate elements in the array, this one splits by the \n character.

                OMT_CS.WayPointsClass newWaypointGroup = new OMT_CS.WayPointsClass();
                List<Vector3> newWaypointPositions = new List<Vector3>();
                List<Quaternion> newWaypointRotations = new List<Quaternion>();
                List<Vector3> newWaypointScales = new List<Vector3>();
                List<float> newWaypointTimeStamps = new List<float>();

                for (int w = 1; w < waypointdata.Length; w++)
                {
                    if (waypointdata[w].Trim().Length == 0)
                        continue;
                    waypointdataElements = waypointdata[w].Split(';');

                    // id, active state and waypointTotal are set again on every line, so the group
                    // keeps the values from its last line.
                    newWaypointGroup.id = waypointdataElements[0]; //String

                    // Field 1 is parsed only when groups keep their saved active state.
                    if (setAllWaypointGroupsAsNonactive == false)
                    {
                        newWaypointGroup.activeWaypointGroup = bool.Parse(waypointdataElements[1]);
                    }
                    if (setAllWaypointGroupsAsNonactive == true)
                    {
                        newWaypointGroup.activeWaypointGroup = false;
                    }

                    newWaypointGroup.waypointTotal = int.Parse(waypointdataElements[2]);//Integer
                    newWaypointPositions.Add(new Vector3(float.Parse(waypointdataElements[3]), float.Parse(waypointdataElements[4]), float.Parse(waypointdataElements[5]))); //Vector3;
                    newWaypointRotations.Add(new Quaternion(float.Parse(waypointdataElements[6]), float.Parse(waypointdataElements[7]), float.Parse(waypointdataElements[8]), float.Parse(waypointdataElements[9]))); //Quaternion
                    newWaypointScales.Add(new Vector3(float.Parse(waypointdataElements[10]), float.Parse(waypointdataElements[11]), float.Parse(waypointdataElements[12])));//Vector 3
                    newWaypointTimeStamps.Add(float.Parse(waypointdataElements[13]));//Float
                }
                newWaypointGroup.waypointPosition = newWaypointPositions;
                newWaypointGroup.waypointRotation = newWaypointRotations;
                newWaypointGroup.waypointScale = newWaypointScales;
                newWaypointGroup.waypointTimeStamp = newWaypointTimeStamps;
                waypointDataLoaded.Add(newWaypointGroup);
            }
            if (reverseWaypointGroupOrder == true)
            {
                // Only the group order is reversed. Waypoints inside each group keep their order.
                waypointDataLoaded.Reverse();
            }

            if (waypointDataAllocation == WaypointDataAllocationMethods.Replace) //Replace existing data method
            {
                // The component takes a copy, so later loads leave its groups as they are.
                omtComponent.waypointGroups = new List<OMT_CS.WayPointsClass>(waypointDataLoaded);
            }
            if (waypointDataAllocation == WaypointDataAllocationMethods.AddToStart) //Add to start of existing data
            {
                // Assumes the component already has a waypointGroups list.
                omtComponent.waypointGroups.InsertRange(0, waypointDataLoaded);
            }
            if (waypointDataAllocation == WaypointDataAllocationMethods.AddToEnd) //Add to end of existing data
            {
                omtComponent.waypointGroups.AddRange(waypointDataLoaded);
            }

            omtComponent.waypointCountActiveTotal = 0; //Reset to zero, we then use a for loop to cycle through and count all the waypoints - setAllWaypointGroupsAsNonactive will MESS with the active waypoint total so we use the entire count instead
            omtComponent.waypointCountCurrentTotal = 0; //Reset to zero, different than the above counter - this counts the entire total of all waypoints even when plotting/removing over time
            omtComponent.waypointTotalSinceStart = 0; //Reset to zero counted in a for loop just below
            // Totals are counted over every group now held, old ones included. For example, kept
            // groups of 10 and 8 waypoints plus a loaded group of 5 give 23 for both the current
            // total and the total since start.
            for (int i = 0; i < omtComponent.waypointGroups.Count; i++)
            {
                if (omtComponent.waypointGroups[i].activeWaypointGroup == true) //Waypoint data being loaded only - should this be an active group? then count waypoints
                {
                    // Assigned, not added, so this holds the count of the last active group in the
                    // list. It stays 0 when every group is inactive.
                    omtComponent.waypointCountActiveTotal = omtComponent.waypointGroups[i].waypointPosition.Count;
                }
                omtComponent.waypointCountCurrentTotal += omtComponent.waypointGroups[i].waypointPosition.Count;//Tracks the current number of waypoints in completed groups
                omtComponent.waypointTotalSinceStart += omtComponent.waypointGroups[i].waypointPosition.Count; //Tracks the entire total of waypoints, including those still plotting!
            }
        }
        else
        {
            Debug.Log("File not found! - " + finalPath);
        }
        yield return null;
    }
}
