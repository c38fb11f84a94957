/*
 * Base for per-scene subsystems; each one finds the Canvas-tagged object when constructed and is
 * driven through Start, Update and End.
 */
using UnityEngine;

public abstract class BaseSystem
{
    //指的是UI预制件的canvas
    protected Transform Canvas;
    protected string PATH;
    public BaseSystem()
    {
        Canvas = GameObject.FindWithTag("Canvas").transform;//设置画布
    }
    public abstract void Start();//启动
    public abstract void Update();//逻辑更新
    public abstract void End();
}
