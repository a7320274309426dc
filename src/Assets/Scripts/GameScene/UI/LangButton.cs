/*
 * Shows the current language's icon on this object's Image and can build a row of language
 * toggles. ParseIcons maps each language to a sprite index by matching sprite names to
 * Languages.Language member names. SetSprite runs on enable and on every Languages.OnLangChange
 * while the object is enabled. SpawnToggles runs from the component's context menu. It replaces
 * every child of toggles_parrent with one toggle per mapped language, and gives each toggle its
 * icon, its language and the parent's ToggleGroup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

namespace FenveFen
{
    [RequireComponent(typeof(Image))]
    public class LangButton : MonoBehaviour
    {
        public Sprite[] lang_array;

        /// <summary>
        /// Maps a language to its index in lang_array; built by ParseIcons, so it stays null until
        /// Awake or SpawnToggles has run.
        /// </summary>
        Dictionary<Languages.Language, int> lang_icons;

        Image img;

        public Transform toggles_parrent;
        public GameObject toggle_prefab;


        [ContextMenu("SpawnAllToggles")]
        void SpawnToggles()
        {
            if(toggles_parrent != null && toggle_prefab != null)
            {
                // When run from the context menu, Awake may not have run, so the map is built on
                // demand.
                if(lang_icons == null)
                {
                    ParseIcons();
                }

                // Delete prev toggles
                for (int i = toggles_parrent.childCount - 1; i >= 0; i--)
                {
                    // Walks from the last child down so each removal does not shift indices still
                    // to visit; DestroyImmediate is needed because Destroy does not work in edit
                    // mode.
                    DestroyImmediate(toggles_parrent.GetChild(i).gameObject);
                }

                // Add toggles group
                ToggleGroup toggle_group = toggles_parrent.GetComponent<ToggleGroup>();

                foreach (var item in lang_icons)
                {
                    GameObject tmp = Instantiate(toggle_prefab);
                    tmp.name = item.Key.ToString();
                    tmp.transform.SetParent(toggles_parrent);
                    // SetParent keeps the world transform by default, so the local scale is reset
                    // to keep the prefab's own size under the parent.
                    tmp.transform.localScale = Vector3.one;

                    Toggle toggle = tmp.GetComponent<Toggle>();
                    if(toggle != null)
                    {
                        // Init sprite
                        Image tog_img = toggle.targetGraphic as Image;
                        if(tog_img != null)
                        {
                            tog_img.sprite = GetLangSprite(item.Key);
                        }
                        
                        LangToggle lang_tog = tmp.GetComponent<LangToggle>();
                        if(lang_tog != null)
                        {
                            lang_tog.lang = item.Key;
                        }

                        if(toggle_group != null)
                        {
                            toggle.group = toggle_group;
                        }
                    }
                }
            }
        }

        void Awake()
        {
            img = GetComponent<Image>();

            ParseIcons();
        }

        void ParseIcons()
        {
            lang_icons = new Dictionary<Languages.Language, int>();

            for (int i = 0; i < lang_array.Length; i++)
            {
                if(lang_array[i] != null)
                {
                    // A sprite name must equal a Language member name exactly; any other name
                    // makes Enum.Parse throw, which stops the whole parse.
                    Languages.Language tmp_lang = (Languages.Language)Enum.Parse(typeof(Languages.Language), lang_array[i].name);
                    // On duplicate names the first sprite index wins, and later ones are only
                    // logged.
                    if (!lang_icons.ContainsKey(tmp_lang))
                    {
                        lang_icons.Add(tmp_lang, i);
                    }
                    else
                    {
                        Debug.Log("Key duplicate " + tmp_lang + " icon name : " + lang_array[i].name);
                    }
                }
            }
        }

        void OnEnable()
        {
            Languages.Language l = Languages.GetLanguage();
            SetSprite(l);
            Languages.OnLangChange += SetSprite;
        }

        void OnDisable()
        {
            Languages.OnLangChange -= SetSprite;
        }

        void SetSprite(Languages.Language lang)
        {
            // A language with no icon leaves the current sprite unchanged.
            if (lang_icons.ContainsKey(lang))
            {
                img.sprite = GetLangSprite(lang);
            }
        }

        Sprite GetLangSprite(Languages.Language lang)
        {
            Sprite item = null;

            if (lang_icons.ContainsKey(lang))
            {
                item = lang_array[lang_icons[lang]];
            }

            // Returns null, with a log entry, for a language that has no mapped icon.
            if (item == null)
            {
                Debug.Log("No lang icon for " + lang);
            }

            return item;
        }

    }
}
