/*
 * Holds an ordered array of waypoint transforms. GetPathsPosition returns their world positions in
 * the same order, or null when the array is unassigned. In the editor, iTween draws the points as
 * a yellow line and a red path.
 */
using UnityEngine;

//存放路径点
public class PathInfo : MonoBehaviour
{
    public Transform[] tf_paths;

    // Use this for initialization
    void Start()
    {
    }

    public Vector3[] GetPathsPosition()
    {
        float cof_z = this.transform.parent.position.z;
        if (tf_paths != null)
        {
            Vector3[] vector3Paths = new Vector3[tf_paths.Length];
            for (int i = 0; i < tf_paths.Length; i++)
            {
                vector3Paths[i] = tf_paths[i].position;
            }
            return vector3Paths;
        }
        return null;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDrawGizmos()
    {
        if (tf_paths != null && tf_paths.Length > 0)
        {
            iTween.DrawLine(tf_paths, Color.yellow);
            iTween.DrawPath(tf_paths, Color.red);
        }
    }
}
