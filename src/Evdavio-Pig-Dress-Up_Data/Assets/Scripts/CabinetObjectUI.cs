/*
 * Handles taps on a cabinet item in two steps. The first tap on an unselected item that has a
 * sound selects it, plays the sound and schedules LoadScene for when the sound ends. A second tap,
 * or a tap on an item with no sound, cancels that schedule and loads at once. Each enabled
 * instance listens to CabinetController.OnClick, which unselects it and cancels any pending load.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class CabinetObjectUI : CabinetObject, IPointerDownHandler {
	#region Globals
	Tween m_Tween;
	#endregion

	#region Input
	public void OnPointerDown(PointerEventData eventData) {
		// Read before the controller call, so the branch below uses the selection state the tap
		// started from.
		bool _isSelected = is_selected;
		CabinetController.instance.CallOnCLickEvent();
		AFKManager.instance.InitAFKTimer();
		
		if(!_isSelected && !string.IsNullOrEmpty(m_Sound)) {
			SelectObject();
			is_selected = true;
			AudioController.ReleaseStreams();
			AudioController.PlaySound(m_Sound);
			
			m_Tween = DOVirtual.DelayedCall(LanguageAudio.GetSoundByName(m_Sound, true).length, Action);
		}else {
			StopDelayedExecution();
			Action();
		}
	}

	void Action() {
		LoadScene();
	}
	#endregion
	#region Monobehaviour
	void OnEnable() {
		CabinetController.OnClick += OnClickAction;
	}

	void OnDisable() {
		CabinetController.OnClick -= OnClickAction;
	}
	#endregion
	#region Methods
	void StopDelayedExecution() {
		is_selected = false;
		if(m_Tween != null && m_Tween.IsPlaying()) {
			m_Tween.Kill();
		}
	}
	#endregion
	#region Events
	void OnClickAction() {
		UnselectObject();
		if(is_selected) StopDelayedExecution();
	}
	#endregion
}
