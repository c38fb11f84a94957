/*
 * Tips panel with no buttons of its own; Start only hides it by zeroing alpha and disabling
 * raycast blocking.
 */
using UnityEngine;

public class GameTipsPanel : BasePanel
{
    public GameTipsPanel(GameObject gameObject) : base(gameObject)
    {}

    public override void Start()
    {
        base.Start();
        CanvasGroup.blocksRaycasts = false;
        CanvasGroup.alpha = 0;
    }

    public override void Update()
    {
        base.Update();

    }
}
