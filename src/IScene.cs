/*
 * Abstract base for a scene: it holds the Unity scene name and the shared SceneController, and on
 * Start looks up the object tagged Canvas. SceneController compares P_SceneName with the active
 * scene's name, so the name must match the real scene.
 */
using UnityEngine;

/// <summary>
/// 场景接口
/// </summary>
public abstract class IScene
{
  protected string SceneName;//场景名称
  protected SceneController SceneController;//场景管理器
  public GameObject Canvas;

  public string P_SceneName => SceneName;

  public IScene(string sceneName,SceneController sceneController)
  {
    this.SceneName = sceneName;
    this.SceneController = sceneController;
  }

  public virtual void Start() 
  {
    // Returns one active object with the tag, or null if there is none.
    Canvas = GameObject.FindWithTag("Canvas");
  }

  public virtual void Update() { }

  public virtual void End() { }
}
