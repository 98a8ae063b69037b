/*
 * Spins the object every frame around world axes at 200 degrees per second per unit of rotate; for
 * example, (0, 1, 0) turns it 200 degrees each second about y.
 */
using UnityEngine;


[AddComponentMenu("Baba/Item/RotateAndMove")]
public class RotateAndMove : MonoBehaviour
{
    public Vector3 rotate;
    private Transform trans;
    void Start()
    {
        trans = transform;
    }
    // Update is called once per frame
	void Update ()
    {
        trans.Rotate(rotate * 200 * Time.deltaTime, Space.World);

	}
}
