// Stand-in for the TinyTeam UI framework (TinyTeam.UI): pages made once per type, their view loaded
// from Resources at uiPath; Awake once when the view is made, Refresh on every show.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TinyTeam.UI
{
    public enum UIType
    {
        Normal,
    }

    public enum UIMode
    {
        DoNothing,
    }

    public enum UICollider
    {
        None,
    }

    public abstract class TTUIPage
    {
        static readonly Dictionary<Type, TTUIPage> s_Pages = new Dictionary<Type, TTUIPage>();

        public string uiPath = string.Empty;
        public GameObject gameObject;
        public object data;

        /// <summary>
        /// The type, mode and collider are dropped in this stub, unlike TinyTeam, which keeps them
        /// on the page.
        /// </summary>
        protected TTUIPage(UIType type, UIMode mode, UICollider collider)
        {
        }

        public virtual void Awake(GameObject go)
        {
        }

        public virtual void Refresh()
        {
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        public static void ShowPage<T>() where T : TTUIPage, new()
        {
            ShowPage<T>(null);
        }

        public static void ShowPage<T>(object pageData) where T : TTUIPage, new()
        {
            T page = GetPage<T>();
            if (page == null)
            {
                page = new T();
                s_Pages[typeof(T)] = page;
            }
            page.data = pageData;
            if (page.gameObject == null)
            {
                page.gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(page.uiPath));
                page.Awake(page.gameObject);
            }
            page.gameObject.SetActive(true);
            page.Refresh();
        }

        public static T GetPage<T>() where T : TTUIPage
        {
            TTUIPage page;
            s_Pages.TryGetValue(typeof(T), out page);
            return page as T;
        }

        public static bool CheckIsShowing<T>() where T : TTUIPage
        {
            T page = GetPage<T>();
            return page != null && page.gameObject != null && page.gameObject.activeSelf;
        }
    }
}
