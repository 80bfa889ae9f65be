using UnityEngine;

/// <summary>
/// On the root of an AI path; its children are the waypoints. endPath lists the paths that may
/// follow this one (AI_controller picks one at random).
/// </summary>
public class PathScript : MonoBehaviour
{
	public Transform[] endPath;
}
