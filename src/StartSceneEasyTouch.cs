/*
 * Joystick visuals only. Pressing shows the background image under the finger with the knob
 * centred, dragging moves the knob toward the pointer within Radius, and releasing recentres the
 * knob and hides the image. Unlike EasyTouch, it reports no direction and switches no state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StartSceneEasyTouch : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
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


    void Awake()
    {
        CurrentTouch = FindUITool.FindUIComponent<RectTransform>(gameObject, "BgImg");
    
        Cross = 250;
    
        
        TouchControl = FindUITool.FindUIComponent<Transform>(CurrentTouch.gameObject, "InsideIcon");
        // Hidden until a touch, so only the knob under the finger shows.
        // Done after the knob is found, as a hidden BgImg's children are not searched.
        CurrentTouch.gameObject.SetActive(false);
        OriginalPoint = TouchControl.localPosition;
        DragOriginal = TouchControl.position;
    
        // Largest distance the knob may move from its press-time position.
        Radius = 150f;
    }

    private Vector2 localPos = Vector2.zero;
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
        // Taken after the knob is recentred inside the moved background, so drag distances start
        // from the new press point.
        DragOriginal = TouchControl.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        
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

        
        // Within Radius the knob follows the pointer; beyond it, the knob is placed on the circle
        // in the drag direction, so 200 units up becomes 150 up.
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
       
    }
}
