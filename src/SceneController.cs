/*
 * Owns the current scene. SetScene ends the old scene, then either starts the new one at once or,
 * when isLoad is set, spawns a loading panel and defers the start. UpdateLogic, called each frame,
 * starts a deferred scene once Unity's active scene carries its name, and from then on runs its
 * Update every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 场景管理器
/// </summary>
public class SceneController
{
  private IScene Scene;//当前场景
  private GameObject loadPanel;
  /// <summary>
  /// 0 means Start has not yet run for the current scene; the counter ensures Start runs once.
  /// </summary>
  private int StartCount;

  public void SetScene(IScene scene,bool isLoad = true)
  {
    StartCount = 0;

    //结束场景
    if (Scene != null)
      Scene.End();
    //设置场景
    Scene = scene;

    
    if (isLoad)
    {
      // The loading panel is parented under Canvas without keeping world position, so it keeps its
      // prefab layout. It receives the scene name and does the actual load.
      loadPanel = GameObject.Instantiate((GameObject)Resources.Load("LoadingTool/BgPanel"));
      loadPanel.transform.SetParent(GameObject.FindWithTag("Canvas").transform,false);
      loadPanel.GetComponent<AsyncProgressBar>().nextSceneName = Scene.P_SceneName;
      // Returning here leaves StartCount at 0, so UpdateLogic performs the start later.
      return;
    }

    StartCount++;
    Scene.Start();
  }

  public void UpdateLogic()
  {
    // For example, after SetScene(new SelectScene(...)) while StartScene is active, the names
    // differ and nothing runs. In the first call after SelectScene becomes active, Start runs and
    // then Update.
    if (string.Compare(Scene.P_SceneName,SceneManager.GetActiveScene().name) == 0 && StartCount == 0)
    {
      StartCount++;
      Scene.Start();
    }

    //逻辑
    if (string.Compare(Scene.P_SceneName,SceneManager.GetActiveScene().name) == 0)
    {
      Scene.Update();
    }
  }
}
