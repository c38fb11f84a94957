/*
 * Thin helpers over GameObject.Find and FindTool for fetching UI objects and their components.
 */
using UnityEngine;

public class FindUITool
{
  public static GameObject FindCanvas(string name = "Canvas")
  {
    return GameObject.Find(name);
  }

  public static T FindUIComponent<T>(GameObject parents,string childName)
  {
    // childName must match exactly one active object under parents, since a null result from
    // ToFindChild is dereferenced here.
    return FindTool.ToFindChild(parents, childName).GetComponent<T>();
  }
}
