/*
 * Second selection step. The panel starts hidden and offers two buttons; each stores the chosen
 * character type in the static SelectCharType, hides this panel and reveals the SelectPanel
 * reached through SelectFacade. SelectPanel reads the static value to decide which character group
 * to show and page through.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharTypePanel : BasePanel
{
  public static SelectCharType SelectCharType;

  public CharTypePanel(GameObject gameObject) : base(gameObject)
  {
  }

  public override void Start()
  {
    base.Start();
    // Alpha 0 together with blocksRaycasts off makes the panel invisible and unclickable while it
    // stays active.
    CanvasGroup.blocksRaycasts = false;
    CanvasGroup.alpha = 0;
    // Reset on each start, so SelectPanel treats nothing as chosen until a button is pressed.
    SelectCharType = SelectCharType.NotSelect;
    AddBtnOnClick("Normal_Inter", () => {
      AndroidTool.single.Ad2Func();
      SelectCharType = SelectCharType.Normal;
      CanvasGroup.blocksRaycasts = false;
      CanvasGroup.alpha = 0;
      // GetSelectPanel returns the panel that SelectSystem built before starting any panel, so it
      // exists by the time a click happens.
      InstanceBase<SelectFacade>.GetInstance().GetSelectPanel().P_CanvasGroup.blocksRaycasts = true;
      InstanceBase<SelectFacade>.GetInstance().GetSelectPanel().P_CanvasGroup.alpha = 1;
    });

    AddBtnOnClick("AbNormal_Inter", () => {
      AndroidTool.single.Ad2Func();
      SelectCharType = SelectCharType.AbNormal;
      CanvasGroup.blocksRaycasts = false;
      CanvasGroup.alpha = 0;
      InstanceBase<SelectFacade>.GetInstance().GetSelectPanel().P_CanvasGroup.blocksRaycasts = true;
      InstanceBase<SelectFacade>.GetInstance().GetSelectPanel().P_CanvasGroup.alpha = 1;
    });
  }

  public override void Update()
  {
    base.Update();
  }

  public override void End()
  {
    base.End();
  }
}
