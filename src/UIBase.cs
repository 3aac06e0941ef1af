using UnityEngine;

/// <summary>A screen that UIManager opens.</summary>
public abstract class UIBase : MonoBehaviour
{
}
