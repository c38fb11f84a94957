/*
 * On-screen joystick for the main character. Pressing shows the background image under the finger.
 * Dragging moves the knob and writes the normalized drag direction into IMainChar.Direct with
 * IsMove set. Releasing clears both and hides the image. The vertical sign of the drag also
 * switches the FSM state taken from BattleFacade in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EasyTouch : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    //  当前触摸区域图片
    private RectTransform CurrentTouch;
    //  触摸操纵杆
    private Transform TouchControl;

    private float Cross;

    // 记录原始点
    private Vector2 OriginalPoint;
    // 设置的拖拽点
    private Vector2 DragOriginal;

    private float Radius;

    private Vector2 localPos = Vector2.zero;
    
    /// <summary>
    /// These record which half the drag is in, so StateSwitch runs only when the vertical sign
    /// changes, not on every drag frame.
    /// </summary>
    private bool IsForward;
    private bool IsBack;

    private FsmManager FsmManager;

    void Awake()
{
    CurrentTouch = FindUITool.FindUIComponent<RectTransform>(gameObject, "BgImg");

    Cross = 250;

    
    TouchControl = FindUITool.FindUIComponent<Transform>(CurrentTouch.gameObject, "InsideIcon");
    //  将当前Img图片隐藏
    // Done after the knob is found, as a hidden BgImg's children are not searched.
    CurrentTouch.gameObject.SetActive(false);
    OriginalPoint = TouchControl.localPosition;
    DragOriginal = TouchControl.position;

    // How far the knob may leave its press-time position; drags beyond it pin the knob to the
    // edge.
    Radius = 150f;

    // 拿状态机对象
    FsmManager = BattleFacade.GetInstance().GetFsmManager();
}
    

    //  当手指触控
    public void OnPointerDown(PointerEventData eventData)
    {
        //   将当前Img显示
        CurrentTouch.gameObject.SetActive(true);
         
        // 拿到点击的位置    
        localPos = PosTransTool.ScreenToUI(this.gameObject.GetComponent<RectTransform>(),
            eventData.position, eventData.pressEventCamera);
                    
        CurrentTouch.transform.localPosition = localPos;

        // 将操纵点移回原始点
        TouchControl.localPosition = OriginalPoint;
        // Re-read after the knob returns to the centre of the moved background, so drags are
        // measured from the new press spot.
        DragOriginal = TouchControl.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
         IsBack = false;
         IsForward = false;
        
         // Release clears both flags so the next drag switches state again, and sets the state
         // named Busy.
         FsmManager.StateSwitch((int)build.exeHandles.Operator.EnumCharacterState.Busy);//主角待机编号
         
        IMainChar.Direct=Vector2.zero;
        IMainChar.IsMove=false;

        //  将操纵杆回归原位
        TouchControl.localPosition = OriginalPoint;

        //  将当前Img隐藏
        CurrentTouch.gameObject.SetActive(false);
        
   
    }

    public void OnDrag(PointerEventData eventData)
    {
        // 拿到拖拽区间
        var DisRadius = Vector2.Distance(DragOriginal, eventData.position);
        //  计算两点之间的距离 拖拽区间
        Vector2 offest = eventData.position - DragOriginal;
        //  标准化该距离
        IMainChar.Direct = offest.normalized;
        IMainChar.IsMove=true;

        // Example: a drag 300 units straight right of DragOriginal is beyond the 150 radius, so
        // the knob sits at DragOriginal plus (150, 0); its y of 0 switches no state.
        if (DisRadius <= Radius)
        {
            //  将拖拽操纵杆上的图片坐标覆盖为拽点(滑轮移动完成效果)
            TouchControl.position = eventData.position;
        }
        else
        {
            //  取拖拽开始点与标准化距离相乘
            TouchControl.position = DragOriginal + offest.normalized * Radius;
        }

         if(offest.normalized.y>0)//前进
         {
             if (!IsForward)
             {
                 FsmManager.StateSwitch((int)build.exeHandles.Operator.EnumCharacterState.Walk);
                 IsForward=true;
                 IsBack=false;
             }
             
         }else if(offest.normalized.y<0)//后退
         {
             if (!IsBack)
             {
                 FsmManager.StateSwitch((int)build.exeHandles.Operator.EnumCharacterState.Die);
                        
                 IsBack=true;
                 IsForward=false;
             }

             
         }
    }
}
