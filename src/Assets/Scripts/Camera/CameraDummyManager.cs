using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CameraPoint{
	public string name;
	public CameraScreenType type;
	public Transform point_transform;
	public Transform target_transform;
}

[ExecuteInEditMode]
public class CameraDummyManager : MonoBehaviour {
	public CameraPoint[] points;

	public static CameraDummyManager I;
	[System.NonSerialized]
	public Dictionary<CameraScreenType, CameraPoint> point_dict;

	void Awake(){
		I=this;
	}

	void Start () {
		point_dict=new Dictionary<CameraScreenType, CameraPoint>();

		for(int i=0;i<points.Length;i++){
			// Add throws on a repeated type, so each point needs its own type.
			point_dict.Add(points[i].type, points[i]);
		}
	}
}
