/*
 * Keeps one shared language state and two lists of registered UI elements, and reapplies the
 * language to them on request. Instance creates the service lazily. RefreshText asks each Localize
 * to redraw its groups; RefreshFont picks MainManager's Chinese or Latin font by the current
 * language name and gives it to each Text. Both skip null entries, destroyed Unity objects
 * included, so the lists may hold stale items.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace Language
{
    public class LanguageInfo
    {
        public string Name;

        public LanguageInfo(string name) {
            Name = name;
        }
    }

    public class LanguageService
    {
        private static LanguageService instance;
        public LanguageInfo Language;
        public List<Text> TextList = new List<Text>();
        public List<Localize> LocalizeList = new List<Localize>();

        public static LanguageService Instance
        {
            get { return instance ?? (instance = new LanguageService()); }
        }

        /// <summary>
        /// Every live Localize shows the groups of the current language.
        /// </summary>
        public void RefreshText() {
            foreach (Localize localize in LocalizeList) {
                if (localize != null) {
                    localize.RefreshState();
                }
            }
        }

        /// <summary>
        /// Every live Text takes MainManager's font for the current language.
        /// </summary>
        public void RefreshFont() {
            MainManager main = MainManager.Instance;
            if (main == null) {
                return;
            }
            // A null Language counts as not Chinese, so the Latin font is used before any language
            // is chosen.
            bool chinese = Language != null && Language.Name == "Chinese";
            foreach (Text text in TextList) {
                if (text != null) {
                    text.font = chinese ? main.cntFont : main.SkyLanternFont;
                }
            }
        }
    }
}
