using UnityEngine;
/// <summary>
/// Mono模板类
/// </summary>
/// <typeparam name="T">数据类型</typeparam>
public class MonoInstanceBase<T> : MonoBehaviour where T:MonoBehaviour
{
    /// <summary>
    /// Holds the last Awake-ed instance; a second component of the same type overwrites it.
    /// </summary>
    private static T Instance;

    public static T GetInstance()
    { 
        return Instance;
    }

    /// <summary>
    /// 泛型类中的Awake是单例，在此之上的子类只能重写
    /// </summary>
    protected virtual void Awake()
    {
        // 转化为泛型类(赋值单例)
        Instance=this as T;
    }
    
}
