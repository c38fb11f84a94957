/*
 * At Start, looks up three scene objects named Button0, Button1 and Button2 and attaches to each a
 * click listener that logs that button's index.
 */
using UnityEngine;
using UnityEngine.UI;

//动态添加按键监听器
public class DynamicBtn : MonoBehaviour
{
  private System.Collections.Generic.List<Button> Buttons;

  private void Start()
  {
    Buttons = new System.Collections.Generic.List<Button>();

    for (int i = 0; i < 3; i++)
    {
      // GameObject.Find searches the whole scene and returns only active objects; a missing name
      // makes GetComponent throw.
      Buttons.Add(GameObject.Find("Button"+i).GetComponent<Button>());
    }

    for(int i = 0; i < Buttons.Count; i++)
    {
      // The per-iteration copy is needed: the lambda would otherwise capture the shared loop
      // variable, and every button would log 3.
      int index = i;
      Buttons[i].onClick.AddListener(()=> {
        Debug.Log("当前点击的按钮"+index);
      });
    }
  }

  private void Update()
  {
    
  }
}
