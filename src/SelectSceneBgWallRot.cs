/*
 * Turns this object Angle degrees about its local z axis each frame.
 */
using UnityEngine;

public class SelectSceneBgWallRot : MonoBehaviour
{
    [Header("旋转度数")]
    public float Angle;
    
    private void Update()
    {
        this.gameObject.transform.Rotate(Vector3.forward,Angle);
    }
}
