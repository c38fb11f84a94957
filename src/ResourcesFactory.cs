using UnityEngine;

public class ResourcesFactory : IAssetsFactory
{
    private static ResourcesFactory Instance = null;
    private ResourcesFactory() { }//设置私有构造函数
    /// <summary>
    /// 懒汉式获取数据方式
    /// </summary>
    /// <returns></returns>
    public static ResourcesFactory GetInstance()
    {
        // Lazy single instance; not guarded for calls from several threads.
        if (Instance==null)
        {
            Instance = new ResourcesFactory();
        }
        return Instance;
    }
    /// <summary>
    /// 获取物体位置，旋转
    /// </summary>
    /// <param name="path"></param>
    /// <param name="pos"></param>
    /// <param name="rotation"></param>
    /// <returns></returns>
    public GameObject GetGameObject(string path, Vector3 pos, Quaternion rotation)
    {
        // Resources.Load returns null for a wrong path, and Instantiate then throws.
        return GameObject.Instantiate(Resources.Load<GameObject>(path), pos, rotation);
    }
    /// <summary>
    /// 获取物体 
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public GameObject GetGameObject(string path)
    {
        return GameObject.Instantiate(Resources.Load<GameObject>(path));
    }
    /// <summary>
    /// 获取Panel
    /// </summary>
    /// <param name="path"></param>
    /// <param name="canvas"></param>
    /// <returns></returns>
    public GameObject GetUIPanel(string path, Transform canvas)
    {
        GameObject panel = GameObject.Instantiate(Resources.Load<GameObject>(path));
        // false keeps the prefab's local layout instead of holding on to its world position under
        // the canvas.
        panel.transform.SetParent(canvas, false);
        return panel;
    }
    /// <summary>
    /// 获得发生的声音
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public AudioClip GetAudioClip(string path)
    {
        // Returns null instead of throwing when the path is wrong.
        return Resources.Load<AudioClip>(path);
    }
    /// <summary>
    /// 获取材料
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public Material GetMaterial(string path)
    {
        return Resources.Load<Material>(path);
    }
}
