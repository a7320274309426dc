/*
 * A toggle that picks one language. It hides itself when Languages.languages has no entry for
 * lang, is switched on in Start when lang is the current language, and switching it on sets the
 * language.
 */
using UnityEngine;


namespace FenveFen
{
	public class LangToggle : ToggleButton 
	{

		public Languages.Language lang;

		/// <summary>
		/// Set only after Start's SetToggle, so the initial sync never calls SetLanguage.
		/// </summary>
		bool initialized;

		protected override void OnValueChanged(bool param)
		{
			// Switching off, for example when the group turns another toggle on, changes nothing.
			if(initialized && param)
			{
				SetLanguage();
			}
		}

		protected override void Awake ()
		{
			if (!Languages.languages.ContainsKey(lang))
			{
				gameObject.SetActive(false);
			}
			else
			{
				base.Awake();
			}
		}

		void SetLanguage()
		{
			Languages.SetLanguage(lang);
		}

		void Start()
		{
			if(Languages.GetLanguage() == lang)
			{
				SetToggle(true);
			}
			initialized = true;
		}

	}

}
