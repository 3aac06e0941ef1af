/*
 * Singleton message line: each AddMessage replaces the Text's contents rather than appending.
 */
using UnityEngine;
using UnityEngine.UI;
using PelbeLor.Library;

/// <summary>A short message on screen.</summary>
[RequireComponent(typeof(Text))]
public class UIDescriptionText : TMonoSingleton<UIDescriptionText>
{
    public void AddMessage(string message)
    {
        GetComponent<Text>().text = message;
    }
}
