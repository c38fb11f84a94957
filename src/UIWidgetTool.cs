/*
 * Keeps a two-level registry that maps a panel name, then a child name, to a GameObject. Register
 * keeps the first object given under a name and logs later duplicates. GetChild logs an error and
 * returns null for unknown panels, unknown children or entries that are null.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetTool : MonoInstanceBase<UIWidgetTool> {
    public Dictionary<string , Dictionary<string , GameObject>> AllChild;
    protected override void Awake() {
        base.Awake();
        AllChild = new Dictionary<string, Dictionary<string, GameObject>>();
    }

    public void Register(string panelName , string childName , GameObject Child) {
        if (!AllChild.ContainsKey(panelName)) {
            // The inner dictionary is created the first time any child of a panel registers.
            AllChild[panelName] = new Dictionary<string, GameObject>();
        }
        if (!AllChild[panelName].ContainsKey(childName)) {
            AllChild[panelName][childName] = Child;
        }
        else {
            Debug.Log(panelName + "下的" + childName + "已经注册了");
        }
    }

    public GameObject GetChild(string panelName , string childName) {
        GameObject tmpGameObject = null;
        Dictionary<string, GameObject> panelChildren;
        if (AllChild.TryGetValue(panelName, out panelChildren)) {
            panelChildren.TryGetValue(childName, out tmpGameObject);
        }
        // Unity treats a destroyed GameObject as equal to null, so a destroyed entry is reported
        // as not registered.
        if (tmpGameObject != null) {
            return tmpGameObject;
        }
        else {
            Debug.LogError(panelName + "下的" + childName + "没有注册");
            return null;
        }
    }
}
