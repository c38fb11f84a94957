/*
 * Empty serializable class; with no fields, serializing it stores no game data.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class Save
{

}
