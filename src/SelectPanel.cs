/*
 * Final selection step. It shows one character model at a time from the NormalMainChar or
 * AbNormalMainChar group, chosen by CharTypePanel.SelectCharType, lets the player page left and
 * right, and on select either records the model name and switches to BattleScene or requests an
 * unlock. Lock state lives in PlayerPrefs under prefix + object name + "Lock": 1 is locked, 0 or a
 * missing key is unlocked. MCIdex indexes the shown model in whichever group is active. Update
 * hides every model except the first once a type is chosen, then each frame shows the Lock marker
 * if the visible model is locked.
 */
using UnityEngine;
using UnityEngine.Events;

public class SelectPanel : BasePanel
{
  /// <summary>
  /// Static names of the chosen models; they hold the string "null" until a choice is made.
  /// </summary>
  public static string NorMC = "null";
  public static string AbNorMC = "null";
  private SceneController SceneController;
  private System.Collections.Generic.List<GameObject> NorMainChars_List;
  private GameObject NorParents;
  private System.Collections.Generic.List<GameObject> AbNorMainChars_List;
  private GameObject AbNorParents;
  /// <summary>
  /// Starts at 0, matching the first model that InitShowMainChar leaves visible.
  /// </summary>
  private int MCIdex;
  /// <summary>
  /// Becomes true once the initial hiding has run, so paging is not undone on later frames.
  /// </summary>
  private bool IsSelectMCType;
  private GameObject Lock;
  /// <summary>
  /// Index of the model whose unlock was requested, saved for the parameterless callbacks.
  /// </summary>
  private int index;
  public SelectPanel(GameObject gameObject) : base(gameObject)
  {
  }

  private void AddMainChar(int norChildCount, string[] norChildName,int AbNorChildCount,string[] AbNorChildName)
  {
    NorMainChars_List = new System.Collections.Generic.List<GameObject>();
    AbNorMainChars_List = new System.Collections.Generic.List<GameObject>();
    NorParents = GameObject.Find("NormalMainChar");
    AbNorParents = GameObject.Find("AbNormalMainChar");

    // Children are taken by position, so the first norChildCount children form the list; a group
    // with fewer children makes GetChild throw.
    for(int i = 0; i < norChildCount; i++)
    {
      NorMainChars_List.Add(NorParents.transform.GetChild(i).gameObject);
    }
    for(int i = 0; i < AbNorChildCount; i++)
    {
      AbNorMainChars_List.Add(AbNorParents.transform.GetChild(i).gameObject);
    }
  }

  /// <summary>
  /// Hides the shown model, steps back with wrap-around and shows the new one; with 4 models,
  /// MCIdex 0 becomes -1 and wraps to 3.
  /// </summary>
  private void LeftSlider(int norMCCount,int abNorMCCount)
  {
    if (CharTypePanel.SelectCharType == SelectCharType.NotSelect)
      return;
    if (CharTypePanel.SelectCharType == SelectCharType.Normal)
    {
      NorMainChars_List[MCIdex].SetActive(false);
      MCIdex--;
      if (MCIdex < 0)
        MCIdex = norMCCount - 1;
      NorMainChars_List[MCIdex].SetActive(true);
    }
    else
    {
      AbNorMainChars_List[MCIdex].SetActive(false);
      MCIdex--;
      if (MCIdex < 0)
        MCIdex = abNorMCCount - 1;
      AbNorMainChars_List[MCIdex].SetActive(true);
    }
  }

  /// <summary>
  /// Same as LeftSlider but forward; with 4 models, MCIdex 3 becomes 4, exceeds 3 and wraps to 0.
  /// </summary>
  private void RightSlider(int norMCCount,int abNorMCCount)
  {
    if (CharTypePanel.SelectCharType == SelectCharType.NotSelect)
      return;
    if (CharTypePanel.SelectCharType == SelectCharType.Normal)
    {
      NorMainChars_List[MCIdex].SetActive(false);
      MCIdex++;
      if (MCIdex > norMCCount - 1)
        MCIdex = 0;
      NorMainChars_List[MCIdex].SetActive(true);
    }
    else
    {
      AbNorMainChars_List[MCIdex].SetActive(false);
      MCIdex++;
      if (MCIdex > abNorMCCount - 1)
        MCIdex = 0;
      AbNorMainChars_List[MCIdex].SetActive(true);
    }
  }

  /// <summary>
  /// Acts on the first active model in the chosen group; PlayerPrefs.GetInt returns 0 for a missing
  /// key, so such a model counts as unlocked.
  /// </summary>
  private void SelectMC(int norMCCount, int abNorMCCount)
  {
    if (CharTypePanel.SelectCharType == SelectCharType.NotSelect)
      return;
    if (CharTypePanel.SelectCharType == SelectCharType.Normal)
    {
      for(int i = 0; i < norMCCount; i++)
      {
        if (NorMainChars_List[i].activeSelf)
        {
          if (PlayerPrefs.GetInt($"NorMC"+NorMainChars_List[i].name+"Lock") == 0)
          {
            NorMC = NorMainChars_List[i].name;
            // SetScene defaults to loading, so the battle scene comes up behind the loading panel.
            SceneController.SetScene(new BattleScene(SceneController));
          }
          else
          {
            // CallAdEvent receives NorMCCallBacks; the model's key is cleared only when that
            // callback runs.
            AndroidTool.single.CallAdEvent(AndroidToolEnum.Unlocks, NorMCCallBacks);
            index = i;
            Debug.Log("解锁");
          }
          // Only one model is active at a time, so the search stops at the first hit.
          return;
        }
      }
    }
    else
    {
      for (int i = 0; i < abNorMCCount; i++)
      {
        if (AbNorMainChars_List[i].activeSelf)
        {
          if (PlayerPrefs.GetInt($"AbNorMC"+AbNorMainChars_List[i].name+"Lock") == 0)
          {
            AbNorMC = AbNorMainChars_List[i].name;
            SceneController.SetScene(new BattleScene(SceneController));
          }
          else
          {
            AndroidTool.single.CallAdEvent(AndroidToolEnum.Unlocks, AbNorMCCallBacks);
            Debug.Log("解锁");
            index = i;
          }
          return;
        }
      }
    }
  }

  /// <summary>
  /// 普通模型回调
  /// </summary>
  private void NorMCCallBacks()
  {
    // Wraps NorMCCallBack to match the parameterless callback handed to CallAdEvent, using the
    // index saved by SelectMC.
    NorMCCallBack(index);
  }

  /// <summary>
  /// 解锁异常回调
  /// </summary>
  private void AbNorMCCallBacks()
  {
    AbNorMCCallBack(index);
  }

  private void NorMCCallBack(int i)
  {
    // Writing 0 unlocks the model for good; on the next frame Deblocking hides the Lock marker,
    // and SelectMC will accept the model.
    PlayerPrefs.SetInt($"NorMC"+NorMainChars_List[i].name+"Lock",0);
  }

  private void AbNorMCCallBack(int i)
  {
    PlayerPrefs.SetInt($"AbNorMC"+AbNorMainChars_List[i].name+"Lock",0);
  }

  private void InitMCLock(int norMCCount, int abNorMCCount)
  {
    // SelectOnce defaults to 1, so this runs only on the first visit. It unlocks the first model
    // of each group, locks the rest, then stores 0 so saved unlocks are never reset.
    if (PlayerPrefs.GetInt("SelectOnce",1) == 1)
    {
      for (int i = 0; i < norMCCount; i++)
      {
        if(i == 0)
          PlayerPrefs.SetInt($"NorMC" + NorMainChars_List[i].name + "Lock", 0);
        else
          PlayerPrefs.SetInt($"NorMC" + NorMainChars_List[i].name + "Lock", 1);
      }

      for (int i = 0; i < abNorMCCount; i++)
      {
        if (i == 0)
          PlayerPrefs.SetInt($"AbNorMC" + AbNorMainChars_List[i].name + "Lock", 0);
        else
          PlayerPrefs.SetInt($"AbNorMC" + AbNorMainChars_List[i].name + "Lock", 1);
      }
      PlayerPrefs.SetInt("SelectOnce",0);
    }
  }

  private void MC_Add(int norMCCount,string[] norChildName,int abNorMCCount,string[] AbNorChildName)
  {
    // Must run first, since the buttons and InitMCLock read the lists it fills.
    AddMainChar(norMCCount, norChildName, abNorMCCount, AbNorChildName);

    AddBtnOnClick("SelectBtn_Inter",()=> {
      AndroidTool.single.Ad2Func();
      SelectMC(norMCCount,abNorMCCount);
    });

    AddBtnOnClick("RightBtn_Inter", () => {
      RightSlider(norMCCount,abNorMCCount);
    });

    AddBtnOnClick("LeftBtn_Inter", () => {
      LeftSlider(norMCCount,abNorMCCount);
    });

    AddBtnOnClick("ReturnBtn_Inter",()=> {
      AndroidTool.single.Ad2Func();
      SceneController.SetScene(new StartScene(SceneController));
    });

    InitMCLock(norMCCount,abNorMCCount);
  }

  public override void Start()
  {
    // Read before anything else; SelectScene sets it on the facade before the facade starts.
    SceneController = InstanceBase<SelectFacade>.GetInstance().P_SceneController;
    base.Start();
    CanvasGroup.blocksRaycasts = false;
    CanvasGroup.alpha = 0;
    Lock = GetChild("Lock_Inter");
    // The counts of 4 must not exceed each group's children, and Update passes the same counts to
    // Deblocking.
    MC_Add(4, new string[] { "niuzai", "shenshi", "jincha","yisheng" }, 4, new string[] { "renzhe", "munaiyi", "lixiaolong","haimian"});
  }

  private void JudgeCharType()
  {
    if(CharTypePanel.SelectCharType == SelectCharType.NotSelect)
      return;
    if (CharTypePanel.SelectCharType == SelectCharType.Normal)
    {

    }
    else
    {

    }
  }

  /// <summary>
  /// 初始化模型显示，只显示所选类型模型预置体的第一个孩子
  /// </summary>
  private void InitShowMainChar()
  {
    // Runs every frame but acts only once a type is chosen. For example, with Normal chosen,
    // normal models 1 to 3 and all abnormal models are hidden, leaving normal model 0.
    if (!IsSelectMCType)
    {
      if (CharTypePanel.SelectCharType == SelectCharType.NotSelect)
      {
        IsSelectMCType = false;
        return;
      }
      if (CharTypePanel.SelectCharType == SelectCharType.Normal)
      {
        for (int i = 1; i < NorMainChars_List.Count; i++)
        {
          NorMainChars_List[i].SetActive(false);
        }
        for(int i = 0; i < AbNorMainChars_List.Count; i++)
        {
          AbNorMainChars_List[i].SetActive(false);
        }
        IsSelectMCType = true;
      }
      else
      {
        for(int i = 1;i< AbNorMainChars_List.Count; i++)
        {
          AbNorMainChars_List[i].SetActive(false);
        }
        for(int i = 0; i < NorMainChars_List.Count; i++)
        {
          NorMainChars_List[i].SetActive(false);
        }
        IsSelectMCType = true;
      }
    }
  }

  /// <summary>
  /// 判断当前模型是否锁住
  /// </summary>
  private void Deblocking(int norMCCount, int abNorMCCount)
  {
    // The first model never shows the marker; any other active model shows it when its key is 1
    // and hides it when the key is 0. Any other stored value leaves the marker as it was.
    if (CharTypePanel.SelectCharType == SelectCharType.NotSelect)
      return;
    if (CharTypePanel.SelectCharType == SelectCharType.Normal)
    {
      for (int i = 0; i < norMCCount; i++)
      {
        if (NorMainChars_List[i].activeSelf)
        {
          if (i == 0)
          {
            Lock.SetActive(false);
            continue;
          }
          if (i != 0 && PlayerPrefs.GetInt("NorMC" + NorMainChars_List[i].name + "Lock") == 0)
          {
            Lock.SetActive(false);
            continue;
          }
          if (i != 0 && PlayerPrefs.GetInt("NorMC" + NorMainChars_List[i].name + "Lock") == 1)
          {
            Lock.SetActive(true);
            continue;
          }
        }
      }
    }
    else
    {
      for (int i = 0; i < abNorMCCount; i++)
      {
        if (AbNorMainChars_List[i].activeSelf)
        {
          if (i == 0)
          {
            Lock.SetActive(false);
            continue;
          }
          if (i != 0 && PlayerPrefs.GetInt("AbNorMC" + AbNorMainChars_List[i].name+ "Lock") == 0)
          {
            Lock.SetActive(false);
            continue;
          }
          if (i != 0 && PlayerPrefs.GetInt("AbNorMC" + AbNorMainChars_List[i].name+ "Lock") == 1)
          {
            Lock.SetActive(true);
            continue;
          }
        }
      }
    }
  }


  public override void Update()
  {
    base.Update();
    InitShowMainChar();
    // These counts must match those given to MC_Add in Start.
    Deblocking(4,4);
  }

  public override void End()
  {
    base.End();
    // Clears the shared widget lookup and both lists, and stops the music before the scene
    // changes.
    MonoInstanceBase<UIWidgetTool>.GetInstance().AllChild.Clear();
    NorMainChars_List.Clear();
    AbNorMainChars_List.Clear();
    MonoInstanceBase<AudioManager>.GetInstance().StopMusic();
  }
}
