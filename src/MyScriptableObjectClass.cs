/*
 * Asset of per-level settings; InGameUI reads Levels by build index minus one to get the arrow
 * count and help text.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "SaveData", order = 1)]
public class MyScriptableObjectClass : ScriptableObject
{
    public LevelData[] Levels;
    public string objectName = "GameData";
}
[System.Serializable]
public class LevelData
{
    public int ArrowForLevel;
    public string Info;
}
