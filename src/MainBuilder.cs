using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家建造者: makes the player's character and moves it each frame in the way the mode needs.
/// </summary>
public class MainBuilder
{
    private const float Speed = 3;//每秒移动的距离
    private const float ShiftDistance = 2;//能变身的距离
    private const float CatchDistance = 1.5f;//抓捕距离
    private const float DoorDistance = 2;//开关门按钮出现的距离
    private const float DoorBlockDistance = 1;//关着的门挡住的距离

    private Dictionary<MainCharType, IMainChar> MainChars;
    private bool IsCatching;
    private bool WasBecoming;
    private GameObject NearDoor;

    public void AddMainCharPro()
    {
        MainChars = new Dictionary<MainCharType, IMainChar>();
        MainChars[MainCharType.Normal] = new MainChar();
        MainChars[MainCharType.AbNormal] = new MainChar();
    }

    public T GetMainChar<T>(MainCharType type) where T : IMainChar
    {
        return (T)MainChars[type];
    }

    /// <summary>
    /// Loads the character chosen in the select scene at MainCharPos and gives it its state machine,
    /// with the states in the order of their StateIndex, standing.
    /// </summary>
    public void MainCharInit(IMainChar mainChar)
    {
        string charName = CharTypePanel.SelectCharType == SelectCharType.AbNormal ? SelectPanel.AbNorMC : SelectPanel.NorMC;
        Transform birth = GameObject.Find("MainCharPos").transform;
        mainChar.P_GameObject = ResourcesFactory.GetInstance().GetGameObject("MainChars/" + charName, birth.position, birth.rotation);
        mainChar.P_CalPos = mainChar.P_GameObject.transform.Find("CalPos");

        Animator animator = mainChar.P_GameObject.GetComponent<Animator>();
        FsmManager fsmManager = new FsmManager(6);
        fsmManager.AddState(new FsmNormal(animator, fsmManager));
        fsmManager.AddState(new FsmWalk(animator, fsmManager));
        fsmManager.AddState(new FsmWalkBack(animator, fsmManager));
        fsmManager.AddState(new FsmOpenDoor(animator, fsmManager));
        fsmManager.AddState(new FsmCloseDoor(animator, fsmManager));
        fsmManager.AddState(new FsmCatch(animator, fsmManager));
        fsmManager.StateSwitch(E_PlayerEvent.Normal);
        mainChar.P_FsmManager = fsmManager;
    }

    /// <summary>
    /// Moves the player, remembers the nearest prop to shift into, and shows the shifted state.
    /// </summary>
    public void MainCharUpdate_Hide(IMainChar mainChar, GameObject[] objs)
    {
        Transform player = mainChar.P_GameObject.transform;
        Move(player);

        GameObject nearest = Nearest(player.position, objs, ShiftDistance);
        mainChar.P_ShiftingObjName = nearest != null ? nearest.name : "";

        InstanceBase<BattleFacade>.GetInstance().GetBecomeObj().SetActive(CharSystem.IsBecoming);
        if (WasBecoming != CharSystem.IsBecoming)
        {
            WasBecoming = CharSystem.IsBecoming;
            InstanceBase<BattleFacade>.GetInstance().GetTipMessage().text = TipMainCharMsgs.TipMsgs[WasBecoming ? "StartBecome" : "RecoverBecome"];
        }
    }

    /// <summary>
    /// Moves the player; the first time it comes near enough to the AI it plays the catch, whose
    /// animation event wins the round.
    /// </summary>
    public void MainCharUpdate_Catch(IMainChar mainChar, Transform enemyPos)
    {
        Transform player = mainChar.P_GameObject.transform;
        Move(player);

        if (!IsCatching && Vector3.Distance(player.position, enemyPos.position) <= CatchDistance)
        {
            IsCatching = true;
            mainChar.P_FsmManager.StateSwitch(5);
        }
    }

    /// <summary>
    /// Doors: coming near one shows the button for what can be done to it; when a button has changed
    /// the door name on the main panel, the door takes that name and turns; a closed door blocks.
    /// </summary>
    public void StopMovingUpdate(IMainChar mainChar, GameObject[] objs)
    {
        BattleFacade battleFacade = InstanceBase<BattleFacade>.GetInstance();
        Transform player = mainChar.P_GameObject.transform;

        GameObject door = Nearest(player.position, objs, DoorDistance);
        if (door != NearDoor)
        {
            NearDoor = door;
            battleFacade.GetOpenDoorBtn().gameObject.SetActive(door != null && door.name.EndsWith("Close"));
            battleFacade.GetCloseDoorBtn().gameObject.SetActive(door != null && door.name.EndsWith("Open"));
            if (door != null)
            {
                battleFacade.SetDoorName(door.name);
            }
        }
        if (NearDoor == null)
            return;

        if (battleFacade.GetDoorName() != NearDoor.name)
        {
            NearDoor.transform.Rotate(Vector3.up, battleFacade.GetDoorName().EndsWith("Open") ? 90 : -90);
            NearDoor.name = battleFacade.GetDoorName();
        }

        if (NearDoor.name.EndsWith("Close"))
        {
            Vector3 offset = player.position - NearDoor.transform.position;
            offset.y = 0;
            if (offset.magnitude < DoorBlockDistance)
            {
                Vector3 blocked = NearDoor.transform.position + offset.normalized * DoorBlockDistance;
                player.position = new Vector3(blocked.x, player.position.y, blocked.z);
            }
        }
    }

    //按摇杆方向移动: x向右, y向前, 随角色的朝向
    private void Move(Transform player)
    {
        if (!IMainChar.IsMove)
            return;
        Vector3 step = new Vector3(IMainChar.Direct.x, 0, IMainChar.Direct.y) * Speed * Time.deltaTime;
        player.position += Quaternion.Euler(0, player.eulerAngles.y, 0) * step;
    }

    //范围内最近的物体, 没有时为null
    private GameObject Nearest(Vector3 position, GameObject[] objs, float range)
    {
        GameObject nearest = null;
        foreach (GameObject obj in objs)
        {
            float distance = Vector3.Distance(position, obj.transform.position);
            if (distance <= range)
            {
                range = distance;
                nearest = obj;
            }
        }
        return nearest;
    }
}
