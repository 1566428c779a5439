// Stand-in for the TinyTeam UI framework (TinyTeam.UI): one page object per type, its view made from Resources at uiPath.
using System.Collections.Generic;
using UnityEngine;

namespace TinyTeam.UI
{
    public enum UIType
    {
        Normal
    }

    public enum UIMode
    {
        DoNothing
    }

    public enum UICollider
    {
        None
    }

    public class TTUIPage
    {
        static readonly Dictionary<System.Type, TTUIPage> s_Pages = new Dictionary<System.Type, TTUIPage>();

        public string uiPath;
        public GameObject gameObject;
        public object data;

        public TTUIPage(UIType type, UIMode mode, UICollider collider)
        {
        }

        // The view is made on the first show (and again once destroyed), then shown with the data.
        public static void ShowPage<T>(object pageData = null) where T : TTUIPage, new()
        {
            TTUIPage page = GetPage<T>() ?? new T();
            s_Pages[typeof(T)] = page;
            page.data = pageData;
            if (page.gameObject == null)
            {
                page.gameObject = (GameObject)Object.Instantiate(Resources.Load(page.uiPath));
            }
            page.gameObject.SetActive(true);
        }

        public static T GetPage<T>() where T : TTUIPage
        {
            TTUIPage page;
            s_Pages.TryGetValue(typeof(T), out page);
            return page as T;
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
