/*
 * Wraps a panel GameObject and its CanvasGroup and gives virtual hooks for entering, pausing,
 * resuming and leaving. Start adds UIBehaviours to every active descendant whose name ends in
 * "_Inter", and those components register themselves with UIWidgetTool. GetChild, and the listener
 * helpers built on it, find children by the panel GameObject's name. So Start must run before any
 * of these lookups.
 */
using UnityEngine;
using UnityEngine.Events;

public class BasePanel {
    protected GameObject GameObject;
    protected CanvasGroup CanvasGroup;

    public GameObject P_GameObject {
        get {
            return GameObject;
        }
    }

    public CanvasGroup P_CanvasGroup {
        get {
            return CanvasGroup;
        }
    }

    public BasePanel(GameObject gameObject) {
        GameObject = gameObject;
        // This is null when the panel object has no CanvasGroup of its own.
        CanvasGroup = GameObject.GetComponent<CanvasGroup>();
    }

    public virtual void OnEnter() {

    }

    public virtual void OnPause() {

    }

    public virtual void OnResume() {

    }

    public virtual void OnExit() {

    }

    public virtual void Start() {
        // GetComponentsInChildren includes the panel's own transform and skips inactive objects,
        // so inactive "_Inter" children get no UIBehaviours here.
        Transform[] childTfs = GameObject.transform.GetComponentsInChildren<Transform>();
        for(int i = 0; i < childTfs.Length; i++) {
            if (childTfs[i].name.EndsWith("_Inter")) {
                childTfs[i].gameObject.AddComponent<UIBehaviours>();
            }
        }
    }

    public virtual void Update() {

    }

    public virtual void End() {

    }

    public GameObject GetChild(string childName) {
        return MonoInstanceBase<UIWidgetTool>.GetInstance().GetChild(GameObject.name, childName);
    }

    UIBehaviours GetUIBehaviours(string childName) {
        // The child must be registered and carry UIBehaviours, which Start adds to "_Inter"
        // children.
        return GetChild(childName).GetComponent<UIBehaviours>();
    }

    //按钮点击事件
    public void AddBtnOnClick(string childName, UnityAction action) {
        UIBehaviours uiBehaviours = GetUIBehaviours(childName);
        uiBehaviours.AddBtnOnClick(action);
    }

    public void AddSliderValueChange(string childName, UnityAction<float> action) {
        UIBehaviours uiBehaviours = GetUIBehaviours(childName);
        uiBehaviours.AddSliderValueChange(action);
    }
}
