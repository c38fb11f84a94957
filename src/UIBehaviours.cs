/*
 * Marks a UI element as interactive. Awake registers it with UIWidgetTool under its nearest
 * CanvasGroup's object name and its own name. Panels then attach button or slider listeners to it,
 * and a missing component is logged as an error.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

internal class UIBehaviours : MonoBehaviour {
    private void Awake() {
        // GetComponentInParent also checks this object itself. A second element with the same name
        // under the same CanvasGroup is not registered.
        CanvasGroup cg = transform.GetComponentInParent<CanvasGroup>();
        MonoInstanceBase<UIWidgetTool>.GetInstance().Register(cg.name, gameObject.name, gameObject);
    }

    public void AddBtnOnClick(UnityAction action) {
        Button btn = transform.GetComponent<Button>();
        if(btn != null) {
            btn.onClick.AddListener(action);
        }
        else {
            Debug.LogError(gameObject.name + "不存在Button");
        }
    }

    public void AddSliderValueChange(UnityAction<float> action) {
        Slider slider = transform.GetComponent<Slider>();
        if (slider != null) {
            slider.onValueChanged.AddListener(action);
        }
        else {
            Debug.LogError(gameObject.name + "不存在Slider");
        }

    }
}
