/*
 * Bootstrap object that survives scene loads and keeps one SceneController alive. The first
 * instance adds the audio, UI-widget and timer components, starts the StartScene, and calls
 * UpdateLogic every frame. Later copies destroy themselves.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameMain : MonoBehaviour
{
    private SceneController SceneController;
    /// <summary>
    /// Static, so it outlives scene reloads and tells later GameMain copies that one is already
    /// running.
    /// </summary>
    private static bool IsExist = false;//多次返回主界面的时候
    AudioManager AudioManager;
    private void Awake()
    {
        if (!IsExist)
        {
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    private void Start()
    {
        if (!IsExist)
        {
            SceneController = new SceneController();
            //音乐管理器
            AudioManager = this.gameObject.AddComponent<AudioManager>();
            this.gameObject.AddComponent<UIWidgetTool>();
            this.gameObject.AddComponent<TimerCallBackSystem>();
            // Needs at least two AudioSource components on this object: the first plays music, the
            // second plays sound.
            AudioManager.MusicAudio = this.GetComponents<AudioSource>()[0];
            AudioManager.SoundAudio = this.GetComponents<AudioSource>()[1];
            StartScene startScene = new StartScene(SceneController);
            SceneController.SetScene(startScene,false);
            IsExist = true;
        }
    }
    private void Update()
    {
        // A destroyed duplicate may still run Update for the rest of its frame, with no
        // SceneController of its own.
        SceneController?.UpdateLogic();
    }

}
