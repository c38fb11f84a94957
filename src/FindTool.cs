/*
 * Searches an object's active hierarchy for a child with an exact name. It returns the child only
 * when the name is unique; zero or several matches log an error and return null.
 */
using UnityEngine;

public class FindTool
{
  /// <summary>
  /// Static match counter, reset at the start of each call.
  /// </summary>
  private static int Count = 0;
  /// <summary>
  /// 查找对象下指定名称的子对象
  /// </summary>
  /// <param name="parents">父对象</param>
  /// <param name="childName">孩子对象</param>
  /// <returns></returns>
  public static GameObject ToFindChild(GameObject parents,string childName)
  {
    Count = 0;
    // GetComponentsInChildren includes parents itself and skips inactive objects.
    Transform[] allChilds = parents.GetComponentsInChildren<Transform>();
    GameObject goalObj = null;
    foreach (Transform item in allChilds)
    {
      if (item.gameObject.name == childName)
      {
        goalObj = item.gameObject;
        Count++;
      }
    }
    // For example, two active children named Icon give Count 2, so the result is null even though
    // a match exists.
    if (Count > 1)
    {
      Debug.LogError($"{parents}下存在同名的孩子{childName}");
      return null;
    }
    else if (Count == 1)
      return goalObj;
    Debug.LogError($"没有在{parents}下找到孩子{childName}");
    return null;
  }
}
