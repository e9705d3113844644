// Small working replacement for the I2 Localization plug-in (not its code): term tables, the current language, Localize and SetLanguage.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static readonly List<LanguageSource> Sources = new List<LanguageSource>();
        internal static readonly List<Localize> Active = new List<Localize>();
        static string current;

        static LocalizationManager()
        {
            Host.Resetting += () =>
            {
                Sources.Clear();
                Active.Clear();
                current = null;
            };
        }

        // Without a choice made, the first language of the first source.
        public static string CurrentLanguage
        {
            get
            {
                if (current != null) return current;
                foreach (LanguageSource s in Sources)
                {
                    if (s != null && s.languages.Count > 0) return s.languages[0];
                }
                return null;
            }
            set
            {
                current = value;
                LocalizeAll();
            }
        }

        public static void LocalizeAll()
        {
            Active.RemoveAll(l => l == null);
            foreach (Localize l in Active.ToArray()) l.OnLocalize();
        }

        // The current language's translation of term from the first source that has one, else null.
        public static string GetTranslation(string term)
        {
            string lang = CurrentLanguage;
            foreach (LanguageSource s in Sources)
            {
                string t = s != null ? s.GetTranslation(term, lang) : null;
                if (!string.IsNullOrEmpty(t)) return t;
            }
            return null;
        }

        internal static void Register(LanguageSource s)
        {
            if (!Sources.Contains(s)) Sources.Add(s);
        }
    }

    public class LanguageSource : MonoBehaviour
    {
        internal readonly List<string> languages = new List<string>();
        readonly Dictionary<string, string[]> terms = new Dictionary<string, string[]>();

        void Awake()
        {
            LocalizationManager.Register(this);
        }

        public void AddLanguage(string language)
        {
            LocalizationManager.Register(this);
            if (!languages.Contains(language)) languages.Add(language);
        }

        // Translations in the order the languages were added.
        public void AddTerm(string term, params string[] translations)
        {
            LocalizationManager.Register(this);
            terms[term] = translations;
        }

        public string GetTranslation(string term, string language)
        {
            int i = language != null ? languages.IndexOf(language) : -1;
            return i >= 0 && term != null && terms.TryGetValue(term, out string[] t) && i < t.Length ? t[i] : null;
        }
    }

    public class Localize : MonoBehaviour
    {
        string mTerm;

        public string Term
        {
            get { return mTerm; }
            set
            {
                mTerm = value;
                OnLocalize();
            }
        }

        void OnEnable()
        {
            if (!LocalizationManager.Active.Contains(this)) LocalizationManager.Active.Add(this);
            OnLocalize();
        }

        void OnDisable()
        {
            LocalizationManager.Active.Remove(this);
        }

        // Shows the translation on this object's Text, or the term itself where there is none.
        public void OnLocalize()
        {
            if (string.IsNullOrEmpty(mTerm)) return;
            // Only a UnityEngine.UI.Text target is updated here, while I2's Localize also drives
            // other targets such as TextMeshPro text.
            Text text = GetComponent<Text>();
            if (text != null) text.text = LocalizationManager.GetTranslation(mTerm) ?? mTerm;
        }
    }

    public class SetLanguage : MonoBehaviour
    {
        public string _Language;

        public void ApplyLanguage()
        {
            LocalizationManager.CurrentLanguage = _Language;
        }
    }
}
