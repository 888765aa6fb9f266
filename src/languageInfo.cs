/*
 * A serializable pair of a UI Text and its language ID.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class languageInfo
{
    public Text text;
    public int languageID;
}
