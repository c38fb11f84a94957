/*
 * Forwards a button press to AndroidTool.single.KeFu.
 */
using UnityEngine;

public class KeFuManager : MonoBehaviour
{
    public void KeFuBtn()
    {
        AndroidTool.single.KeFu();
    }
}
