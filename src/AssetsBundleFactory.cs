/*
 * Loads Unity asset bundles from the AssetsBundles/ folder or from a URL, either directly or as
 * coroutines, and can pull in dependencies through the build manifest. Each loader can instantiate
 * content, then unloads the bundle while keeping the loaded objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class AssetsBundleFactory : IAssetsFactory
{
    public const string Dir = "AssetsBundles/";
    //直接加载资源 isInstantiate是否实例化
    public void LoadAsset(string name, bool isInstantiate)
    {
        // Loading the same bundle twice without unloading fails, so each bundle is unloaded after
        // use; what was instantiated from it stays.
        AssetBundle assetBundle = AssetBundle.LoadFromFile(Dir + name);
        if (isInstantiate)
        {
            // All assets in the bundle are instantiated, not just one prefab.
            Object[] objects = assetBundle.LoadAllAssets();
            foreach (var item in objects)
            {
                Object.Instantiate(item);
            }
        }
        assetBundle?.Unload(false);
    }
    //异步加载资源
    public IEnumerator AsyncLoadAsset(string name, bool isInstantiate)
    {
        AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(Dir + name);

        yield return request;

        AssetBundle assetBundle = request.assetBundle;

        if (isInstantiate)
        {
            // The asset name is fixed, so only bundles containing a GameObject called CubeWall can
            // be instantiated here.
            Object.Instantiate(assetBundle.LoadAsset<GameObject>("CubeWall"));
        }
        assetBundle?.Unload(false);
    }
    //Web加载资源
    public IEnumerator WebLoadAsset(string uri, bool isInstantiate)
    {
        using UnityWebRequest request = UnityWebRequestAssetBundle.GetAssetBundle(uri);

        // The coroutine resumes after the download finishes; GetContent then builds the bundle
        // from the downloaded data.
        yield return request.SendWebRequest();

        AssetBundle content = DownloadHandlerAssetBundle.GetContent(request);

        if (isInstantiate)
        {
            Object.Instantiate(content.LoadAsset<GameObject>("CubeWall"));
        }
        content?.Unload(false);
    }

    //目标资源加载
    public void OrderDependenceLoad()
    {
        // The root bundle carries the folder's name and holds the AssetBundleManifest; it is
        // unloaded once the dependency list is read.
        AssetBundle rootFile = AssetBundle.LoadFromFile(Dir + "AssetsBundles");
        AssetBundleManifest manifest =  rootFile.LoadAsset<AssetBundleManifest>("AssetBundleManifest");   
        string[] names= manifest.GetAllDependencies("cube_wall.001");
        rootFile.Unload(false);
        foreach (var item in names)
        {
            AssetBundle.LoadFromFile(Dir + item);
        }
    }
}
