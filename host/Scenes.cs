// The host's scenes, in place of Unity's scene files: each builds only the objects the game's
// scripts look for, in the layout format of stubs/Resources.cs.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    private const string Ui = @"
EventSystem EventSystem
Canvas tag=Canvas RectTransform(localPosition=960,540,0)
";

    private const string StartScene = Ui + @"
  EasyTouch RectTransform(localPosition=600,-300,0) Image StartSceneEasyTouch
    BgImg RectTransform Image
      InsideIcon RectTransform Image
GameMain AudioSource AudioSource GameMain
";

    private const string SelectScene = Ui + @"
NormalMainChar SliderScreenMainCharRotate(Stone=Stone)
  niuzai
  shenshi
  jincha
  yisheng
AbNormalMainChar SliderScreenMainCharRotate(Stone=Stone)
  renzhe
  munaiyi
  lixiaolong
  haimian
Stone Transform(localPosition=0,-1,0)
Wall Transform(localPosition=0,0,10) SelectSceneBgWallRot(Angle=0.5)
";

    private const string BattleScene = Ui + @"
MainCharPos
EnemyPos Transform(localPosition=0,0,20)
Doors tag=Doors
  Door1Close Transform(localPosition=0,0,5)
  Door2Close Transform(localPosition=10,0,10)
ShapeShiftObjs
  Box Transform(localPosition=1.5,0,0)
  Barrel Transform(localPosition=-8,0,10)
  Chair Transform(localPosition=8,0,16)
Weather
  Rainy inactive
  Snow inactive
";

    /// <summary>Registers the three scenes with the engine stand-in.</summary>
    public static void Register()
    {
        SceneManager.Register("StartScene", () => Layout.Read(StartScene, true));
        SceneManager.Register("SelectScene", () => Layout.Read(SelectScene, true));
        SceneManager.Register("BattleScene", () => Layout.Read(BattleScene, true));
    }
}
