/*
 * Links waypoints into a loop using the numbers at the end of their object names, and turns each
 * one to face the next on the horizontal plane. The link is recomputed whenever the editor draws
 * gizmos. Start copies the serialized UseInLevel settings into the hidden public fields.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{ 
    public Transform next;
    public GameObject ParentGO;
     
    public int WaypointID;
    int EditorGizmosParentID = 1;

    public Transform GO1;

    [SerializeField]
    UIL UseInLevel;

    [System.Serializable]
    public class UIL 
    { 
        public bool ObstacleAvoider; 
        public Vector3 avoider;  
    }

    [HideInInspector] public bool ObstacleAvoider; 
    [HideInInspector] public Vector3 avoider; 

    void Start()
    {
        ObstacleAvoider = UseInLevel.ObstacleAvoider;
        avoider = UseInLevel.avoider;
    }
 
    public void GetWaypointSettings()
    {
        int result = 0;
        ParentGO = transform.parent.gameObject;
        // Tries the last two characters, then the last one. For example, "Path12" gives 12, while
        // "Path7" fails on "h7" and then gives 7. A name shorter than two characters, or one
        // ending in a non-digit, throws.
        if (int.TryParse(ParentGO.name.Substring(ParentGO.name.Length - 2), out result))
        {
            EditorGizmosParentID = result;
        }
        else
        {
            EditorGizmosParentID = int.Parse(ParentGO.name.Substring(ParentGO.name.Length - 1));
        } 
        if (int.TryParse(transform.name.Substring(transform.name.Length - 2), out result))
        {
            WaypointID = result;
        }
        else
        {
            WaypointID = int.Parse(transform.name.Substring(transform.name.Length - 1));
        } 
        for (int i = 0; i < ParentGO.transform.childCount; i++)
        {
            result = 0;
            if (int.TryParse(ParentGO.transform.GetChild(i).name.Substring(ParentGO.transform.GetChild(i).name.Length - 2), out result))
            {
            }
            else
            {
                result = int.Parse(ParentGO.transform.GetChild(i).name.Substring(ParentGO.transform.GetChild(i).name.Length - 1));
            } 
            // Searches the siblings for ID + 1. If none matches, next falls back to the first
            // child in hierarchy order, so the highest-numbered waypoint wraps to whichever child
            // is listed first.
            if (result == WaypointID + 1)
            {
                next = ParentGO.transform.GetChild(i).transform;
                break;
            }
            else
            {
                if (i == 0)
                {
                    GO1 = ParentGO.transform.GetChild(i).transform;
                }
                if (i == ParentGO.transform.childCount - 1)
                {
                    next = GO1;
                }
            }
        } 
        Vector3 targetangle = next.transform.position - transform.position;
        targetangle.y = 0;
        Quaternion targetRotation = Quaternion.LookRotation(targetangle);
        // Slerp clamps t at 1, so once deltaTime is at least 1/90 s the waypoint snaps straight to
        // the target rotation. For example, a deltaTime of 0.02 gives t = 1.8.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 90f);
    }

   
    bool EditorGizmosVar; 

    Color Colors;
     
    public void OnDrawGizmos()
    { 
        GetWaypointSettings();
    }



}
