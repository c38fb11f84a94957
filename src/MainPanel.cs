/*
 * In-game HUD panel. Start finds child widgets by name, hides the door buttons and the
 * transformed-object display, and attaches EasyTouch and CountDown components. It also wires the
 * door, pause, shape-shift and light-tip buttons. The door buttons switch the shared FsmManager to
 * states 3 or 4 and rewrite DoorName's Open/Close suffix. Each frame, Update runs both skill
 * cooldowns, which drain the button images' fill and block clicks while cooling. It then times the
 * tip message and blinks the tip light once the tips button's fill is zero. End clears the static
 * TipMsgCallBack.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MainPanel : BasePanel
{
    //计时器
    private Text CountDown;
    public Text P_CountDown => CountDown;

    //动态改变时间按钮
    private Button PlusTimeBtn;
    public Button P_PlusTimeBtn => PlusTimeBtn;

    //开关门按钮
    private Button OpenDoorBtn, CloseDoorBtn;
    public Button P_OpenDoorBtn => OpenDoorBtn;
    public Button P_CloseDoorBtn => CloseDoorBtn;

    //显示主角变形后的物体
    private GameObject BecomeObj;
    public GameObject P_BecomeObj
    { get { return BecomeObj; } }

    //屏幕提示信息
    private Text TipMessage;
    public Text P_TipMessage => TipMessage;

    //光线提示灯
    private GameObject TipLight;
    public GameObject P_TipLight => TipLight;
    /// <summary>
    /// The tips button object; the fill of its Image, driven by the tips cooldown, decides whether
    /// the tip light blinks.
    /// </summary>
    private GameObject TipLight_Inter;

    //门的名字
 
    private string DoorName;
    public string P_DoorName { get { return DoorName; } set { DoorName = value; } }

    //场景中的所有门
    private GameObject Doors;

    //EasyTouch脚本挂点
    private GameObject EasyTouchRange;

    //状态机
    private FsmManager FsmManager;


    //技能CD装载
    //bool:是否开始冷却
    //float:冷却时间
    //float:技能的不变冷却时间
    private (bool, float, float, Image)[] Skills = new (bool, float, float, Image)[2];


    /// <summary>
    /// Blink timing in seconds: the light is on for the first 0.25 s, off until 0.5 s, then the
    /// cycle restarts.
    /// </summary>
    private float LightFlashTimeOne = 0.25f;
    private float LightFlashTimeTwo = 0.5f;
    private float LightFlashTimer;

    /// <summary>
    /// The light-tip message stays on screen for 5 seconds, counted by TipShowTimer while IsTipShow
    /// is set.
    /// </summary>
    private float TipShowTime = 5;
    private float TipShowTimer;
    private bool IsTipShow;

    /// <summary>
    /// Counts presses of the become button; odd counts shift shape and even counts restore it.
    /// </summary>
    private int ShiftCount;
    /// <summary>
    /// The object created by ShapeShift and destroyed by RecoverShape.
    /// </summary>
    private GameObject ShiftedObj;

    /// <summary>
    /// Static hook invoked when the light tip is used; End resets it to null.
    /// </summary>
    public static Action TipMsgCallBack;

    public MainPanel(GameObject gameObject) : base(gameObject)
    {
        
    }

    public override void Start()
    {
        base.Start();

        // Reset so the first become press after Start is odd and shifts shape.
        ShiftCount = 0;

        FsmManager = InstanceBase<BattleFacade>.GetInstance().GetFsmManager();

        CountDown = GetChild("CountDown_Inter").GetComponent<Text>();
        PlusTimeBtn = GetChild("PlusTimeBtn_Inter").GetComponent<Button>();
        EasyTouchRange = GetChild("EasyTouch_Inter");
        BecomeObj = GetChild("Become_Inter");
        TipMessage = GetChild("TipMessage_Inter").GetComponent<Text>();
        TipLight = GetChild("Tips_Inter");
        TipLight_Inter = GetChild("TipsBtn_Inter");


        BecomeObj.SetActive(false);
        EasyTouchRange.AddComponent<EasyTouch>();


       OpenDoorBtn = GetChild("OpenDoorBtn_Inter").GetComponent<Button>();
        CloseDoorBtn = GetChild("CloseDoorBtn_Inter").GetComponent<Button>();
        OpenDoorBtn.gameObject.SetActive(false);
        CloseDoorBtn.gameObject.SetActive(false);

        Doors = GameObject.FindGameObjectWithTag("Doors");

        AddBtnOnClick("OpenDoorBtn_Inter", () =>
        {
            MonoInstanceBase<AudioManager>.GetInstance().PlaySound("Audios/OpenDoor");
            // StateSwitch wraps this number modulo the manager's state count, so state 3 is the
            // fourth state added.
            FsmManager.StateSwitch(3);
            OpenDoorBtn.gameObject.SetActive(false);
            // Rewrites DoorName to end in Open. For example, "GateClose" becomes "GateOpen", and
            // "Gate" becomes "GateOpen". Replace removes every "Close" in the name, not only the
            // suffix.
            if (DoorName.EndsWith("Close"))
            {
                DoorName = DoorName.Replace("Close", string.Empty);
                DoorName += "Open";
                Debug.Log("门的名字" + DoorName);
            }
            else
            {
                DoorName += "Open";
            }
            
        });

        AddBtnOnClick("CloseDoorBtn_Inter", () =>
        {
            MonoInstanceBase<AudioManager>.GetInstance().PlaySound("Audios/OpenDoor");
            FsmManager.StateSwitch(4);
            CloseDoorBtn.gameObject.SetActive(false);
            // Only a name ending in Open is rewritten, for example "GateOpen" to "GateClose"; any
            // other name is left as it is.
            if (DoorName.EndsWith("Open"))
            {
                DoorName = DoorName.Replace("Open", string.Empty);
                DoorName += "Close";
                Debug.Log("门的名字" + DoorName);
            }
                

        });


        

        // Each entry is (cooling, time left, full cooldown, button image). The tips skill cools
        // for 20 seconds and the become skill for 5.
        Skills[0] = (false, 20, 20, GetChild("TipsBtn_Inter").GetComponent<Image>());
        Skills[1] = (false, 5, 5, GetChild("BecomeBtn_Inter").GetComponent<Image>());
        

        AddBtnOnClick("PauseBtn_Inter", () =>
        {
            AndroidTool.single.Ad2Func();

            // Raycasts are enabled at once so the pause panel takes input during its 0.5 s
            // fade-in. Time is frozen only after the fade completes, because DOTween tweens use
            // scaled time by default.
            InstanceBase<BattleFacade>.GetInstance().GetPausePanel().P_CanvasGroup.blocksRaycasts = true;
            InstanceBase<BattleFacade>.GetInstance().GetPausePanel().P_CanvasGroup.DOFade(1, 0.5f).OnComplete(() =>
            {
                Time.timeScale = 0;
            });
            
        });

        AddBtnOnClick("BecomeBtn_Inter", () =>
        {
            
            // Starts the 5 s become cooldown; while it runs, the button's image ignores raycasts.
            Skills[1].Item1 = true;

            ShiftCount += 1;

            if (ShiftCount % 2 == 1)
            {
                CharSystem.IsBecoming = true;
                ShapeShift();
                MonoInstanceBase<AudioManager>.GetInstance().PlaySound("Audios/DisAppear");

                Melt.UseEffect = true;
                Melt.IsDisappear = false;
            }
            else
            {
                CharSystem.IsBecoming = false;
                RecoverShape();
                MonoInstanceBase<AudioManager>.GetInstance().PlaySound("Audios/Appear");

                Melt.RecoverEffect = true;
                Melt.IsAppear = false;
            }
            


            
            

            


        });

        // The tips skill starts cooling as soon as the panel starts, so the tips button is locked
        // for its first 20 seconds.
        Skills[0].Item1 = true;


        AddBtnOnClick("TipsBtn_Inter", () =>
        {
            
            LightTipCallBack();
        });


        CountDown.gameObject.AddComponent<CountDown>();


        


    }

    /// <summary>
    /// Shows the tip light's first child and restarts the 20 s tips cooldown. It also starts the 5
    /// s tip message and invokes TipMsgCallBack if anything is subscribed.
    /// </summary>
    void LightTipCallBack()
    {
        TipLight.transform.GetChild(0).gameObject.SetActive(true);
        Skills[0].Item1 = true;
        IsTipShow = true;
        TipMsgCallBack?.Invoke();
    }

    /// <summary>
    /// Looks up the current shifting object's name in SSOBirthMsgs to get a local height and Euler
    /// rotation. It loads the matching prefab from ShapeShiftObjects/, registers it with
    /// BattleFacade, adds the melt component and parents it to the main character. An unknown name
    /// only logs, leaving ShiftedObj as it was.
    /// </summary>
    void ShapeShift()
    {
        string prefabsFileUrl = "ShapeShiftObjects/";

        if (ShapeShiftObjectsBirthMsg.SSOBirthMsgs.ContainsKey(InstanceBase<BattleFacade>.GetInstance().GetShiftingObjName()))
        {
            float y = ShapeShiftObjectsBirthMsg.SSOBirthMsgs[InstanceBase<BattleFacade>.GetInstance().GetShiftingObjName()].Item1;
            
            // Only the height comes from the table; x and z are zero, so the object sits centred
            // on the character.
            Vector3 lPos = new Vector3(0, y, 0);
            Vector3 euler = ShapeShiftObjectsBirthMsg.SSOBirthMsgs[InstanceBase<BattleFacade>.GetInstance().GetShiftingObjName()].Item2;


            ShiftedObj = ResourcesFactory.GetInstance().GetGameObject(prefabsFileUrl + InstanceBase<BattleFacade>.GetInstance().GetShiftingObjName());

            InstanceBase<BattleFacade>.GetInstance().SetCurrentShiftObj(ShiftedObj);



            ShiftedObj.AddComponent<ShapeShiftObjMelt>();
            ShiftedObj.transform.SetParent(InstanceBase<BattleFacade>.GetInstance().GetMainChar().P_GameObject.transform);
            // Position and rotation are set after parenting, so they are relative to the
            // character.
            ShiftedObj.transform.localPosition = lPos;

            ShiftedObj.transform.localRotation = Quaternion.Euler(euler);


        }
        else
        {
            Debug.Log("字典里不存在这个变身物体" + InstanceBase<BattleFacade>.GetInstance().GetShiftingObjName());
        }

    }

    void RecoverShape()
    {
        UnityEngine.Object.Destroy(ShiftedObj);
    }


    public override void Update()
    {
        base.Update();

        // The tuple fields are passed by ref so that SkillCooling's countdown and flag changes are
        // written back into the array.
        SkillCooling(ref Skills[0].Item1, ref Skills[0].Item2, Skills[0].Item3, Skills[0].Item4);
        SkillCooling(ref Skills[1].Item1, ref Skills[1].Item2, Skills[1].Item3, Skills[1].Item4);
        LightMsgTip(ref IsTipShow);
        LightFlash();

    }

    /// <summary>
    /// While isStart is set, counts coolingTime down by each frame's delta and shows the remaining
    /// fraction as the image fill, with clicks disabled. For example, a 20 s cooldown 5 s in gives
    /// 15/20, a fill of 0.75. When the fill reaches zero, it sets the fill to 0, restores the full
    /// time, re-enables clicks and clears the flag.
    /// </summary>
    void SkillCooling(ref bool isStart,ref float coolingTime,float notChangeTime,Image image)
    {
        if (isStart)
        {
            image.raycastTarget = false;
            coolingTime -= Time.deltaTime;
        
            image.fillAmount = coolingTime / notChangeTime;
            if (image.fillAmount <= 0)
            {
                image.fillAmount = 0;
                image.raycastTarget = true;
                // Restoring the full time here readies the next use, which only needs to set the
                // flag again.
                coolingTime = notChangeTime;
                isStart = false;
            }
        }
    }

    /// <summary>
    /// Blinks the tip light's first child only while the tips button's fill is zero, which is the
    /// state SkillCooling leaves when the cooldown ends. Any nonzero fill resets the timer, so each
    /// ready period starts with the light on.
    /// </summary>
    void LightFlash()
    {
        
        if(TipLight_Inter.GetComponent<Image>().fillAmount ==0)
        {
            if(LightFlashTimer < LightFlashTimeOne)
            {
                TipLight.transform.GetChild(0).gameObject.SetActive(true);
                
                LightFlashTimer += Time.deltaTime;
            }

            // This is not an else, so on the frame the timer crosses 0.25 the light turns off in
            // the same call.
            if(LightFlashTimer >= LightFlashTimeOne)
            {
                TipLight.transform.GetChild(0).gameObject.SetActive(false);
                LightFlashTimer += Time.deltaTime;
                if(LightFlashTimer >= LightFlashTimeTwo)
                {
                    TipLight.transform.GetChild(0).gameObject.SetActive(true);
                    LightFlashTimer = 0;
                }
            }

            
        }
        else
        {
            LightFlashTimer = 0;
        }
        
    }

    /// <summary>
    /// isStart is IsTipShow passed by ref. While it is set, the LightTip text is shown and time
    /// accumulates. After 5 s the text is cleared, the timer resets and the flag is cleared.
    /// </summary>
    void LightMsgTip(ref bool isStart)
    {
        if(isStart)
        {
            TipShowTimer += Time.deltaTime;
            TipMessage.text = TipMainCharMsgs.TipMsgs["LightTip"];
            if(TipShowTimer >= TipShowTime)
            {
                TipMessage.text = "";
                TipShowTimer = 0;
                isStart = false;
            }

            
        }
        
    }

    public override void End()
    {
        base.End();

        // Clearing the static delegate drops handlers added while this panel was active.
        TipMsgCallBack = null;
    }


   
}
