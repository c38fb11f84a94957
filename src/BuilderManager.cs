/*
 * Global access point that routes player and enemy creation, initialisation and per-frame updates
 * to a MainBuilder and an EnemyBuilder. AddPro must run first. Until then both builders are null,
 * so every wrapper skips its call and the getters return default.
 */
using UnityEngine;

public class BuilderManager : InstanceBase<BuilderManager>
{
    private MainBuilder MainBuilder;
    private EnemyBuilder EnemyBuilder;
    
    public void AddPro()
    {
        // Each call replaces both builders with new ones, so the null checks just after always
        // pass.
        MainBuilder = new MainBuilder();
        EnemyBuilder = new EnemyBuilder();
        if (MainBuilder!=null)
        {
            MainBuilder.AddMainCharPro();
        }
        if (EnemyBuilder!=null)
        {
            EnemyBuilder.AddEnemyPro();
        }
    }
    public T GetMainChar<T>(MainCharType type) where T : IMainChar
    {
        if (MainBuilder!=null)
        {
           return MainBuilder.GetMainChar<T>(type);
        }
        // Example: before AddPro, GetMainChar<T>(type) lands here and returns null when T is a
        // reference type.
        return default;
    }
    public void MainCharInit(IMainChar mainChar)
    {
        if (MainBuilder!=null)
        {
            MainBuilder.MainCharInit(mainChar);
        }
    }
    //玩家躲藏更新
    public void MainCharUpdate_Hide(IMainChar mainChar,GameObject[] objs)
    {
        if (MainBuilder!=null)
        {
            MainBuilder.MainCharUpdate_Hide(mainChar,objs);
        }
    }
    //玩家抓捕更新
    public void MainCharUpdate_Catch(IMainChar mainChar,Transform enemyPos)
    {
        if (MainBuilder != null)
        {
            MainBuilder.MainCharUpdate_Catch(mainChar,enemyPos);
        }
    }
    //对不可移动物体的更新，不能防止瞬移穿透物体
    public void StopMovingUpdate(IMainChar mainChar,GameObject[] objs)
    {
        if (MainBuilder!=null)
        {
            MainBuilder.StopMovingUpdate(mainChar, objs);
        }
    }
    //敌人获取
    public T GetEnemy<T>(EnemyType type) where T : IEnemy
    {
        if (EnemyBuilder != null)
        {
            return EnemyBuilder.GetEnemy<T>(type);
        }
        return default;
    }
    //敌人初始化
    public void EnemyInit(IEnemy enemy, EnemyType type)
    {
        if (EnemyBuilder != null)
        {
            EnemyBuilder.EnemyInit(enemy, type);
        }
    }
    public void EnemyUpdate_Catch(IEnemy enemy, IMainChar mainChar, GameObject[] shapeShiftingObjs)
    {
        if (EnemyBuilder!=null)
        {
            EnemyBuilder.EnemyUpdate_Catch(enemy, mainChar, shapeShiftingObjs);
        }
    }
    //敌人躲藏更新
    public void EnemyUpdate_Hide(IEnemy enemy, string[] ssoNames)
    {
        if (EnemyBuilder != null)
        {
            EnemyBuilder.EnemyUpdate_Hide(enemy, ssoNames);
        }
    }
}
