using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 变身物体的出生信息: for each prop under ShapeShiftObjects/, its local height and rotation when it is
/// placed under a character.
/// </summary>
public static class ShapeShiftObjectsBirthMsg
{
    public static Dictionary<string, (float, Vector3)> SSOBirthMsgs = new Dictionary<string, (float, Vector3)>
    {
        ["Box"] = (0.5f, new Vector3(0, 0, 0)),
        ["Barrel"] = (0.6f, new Vector3(0, 0, 0)),
        ["Chair"] = (0f, new Vector3(0, 90, 0)),
    };
}
