/*
 * Lets a finger drag turn this object and copies its yaw onto Stone. Each LateUpdate,
 * AroundByMobileInput turns a free touch's movement into targetAngles and a two-finger pinch into
 * targetDistance. It then eases CurrentAngles and CurrentDistance toward them and applies
 * CurrentAngles as this object's rotation, while CurrentDistance is only exposed through its
 * property. Stone must be assigned, since every frame reads it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class SliderScreenMainCharRotate : MonoBehaviour
{
    [Header("是否旋转X轴")]
    public bool canRotation_X = true;

    [Header("是否旋转Y轴")]
    public bool canRotation_Y;

    [Header("是否缩放")]
    public bool canScale;

    // 鼠标设置
    public MouseSetting mouseSetting = new MouseSetting(0, 3f, 10f);
    // 旋转角度范围
    public Ranges angleRange = new Ranges(-45f, 45f); 
    // 缩放距离范围
    public Ranges distanceRange = new Ranges(2f, 5f);
    //阻尼
    [Range(0, 10)]
    public float damper = 8f;
    /// <summary>
    /// Easing rate for the touch path, while damper serves the mouse path; at 7 and 60 fps about
    /// 0.12 of the gap closes per frame.
    /// </summary>
    private float Andamper=7f;

    [Header("摄像机围绕目标")]
    public Transform target;
    public Transform Stone;
    
    protected Vector2 targetAngles;
    public Vector2 CurrentAngles 
    { 
        get; 
        protected set; 
    }
    protected float targetDistance; 
    public float CurrentDistance 
    { 
        get; 
        protected set; 
    }

    private Vector2 oldPosition1;
    private Vector2 oldPosition2;

    /// <summary>
    /// Set while a single free finger rotates; it makes the next pinch re-seed its baseline, and
    /// the first moved pinch frame clears it.
    /// </summary>
    private bool m_IsSingleFinger;

    void Start()
    {
        target = this.gameObject.transform;
        CurrentAngles = targetAngles = (Vector2)base.transform.eulerAngles;
    }
    void LateUpdate() 
    {
        AroundByMobileInput();
    }
    void GetTargetAngles(int index)
    {
        if (Input.touches[index].phase == TouchPhase.Moved)
        { 
            // Reads the Mouse X and Y axes rather than the touch's own delta; index only chooses
            // which touch must be in the Moved phase.
            targetAngles.y += Input.GetAxis("Mouse X") * mouseSetting.pointerSensitivity;
            targetAngles.x -= Input.GetAxis("Mouse Y") * mouseSetting.pointerSensitivity;
            targetAngles.x = Mathf.Clamp(targetAngles.x, angleRange.min, angleRange.max); 
         }
    }

    void AroundByMobileInput()
    {
        if (Input.touchCount == 1)
        {
            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                GetTargetAngles(0);
                m_IsSingleFinger=true;
            }
        }
        if (Input.touchCount > 1)
        {
            // With two or more fingers, touch 1 rotates whenever touch 0 is over UI, whether or
            // not touch 1 is.
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                GetTargetAngles(1);   
            }
            else
            {
                GetTargetAngles(0);          
            }
        }
        
        //双指缩放(通过在不同时间取不同帧俩个位置的间距判断是缩小还是放大)
        if (canScale == true && Input.touchCount > 1) 
        {
            // After a single-finger phase, or when a pinch begins, the baseline is re-seeded so the
            // first pinch frame does not jump.
            if (m_IsSingleFinger || Input.GetTouch(1).phase == TouchPhase.Began)
            {
                oldPosition1 = Input.GetTouch(0).position;
                oldPosition2 = Input.GetTouch(1).position;
            }
            if (Input.touches[0].phase == TouchPhase.Moved && Input.touches[1].phase == TouchPhase.Moved)
            {
                Vector2 tempPosition1 = Input.GetTouch(0).position;
                Vector2 tempPosition2 = Input.GetTouch(1).position;
                float currentTouchDistance = Vector3.Distance(tempPosition1, tempPosition2);
                float oldTouchDistance = Vector3.Distance(oldPosition1, oldPosition2);
                // Spreading the fingers lowers the distance: going from 200 to 220 px apart in a
                // 0.02 s frame with sensitivity 10 subtracts 20 × 0.02 × 10 = 4, before the clamp
                // to 2..5.
                targetDistance -= (currentTouchDistance - oldTouchDistance) * Time.deltaTime *mouseSetting.wheelSensitivity;
                oldPosition1 = tempPosition1;
                oldPosition2 = tempPosition2;
                m_IsSingleFinger=false;
            }
        }
        
        // targetDistance starts at 0, so the first frame clamps it to the range minimum of 2 and
        // CurrentDistance eases up from 0.
        targetDistance = Mathf.Clamp(targetDistance, distanceRange.min, distanceRange.max);
        CurrentAngles = Vector2.Lerp(CurrentAngles, targetAngles, Andamper * Time.deltaTime);
        CurrentDistance = Mathf.Lerp(CurrentDistance, targetDistance, Andamper * Time.deltaTime);

        // canRotation_X gates the yaw component y, and canRotation_Y gates the pitch component x.
        // Zeroing happens after the Lerp, so it shows from the next frame, and with the defaults
        // pitch is always pulled back to 0.
        if (!canRotation_X)
        {
            targetAngles.y = 0;
        }

        if (!canRotation_Y)
        {
            targetAngles.x = 0;
        }

        target.rotation = Quaternion.Euler(CurrentAngles);
        
        // Stone keeps its own x and z and takes only this object's yaw.
        var targetRotation = new Vector3(Stone.rotation.eulerAngles.x,target.rotation.eulerAngles.y, Stone.rotation.eulerAngles.z);
        Stone.rotation = Quaternion.Euler(targetRotation);
    }
    /// <summary>
    /// Mouse version of the same control: the held button drives rotation, the scroll wheel drives
    /// distance, and damper sets the easing.
    /// </summary>
    protected void AroundByMouseInput() 
    { 
         if (Input.GetMouseButton(mouseSetting.mouseButtonID)) 
         { 
             targetAngles.y += Input.GetAxis("Mouse X") * mouseSetting.pointerSensitivity;
             targetAngles.x -= Input.GetAxis("Mouse Y") * mouseSetting.pointerSensitivity; 
             targetAngles.x = Mathf.Clamp(targetAngles.x, angleRange.min, angleRange.max); 
          }
         if (canScale == true) 
         { 
             targetDistance -= Input.GetAxis("Mouse ScrollWheel") * mouseSetting.wheelSensitivity;
          }
         targetDistance = Mathf.Clamp(targetDistance, distanceRange.min, distanceRange.max);
     
         CurrentAngles = Vector2.Lerp(CurrentAngles, targetAngles, damper * Time.deltaTime); 
         CurrentDistance = Mathf.Lerp(CurrentDistance, targetDistance, damper * Time.deltaTime);

         if (!canRotation_X)
         {
             targetAngles.y = 0;
         }

         if (!canRotation_Y)
         {
             targetAngles.x = 0;
         }

         target.rotation = Quaternion.Euler(CurrentAngles);

         var targetRotation = new Vector3(Stone.rotation.eulerAngles.x,target.rotation.eulerAngles.y,Stone.rotation.eulerAngles.z);
         Stone.rotation = Quaternion.Euler(targetRotation);
     }
}

[Serializable] 
public struct MouseSetting 
{ 
    // 鼠标按下ID 
    public int mouseButtonID;
    // 鼠标指针灵敏度 
    public float pointerSensitivity;
    // 鼠标滚轮灵敏度 
    public float wheelSensitivity; 

    public MouseSetting(int mouseButtonID, float pointerSensitivity, float wheelSensitivity) 
    { 
        this.mouseButtonID = mouseButtonID;
        this.pointerSensitivity = pointerSensitivity; 
        this.wheelSensitivity = wheelSensitivity;
    }
}

[Serializable] 
public struct Ranges 
{ 
    public float min; public float max;
    
    public Ranges(float min, float max) 
    { 
        // 最小值 
        this.min = min;
        // 最大值 
        this.max = max;
    } 
}
