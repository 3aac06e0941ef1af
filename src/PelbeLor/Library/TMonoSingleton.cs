using UnityEngine;

namespace PelbeLor.Library
{
    /// <summary>
    /// A component there is one of: Instance makes the GameObject holding it on first use and calls
    /// Initialize; Destroy runs when that object is destroyed, after which the next use makes a new one.
    /// </summary>
    public abstract class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    s_instance.Initialize();
                }

                return s_instance;
            }
        }

        public virtual void Initialize()
        {
        }

        public virtual void Destroy()
        {
        }

        private void OnDestroy()
        {
            if (s_instance == this)
                s_instance = null;

            Destroy();
        }
    }
}
