/*
 * Opens screens by type, creating each from its prefab on the first request and reusing it after
 * that. Every Open raises UIDisplayedEvent, including repeat opens of a cached screen. The popup
 * controller starts inactive under this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelbeLor.Library;

/// <summary>
/// Opens the screens (each made once from its prefab, Prefabs/UI/UI + the type's name) and holds the
/// popups.
/// </summary>
public class UIManager : TMonoSingleton<UIManager>
{
    public static event Action<UIType> UIDisplayedEvent;

    private readonly Dictionary<UIType, UIBase> m_uis = new Dictionary<UIType, UIBase>();

    public PopupController PopupController { get; private set; }

    public override void Initialize()
    {
        PopupController = new GameObject("PopupController").AddComponent<PopupController>();
        PopupController.transform.SetParent(transform);
        PopupController.gameObject.SetActive(false);
    }

    public UIBase Open(UIType type)
    {
        UIBase ui;
        if (!m_uis.TryGetValue(type, out ui))
        {
            // Substring(1) drops the enum name's leading k: kMain loads Prefabs/UI/UIMain.
            GameObject prefab = TMonoSingleton<ResourceManager>.Instance.Load<GameObject>("Prefabs/UI/UI" + type.ToString().Substring(1));
            ui = InstantiationHelper.Instantiate<UIBase>(prefab, transform, false);
            m_uis.Add(type, ui);
        }

        ui.gameObject.SetActive(true);

        if (UIDisplayedEvent != null)
            UIDisplayedEvent(type);

        return ui;
    }

    public UIBase GetUI(UIType type)
    {
        UIBase ui;
        // Returns null for a type never opened, because TryGetValue leaves ui at its default.
        m_uis.TryGetValue(type, out ui);
        return ui;
    }
}
