/*
 * Keeps a waypoint tracker's settings as public fields: plotting mode, interval, caps, offsets and
 * merging. It also keeps the list of waypoint groups with running counts. The class has no
 * behaviour of its own and only holds data for the components that use it.
 */
using System.Collections.Generic;
using UnityEngine;

//Ongoing Movement Trails: the waypoint tracker's data, which OMTSaveWaypointData_CSV_CS and OMTLoadWaypointData_CSV_CS write and read
public class OMT_CS : MonoBehaviour {
	public enum waypointPlottingModeTypes { Groups, Continous }
	public enum waypointIntervalTypes { Distance, Seconds, Both }
	public enum maxNumberOfwaypointsGroupPlottingModeRemovalTypes { None, Active, Extreme }
	public enum offsetWaypointPlottingMethodSelection { Manual, Percentage, Actual }
	public enum nonActiveWaypointMergeTypes { Position, Offset }

	/// <summary>
	/// One waypoint group. Its four lists are filled in step, as Program's Trail does, so index i
	/// of position, rotation, scale and time stamp describes the same waypoint. waypointTotal is
	/// stored apart from the lists' counts, and Trail keeps it equal to them at 3.
	/// </summary>
	public class WayPointsClass {
		public string id;
		public bool activeWaypointGroup;
		public int waypointTotal;
		public List<Vector3> waypointPosition = new List<Vector3>();
		public List<Quaternion> waypointRotation = new List<Quaternion>();
		public List<Vector3> waypointScale = new List<Vector3>();
		public List<float> waypointTimeStamp = new List<float>();
	}

	public bool trackingActive;
	public GameObject trackThis;
	public bool autoAssigntrackThis;
	public waypointPlottingModeTypes waypointPlottingModes;
	public string waypointsIDPrefix = "";
	public waypointIntervalTypes waypointIntervalModes;
	public float waypointIntervalDistance;
	public float waypointIntervalSeconds;
	public maxNumberOfwaypointsGroupPlottingModeRemovalTypes maxNumberOfwaypointsGroupPlottingModeRemoval;
	public int maxNumberOfwaypoints;
	public bool storeRotations;
	public bool storeTimeStamp;
	public bool showGizmos;
	public bool absoluteWaypoint;
	public Vector3 absoluteWayPointOffset;
	public offsetWaypointPlottingMethodSelection offsetWaypointPlottingMethod;
	public Vector3 offsetManualAmount;
	public Vector3 offsetMinPosition;
	public Vector3 offsetMaxPosition;
	public GameObject offsetWithThisObjectPosition;
	public bool mergeActiveWaypointGroup;
	public float activeWaypointGroupMergeSpeed;
	public bool adjustMergingSpeedWithMergeRatePercentage;
	public float activeMergeRatePercentage;
	public nonActiveWaypointMergeTypes nonActiveWaypointMergeModes;
	public bool mergeNonActiveWaypointGroups;
	public float nonActiveWaypointGroupMergeSpeed;
	public string notes = "";

	/// <summary>
	/// Starts empty. Program adds groups A1 and A2, then clears the list before loading.
	/// </summary>
	public List<WayPointsClass> waypointGroups = new List<WayPointsClass>();
	public int waypointCountActiveTotal;
	public int waypointCountCurrentTotal;
	public int waypointTotalSinceStart;
}
