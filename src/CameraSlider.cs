/*
 * Turns one-finger swipes into a third-person view: horizontal swipes set the yaw of the target,
 * and vertical swipes set the pitch of this camera object. Each LateUpdate, AroundByMobileInput
 * picks a touch that is not over UI, GetTargetAngles updates targetAngles from it, and both
 * rotations then ease toward those angles. Start takes the main character from BattleFacade as the
 * target.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraSlider : MonoBehaviour
{
    // 鼠标设置
    public MouseSettings mouseSettings = new MouseSettings(0, 6f, 10f);
    // 旋转角度范围
    public Range angleRange = new Range(-15f, 15f);
    // 摄像机围绕目标
    [Header("摄像机围绕目标")]
    public Transform target;
    // 阻尼
    [Range(0, 10)]
    public float damper = 10f;
    
    /// <summary>
    /// Driven angles in degrees: x is the camera pitch, kept within angleRange, and y is the target
    /// yaw, which has no limit. Start seeds both from the camera's own rotation.
    /// </summary>
    protected Vector3 targetAngles;

    /// <summary>
    /// True while no swipe is tracked; a Began touch records its start point only when this is set,
    /// and Ended sets it again.
    /// </summary>
    private bool startPosFlag=true;
    private Vector2 startFingerPos;
    private Vector2 nowFingerPos;

    private float xMoveDistance;
    private float yMoveDistance;

    
    void Start()
    {
        if (BattleFacade.GetInstance().GetMainChar().P_GameObject.transform != null )
        {
            target = BattleFacade.GetInstance().GetMainChar().P_GameObject.transform;
        }
        targetAngles = transform.eulerAngles;
    }
    void LateUpdate() 
    {
       AroundByMobileInput();
    }
    void GetTargetAngles(int index)
    {
        if (Input.GetTouch(index).phase == TouchPhase.Began && startPosFlag == true)
        {
            startFingerPos = Input.GetTouch(index).position;
            nowFingerPos = Input.GetTouch(index).position;
            startPosFlag = false;
        }
        
        if (Input.GetTouch(index).phase==TouchPhase.Ended)
        {//判断每一次触碰是否结束：结束一次才能开始下次的识别！
            startPosFlag = true;
        }
        
        // A finger that stops moves the start point to where it rests, so turning halts until it
        // moves again.
        if (Input.GetTouch(index).phase == TouchPhase.Stationary)
        {//判断是否有手指在屏幕上静置（没有移动）
            startFingerPos = Input.GetTouch(index).position;
            nowFingerPos = Input.GetTouch(index).position;
        }
        
        if (Input.GetTouch(index).phase == TouchPhase.Moved)//当手指在滑动的时候
        {
            nowFingerPos = Input.GetTouch(index).position;
            xMoveDistance = Mathf.Abs(nowFingerPos.x - startFingerPos.x);
            yMoveDistance = Mathf.Abs(nowFingerPos.y - startFingerPos.y);


            // Only the dominant axis turns per frame. The start point is not updated while moving,
            // and the distance is clamped to at most 1, so each Moved frame adds a fixed
            // pointerSensitivity: a finger 40 px right and 10 px up of its start gives yaw += 6
            // with the defaults.
            if (xMoveDistance >= yMoveDistance)
            {
                xMoveDistance = Mathf.Clamp(xMoveDistance, -1, 1);
                if (nowFingerPos.x - startFingerPos.x >= 0)
                {
                    targetAngles.y += xMoveDistance * mouseSettings.pointerSensitivity; 
                }
                else
                {
                    targetAngles.y -= xMoveDistance * mouseSettings.pointerSensitivity;
                }
                
                Debug.Log("zzzX轴方向旋转"+targetAngles.y);

            }
            else
            {
                yMoveDistance = Mathf.Clamp(yMoveDistance, -1, 1);
                // Swiping up lowers pitch and swiping down raises it, and the result is held
                // inside angleRange, -15 to 15 by default.
                if (nowFingerPos.y - startFingerPos.y >= 0)
                {
                    targetAngles.x -= yMoveDistance * mouseSettings.pointerSensitivity;  
                }
                else
                {
                    targetAngles.x +=yMoveDistance * mouseSettings.pointerSensitivity; 
                }
                
                targetAngles.x = Mathf.Clamp(targetAngles.x, angleRange.min, angleRange.max);                
                Debug.Log("zzzY轴方向旋转"+targetAngles.x);

            }
        }
    }
    
    void AroundByMobileInput()
    {
        // With no finger down the next touch starts afresh (its end may have been over UI), and
        // the rotation goes on easing to the target.
        if (Input.touchCount < 1)
        {
            startPosFlag = true;
        }

        if (Input.touchCount == 1)
        {
            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                GetTargetAngles(0);
            }
        }
        else if (Input.touchCount > 1)
        {
            // With several fingers down, touch 0 is used unless it is over UI; only then does
            // touch 1 get a chance.
            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                GetTargetAngles(0);
            }
            else if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(1).fingerId))
            {
                GetTargetAngles(1);
            }
        }
        
        // The target keeps its own x and z and takes only the yaw, while the camera keeps its own
        // y and z and takes only the pitch.
        Vector3 playerAngles = new Vector3(target.rotation.eulerAngles.x, targetAngles.y, target.rotation.eulerAngles.z);
        Vector3 cameraAngles = new Vector3(targetAngles.x, transform.rotation.eulerAngles.y,transform.rotation.eulerAngles.z);

        // damper times deltaTime is the blend per frame: 10 at 60 fps gives about 0.17, so roughly
        // a sixth of the remaining turn happens each frame.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(cameraAngles),
            damper * Time.deltaTime);
        target.rotation = Quaternion.Lerp(target.rotation, Quaternion.Euler(playerAngles), damper * Time.deltaTime);

       
    }
    
    /// <summary>
    /// Mouse counterpart of the touch path: while mouseButtonID is held, the Mouse X and Y axes
    /// move yaw and pitch directly, scaled by pointerSensitivity, and the same easing follows.
    /// </summary>
    protected void AroundByMouseInput() 
    { 
        if (Input.GetMouseButton(mouseSettings.mouseButtonID)) 
        { 
            targetAngles.y += Input.GetAxis("Mouse X") * mouseSettings.pointerSensitivity; 
            targetAngles.x -= Input.GetAxis("Mouse Y") * mouseSettings.pointerSensitivity; 
            targetAngles.x = Mathf.Clamp(targetAngles.x, angleRange.min, angleRange.max); 
        }

        Vector3 playerAngles = new Vector3(target.rotation.eulerAngles.x, targetAngles.y, target.rotation.eulerAngles.z);
        Vector3 cameraAngles = new Vector3(targetAngles.x, transform.rotation.eulerAngles.y,transform.rotation.eulerAngles.z);
     
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(cameraAngles), damper * Time.deltaTime);
        target.rotation = Quaternion.Lerp(target.rotation, Quaternion.Euler(playerAngles), damper * Time.deltaTime);
    }
    
}

[Serializable] 
public struct MouseSettings 
{
    // 鼠标按下ID
    public int mouseButtonID;
    // 鼠标指针灵敏度
    public float pointerSensitivity;
    // 鼠标滚轮灵敏度
    public float wheelSensitivity;
    public MouseSettings(int mouseButtonID, float pointerSensitivity, float wheelSensitivity)
    {
        this.mouseButtonID = mouseButtonID;
        this.pointerSensitivity = pointerSensitivity;
        this.wheelSensitivity = wheelSensitivity;
    }
}

[Serializable] 
public struct Range 
{ 
    public float min; public float max;
    public Range(float min, float max) 
    { 
        // 最小值
        this.min = min; 
        // 最大值
        this.max = max;
    }
}
