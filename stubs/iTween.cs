// Stand-in for iTween (an outside tweening library that no registry serves): MoveTo, RotateTo and
// ScaleTo move the local position, rotation or scale in a straight line over "time" seconds of frames
// after "delay", then send "oncomplete" to "oncompletetarget" (or to the object tweened). Axes not
// given keep their value; easing is not modelled.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Hashtable m_args;
    private Func<Transform, Vector3> m_get;
    private Action<Transform, Vector3> m_set;
    private float m_elapsed;
    private bool m_begun;
    private Vector3 m_from;
    private Vector3 m_to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        launch(target, args, (Transform t) => t.localPosition, (Transform t, Vector3 v) => t.localPosition = v);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        launch(target, args, (Transform t) => t.localEulerAngles, (Transform t, Vector3 v) => t.localEulerAngles = v);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        launch(target, args, (Transform t) => t.localScale, (Transform t, Vector3 v) => t.localScale = v);
    }

    private static void launch(GameObject target, Hashtable args, Func<Transform, Vector3> get, Action<Transform, Vector3> set)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_args = args;
        tween.m_get = get;
        tween.m_set = set;
    }

    void Update()
    {
        m_elapsed += Time.deltaTime;
        float delay = number("delay", 0);
        if (m_elapsed < delay)
            return;

        if (!m_begun)
        {
            m_begun = true;
            m_from = m_get(transform);
            m_to = new Vector3(number("x", m_from.x), number("y", m_from.y), number("z", m_from.z));
        }

        float time = number("time", 0);
        float done = time > 0 ? Math.Min(1, (m_elapsed - delay) / time) : 1;
        m_set(transform, m_from + (m_to - m_from) * done);
        if (done < 1)
            return;

        Destroy(this);
        if (m_args.ContainsKey("oncomplete"))
            ((GameObject)(m_args["oncompletetarget"] ?? gameObject)).SendMessage((string)m_args["oncomplete"]);
    }

    private float number(string key, float fallback)
    {
        return m_args.ContainsKey(key) ? Convert.ToSingle(m_args[key]) : fallback;
    }
}
