// Stand-in for the TinyTeam UI framework (TinyTeam.UI): pages made once per type and shown with their data.
using System;
using System.Collections.Generic;

namespace TinyTeam.UI
{
    public enum UIType { Normal }
    public enum UIMode { DoNothing }
    public enum UICollider { None }

    public class TTUIPage
    {
        static readonly Dictionary<Type, TTUIPage> s_Pages = new Dictionary<Type, TTUIPage>();
        public string uiPath;
        public object data;

        public TTUIPage(UIType type, UIMode mode, UICollider collider)
        {
        }

        public static void ShowPage<T>(object pageData) where T : TTUIPage, new()
        {
            if (!s_Pages.TryGetValue(typeof(T), out TTUIPage page))
            {
                s_Pages[typeof(T)] = page = new T();
            }
            page.data = pageData;
        }
    }
}
