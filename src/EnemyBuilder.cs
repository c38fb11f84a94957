using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 敌人建造者: makes the AI and runs it each frame, hiding as a prop or seeking the player.
/// </summary>
public class EnemyBuilder
{
    private const float CatchDistance = 1.5f;//抓到玩家或走到物体的距离

    private Dictionary<EnemyType, IEnemy> Enemys;
    private bool IsDisguised;
    private bool IsCaught;
    private int SearchIndex;

    public void AddEnemyPro()
    {
        Enemys = new Dictionary<EnemyType, IEnemy>();
        Enemys[EnemyType.Catch] = new Enemy();
        Enemys[EnemyType.Hide] = new Enemy();
    }

    public T GetEnemy<T>(EnemyType type) where T : IEnemy
    {
        return (T)Enemys[type];
    }

    /// <summary>
    /// Loads the AI at EnemyPos.
    /// </summary>
    public void EnemyInit(IEnemy enemy, EnemyType type)
    {
        Transform birth = GameObject.Find("EnemyPos").transform;
        enemy.P_GameObject = ResourcesFactory.GetInstance().GetGameObject("Enemy/AI", birth.position, birth.rotation);
        enemy.P_CalPos = enemy.P_GameObject.transform.Find("CalPos");
    }

    /// <summary>
    /// Once: the AI turns into a random one of the props, placed under it as the birth table says,
    /// and its own body is hidden.
    /// </summary>
    public void EnemyUpdate_Hide(IEnemy enemy, string[] ssoNames)
    {
        if (IsDisguised)
            return;
        IsDisguised = true;

        string ssoName = ssoNames[Random.Range(0, ssoNames.Length)];
        GameObject disguise = ResourcesFactory.GetInstance().GetGameObject("ShapeShiftObjects/" + ssoName);
        disguise.transform.SetParent(enemy.P_GameObject.transform);
        disguise.transform.localPosition = new Vector3(0, ShapeShiftObjectsBirthMsg.SSOBirthMsgs[ssoName].Item1, 0);
        disguise.transform.localRotation = Quaternion.Euler(ShapeShiftObjectsBirthMsg.SSOBirthMsgs[ssoName].Item2);
        enemy.P_GameObject.transform.Find("MeshRender").gameObject.SetActive(false);
    }

    /// <summary>
    /// The AI walks to the player and catches an undisguised one, which loses the round; while the
    /// player is disguised it searches the props one after another.
    /// </summary>
    public void EnemyUpdate_Catch(IEnemy enemy, IMainChar mainChar, GameObject[] shapeShiftingObjs)
    {
        NavMeshAgent agent = enemy.P_GameObject.GetComponent<NavMeshAgent>();
        Vector3 enemyPos = enemy.P_GameObject.transform.position;

        if (CharSystem.IsBecoming)
        {
            Vector3 searchPos = shapeShiftingObjs[SearchIndex].transform.position;
            agent.SetDestination(searchPos);
            if (Vector3.Distance(enemyPos, searchPos) <= CatchDistance)
            {
                SearchIndex = (SearchIndex + 1) % shapeShiftingObjs.Length;
            }
            return;
        }

        Vector3 playerPos = mainChar.P_GameObject.transform.position;
        agent.SetDestination(playerPos);
        if (!IsCaught && Vector3.Distance(enemyPos, playerPos) <= CatchDistance)
        {
            IsCaught = true;
            CharSystem.ShowEndPanel(InstanceBase<BattleFacade>.GetInstance().GetGameOverPanel());
        }
    }
}
