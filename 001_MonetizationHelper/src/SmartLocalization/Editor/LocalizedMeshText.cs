/*
 * Keeps a TextMesh showing the string for localizedKey in the current language. Start caches the
 * mesh, subscribes to language changes and fills the text once, and OnDestroy unsubscribes only
 * while a LanguageManager still exists.
 */
using UnityEngine;
using SmartLocalization;

namespace SmartLocalization.Editor
{
    [RequireComponent(typeof(TextMesh))]
    public class LocalizedMeshText : MonoBehaviour {

        private TextMesh textObject;

        public string localizedKey = "INSERT_KEY_HERE";


        // Use this for initialization
        void Start ()
        {
            textObject = GetComponent<TextMesh>();
            var languageManager = LanguageManager.Instance;

            languageManager.OnChangeLanguage += OnChangeLanguage;
            OnChangeLanguage(languageManager);
        }

        void OnDestroy()
        {
            // HasInstance is checked so that no Instance lookup happens when the manager is
            // already gone.
            if(LanguageManager.HasInstance)
                    LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }

        void OnChangeLanguage(LanguageManager thisLanguageManager)
        {
            // Reads from LanguageManager.Instance rather than the manager passed to the handler.
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }
    }
    }
