/*
 * Holds scene-name constants; GAMEPLAY and MAINSCENE share the value "Level 1".
 */
using UnityEngine;

public class SceneNames : MonoBehaviour
{
    public const string MENU = "Menu";
    public const string LEVELSELECTION = "LevelSelection";
    public const string GAMEPLAY = "Level 1";
    public const string MAINSCENE = "Level 1";
}
